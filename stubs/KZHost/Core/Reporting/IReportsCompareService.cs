// Stand-in for the KZ host's IReportsCompareService (TelnoVik.KZ.Core.Reporting).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting
{
    public interface IReportsCompareService
    {
    }
}
