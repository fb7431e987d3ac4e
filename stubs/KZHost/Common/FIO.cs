// Stand-in for the KZ host's FIO (TelnoVik.KZ.Common).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common
{
    public class FIO
    {
    }
}
