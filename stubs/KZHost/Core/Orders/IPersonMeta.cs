// Stand-in for the KZ host's IPersonMeta (TelnoVik.KZ.Core.Orders): one person of an order.
using System;

namespace TelnoVik.KZ.Core.Orders
{
    public interface IPersonMeta
    {
        int Id { get; }
        PersonId PersonId { get; }
        int PodrId { get; }
        int DoljnId { get; }
        OrderStatus Status { get; }
        DateTime ModifiedTime { get; }
        int LastUserId { get; }
        /// <summary>The error of carrying the order out for the person; "" when there is none.</summary>
        string Error { get; }
    }
}
