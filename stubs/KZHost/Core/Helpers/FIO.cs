// Stand-in for the KZ host's FIO (TelnoVik.KZ.Core.Helpers).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Helpers
{
    public class FIO
    {
    }
}
