// Stand-in for the KZ host's Rsv2017HelperCompare (TelnoVik.KZ.Reporting.Rsv2017).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Reporting.Rsv2017
{
    public class Rsv2017HelperCompare
    {
    }
}
