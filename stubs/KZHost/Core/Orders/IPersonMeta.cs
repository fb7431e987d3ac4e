// Stand-in for the KZ host's IPersonMeta (TelnoVik.KZ.Core.Orders).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Orders
{
    public interface IPersonMeta
    {
    }
}
