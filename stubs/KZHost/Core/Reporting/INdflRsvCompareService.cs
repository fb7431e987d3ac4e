// Stand-in for the KZ host's INdflRsvCompareService (TelnoVik.KZ.Core.Reporting).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting
{
    public interface INdflRsvCompareService
    {
    }
}
