// Stand-in for the KZ host's Ndfl2Printer (TelnoVik.KZ.Reporting.Ndfl2).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    public class Ndfl2Printer
    {
    }
}
