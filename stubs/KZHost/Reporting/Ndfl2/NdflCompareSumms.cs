// Stand-in for the KZ host's NdflCompareSumms (TelnoVik.KZ.Reporting.Ndfl2).
using System.Collections.Generic;
using KZ.Reporting.Ndfl2;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    /// <summary>The 6-NDFL section 1 totals of one organisation, gathered from its 2-NDFL or 6-NDFL files.</summary>
    public class NdflCompareSumms
    {
        /// <summary>"ИНН/КПП/ОКТМО" of the organisation's separate report.</summary>
        public string KeyOrganization { get; set; }

        public string NameOrganization { get; set; }

        public ТипОбобщПоказ ОбобщПоказ { get; set; }

        /// <summary>The documents folded into ОбобщПоказ, one per key, each with the sums it added.</summary>
        public List<KeyCorrInformation> LKeyCorr { get; set; }

        /// <summary>Set once the entry has been printed against its counterpart.</summary>
        public bool AlreadyCompared { get; set; }
    }
}
