// Stand-in for the KZ host's IRange (TelnoVik.KZ.OfficeInterop).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.OfficeInterop
{
    public interface IRange
    {
    }
}
