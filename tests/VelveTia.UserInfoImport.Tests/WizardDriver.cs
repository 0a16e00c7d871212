using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace VelveTia.UserInfoImport.Tests
{
    /// <summary>
    /// Runs wizard code on a UI thread whose timer watches the open forms: message boxes are read and
    /// closed, a form type with an action gets it (until the action returns true), any other modal
    /// step is recorded and closed, so no test blocks on a dialog.
    /// </summary>
    public sealed class WizardDriver
    {
        public readonly List<string> Shown = new List<string>();
        public readonly List<string> Messages = new List<string>();
        private readonly Dictionary<Type, Func<Form, bool>> _actions = new Dictionary<Type, Func<Form, bool>>();
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        private readonly HashSet<Form> _done = new HashSet<Form>();

        private readonly Dictionary<string, Func<Form, bool>> _actionsByName = new Dictionary<string, Func<Form, bool>>();

        public WizardDriver On<T>(Func<T, bool> action) where T : Form
        {
            _actions[typeof(T)] = form => action((T)form);
            return this;
        }

        /// <summary>An action for a form type the test can't name (e.g. the file dialog's form).</summary>
        public WizardDriver On(string typeName, Func<Form, bool> action)
        {
            _actionsByName[typeName] = action;
            return this;
        }

        private static Form _host;
        private static WizardDriver _current;

        /// <summary>
        /// One UI thread serves every test (Mono's WinForms keeps to the thread that first ran a message loop).
        /// </summary>
        private static void StartUiThread()
        {
            if (_host != null)
            {
                return;
            }
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                _host = new Form();
                IntPtr handle = _host.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    WizardDriver driver = _current;
                    if (driver != null)
                    {
                        driver.Watch();
                    }
                };
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        public void Run(Action body)
        {
            StartUiThread();
            Exception error = null;
            var done = new ManualResetEvent(false);
            _current = this;
            _host.BeginInvoke((Action)(() =>
            {
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                done.Set();
            }));
            if (!done.WaitOne(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException("the wizard did not finish; shown: " + string.Join(", ", Shown) + "; messages: " + string.Join(" / ", Messages));
            }
            _current = null;
            if (error != null)
            {
                throw new Exception("wizard failed", error);
            }
        }

        private void Watch()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || _done.Contains(form))
                {
                    continue;
                }
                if (_seen.Add(form))
                {
                    Shown.Add(form.GetType().Name);
                }
                Func<Form, bool> action;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    _done.Add(form);
                    form.Close();
                }
                else if (_actions.TryGetValue(form.GetType(), out action) || _actionsByName.TryGetValue(form.GetType().Name, out action))
                {
                    if (action(form))
                    {
                        _done.Add(form);
                    }
                }
                else if (form.Modal)
                {
                    _done.Add(form);
                    form.Close();
                }
            }
        }

        /// <summary>Runs a step after the current timer tick, from the message loop (a step may open a modal form).</summary>
        public static void Later(Control control, Action step)
        {
            control.BeginInvoke(step);
        }

        /// <summary>Processes UI events until the condition holds (or a minute has passed).</summary>
        public static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddMinutes(1);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("condition not reached");
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Get<T>(object target, string field)
        {
            Type type = target as Type ?? target.GetType();
            FieldInfo info = null;
            for (Type t = type; info == null && t != null; t = t.BaseType)
            {
                info = t.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            }
            return (T)info.GetValue(target is Type ? null : target);
        }

        /// <summary>Calls a form's event handler as its control would.</summary>
        public static void Click(object form, string handler, EventArgs args = null)
        {
            MethodInfo method = null;
            for (Type t = form.GetType(); method == null && t != null; t = t.BaseType)
            {
                method = t.GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            }
            method.Invoke(form, new object[] { null, args ?? EventArgs.Empty });
        }
    }
}
