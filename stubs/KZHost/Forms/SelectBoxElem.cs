// Stand-in for the KZ host's SelectBoxElem (TelnoVik.KZ.Forms).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Forms
{
    public class SelectBoxElem
    {
    }
}
