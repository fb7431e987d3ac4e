// Stand-in for the KZ host's IPvsoExtraRowset (TelnoVik.KZ.Fss.Pvso.ComVisibleData).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Fss.Pvso.ComVisibleData
{
    public interface IPvsoExtraRowset
    {
    }
}
