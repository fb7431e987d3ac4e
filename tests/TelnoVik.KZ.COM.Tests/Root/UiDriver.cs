using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>
    /// Plays the user at the add-in's modal WinForms dialogs: a timer on the test's thread (the modal dialog's message
    /// loop runs it) hands the topmost open form to each step in turn; a step returns true when it is done, false to be
    /// tried again on the next tick. A step that opens another modal window (a question on closing) leaves the next step
    /// to answer it. Steps left undone after the time limit close every open form, so a test fails instead of hanging.
    /// </summary>
    internal sealed class UiDriver : IDisposable
    {
        private readonly LinkedList<Func<Form, bool>> _steps;
        private readonly Timer _timer = new Timer { Interval = 150 };
        private readonly DateTime _deadline = DateTime.Now.AddSeconds(20);

        public UiDriver(params Func<Form, bool>[] steps)
        {
            _steps = new LinkedList<Func<Form, bool>>(steps);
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
            // The step runs from the form's message queue, not inside the tick, so that the timer (which does not fire
            // again while its tick runs) still ticks in a modal loop that the step opens.
            var step = _steps.First.Value;
            _steps.RemoveFirst();
            form.BeginInvoke(new Action(() =>
            {
                if (!step(form))
                    _steps.AddFirst(step);
            }));
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
