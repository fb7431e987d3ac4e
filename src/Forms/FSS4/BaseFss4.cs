/*
 * A COM-visible accumulator of monthly figures for up to twelve months: payroll sum, non-taxable
 * amounts, the amounts added by AddSumInv, tax, budget tax and a per-month tariff. Initial must be
 * called first. It reads the period length from ParamsFss4, works out the current quarter and
 * which of its months fall inside the period, zeroes the arrays and resets the tariff properties.
 * Callers then add amounts by zero-based month index, may round the tax arrays by month or over
 * the period, and read either period totals over the first _period months or single-month values.
 */
namespace TelnoVik.KZ.COM.Forms.FSS4
{
    using TelnoVik.KZ.Classes;
    using TelnoVik.KZ.Common;
    using TelnoVik.KZ.Core;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class BaseFss4
    {
        /// <summary>
        /// Sizes all monthly arrays, so valid month indexes are 0 to 11; any other index throws
        /// IndexOutOfRangeException.
        /// </summary>
        const int CntMonth = 12;

        // Выбранный пользователем период
        int _period;

        // выбиравшийся квартал 
        int _kvartal;

        // Для печати месяцов первого квартала, выбранного пользователем,
        // с которого начался сбор данных заявителем

        public int Month1; //= 0 - январь, 1 - февраль и т.д.
        /// <summary>
        /// Like Month1, a zero-based month index of the current quarter. It keeps 0 when that month
        /// lies beyond the period, which cannot be told apart from January.
        /// </summary>
        public int Month2;
        public int Month3;

        /// <summary>
        /// Initial resets these to empty strings and does not fill them.
        /// </summary>
        public string MonthName1;
        public string MonthName2;
        public string MonthName3;

        // Массивы с данными по месяцам

        double[] _summa   = new double[CntMonth];
        double[] _neobl   = new double[CntMonth];
        double[] _sumInv  = new double[CntMonth];
        double[] _tax     = new double[CntMonth];
        double[] _taxBudj = new double[CntMonth];

        double[] _taxCorr     = new double[CntMonth];
        double[] _taxBudjCorr = new double[CntMonth];

        double[] _sttar   = new double[CntMonth];

        //
        // последний класс профриска (для авторасчета тарифа)
        //
        public double ClassProfRisk { get; set; }

        //
        // тариф
        // 
        public double Tarif { get; set; }

        //
        // скидка, %
        //
        public int Discount { get; set; }

        //
        // надбавка, %
        //
        public int Increase { get; set; }

        //
        // дата повышения
        //
        public string IncreaseDate { get; set; }

        //
        // итоговый тариф с учётом скидки
        //
        public double ItogTarif { get; set; }

        /// <summary>
        /// The argument must be a ParamsFss4, or the cast throws InvalidCastException; a null
        /// argument fails on reading CountMesPeriod.
        /// </summary>
        public void Initial(object Params)
        {
            ParamsFss4 Par = (ParamsFss4)Params;

            _period = Par.CountMesPeriod;

            _kvartal = 0;
            Month1 = 0;
            Month2 = 0;
            Month3 = 0;
            MonthName1 = "";
            MonthName2 = "";
            MonthName3 = "";

            // Maps the period length to its quarter: 1–3 gives 1, 4–6 gives 2, 7–9 gives 3 and
            // 10–12 gives 4. Values outside 1–12 leave the quarter at 0, so no month is set below.
            if ((_period >= 1) && (_period <= 3))
            {
                _kvartal = 1;
            }
            if ((_period >= 4) && (_period <= 6))
            {
                _kvartal = 2;
            }

            if ((_period >= 7) && (_period <= 9))
            {
                _kvartal = 3;
            }

            if ((_period >= 10) && (_period <= CntMonth))
            {
                _kvartal = 4;
            }

            // Only the pass where _q equals the quarter minus one does anything. It sets the
            // zero-based indexes of that quarter's months that are within the period. For example,
            // period 5 gives quarter 2, so Month1 is 3 and Month2 is 4, while Month3 stays 0
            // because 5 is not greater than 5. Period 12 gives 9, 10 and 11.
            for (int _q = 0; _q < 4; _q++)
            {
                if ((_q == _kvartal - 1) && (_period > _q * 3))
                {
                    Month1 = _q * 3;
                }

                if ((_q == _kvartal - 1) && (_period > 1 + _q * 3))
                {
                    Month2 = 1 + _q * 3;
                }

                if ((_q == _kvartal - 1) && (_period > 2 + _q * 3))
                {
                    Month3 = 2 + _q * 3;
                }
            }

            // Обнуление массивов по месяцам для сбора данных
            for (int _j = 0; _j < CntMonth; _j++)
            {
                // Every Add method adds with +=, so zeroing here lets one object be reused by
                // calling Initial again.
                _summa[_j] = 0;
                _neobl[_j] = 0;
                _sumInv[_j] = 0;
                _sttar[_j] = 0;
                _tax[_j] = 0;
                _taxBudj[_j] = 0;
                _taxCorr[_j] = 0;
                _taxBudjCorr[_j] = 0;
            }

            // инициализируем переменные для новго алгоритма расчета тарифов

            ClassProfRisk = 0;
            Tarif = 0;
            ItogTarif = 0;
            Discount = 0;
            Increase = 0;
            IncreaseDate = "";
        }

        //
        // для новго алгоритма расчета тарифов
        //
        public void SetTarif(double tarif, int month)
        {
            // Overwrites instead of adding. Tariffs take part in no total or rounding; they are
            // only stored for GetTarif.
            _sttar[month] = tarif;
        }

        public double GetTarif(int month)
        {
            return _sttar[month];
        }

        // Запись суммы ФОТ в массив
        public void AddSumma(double sum, int month)
        {
            // Repeated calls for the same month add up, and negative amounts reduce the month's
            // total.
            _summa[month] += sum;
        }

        // Запись суммы, не облагаемой страховыми взносами
        public void AddNeobl(double sum, int month)
        {
            _neobl[month] += sum;
        }
        
        public void AddSumInv(double sum, int month)
        {
            _sumInv[month] += sum;
        }

        public void AddTax(double tax, int month)
        {
            _tax[month] += tax;
        }

        public void AddTaxBudj(double tax, int month)
        {
            _taxBudj[month] += tax;
        }

        // Округление полученных значений
        public void TaxRoundEveryMonth(int n)
        {
            // Rounds the first _period months of tax and budget tax each on its own, so the period
            // total is the sum of the rounded values. It can differ from rounding the raw total;
            // for example three months of 0.334 rounded to two places give 0.99 rather than 1.00.
            for (int _i = 0; _i < _period; _i++)
            {
                _tax[_i] = KMath.Round(_tax[_i], n);
                _taxBudj[_i] = KMath.Round(_taxBudj[_i], n);
            }
        }

        // округление с сохранением суммы за период
        public void TaxRoundPeriod(int n)
        {
            // Each month gets the rounded difference between the running raw total and the running
            // sum of values already rounded, so rounding error is carried forward. For example,
            // three months of 0.334 with n=2 give 0.33, then 0.34 (from 0.668−0.33), then 0.33
            // (from 1.002−0.67), which totals 1.00. It assumes the arrays still hold raw amounts.
            double taxPeriod = 0;
            double taxBudjPeriod = 0;
            double taxRound = 0;
            double taxBudjRound = 0;

            for (int _i = 0; _i < _period; _i++)
            {
                taxPeriod += _tax[_i];
                taxBudjPeriod += _taxBudj[_i];

                _tax[_i] = KMath.Round((taxPeriod - taxRound), n);
                _taxBudj[_i] = KMath.Round((taxBudjPeriod - taxBudjRound), n);

                taxRound += _tax[_i];
                taxBudjRound += _taxBudj[_i];
            }
        }

        public  double GetSummaPeriod()
        {
            return GetSumPer(_summa);
        }

        public double GetNeoblPeriod()
        {
            return GetSumPer(_neobl);
        }

        public double GetInvPeriod()
        {
            return GetSumPer(_sumInv);
        }
        
        public double GetTaxPeriod()
        {
            return GetSumPer(_tax);
        }

        public double GetTaxBudjPeriod()
        {
            return GetSumPer(_taxBudj);
        }

        /// <summary>
        /// Adds only indexes 0 to _period−1. Amounts in later months are ignored, a period of 0 or
        /// less returns 0, and a period above 12 throws.
        /// </summary>
        double GetSumPer(double[] s)
        {
            double _sum = 0;
            for (int _i = 0; _i < _period; _i++)
            {
                _sum += s[_i];
            }
            return _sum;
        }

        /// <summary>
        /// The single-month getters do not check the period and return whatever was added for that
        /// index.
        /// </summary>
        public double GetSumMonth(int mes)
        {
            return _summa[mes];
        }

        public double GetNeoblMonth(int mes)
        {
            return _neobl[mes];
        }

        public double GetInvMonth(int mes)
        {
            return _sumInv[mes];
        }

        public double GetTaxMonth(int mes)
        {
            return _tax[mes];
        }

        public double GetTaxBudjMonth(int mes)
        {
            return _taxBudj[mes];
        }
    }
}
