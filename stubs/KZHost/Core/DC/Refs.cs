// Stand-in for the KZ host's Refs (TelnoVik.KZ.Core.DC): the host's editable references.
using System;

namespace TelnoVik.KZ.Core.DC
{
    public static class Refs
    {
        public static EnterprisesRef Enterprises { get; } = new EnterprisesRef();
    }

    /// <summary>The enterprises of KZ_HOME/enterprises.ini.</summary>
    public class EnterprisesRef
    {
        /// <summary>An editor of the enterprises; the host refreshes its lists when an editor is disposed.</summary>
        public EnterprisesEditor GetEditor()
        {
            return new EnterprisesEditor();
        }
    }

    /// <summary>
    /// The stand-in's lists (enterprises, accounts) are read from the KZ_HOME files on every use, so disposing the
    /// editor has nothing left to refresh.
    /// </summary>
    public class EnterprisesEditor : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
