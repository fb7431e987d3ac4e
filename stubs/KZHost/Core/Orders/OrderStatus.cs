// Stand-in for the KZ host's OrderStatus (TelnoVik.KZ.Core.Orders).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Orders
{
    public enum OrderStatus
    {
    }
}
