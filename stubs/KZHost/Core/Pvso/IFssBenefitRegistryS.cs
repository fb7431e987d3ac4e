// Stand-in for the KZ host's IFssBenefitRegistryS (TelnoVik.KZ.Core.Pvso).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core.Pvso
{
    public interface IFssBenefitRegistryS
    {
    }
}
