// Stand-in for the KZ host's PageOrientation (TelnoVik.KZ.OfficeInterop).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.OfficeInterop
{
    public enum PageOrientation
    {
        Portrait, Landscape
    }
}
