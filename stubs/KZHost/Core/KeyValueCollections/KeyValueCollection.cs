// Stand-in for the KZ host's KeyValueCollection (TelnoVik.KZ.Core.KeyValueCollections).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.KeyValueCollections
{
    public class KeyValueCollection
    {
    }
}
