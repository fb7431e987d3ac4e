// Stand-in for the KZ host's Progress (TelnoVik.KZ.Common).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common
{
    public class Progress : IDisposable
    {
        public void Dispose() { }
    }
}
