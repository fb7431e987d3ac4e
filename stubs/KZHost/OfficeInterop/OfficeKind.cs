// Stand-in for the KZ host's OfficeKind (TelnoVik.KZ.OfficeInterop).
using System;

namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>
    /// The office program that workbooks are handed to. The stand-in writes every workbook itself (NPOI) in
    /// Excel's file formats, whatever kind is chosen.
    /// </summary>
    [Flags]
    public enum OfficeKind
    {
        None = 0,
        Excel = 1,
        OpenOffice = 2,
        /// <summary>Workbooks are built as files, without an office program.</summary>
        EPPCore = 4,
        /// <summary>The same as EPPCore (the older name).</summary>
        Epp = EPPCore
    }
}
