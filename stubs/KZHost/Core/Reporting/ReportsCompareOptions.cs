// Stand-in for the KZ host's ReportsCompareOptions (TelnoVik.KZ.Core.Reporting).
using System;

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>What the SZV-M / SZV-STAZH / RSV comparison reads: the report types, the folder and the period.</summary>
    public class ReportsCompareOptions
    {
        public bool NeedCompareSzvM { get; set; }

        public bool NeedCompareSzvStag { get; set; }

        public bool NeedCompareRsv { get; set; }

        /// <summary>Folder searched (with subfolders) for the report XML files.</summary>
        public string PackDirectory { get; set; }

        public DateTime PeriodBegin { get; set; }

        public DateTime PeriodEnd { get; set; }
    }
}
