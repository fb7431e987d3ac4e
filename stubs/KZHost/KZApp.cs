// Stand-in for the KZ host's KZApp (TelnoVik.KZ).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ
{
    public class KZApp : Core.IKZ
    {
    }
}
