// Stand-in for the KZ host's TrStagValue (TelnoVik.KZ.Core.PFR.Seniority).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.PFR.Seniority
{
    public class TrStagValue
    {
    }
}
