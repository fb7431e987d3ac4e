// Stand-in for the KZ host's IVidInfo (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public interface IVidInfo
    {
    }
}
