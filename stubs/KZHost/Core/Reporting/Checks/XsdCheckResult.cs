// Stand-in for the KZ host's XsdCheckResult (TelnoVik.KZ.Core.Reporting.Checks).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting.Checks
{
    public class XsdCheckResult
    {
    }
}
