// Stand-in for the KZ host's INdfl6Compare (TelnoVik.KZ.Reporting.Ndfl2).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Reporting.Ndfl2
{
    public interface INdfl6Compare
    {
    }
}
