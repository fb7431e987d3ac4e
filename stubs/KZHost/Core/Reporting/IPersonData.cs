// Stand-in for the KZ host's IPersonData (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>Marks a record type that a report's table rows are read into (the bank programs' person data).</summary>
    public interface IPersonData
    {
    }
}
