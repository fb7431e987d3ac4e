// Stand-in for the KZ host's OrderStatus (TelnoVik.KZ.Core.Orders): the state of an order for one person.
namespace TelnoVik.KZ.Core.Orders
{
    public enum OrderStatus
    {
        Draft = 0,
        Signed = 1,
        Executed = 2,
        Error = 3
    }
}
