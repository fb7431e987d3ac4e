// Stand-in for the KZ host's IKeyValueCollections (usefulLib).
using System;
using System.Collections.Generic;

namespace usefulLib
{
    public interface IKeyValueCollections
    {
    }
}
