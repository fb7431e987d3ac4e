// Stand-in for the KZ host's IPrnTable (usefulLib).
using System;
using System.Collections.Generic;

namespace usefulLib
{
    public interface IPrnTable
    {
    }
}
