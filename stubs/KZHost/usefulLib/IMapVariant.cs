// Stand-in for the KZ host's IMapVariant (usefulLib).
using System;
using System.Collections.Generic;

namespace usefulLib
{
    public interface IMapVariant
    {
    }
}
