// Stand-in for the KZ host's IMainManagerS (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>
    /// The main manager of one report kind, handed to the host by MainManagersFactory; the add-in
    /// itself calls no member of it.
    /// </summary>
    public interface IMainManagerS
    {
    }
}
