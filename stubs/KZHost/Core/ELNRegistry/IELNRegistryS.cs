// Stand-in for the KZ host's IELNRegistryS (TelnoVik.KZ.Core.ELNRegistry).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.ELNRegistry
{
    public interface IELNRegistryS
    {
    }
}
