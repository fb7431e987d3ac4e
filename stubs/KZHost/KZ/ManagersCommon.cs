// Stand-in for the KZ host's ManagersCommon (TelnoVik.KZ).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ
{
    public class ManagersCommon
    {
    }
}
