/*
 * Registers two services that run the comparisons directly with caller-given parameters, without
 * showing a dialog. Both set FlagOrgAlreadySelectedNdfl6 to true before StartCompare.
 */
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM
{
    /// <summary>
    /// Запуск сверки сумм 2-НДФЛ и 6-НДФЛ
    /// </summary>
    [RegisterService("INdflCompareService")]
    internal class NdflCompareService : INdflCompareService
    {
        public void CompareNdfl(ManagersCommon mgrsCommon, int year, string path)
        {
            // The path goes into the comparator's static field, which later instances also see.
            new COM.NdflComparator.NdflComparator(mgrsCommon, year, path) { FlagOrgAlreadySelectedNdfl6 = true }.StartCompare();
        }
    }

    /// <summary>
    /// Запуск сверки сумм 6-НДФЛ и РСВ
    /// </summary>
    [RegisterService("INdflRsvCompareService")]
    internal class NdflRsvCompareService : INdflRsvCompareService
    {
        public void CompareNdflRsv(ManagersCommon mgrsCommon, ChecksumCompareOptions options)        
        {
            // The options object is used exactly as given, since no dialog fills it on this path.
            new NdflComparator.NdflRsvComparator(mgrsCommon, options) { FlagOrgAlreadySelectedNdfl6 = true }.StartCompare();
        }
    }
}
