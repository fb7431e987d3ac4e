/*
 * Extension methods on ChecksRegistryItem split its CheckRows by CheckRowType into income,
 * deduction and pay groups, and AllSummZero joins the three groups to decide whether an item
 * carries any money. The boolean flags widen the income and deduction groups with extra row types.
 * Every result is a lazy LINQ query over CheckRows, so it reflects the rows at the time it is
 * enumerated.
 */
using System.Linq;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.COM.Checks.Enums;

namespace TelnoVik.KZ.COM.ChecksRegistry
{
    public static class ChecksRegistryItemHelper
    {
        /// <summary>
        /// Rows come out grouped by type, not in CheckRows order: all Income rows first, then Ost
        /// rows if takeOst, then NaturIncome and FssPay rows (interleaved as in CheckRows) if
        /// takeMnim.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IChecksRegistryCheckRow> GetIncomeRows(this ChecksRegistryItem item, bool takeOst, bool takeMnim)
        {
            var rows = item.CheckRows.Where(
                row => row.CheckRowType == CheckRowType.Income
            );
            if (takeOst)
            {
                rows = rows.Concat(item.CheckRows.Where(
                           row => row.CheckRowType == CheckRowType.Ost
                       ));
            }
            
            if (takeMnim)
            {
                rows = rows.Concat(item.CheckRows.Where(
                           row => row.CheckRowType == CheckRowType.NaturIncome
                             || row.CheckRowType == CheckRowType.FssPay
                       ));
            }
            return rows;
        }

        /// <summary>
        /// Unlike GetIncomeRows, the single filter keeps the original CheckRows order, so with
        /// takeDolg the Debt and Deduction rows stay mixed as stored.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<IChecksRegistryCheckRow> GetDeductionRows(this ChecksRegistryItem item, bool takeDolg)
        {
            
            var rows = item.CheckRows.Where(
                row => takeDolg ? row.CheckRowType == CheckRowType.Debt || row.CheckRowType == CheckRowType.Deduction : row.CheckRowType == CheckRowType.Deduction
            );
            return rows;
        }


        public static System.Collections.Generic.IEnumerable<IChecksRegistryCheckRow> GetPayRows(this ChecksRegistryItem item)
        {
            return item.CheckRows.Where(
                row => row.CheckRowType == CheckRowType.Pay
            );
        }

        /// <summary>
        /// One flag, takeOstDolg, adds both Ost income rows and Debt deduction rows. Absolute
        /// values are summed so opposite amounts cannot cancel: rows of 100 and -100 give 200, not
        /// zero. The 0.001 threshold absorbs floating-point noise: rows of 0.0004 and -0.0004 give
        /// 0.0008 and count as zero. An item with no rows sums to 0 and also counts as zero.
        /// </summary>
        public static bool AllSummZero(this ChecksRegistryItem item, bool takeOstDolg, bool takeMnim)
        {
            var total = item.GetIncomeRows(takeOstDolg, takeMnim).Concat(item.GetDeductionRows(takeOstDolg)).Concat(item.GetPayRows()).Sum(p => System.Math.Abs(p.Summ));
            return total < 0.001;
        }
    }

}
