// Stand-in for the KZ host's Win32Helpers (TelnoVik.KZ.Controls): makes the window active in the application the
// owner of a dialog, so that the dialog stays above it.
using System.Linq;
using System.Windows;

namespace TelnoVik.KZ.Controls
{
    public static class Win32Helpers
    {
        /// <summary>Sets window.Owner to the application's active window; nothing when there is none (headless).</summary>
        public static void SetActiveWindowAsOwner(this Window window)
        {
            var application = Application.Current;
            if (window == null || application == null)
                return;
            var active = application.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && !ReferenceEquals(w, window));
            if (active != null)
                window.Owner = active;
        }
    }
}
