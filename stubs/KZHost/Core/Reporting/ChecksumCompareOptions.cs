// Stand-in for the KZ host's ChecksumCompareOptions (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>What the 6-NDFL / RSV sum comparison reads: the reporting period, the folder and an optional organisation.</summary>
    public class ChecksumCompareOptions
    {
        public int Year { get; set; }

        /// <summary>Last month of the reporting period (3, 6, 9 or 12).</summary>
        public int Month { get; set; }

        /// <summary>Folder searched (with subfolders) for the report XML files.</summary>
        public string PackDirectory { get; set; }

        /// <summary>Organisation id in the enterprise list; 0 means every organisation.</summary>
        public int OrgId { get; set; }
    }
}
