// Stand-in for the KZ host's OrderType (TelnoVik.KZ.Core.Orders).
namespace TelnoVik.KZ.Core.Orders
{
    public enum OrderType
    {
        Other = 0,
        Hire = 1,
        Transfer = 2,
        Dismissal = 3,
        Vacation = 4
    }
}
