// Stand-in for the KZ host's Progress and ProgressFlags (TelnoVik.KZ.Common): the progress window of a long job.
// Headless: the stages and steps are printed to standard output, and the job is never cancelled.
using System;

namespace TelnoVik.KZ.Common
{
    [Flags]
    public enum ProgressFlags
    {
        None = 0,
        /// <summary>The window offers a cancel button.</summary>
        CanCancel = 1,
        Default = CanCancel
    }

    public class Progress : IDisposable
    {
        private readonly uint _count;
        private uint _position;
        private bool _disposed;

        public Progress(uint count, string text = "", ProgressFlags flags = ProgressFlags.Default, string stage = null)
        {
            _count = count;
            Flags = flags;
            Stage = stage;
            Text = text ?? "";
            Console.WriteLine("Прогресс: " + (string.IsNullOrEmpty(stage) ? "" : stage + ": ") + Text + " (" + _count + ")");
        }

        public ProgressFlags Flags { get; }
        public string Stage { get; }
        public string Text { get; private set; }
        public uint Position => _position;

        /// <summary>Shows a new text; true when the user has cancelled (never, headless).</summary>
        public bool Update(string text)
        {
            Text = text ?? "";
            Console.WriteLine("Прогресс: " + Text);
            return false;
        }

        /// <summary>Moves to position and shows a new text; true when the user has cancelled (never, headless).</summary>
        public bool Update(uint position, string text)
        {
            _position = Math.Min(position, _count);
            Text = text ?? "";
            Console.WriteLine("Прогресс: " + Text + " (" + _position + " из " + _count + ")");
            return false;
        }

        /// <summary>One step further; true when the user has cancelled (never, headless).</summary>
        public bool Increment()
        {
            if (_position < _count)
                _position++;
            return false;
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            Console.WriteLine("Прогресс: готово");
        }
    }
}
