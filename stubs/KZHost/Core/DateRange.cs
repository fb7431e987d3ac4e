// Stand-in for the KZ host's DateRange (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public class DateRange
    {
    }
}
