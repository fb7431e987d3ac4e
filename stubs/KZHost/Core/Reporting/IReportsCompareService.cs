// Stand-in for the KZ host's IReportsCompareService (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>Comparison of SZV-M, SZV-STAZH and RSV files; the add-in implements it.</summary>
    public interface IReportsCompareService
    {
        void CompareSzvmRsvSzvStag(ManagersCommon mgrsCommon, ReportsCompareOptions options);
    }
}
