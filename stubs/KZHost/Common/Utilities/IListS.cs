// Stand-in for the KZ host's IListS (TelnoVik.KZ.Common.Utilities): the COM face of a list handed to scripts.
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.Common.Utilities
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IListS
    {
        int Count { get; }
        /// <summary>The element at a 0-based index.</summary>
        object Item(int index);
        void Add(object item);
    }
}
