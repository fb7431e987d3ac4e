/*
 * Holds everything gathered for one pay slip: the month, the header, tax and timesheet info, and
 * the flat list of rows to print. The income, deduction and payment lists, the benefit and in-kind
 * summaries, and the balance and debt totals are not stored. Each is filtered from RowsForPrint by
 * row type every time it is read, so RowsForPrint must be set before any of them is used. Grouped
 * sections are kept separately in CheckParts, ordered by an integer key.
 */
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Checks.Enums;

namespace TelnoVik.KZ.COM.Checks.CheckData
{
    internal class CheckContext 
    {
        public int CheckMonth { get; set; }
        public Head Head { get; set; }

        public List<NalogInfo> NdlfInfos { get; set; }
        public List<NalogInfo> NalogInfos { get; set; }
        public List<TabelInfo> TabelInfos { get; set; }

        public List<Row> RowsForPrint { get; set; }

        /// <summary>
        /// Each list property runs a fresh LINQ filter and returns a new list, so adding to or
        /// removing from the returned list does not change RowsForPrint.
        /// </summary>
        public List<Row> RowsN
        {
            get { return RowsForPrint.Where(p => p.CheckRowType == CheckRowType.Income).ToList(); }
        }

        public List<Row> RowsU
        {
            get { return RowsForPrint.Where(p => p.CheckRowType == CheckRowType.Deduction).ToList(); }
        }

        public List<Row> RowsV
        {
            get { return RowsForPrint.Where(p => p.CheckRowType == CheckRowType.Pay).ToList(); }
        }

        public List<SummInfo> FssPays
        {
            get { return CheckRowHelper.CastToSummInfos(RowsForPrint.Where(row => row.CheckRowType == CheckRowType.FssPay)); }
        }

        public List<SummInfo> NaturIncome
        {
            get { return CheckRowHelper.CastToSummInfos(RowsForPrint.Where(row => row.CheckRowType == CheckRowType.NaturIncome)); }
        }

        public int CountParts
        {
            get { return CheckParts.Count; }
        }

        /// <summary>
        /// The opening balance sums Ost rows whose MonthV equals the slip month, and OstOut takes
        /// rows whose MonthV is one greater. For example, slip month 5 picks MonthV 5 for OstIn and
        /// MonthV 6 for OstOut. DolgIn and DolgOut apply the same rule to Debt rows.
        /// </summary>
        public double OstIn
        {
            get { return RowsForPrint.Where(p => p.CheckRowType == CheckRowType.Ost && CheckMonth == p.MonthV).Sum(p => p.Summ); }
        }

        public double OstOut
        {
            get { return RowsForPrint.Where(p => p.CheckRowType == CheckRowType.Ost && CheckMonth == p.MonthV - 1).Sum(p => p.Summ); }
        }

        public double DolgIn
        {
            get { return RowsForPrint.Where(p => p.CheckRowType == CheckRowType.Debt && CheckMonth == p.MonthV).Sum(p => p.Summ); }
        }

        public double DolgOut
        {
            get { return RowsForPrint.Where(p => p.CheckRowType == CheckRowType.Debt && CheckMonth == p.MonthV - 1).Sum(p => p.Summ); }
        }


        /// <summary>
        /// SortedList keeps parts in key order, so CountParts and iteration follow the keys, and
        /// Add throws on a duplicate key.
        /// </summary>
        public readonly SortedList<int, CheckPart> CheckParts =new SortedList<int, CheckPart>();



        /// <summary>
        /// True when the slip has no rows at all; like the filters above, it requires RowsForPrint
        /// to be non-null.
        /// </summary>
        public bool CheckIsNull
        {
            get { return RowsForPrint.Count < 1; }
        }
    }
}

namespace TelnoVik.KZ.COM.Checks.CheckData
{
    public class NalogInfo
    {
        public string Name { get; set; }
        public double SummMonth { get; set; }
        public double SummYear { get; set; }
    }

    public class TabelInfo
    {
        public string Caption
        {
            get { return "Табель(" + DolgnName + ")"; }
        }

        public string TabelAsString { get; set; }
        public int DolgnCombine { get; set; }
        public string DolgnExtCode { get; set; }
        public string DolgnName { get; set; }
        public string DaysWorked { get { return string.Format("отработано дней: {0} (из {1})", Frv, Nrv); } }
        public double Nrv { get; set; }
        public double Frv { get; set; }
    }

    public class SummInfo
    {
        public string Name { get; set; }
        public string Period { get; set; }
        public double Summ { get; set; }
    }
}
