// Stand-in for the KZ host's IMainManagerS (TelnoVik.KZ.Core.Reporting).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Reporting
{
    public interface IMainManagerS
    {
    }
}
