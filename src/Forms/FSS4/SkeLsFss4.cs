/*
 * Stores twelve entries of form fields in parallel arrays, with one slot for each month index. It
 * does not total or derive anything: every setter overwrites one slot and every getter reads it
 * back. Initial resets every array except Ifiel to "" or 0, and a caller should run it before
 * reading text fields.
 */
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    /// <summary>
    /// Visible to COM through a dispatch interface. Every month index must lie in 0–11, or the
    /// array access throws.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class SkeLsFss4
    {
        private const int CntMes=12;
        /// <summary>
        /// Integer flags set through SetIfiel; Initial leaves them unchanged, so they keep their
        /// values across a reset.
        /// </summary>
        public int[] Ifiel = new int[CntMes];
        /// <summary>
        /// Until Initial or a setter runs, slots in these string arrays are null, because new
        /// string arrays start that way.
        /// </summary>
        public string[] NameOkved = new string[CntMes];
        public string[] NamePodr = new string[CntMes];
        public string[] Okved = new string[CntMes];
        public int[] ClassRiska = new int[CntMes];
        public double[] Tarif = new double[CntMes];
        public int[] Discount = new int[CntMes];
        public int[] Increase = new int[CntMes];
        public double[] Sum = new double[CntMes];
        public double[] Inv = new double[CntMes];
        public double[] Tax = new double[CntMes];
        public double[] Neobl= new double[CntMes];
        public double[] Costs= new double[CntMes];
        public double[] BuSum= new double[CntMes];
        public double[] BuInv= new double[CntMes];

        public void SetIfiel(int value, int index)
        {
            Ifiel[index] = value;
        }

        /// <summary>
        /// Returns all month slots to their empty state: strings to "" and numbers to 0. Call it
        /// before reusing the object for another pass.
        /// </summary>
        public void Initial()
        {
            for(int i=0;i<CntMes;i++)
            {
                NameOkved[i] = "";
                NamePodr[i] = "";
                Okved[i] = "";
                ClassRiska[i] = 0;
                Tarif[i] = 0;
                Discount[i] = 0;
                Increase[i] = 0;
                Sum[i] = 0;
                Inv[i] = 0;
                Tax[i] = 0;
                Neobl[i] = 0;
                Costs[i] = 0;
                BuSum[i] = 0;
                BuInv[i] = 0;
            }
        }
        /// <summary>
        /// Null and empty input both become "", so a slot written this way is never null.
        /// </summary>
        public void SetNameOkved(string nameOkved, int mes)
        {
            NameOkved[mes] = string.IsNullOrEmpty(nameOkved) ? "" : nameOkved;
        }

        public void SetNamePodr(string namePodr, int mes)
        {
            NamePodr[mes] = string.IsNullOrEmpty(namePodr) ? "" : namePodr;
        }

        public void SetOkved(string okved, int mes)
        {
            Okved[mes] = string.IsNullOrEmpty(okved) ? "" : okved;
        }

        public void SetClassRiska(int clas, int mes)
        {
            ClassRiska[mes] = clas;
        }

        public void SetTarif(double tarif, int month)
        {
            Tarif[month] = tarif;
        }

        public void SetDiscount(int discount, int month)
        {
            Discount[month] = discount;
        }

        public void SetIncrease(int increase, int month)
        {
            Increase[month] = increase;
        }

        public string GetNameOkved(int mes)
        {
            return NameOkved[mes];
        }

        public string GetNamePodr(int mes)
        {
            return NamePodr[mes];
        }

        public string GetOkved(int mes)
        {
            return Okved[mes];
        }

        public int GetClassRiska(int mes)
        {
            return ClassRiska[mes];
        }

        public double GetTarif(int month)
        {
            return Tarif[month];
        }

        public int GetDiscount(int month)
        {
            return Discount[month];
        }

        public int GetIncrease(int month)
        {
            return Increase[month];
        }

        /// <summary>
        /// Replaces the month's value, unlike SkeFss4.AddSum, which adds to it; calling it twice
        /// keeps only the second amount.
        /// </summary>
        public void SetSum(double sum, int month)
        {
            Sum[month] = sum;
        }

        public void SetInv(double sum, int month)
        {
            Inv[month] = sum;
        }

        public void SetTax(double sum, int month)
        {
            Tax[month] = sum;
        }

        public void SetNeobl(double sum, int month)
        {
            Neobl[month] = sum;
        }

        public void SetCosts(double sum, int month)
        {
            Costs[month] = sum;
        }
        /// <summary>
        /// BuSum and BuInv hold budget amounts for Sum and Inv only; there is no matching budget
        /// array for Tax here.
        /// </summary>
        public void SetBuSum(double sum, int month)
        {
            BuSum[month] = sum;
        }

        public void SetBuInv(double sum, int month)
        {
            BuInv[month] = sum;
        }

        public double GetSum(int month)
        {
            return Sum[month];
        }

        public double GetInv(int month)
        {
            return Inv[month];
        }

        public double GetTax(int month)
        {
            return Tax[month];
        }

        public double GetNeobl(int month)
        {
            return Neobl[month];
        }

        public double GetCosts(int month)
        {
            return Costs[month];
        }
        public double GetBuSum(int month)
        {
            return BuSum[month];
        }

        public double GetBuInv(int month)
        {
            return BuInv[month];
        }


    }
}
