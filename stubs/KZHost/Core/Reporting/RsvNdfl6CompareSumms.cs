// Stand-in for the KZ host's RsvNdfl6CompareSumms (TelnoVik.KZ.Core.Reporting).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting
{
    public class RsvNdfl6CompareSumms
    {
    }
}
