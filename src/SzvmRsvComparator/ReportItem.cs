/*
 * One person-month found in one report but missing from the other, plus data filled in later from
 * personal accounts. Equality and hashing both come from ToString, that is the SNILS text and the
 * month. Items from different files or lists with the same person and month therefore count as
 * equal. HasError, Message, WarningMessage and ErrorMessage all depend on DataType. Period must be
 * set before Month, AbsMonth, ToString or hashing is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.Common.Utilities;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    internal class ReportItem: IEquatable<ReportItem>
    {
        /// <summary>
        /// NotDefined is the default value; such items never give an error or a warning.
        /// </summary>
        public enum ReportDataType
        {
            NotDefined,
            Szvm,
            Rsv
        }

        public ReportDataType DataType { get; set; }
        public Comparator.ActionType ActionType { get; set; }
        public PersonItem PersonItem { get; set; }
        public DateRange Period { get; set; }
        public string Month { get { return Period.Start.ToKMonthString(); } }
        public int AbsMonth { get { return Period.Start.ToAbsMonth(); } }
        public string SourceFileName { get; set; }
        public IList<StagItem> StagRows { get; set; }

        public bool Equals(ReportItem other)
        {
            if (other == null)
                return false;
            // Compares the hash codes, which come from the SNILS and month text.
            return GetHashCode() == other.GetHashCode();
        }

        public override string ToString()
        {
            return "СНИЛС:" + PersonItem.Snils + " месяц:" + Month;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            var other = obj as ReportItem;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public bool HasError
        {
            get
            {
                // An SZV-M item is an error when accruals were found for its month. An RSV item is
                // an error when a loaded work period overlaps its month; a null StagRows means no
                // error.
                switch (DataType)
                {
                    case ReportItem.ReportDataType.Szvm:
                        return HaveSumms;
                    case ReportItem.ReportDataType.Rsv:
                        return StagRows != null && StagRows.Any(row => row.CombinePeriod.IsOverlaps(Period));
                    default:
                        return false;
                }
                
            }
        }

        public string Message
        {
            get
            {
                    // Returns the error text when HasError is true, otherwise the warning, which
                    // may be empty.
                    return HasError ? ErrorMessage : WarningMessage;
            }
        }

        public string WarningMessage
        {
            get
            {
                switch (DataType)
                {
                    case ReportDataType.Szvm:
                        // A warning only appears when the account data could not be loaded.
                        if (!LsDataLoaded)
                            return "не удалось получить данные о начислениях";
                        return "";
                    case ReportDataType.Rsv:
                        if (!LsDataLoaded)
                            return "не удалось получить данные о рабочих периодах";
                        return "";
                }
                return "";
            }
        }

        public string ErrorMessage
        {
                get
                {
                    if (!HasError) 
                        return "";
                    switch (DataType)
                    {
                        case ReportDataType.Szvm:
                            // TotalSumm is printed with two decimals, e.g. 1234.5 becomes
                            // "1234.50" in the current culture's notation.
                            return string.Format("в \"{0}\" есть начисления на сумму \"{1:F2}\", которые не отражены в разделе 3 РСВ", Month, TotalSumm);
                        case ReportDataType.Rsv:
                            // The overlapping rows are found again here. NounAfterNumeral picks
                            // one of the three word forms to suit rows.Count, and the rows are
                            // listed through AsString.
                            var rows = StagRows.Where(row => row.CombinePeriod.IsOverlaps(Period)).ToList();
                            return string.Format("в \"{0}\" {1} \"{2}\" {3}: {4}", Month,
                                                 NounAfterNumeral.Noun(rows.Count, "обнаружен", "обнаружено", "обнаружено"),
                                                  rows.Count,
                                                 NounAfterNumeral.Noun(rows.Count, "рабочий период", "рабочих периода", "рабочих периодов"),
                                                 rows.AsString());
                    }
                    return "";
                }
            }

        public bool LsDataLoaded { get; set; }
        public double TotalSumm { get; set; }
        public bool HaveSumms { get; set; }
    }
}
