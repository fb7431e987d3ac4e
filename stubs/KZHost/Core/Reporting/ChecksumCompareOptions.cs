// Stand-in for the KZ host's ChecksumCompareOptions (TelnoVik.KZ.Core.Reporting).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting
{
    public class ChecksumCompareOptions
    {
    }
}
