// Stand-in for the KZ host's PersistentCallAttribute (TelnoVik.KZ.Core): marks a property setter of a dialog's options
// whose value the host keeps with the saved options. The stand-in's options are saved by the add-in itself, so the
// mark carries no behaviour of its own.
using System;

namespace TelnoVik.KZ.Core
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public class PersistentCallAttribute : Attribute
    {
    }
}
