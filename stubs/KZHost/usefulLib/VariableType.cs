// Stand-in for the KZ host's VariableType (usefulLib).
using System;
using System.Collections.Generic;

namespace usefulLib
{
    public static class VariableType
    {
    }
}
