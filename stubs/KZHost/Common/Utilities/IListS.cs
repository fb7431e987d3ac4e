// Stand-in for the KZ host's IListS (TelnoVik.KZ.Common.Utilities).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common.Utilities
{
    public interface IListS
    {
    }
}
