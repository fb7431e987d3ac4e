// Stand-in for the KZ host's RegisterServiceAttribute (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public class RegisterServiceAttribute : Attribute
    {
    }
}
