/*
 * A work-period row: a code plus a date range, printed as code followed by "с start по end". An
 * empty start prints as a blank date mask, and an end later than Consts.MaxAllowedDate prints as
 * "н.в.".
 */
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    public class StagItem
    {
        public string CombineExternCode { get; set; }

        public DateRange CombinePeriod { get; set; }

        public string PeriodAsString
        {
            get
            {
                var start = CombinePeriod.Start.IsEmpty() ? "  .  .    " : CombinePeriod.Start.ToString("dd.MM.yyy");
                var end = CombinePeriod.End > Consts.MaxAllowedDate ? "н.в." : CombinePeriod.End.ToString("dd.MM.yyy");
                return "\"с " + start + " по " + end + "\"";
            }
        }

        public override string ToString()
        {
            return CombineExternCode + ": " + PeriodAsString;
        }
    }
}
