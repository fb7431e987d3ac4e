// Stand-in for the KZ host's TCodePage (usefulLib).
using System;
using System.Collections.Generic;

namespace usefulLib
{
    public struct TCodePage
    {
    }
}
