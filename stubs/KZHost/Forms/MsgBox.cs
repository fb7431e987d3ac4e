// Stand-in for the KZ host's MsgBox (TelnoVik.KZ.Forms).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Forms
{
    public static class MsgBox
    {
    }
}
