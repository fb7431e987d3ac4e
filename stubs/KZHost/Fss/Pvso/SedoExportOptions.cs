// Stand-in for the KZ host's SedoExportOptions (TelnoVik.KZ.Fss.Pvso).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Fss.Pvso
{
    public class SedoExportOptions
    {
    }
}
