// Stand-in for the KZ host's CfgFile (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public enum CfgFile
    {
    }
}
