using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ZapDreamBox.Tests
{
    /// <summary>
    /// Drives the program's real windows as a user would: they run on one STA thread with their
    /// own message loops, and the test sets controls and raises handlers through Invoke.
    /// </summary>
    public static class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static ApplicationSettingsBase Settings =>
            (ApplicationSettingsBase)typeof(frmAllEPG).Assembly.GetType("ZapDreamBox.Properties.Settings").GetProperty("Default").GetValue(null);

        private static SynchronizationContext _thread;

        private static int _runs;

        private static readonly BlockingCollection<Action> Work = StartThread();

        /// <summary>
        /// Mono's WinForms posts every await's continuation to the first thread that had windows,
        /// so all windows run on that one STA thread, one piece of work after another.
        /// </summary>
        private static BlockingCollection<Action> StartThread()
        {
            var work = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                _thread = new WindowsFormsSynchronizationContext();
                foreach (var action in work.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return work;
        }

        /// <summary>
        /// Waits for the window thread to hold the test host's connection to the display, before
        /// a test starts programs: a virtual display that its last client leaves resets, and
        /// refuses whoever connects meanwhile.
        /// </summary>
        public static void OpenDisplay()
        {
            WaitFor(() => _thread != null);
        }

        /// <summary>
        /// Runs action on the window thread; the returned event is set when it has ended.
        /// </summary>
        public static ManualResetEvent Start(Action action)
        {
            var done = new ManualResetEvent(false);
            Work.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // A window's failure is seen by the test that waits for it; this says why.
                    Console.WriteLine(ex);
                }
                done.Set();
            });
            return done;
        }

        /// <summary>
        /// Shows the form made by create on a thread of its own and returns it once it is shown.
        /// </summary>
        public static T Show<T>(Func<T> create) where T : Form
        {
            T form = null;
            Start(() =>
            {
                form = create();
                _runs++;
                Application.Run(form);
            });
            WaitFor(() => form != null && form.IsHandleCreated && form.Visible);
            return form;
        }

        /// <summary>
        /// Ends the message loop of the window that Show opened last. A quit that a dialog's own
        /// loop takes as it ends is lost, so it is asked again until the thread is free; one that
        /// comes once a newer loop runs does nothing.
        /// </summary>
        public static void Exit()
        {
            var run = _runs;
            var free = Start(() => { });
            while (!free.WaitOne(200))
            {
                _thread.Post(_ =>
                {
                    if (_runs == run)
                    {
                        Application.ExitThread();
                    }
                }, null);
            }
        }

        public static void WaitFor(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Waited in vain; windows open: " +
                        string.Join(", ", OpenForms().Select(f => f.GetType().Name + " '" + f.Text + "'" + (f.Visible ? "" : " hidden"))));
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Waits until state stays the same for a second: the window has finished its work.
        /// </summary>
        public static void Settle(Func<string> state)
        {
            var last = state();
            var since = DateTime.Now;
            WaitFor(() =>
            {
                Thread.Sleep(100);
                var now = state();
                if (now != last)
                {
                    last = now;
                    since = DateTime.Now;
                }
                return DateTime.Now - since > TimeSpan.FromSeconds(1);
            });
        }

        public static T Form<T>(Func<T, bool> match = null) where T : Form
        {
            T form = null;
            WaitFor(() => (form = OpenForms().OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)))) != null);
            return form;
        }

        public static Form[] OpenForms()
        {
            try
            {
                return Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return new Form[0];
            }
        }

        /// <summary>
        /// Waits for a message box whose text holds part, clicks the button of result, and returns
        /// the whole text once the box's own loop has ended: what the test does next would else
        /// run in that loop, and a quit there would end only the box.
        /// </summary>
        public static string Answer(string part, DialogResult result, int seconds = 30)
        {
            Form box = null;
            string text = null;
            WaitFor(() => (box = OpenForms().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible &&
                (text = (string)Field(f, "msgbox_text")).Contains(part))) != null, seconds);
            On(box, () => box.Controls.OfType<Button>().First(b => b.Text == result.ToString()).PerformClick());
            WaitFor(() => !box.Modal);
            return text;
        }

        public static void On(Control control, Action action)
        {
            control.Invoke(action);
        }

        public static T On<T>(Control control, Func<T> func)
        {
            return (T)control.Invoke(func);
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, Private).GetValue(target);
        }

        public static T Control<T>(object form, string name)
        {
            return (T)Field(form, name);
        }

        /// <summary>
        /// Raises a form's own event handler on its thread, without waiting: a handler may open a
        /// message box that the test then answers.
        /// </summary>
        public static void Raise(Form form, string handler, EventArgs e = null)
        {
            form.BeginInvoke((Action)(() => form.GetType().GetMethod(handler, Private).Invoke(form, new object[] { form, e ?? EventArgs.Empty })));
        }
    }
}
