/*
 * A smaller monthly accumulator (payroll, non-taxable, the AddSumInv amounts and tax). Unlike
 * BaseFss4, clearing is separate from setup: Initial only stores the period length and InitLs
 * zeroes the arrays. One object can therefore be reused for successive entries by calling InitLs
 * between them while the period stays set. Period totals cover only the first _period months.
 */
namespace TelnoVik.KZ.COM.Forms.FSS4
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class LsReestrFss4
    {
        const int CntMonth = 12;

        // Выбранный пользователем период
        int _period;

        // Массивы с данными по месяцам
        double[] _summa = new double[CntMonth];
        double[] _neobl = new double[CntMonth];
        double[] _sumInv = new double[CntMonth];
        double[] _tax = new double[CntMonth];

        /// <summary>
        /// Does not clear the arrays; amounts from earlier use remain until InitLs is called.
        /// </summary>
        public void Initial(object Params)
        {
            ParamsFss4 Par = (ParamsFss4)Params;
            _period = Par.CountMesPeriod;
        }

        // Обнуление массивов по месяцам для сбора данных
        public void InitLs()
        {
            // Clears all twelve months whatever the period, so amounts beyond the period are
            // cleared too.
            for (int j = 0; j < CntMonth; j++)
            {
                _summa[j] = 0;
                _neobl[j] = 0;
                _sumInv[j] = 0;
                _tax[j] = 0;
            }
        }

        // Запись суммы ФОТ в массив
        public void AddSumma(double sum, int month)
        {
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

        public void AddTax(double sum, int month)
        {
            _tax[month] += sum;
        }

        public double GetSummaPeriod()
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

        /// <summary>
        /// Same rule as in BaseFss4: a period of 0 or less returns 0, and a period above 12 throws.
        /// </summary>
        double GetSumPer(double[] s)
        {
            double _sum = 0;
            for (int i = 0; i < _period; i++) { _sum += s[i]; }
            return _sum;
        }

        /// <summary>
        /// These getters ignore the period and return the raw month value.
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
    }
}
