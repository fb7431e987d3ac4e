// Stand-in for the KZ host's DisposableList (TelnoVik.KZ.Common.Utilities): a list that disposes of its elements.
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Common.Utilities
{
    public class DisposableList<T> : List<T>, IDisposable
    {
        /// <summary>Disposes of the elements, the last added first, and empties the list.</summary>
        public void Dispose()
        {
            for (var i = Count - 1; i >= 0; i--)
                (this[i] as IDisposable)?.Dispose();
            Clear();
        }
    }
}
