/*
 * Holds the per-row amounts of a multi-row form and reduces them to fourteen column totals. A
 * caller adds rows with AddItem, fills each row by index through the setters and AddSum, then
 * calls CalcItog once with a ParamsFss4 and a BudjetFss4 and reads the results with GetItog. Each
 * row keeps twelve monthly slots for three kinds of amount (Sum, Inv, Tax) plus the single values
 * Neobl and Costs. CalcItog adds onto the current Itog values, and only the constructor sets them
 * to zero, so calling it twice doubles every total.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using dto;
using ExcelReport;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.DataTypes;
using usefulLib;
using XMachineLib;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    /// <summary>
    /// Visible to COM with an automatically generated dispatch interface, so late-bound callers
    /// reach rows only through these index-based methods. Every row index must be below Count(), or
    /// the list indexer throws.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class SkeFss4
    {
        /// <summary>
        /// Rows in the order AddItem created them; the row index used by every accessor is the
        /// position in this list.
        /// </summary>
        private List<SkeItemFss4> Items = new List<SkeItemFss4>(1);
        /// <summary>
        /// Column indices into Itog: 0–3 are the full period and three chosen months for Sum, 4–7
        /// the same for Inv, 8–11 for Tax, 12 is Neobl and 13 is Costs. Callers pass these values
        /// to GetItog.
        /// </summary>
        public readonly int SumFull = 0;
        public readonly int SumMes1 = 1;
        public readonly int SumMes2 = 2;
        public readonly int SumMes3 = 3;
        public readonly int InvFull = 4;
        public readonly int InvMes1 = 5;
        public readonly int InvMes2 = 6;
        public readonly int InvMes3 = 7;
        public readonly int TaxFull = 8;
        public readonly int TaxMes1 = 9;
        public readonly int TaxMes2 = 10;
        public readonly int TaxMes3 = 11;
        public readonly int Neobl = 12;
        public readonly int Costs = 13;
        /// <summary>
        /// Length of Itog, one slot for each of the fourteen column indices above.
        /// </summary>
        private const int KindSum= 14;
        public double[] Itog= new double[KindSum];
        public int Count()
        {
            return Items.Count;
        }

        public void AddItem()
        {
            Items.Add(new SkeItemFss4());
        }

        public SkeFss4()
        {
            for (int i = 0; i < KindSum; i++)
            {
                Itog[i] = 0;
            }
        }

        /// <summary>
        /// Both arguments arrive as Object and are cast, so passing any other type throws
        /// InvalidCastException. Row amounts are rounded one by one with RoundTr before they are
        /// added, so a total is the sum of rounded values and not the rounded sum. Sum, Inv and Tax
        /// hold twelve slots, so CountMesPeriod must not exceed 12 and Mes1, Mes2 and Mes3 must lie
        /// in 0–11.
        /// </summary>
        public void CalcItog(Object Params, Object budj)
        {
            var pfss=(ParamsFss4)Params;
            var budjet = (BudjetFss4)budj;
            int tr = pfss.RoundTr;
            for (int i = 0; i < Items.Count; i++)
            {
                // The full-period columns cover months 0 to CountMesPeriod−1. For example,
                // CountMesPeriod 3 adds months 0, 1 and 2 of each row.
                for (int j = 0; j < pfss.CountMesPeriod; j++)
                {
                    Itog[SumFull] += KMath.Round(Items[i].Sum[j], tr);
                    Itog[InvFull] += KMath.Round(Items[i].Inv[j], tr);
                    Itog[TaxFull] += KMath.Round(Items[i].Tax[j], tr);
                }
                // Each chosen-month column adds just that one slot. Two rows holding 100 and 50 at
                // Mes1 add 150 to Itog[SumMes1], taken after each value is rounded.
                Itog[SumMes1] += KMath.Round(Items[i].Sum[pfss.Mes1], tr);
                Itog[SumMes2] += KMath.Round(Items[i].Sum[pfss.Mes2], tr);
                Itog[SumMes3] += KMath.Round(Items[i].Sum[pfss.Mes3], tr);
                Itog[InvMes1] += KMath.Round(Items[i].Inv[pfss.Mes1], tr);
                Itog[InvMes2] += KMath.Round(Items[i].Inv[pfss.Mes2], tr);
                Itog[InvMes3] += KMath.Round(Items[i].Inv[pfss.Mes3], tr);
                Itog[TaxMes1] += KMath.Round(Items[i].Tax[pfss.Mes1], tr);
                Itog[TaxMes2] += KMath.Round(Items[i].Tax[pfss.Mes2], tr);
                Itog[TaxMes3] += KMath.Round(Items[i].Tax[pfss.Mes3], tr);
                Itog[Neobl] += KMath.Round(Items[i].Neobl, tr);
                Itog[Costs] += KMath.Round(Items[i].Costs, tr);
            }
            // Budget amounts are added unrounded to the Sum, Inv and Tax columns; Neobl and Costs
            // totals never include them. budj is dereferenced only when Budj is nonzero.
            if (pfss.Budj != 0)
            {
                for (int j = 0; j < pfss.CountMesPeriod; j++)
                {
                    Itog[SumFull] += budjet.Sum[j];
                    Itog[InvFull] += budjet.Inv[j];
                    Itog[TaxFull] += budjet.Tax[j];
                }
                Itog[SumMes1] += budjet.Sum[pfss.Mes1];
                Itog[SumMes2] += budjet.Sum[pfss.Mes2];
                Itog[SumMes3] += budjet.Sum[pfss.Mes3];
                Itog[InvMes1] += budjet.Inv[pfss.Mes1];
                Itog[InvMes2] += budjet.Inv[pfss.Mes2];
                Itog[InvMes3] += budjet.Inv[pfss.Mes3];
                Itog[TaxMes1] += budjet.Tax[pfss.Mes1];
                Itog[TaxMes2] += budjet.Tax[pfss.Mes2];
                Itog[TaxMes3] += budjet.Tax[pfss.Mes3];
            }
        }

        /// <summary>
        /// Null and empty input are both stored as "", so the getters never return null for rows
        /// made by AddItem.
        /// </summary>
        public void SetNameOkved(string nameOkved, int index)
        {
            Items[index].NameOkved = string.IsNullOrEmpty(nameOkved) ? "" : nameOkved;
        }

        public string GetNameOkved(int index)
        {
            return Items[index].NameOkved;
        }

        public void SetNamePodr(string namePodr, int index)
        {
            Items[index].NamePodr = string.IsNullOrEmpty(namePodr) ? "" : namePodr;
        }

        public string GetNamePodr(int index)
        {
            return Items[index].NamePodr;
        }

        public void SetOkved(string okved, int index)
        {
            Items[index].Okved = string.IsNullOrEmpty(okved) ? "" : okved;
        }

        public string GetOkved(int index)
        {
            return Items[index].Okved;
        }

        public void SetClassRiska(int classRiska, int index)
        {
            Items[index].ClassRiska = classRiska;
        }

        public int GetClassRiska(int index)
        {
            return Items[index].ClassRiska;
        }

        public void SetTarif(double tarif, int index)
        {
            Items[index].Tarif = tarif;
        }

        public double GetTarif(int index)
        {
            return Items[index].Tarif;
        }

        public void SetDiscount(int discount, int index)
        {
            Items[index].Discount = discount;
        }

        public int GetDiscount(int index)
        {
            return Items[index].Discount;
        }

        public void SetIncrease(int increase, int index)
        {
            Items[index].Increase = increase;
        }

        public int GetIncrease(int index)
        {
            return Items[index].Increase;
        }

        /// <summary>
        /// Neobl and Costs build up across calls rather than being replaced; a row starts at zero.
        /// </summary>
        public void AddNeobl(double sum, int index)
        {
            Items[index].Neobl += sum;
        }

        public void AddCosts(double sum, int index)
        {
            Items[index].Costs += sum;
        }

        public double GetNeobl(int index)
        {
            return Items[index].Neobl;
        }

        public double GetCosts(int index)
        {
            return Items[index].Costs;
        }

        /// <summary>
        /// iSum chooses the array: 1 is Inv, 2 is Tax, and any other value, including 0, is Sum.
        /// The amount is added to the month slot, so repeated calls build up a total.
        /// </summary>
        public void AddSum(double sum, int indexRow, int indexMonth, int iSum)
        {
            if (iSum == 1)
                Items[indexRow].Inv[indexMonth] += sum;
            else if (iSum == 2)
                Items[indexRow].Tax[indexMonth] += sum;
            else
                Items[indexRow].Sum[indexMonth] += sum;
        }

        public double GetSumMes(int indexRow, int indexMonth, int iSum)
        {
            if (iSum == 1)
                return Items[indexRow].Inv[indexMonth];
            else if (iSum == 2)
                return Items[indexRow].Tax[indexMonth];
            else
                return Items[indexRow].Sum[indexMonth];
        }

        /// <summary>
        /// Adds months 0 to dper−1 of one row for the array chosen by iSum, with the same mapping
        /// as AddSum. dper 0 returns 0, dper 3 adds slots 0, 1 and 2, and dper above 12 throws.
        /// </summary>
        public double GetSumPer(int indexRow, int dper, int iSum)
        {
            double dSum = 0;
            for (int i = 0; i < dper; i++)
            {
                if (iSum == 1)
                    dSum += Items[indexRow].Inv[i];
                else if (iSum == 2)
                    dSum += Items[indexRow].Tax[i];
                else
                    dSum += Items[indexRow].Sum[i];
            }
            return dSum;
        }

        /// <summary>
        /// Returns whatever CalcItog has built up so far; before any call every column reads 0.
        /// </summary>
        public double GetItog(int indexColumn)
        {
            return Itog[indexColumn];
        }
    }

    /// <summary>
    /// One row of SkeFss4: text and rate fields start as "" and 0, and the three amount arrays hold
    /// one slot per month for twelve months.
    /// </summary>
    public class SkeItemFss4
    {
        private const int CntMes = 12;
        public string NameOkved;
        public string NamePodr;
        public string Okved;
        public int ClassRiska;
        public double Tarif;
        public int Discount;
        public int Increase;
        public double Neobl;
        public double Costs;
        /// <summary>
        /// Sum, Inv and Tax share the same month index, and SkeFss4 picks among them with iSum 0, 1
        /// and 2.
        /// </summary>
        public double[] Sum = new double[CntMes];
        public double[] Inv = new double[CntMes];
        public double[] Tax=new double[CntMes];
        public SkeItemFss4()
        {
            NameOkved = "";
            NamePodr = "";
            Okved = "";
            ClassRiska = 0;
            Tarif = 0;
            Discount = 0;
            Increase = 0;
            for (int i = 0; i < CntMes; i++)
            {
                Sum[i] = 0;
                Inv[i] = 0;
                Tax[i] = 0;
            }
            Neobl = 0;
            Costs = 0;
        }
    }
}
