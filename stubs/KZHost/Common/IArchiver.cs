// Stand-in for the KZ host's IArchiver (TelnoVik.KZ.Common).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common
{
    public interface IArchiver
    {
    }
}
