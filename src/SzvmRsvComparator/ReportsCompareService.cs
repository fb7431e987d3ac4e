/*
 * Runs the comparison by building a new ComparatorReport from the given managers on each call and
 * passing it the options; no state is kept between calls.
 */
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    [RegisterService("IReportsCompareService")]
    class ReportsCompareService : IReportsCompareService
    {
        public void CompareSzvmRsvSzvStag(ManagersCommon mgrsCommon, ReportsCompareOptions options)
        {
            var comparator = new ComparatorReport(mgrsCommon);
			comparator.ReadInfFromFilesWithParameters(options);
        }
    }
}
