// Stand-in for the KZ host's IReference (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public interface IReference<TKey, TValue>
    {
    }
}
