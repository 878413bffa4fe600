using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Utils.Tests
{
    /// <summary>
    /// Drives modal windows: a timer started before the modal call runs each step inside the modal
    /// loop once the step's window is the top one.
    /// </summary>
    static class Ui
    {
        static Exception error_;

        public static Form Top
        {
            get { return Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.IsHandleCreated); }
        }

        /// <summary>
        /// Calls modal, runs the steps in order, then rethrows what a step threw; after 30 s every
        /// window is closed so that a broken job fails instead of hanging.
        /// </summary>
        public static void Run(Action modal, params Func<bool>[] steps)
        {
            int next = 0;
            error_ = null;
            var deadline = DateTime.Now.AddSeconds(30);
            var timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (next < steps.Length && steps[next]()) next++;
                else if (error_ == null && next < steps.Length && DateTime.Now > deadline) Fail(new TimeoutException("step " + next + " found no window"));
            };
            timer.Start();
            try { modal(); }
            finally { timer.Dispose(); }
            if (error_ != null) throw error_;
            Assert.Equal(steps.Length, next);
        }

        static void Fail(Exception ex)
        {
            error_ = error_ ?? ex;
            foreach (var f in Application.OpenForms.Cast<Form>().Reverse().ToArray()) f.Close();
        }

        /// <summary>
        /// A step that acts on the top window once it is a T; the act is posted, so a modal window
        /// it opens does not block the timer.
        /// </summary>
        public static Func<bool> On<T>(Action<T> act) where T : Form
        {
            return () =>
            {
                var top = Top as T;
                if (top == null || error_ != null) return false;
                top.BeginInvoke((Action)(() =>
                {
                    try { act(top); }
                    catch (Exception ex) { Fail(ex); }
                }));
                return true;
            };
        }

        /// <summary>
        /// A step that reads the text of the message box on top and closes it
        /// </summary>
        public static Func<bool> Message(Action<string> seen)
        {
            return () =>
            {
                var top = Top;
                if (top == null || top.GetType().Name != "MessageBoxForm") return false;
                seen((string)top.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(top));
                top.Close();
                return true;
            };
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Raises a control's event through its protected On method, as a click of the user would
        /// </summary>
        public static void Raise(Control control, string onMethod, EventArgs e)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }
    }
}
