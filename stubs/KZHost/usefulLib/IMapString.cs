// Stand-in for the KZ host's IMapString (usefulLib).
using System;
using System.Collections.Generic;

namespace usefulLib
{
    public interface IMapString
    {
    }
}
