// Stand-in for the KZ host's OrderType (TelnoVik.KZ.Core.Orders).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Orders
{
    public enum OrderType
    {
    }
}
