/*
 * Read-only comparator options: a pack directory, the period's begin and end dates, and the
 * UseKzData flag.
 */
namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    public interface IComparatorOptions
    {
        string PackDirectory { get; }
        System.DateTime PeriodBegin { get; }
        System.DateTime PeriodEnd { get; }
        bool UseKzData { get; }
    }
}
