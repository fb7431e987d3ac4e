// Stand-in for the KZ host's IOrderInfo (TelnoVik.KZ.Core.Orders): an order (приказ) and the persons it concerns.
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Orders
{
    public interface IOrderInfo
    {
        int Id { get; }
        int OrgId { get; }
        string Number { get; }
        DateTime Date { get; }
        OrderType Type { get; }
        string Description { get; }
        IEnumerable<IPersonMeta> PersonsMeta { get; }
        DateTime ModifiedTime { get; }
        int LastUserId { get; }
    }
}
