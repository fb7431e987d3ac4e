// Stand-in for the KZ host's KZApp (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public class KZApp : IKZ
    {
    }
}
