/*
 * Wraps a source accrual row, exposing its codes and flags read-only and adding slip values that
 * are set per row: months, sum, Rv, row type and order key. CheckRowHelper turns rows into name,
 * period and sum summaries, which feed the benefit and in-kind lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVik.KZ.COM.Checks.Enums;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Checks.CheckData
{
    internal class Row : ICloneable
    {
        public int IsMnim => RowNu.IsMnim;
        public bool IsNach => RowNu.IsNach;
        public int IspDoljn => RowNu.IspDoljn;
        public int PodrRaw => RowNu.PodrRaw;
        public int SubjectRaw => RowNu.SubjectRaw;
        public byte SrcRaw => RowNu.SrcRaw;
        public byte Src => RowNu.Src;
        public int Subject => RowNu.Subject;
        public string CodeLongName { get; set; }

        /// <summary>
        /// Both name forms begin with three spaces; only this one puts the external code before the
        /// long name.
        /// </summary>
        public string NuNameWithCode => $"   {ExtCode} {CodeLongName}";

        public string NuNameWithOutCode => "   " + CodeLongName;

        public string GetNuName(bool printNuExtCode)
        {
            return printNuExtCode ? NuNameWithCode : NuNameWithOutCode;
        }

        public DateTime PayDate { get; set; }
        /// <summary>
        /// Trailing spaces are trimmed, and a null short name becomes an empty string.
        /// </summary>
        public string CodeShortName => RowNu.CodeShortName?.TrimEnd() ?? "";
        public double ExtCodeE => RowNu.ExtCode;
        /// <summary>
        /// A positive recoded value overrides the source code; otherwise the double code is
        /// truncated, so 101.9 gives 101.
        /// </summary>
        public int ExtCode => ExtCodeRecoded > 0 ? ExtCodeRecoded : (int)ExtCodeE;
        public int ExtCodeRecoded { get; set; }
        public double IntCodeE => RowNu.IntCode;
        public int IntCode => (int)IntCodeE;
        private IRowNU RowNu { get; }

        public int Month { get; set; }
        public int MonthV { get; set; }
        public double Summ { get; set; }
        public double Rv { get; set; }
        public bool Merged { get; set; }

        public Row(IRowNU rowNu)
        {
            RowNu = rowNu;
        }

        public int OrderKey { get; set; }
        public CheckRowType CheckRowType { get; set; }

        public override string ToString()
        {
            return $" {ExtCode} Month:{Month} MonthV{MonthV} Rv:{Rv} Summ:{Summ} CheckRowType:{CheckRowType}  Merged:{Merged}";
        }

        /// <summary>
        /// The new Row shares the same source row object and copies every settable property, so the
        /// derived codes and flags come from that shared source.
        /// </summary>
        public object Clone()
        {
            return new Row(RowNu)
            {
                CodeLongName = this.CodeLongName,
                Month = this.Month,
                MonthV = this.MonthV,
                Summ = this.Summ,
                Rv = this.Rv,
                CheckRowType = this.CheckRowType,
                PayDate = this.PayDate,
                OrderKey = this.OrderKey,
                ExtCodeRecoded = this.ExtCodeRecoded,
                Merged = this.Merged
            };
        }
    }

    internal static class CheckRowHelper
    {
        /// <summary>
        /// Period converts the absolute month number to a date and formats it; Name always includes
        /// the external code.
        /// </summary>
        public static List<SummInfo> CastToSummInfos(this IEnumerable<Row> rows)
        {
            return rows.Select(row => new SummInfo
            {
                Name = row.NuNameWithCode,
                Period = DateTimeHelpers.AbsMonthToDate(row.Month).ToKMonthString(),
                Summ = row.Summ
            }).ToList();
        }
    }
}
