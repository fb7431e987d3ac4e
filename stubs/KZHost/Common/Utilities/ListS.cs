// Stand-in for the KZ host's ListS (TelnoVik.KZ.Common.Utilities).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common.Utilities
{
    public class ListS<T> : IListS
    {
    }
}
