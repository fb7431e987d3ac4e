// Stand-in for the KZ host's INdflRsvCompareService (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>Comparison of 6-NDFL and RSV sums; the add-in implements it.</summary>
    public interface INdflRsvCompareService
    {
        void CompareNdflRsv(ManagersCommon mgrsCommon, ChecksumCompareOptions options);
    }
}
