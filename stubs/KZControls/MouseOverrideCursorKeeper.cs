// Stand-in for the KZ host's MouseOverrideCursorKeeper (TelnoVik.KZ.Controls): shows the given mouse cursor over the
// whole application until it is disposed of, then restores the previous one.
using System;
using System.Windows.Input;

namespace TelnoVik.KZ.Controls
{
    public sealed class MouseOverrideCursorKeeper : IDisposable
    {
        private readonly Cursor _previous;

        public MouseOverrideCursorKeeper(Cursor cursor)
        {
            _previous = Mouse.OverrideCursor;
            Mouse.OverrideCursor = cursor;
        }

        public void Dispose()
        {
            Mouse.OverrideCursor = _previous;
        }
    }
}
