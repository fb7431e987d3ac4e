// Stand-in for the KZ host's TableFieldSerializationParams (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public enum TableFieldSerializationParams
    {
        None, MustSerializeByChange, Full
    }
}
