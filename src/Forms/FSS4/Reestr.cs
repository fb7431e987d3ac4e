/*
 * A register of rows. Each row holds a subdivision number, a Tn number, a name and four columns of
 * each of four amount kinds. Callers call AddItem, then address the new row by index, which is
 * Count()−1 because rows are appended at the end, through the Set and Add methods. CalcItog adds
 * every row's columns into the public total arrays.
 */
namespace TelnoVik.KZ.COM.Forms.FSS4
{
    using System.Collections.Generic;

    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    public class ReestrFss4
    {
        /// <summary>
        /// Four columns per amount kind, so iCol and index must be 0–3; this has to match
        /// ReestrItemFss4's own CntCol.
        /// </summary>
        const int CntCol = 4;

        // Сам реестр
        List<ReestrItemFss4> Items = new List<ReestrItemFss4>(1);

        // Итоги
        public double[] ItogSum = new double[CntCol];
        public double[] ItogInv = new double[CntCol];
        public double[] ItogNeobl = new double[CntCol];
        public double[] ItogTax = new double[CntCol];

        public ReestrFss4()
        {
            // Инициализируем итоги
            for (int i = 0; i < CntCol; i++)
            {
                ItogSum[i] = 0;
                ItogInv[i] = 0;
                ItogNeobl[i] = 0;
                ItogTax[i] = 0;
            }
        }

        public int Count() { return Items.Count; }

        public void AddItem()
        {
            Items.Add(new ReestrItemFss4());
        }

        /// <summary>
        /// Adds to the totals without clearing them first, so a second call counts every row again;
        /// for example a single row with Sum[0] = 100 gives ItogSum[0] = 200 after two calls. Call
        /// it once, after all rows are filled.
        /// </summary>
        public void CalcItog()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                for (int j = 0; j < CntCol; j++)
                {
                    ItogSum[j] += Items[i].Sum[j];
                    ItogInv[j] += Items[i].Inv[j];
                    ItogNeobl[j] += Items[i].Neobl[j];
                    ItogTax[j] += Items[i].Tax[j];
                }
            }
        }

        public void SetPodr(int iItem, int podr) { Items[iItem].Podr = podr; }
        public void SetTn(int iItem, int tn) { Items[iItem].Tn = tn; }
        public void SetFio(int iItem, string fio) { Items[iItem].Fio = fio; }

        /// <summary>
        /// Adds to the cell. A bad row index throws ArgumentOutOfRangeException and a bad column
        /// throws IndexOutOfRangeException.
        /// </summary>
        public void AddSum(int iItem, int iCol, double sum) { Items[iItem].Sum[iCol] += sum; }
        public void AddInv(int iItem, int iCol, double sum) { Items[iItem].Inv[iCol] += sum; }
        public void AddNeobl(int iItem, int iCol, double sum) { Items[iItem].Neobl[iCol] += sum; }
        public void AddTax(int iItem, int iCol, double sum) { Items[iItem].Tax[iCol] += sum; }

        public int GetPodr(int iItem) { return Items[iItem].Podr; }
        public int GetTn(int iItem) { return Items[iItem].Tn; }
        public string GetFio(int iItem) { return Items[iItem].Fio; }

        public double GetSum(int iItem, int iCol) { return Items[iItem].Sum[iCol]; }
        public double GetInv(int iItem, int iCol) { return Items[iItem].Inv[iCol]; }
        public double GetNeobl(int iItem, int iCol) { return Items[iItem].Neobl[iCol]; }
        public double GetTax(int iItem, int iCol) { return Items[iItem].Tax[iCol]; }


        public double GetItogSum(int index) { return ItogSum[index]; }
        public double GetItogNeobl(int index) { return ItogNeobl[index]; }
        public double GetItogInv(int index) { return ItogInv[index]; }
        public double GetItogTax(int index) { return ItogTax[index]; }
    }

    /// <summary>
    /// One register row: identifying fields plus four-column arrays that the register reads and
    /// changes in place.
    /// </summary>
    public class ReestrItemFss4
    {
        private const int CntCol = 4;

        public int Podr { get; set; }
        public int Tn { get; set; }
        public string Fio { get; set; }
        public double[] Sum = new double[CntCol];
        public double[] Inv = new double[CntCol];
        public double[] Neobl = new double[CntCol];
        public double[] Tax = new double[CntCol];

        /// <summary>
        /// Fio starts as "" so GetFio never returns null for a row that has not been filled.
        /// </summary>
        public ReestrItemFss4()
        {
            Podr = 0;
            Tn = 0;
            Fio = "";

            for (int i = 0; i < CntCol; i++)
            {
                Sum[i] = 0;
                Inv[i] = 0;
                Neobl[i] = 0;
                Tax[i] = 0;
            }
        }
    }
}
