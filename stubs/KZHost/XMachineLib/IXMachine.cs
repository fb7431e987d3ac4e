// Stand-in for the KZ host's IXMachine (XMachineLib).
using System;
using System.Collections.Generic;

namespace XMachineLib
{
    public interface IXMachine
    {
    }
}
