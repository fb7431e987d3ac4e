using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>
    /// Plays the user at the add-in's modal WinForms dialogs: a timer on the test's thread (the modal dialog's message
    /// loop runs it) hands the topmost open form to each step in turn; a step returns true when it is done. Steps left
    /// undone after the time limit close every open form, so a test fails instead of hanging.
    /// </summary>
    internal sealed class UiDriver : IDisposable
    {
        private readonly Queue<Func<Form, bool>> _steps;
        private readonly Timer _timer = new Timer { Interval = 150 };
        private readonly DateTime _deadline = DateTime.Now.AddSeconds(20);

        public UiDriver(params Func<Form, bool>[] steps)
        {
            _steps = new Queue<Func<Form, bool>>(steps);
            _timer.Tick += (s, e) => Tick();
            _timer.Start();
        }

        public bool Done => _steps.Count == 0;

        public static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public static T Find<T>(Form form, Func<T, bool> match = null) where T : Control =>
            All(form).OfType<T>().FirstOrDefault(c => match == null || match(c));

        private void Tick()
        {
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
            if (_steps.Count == 0)
            {
                _timer.Stop();
                return;
            }
            if (DateTime.Now > _deadline)
            {
                _timer.Stop();
                foreach (var open in Application.OpenForms.Cast<Form>().ToList())
                    open.Close();
                return;
            }
            if (form == null)
                return;
            _timer.Stop();
            try
            {
                if (_steps.Peek()(form))
                    _steps.Dequeue();
            }
            finally
            {
                _timer.Start();
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
