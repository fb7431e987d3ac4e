// Stand-in for the KZ host's IKTable (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public interface IKTable
    {
    }
}
