// Stand-in for the KZ host's IServiceProviderT (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public interface IServiceProviderT
    {
    }
}
