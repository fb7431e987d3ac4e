/*
 * Four lists of worksheet ranges, grouped by the formatting they are to receive: merged cells,
 * italic, bold and underline. The constructor starts each list empty, so callers can add ranges
 * without null checks.
 */
using System.Collections.Generic;
using TelnoVik.KZ.OfficeInterop;

namespace TelnoVik.KZ.COM.Checks.Helpers
{
    internal class WshFormattingOptions
    {
        public WshFormattingOptions()
        {
            CellsMergedRanges = new List<IRange>();
            FontItalicRanges = new List<IRange>();
            FontBoldRanges = new List<IRange>();
            FontUnderlineRanges = new List<IRange>();
        }

        public List<IRange> CellsMergedRanges { get; set; }
        public List<IRange> FontItalicRanges { get; set; }
        public List<IRange> FontBoldRanges { get; set; }
        public List<IRange> FontUnderlineRanges { get; set; }
    }
}
