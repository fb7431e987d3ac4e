// Stand-in for the KZ host's DateRangeCollection (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public class DateRangeCollection<T>
    {
    }
}
