// Stand-in for the KZ host's IWorkbook (TelnoVik.KZ.OfficeInterop).
using System;

namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>
    /// A workbook held in memory. Headless, "shown to the user" means written to a file: a workbook made
    /// visible or detached with changes that were not saved is written under KZ_HOME/out and the path printed.
    /// Dispose without Detach drops unsaved changes, as closing the office program would.
    /// </summary>
    public interface IWorkbook : IDisposable
    {
        /// <summary>Window title.</summary>
        string Caption { get; set; }

        /// <summary>The file the workbook was opened from or last saved to; empty for a new unsaved one.</summary>
        string FileName { get; }

        bool Visible { get; set; }
        int WorksheetsCount { get; }
        IWorksheet ActiveWorksheet { get; }

        /// <summary>By 1-based position.</summary>
        IWorksheet GetWorksheet(int number);

        /// <summary>By tab name; throws when there is no such sheet.</summary>
        IWorksheet GetWorksheet(string name);

        /// <summary>A new empty sheet after the last one.</summary>
        IWorksheet AppendWorksheet(string name);

        void DeleteWorksheet(int number);
        void ShowGrid(bool show);

        /// <summary>Saves to path, the format chosen by its extension (.xls/.xlt binary, .xlsx/.xltx/.xlsm Open XML).</summary>
        void SaveAs(string path, OverwriteMode mode);

        /// <summary>Closes without saving.</summary>
        void Close();

        /// <summary>Leaves the workbook to the user: shown (written out, see above) and no longer closed by Dispose.</summary>
        void Detach();
    }
}
