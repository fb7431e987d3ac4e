// Stand-in for the KZ host's KTable (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public class KTable : IDisposable
    {
        public void Dispose() { }
    }
}
