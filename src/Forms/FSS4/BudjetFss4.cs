/*
 * Holds three twelve-slot monthly arrays, Sum, Inv and Tax, plus a public Tarif value. The Set
 * methods add into one month, GetSumMes reads one month, and GetSumPer totals a run of months
 * starting from index 0. In both getters iSum selects the array: 1 selects Inv, 2 selects Tax and
 * any other value selects Sum.
 */
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class BudjetFss4
    {
        #region Поля
        private const int CntMes = 12;
        public double[] Sum = new double[CntMes];
        public double[] Inv = new double[CntMes];
        public double[] Tax = new double[CntMes];
        public double Tarif;
        #endregion

        #region Методы

        public BudjetFss4()
        {
            for (int i = 0; i < CntMes; i++)
            {
                Sum[i] = 0;
                Inv[i] = 0;
                Tax[i] = 0;
            }
            Tarif = 0.0;
        }

        /// <summary>
        /// This adds rather than assigns: two calls for month 0 with 10 and 5 leave Sum[0] at 15.
        /// month is a 0-based index from 0 to 11.
        /// </summary>
        public void SetSum(double sum, int month)
        {
            Sum[month] += sum;
        }

        public void SetInv(double sum, int month)
        {
            Inv[month] += sum;
        }

        public void SetTax(double sum, int month)
        {
            Tax[month] += sum;
        }

        public double GetSumMes(int indexMonth, int iSum)
        {
            if (iSum == 1)
                return Inv[indexMonth];
            if (iSum == 2)
                return Tax[indexMonth];
            
            return Sum[indexMonth];
        }

        /// <summary>
        /// dper is a count of months, not an index. With dper 3 and iSum 2 the result is Tax[0] +
        /// Tax[1] + Tax[2]. A dper of 0 or less returns 0, and a dper above 12 throws.
        /// </summary>
        public double GetSumPer(int dper, int iSum)
        {
            double res = 0.0;
            for (int i = 0; i < dper; i++)
            {
                if (iSum == 1)
                    res += Inv[i];
                else if (iSum == 2)
                    res += Tax[i];
                else
                    res += Sum[i];
            }
            return res;
        }
        #endregion
    }
}
