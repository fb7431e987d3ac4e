// Stand-in for the KZ host's InsuredPersonType (TelnoVik.KZ.FSS.ELN.Sedo.Messages).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.FSS.ELN.Sedo.Messages
{
    public class InsuredPersonType
    {
    }
}
