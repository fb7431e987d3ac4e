// Stand-in for the KZ host's TMultiSelect (usefulLib): the flags of the host's file dialogs.
using System;

namespace usefulLib
{
    [Flags]
    public enum TMultiSelect
    {
        None = 0,
        /// <summary>Several files may be chosen.</summary>
        IsMultiSelect = 1
    }
}
