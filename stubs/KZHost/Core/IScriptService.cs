// Stand-in for the KZ host's IScriptService (TelnoVik.KZ.Core): the host's script machine and script objects.
using XMachineLib;

namespace TelnoVik.KZ.Core
{
    public interface IScriptService
    {
        IXMachine GetXMachine();

        /// <summary>A new script object of the kind T (IAdres, IMapVariant, ...).</summary>
        T CreateScriptObject<T>();
    }
}
