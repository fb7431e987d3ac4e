// Stand-in for the KZ host's INdflCompareService (TelnoVik.KZ.Core.Reporting).

namespace TelnoVik.KZ.Core.Reporting
{
    /// <summary>Comparison of 2-NDFL and 6-NDFL sums; the add-in implements it.</summary>
    public interface INdflCompareService
    {
        void CompareNdfl(ManagersCommon mgrsCommon, int year, string path);
    }
}
