// Stand-in for the KZ host's ISumElem (TelnoVik.KZ.Common).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common
{
    public interface ISumElem
    {
    }
}
