// Stand-in for the KZ host's IPvsoExtraRowset, PvsoExtraRowset and PvsoExtraRow (TelnoVik.KZ.Fss.Pvso.ComVisibleData):
// the extra rows a script fills for the claims of a PVSO file, row N belonging to claim N (row 0 unused).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Fss.Pvso.ComVisibleData
{
    [ComVisible(true)]
    public interface IPvsoExtraRowset
    {
        IList<PvsoExtraRow> ExtraRows { get; }

        /// <summary>The row of that number, for scripts.</summary>
        PvsoExtraRow GetRow(int index);
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PvsoExtraRowset : IPvsoExtraRowset
    {
        public IList<PvsoExtraRow> ExtraRows { get; } = new List<PvsoExtraRow>();

        public PvsoExtraRow GetRow(int index)
        {
            return ExtraRows[index];
        }
    }

    /// <summary>One extra line printed with a claim: a caption and its value.</summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PvsoExtraRow
    {
        public string Name { get; set; } = "";
        public string Value { get; set; } = "";
    }
}
