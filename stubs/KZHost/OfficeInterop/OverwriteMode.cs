// Stand-in for the KZ host's OverwriteMode (TelnoVik.KZ.OfficeInterop).
namespace TelnoVik.KZ.OfficeInterop
{
    /// <summary>What IWorkbook.SaveAs does with a file that already exists.</summary>
    public enum OverwriteMode
    {
        /// <summary>Asks the user first; headless, the default answer "yes" is taken and the question printed.</summary>
        Overwrite,
        /// <summary>Replaces the file without asking.</summary>
        Always,
        /// <summary>Replaces the file without asking, also when it is read-only.</summary>
        ForceOverwrite,
        /// <summary>Replaces the file without asking.</summary>
        OverwriteWithoutUserConfirmation
    }
}
