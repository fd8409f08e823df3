/*
 * Gives every test one STA thread that owns all windows. Run queues each test onto that thread and
 * rethrows any failure on the caller. Start moves MainWorker's paths to a new temp folder,
 * installs a Windows Forms synchronization context, loads settings and shows Form1. The other
 * helpers drive the form by pumping its message loop and calling its handlers, including private
 * ones, by reflection. The assembly attribute turns off parallel runs because the form, settings
 * and log paths are all static shared state.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ZalleDor;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ZalleDor.Tests
{
    /// <summary>
    /// Starts Form1 as Program does, with its settings and log in a fresh temporary folder.
    /// </summary>
    internal static class Harness
    {
        /// <summary>
        /// This queue feeds the UI thread; GetConsumingEnumerable blocks while it is empty, so the
        /// thread waits for work for the whole run.
        /// </summary>
        private static readonly System.Collections.Concurrent.BlockingCollection<Action> work = new System.Collections.Concurrent.BlockingCollection<Action>();

        static Harness()
        {
            System.Threading.Thread ui = new System.Threading.Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable()) { action(); }
            });
            ui.IsBackground = true;
            // The apartment must be set before Start, and Windows Forms needs a single-threaded
            // apartment.
            ui.SetApartmentState(System.Threading.ApartmentState.STA);
            ui.Start();
        }

        /// <summary>
        /// Runs a test on the one thread that every window of the run belongs to, as the
        /// program's own windows all belong to its main thread.
        /// </summary>
        public static void Run(Action test)
        {
            Exception error = null;
            System.Threading.ManualResetEventSlim done = new System.Threading.ManualResetEventSlim();
            // Errors are caught on the UI thread, because an unhandled exception there would end
            // the process instead of failing one test.
            work.Add(() =>
            {
                try { test(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            done.Wait();
            if (error != null)
            {
                // Capture keeps the original stack trace when the exception is rethrown on the
                // test thread.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static string NewFolder()
        {
            // A GUID name keeps each test's settings and log apart from every other run.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zalledor-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            // The database connection is closed before userPathFile moves to the new folder.
            AccessDatabaseManager.CloseMDBConnection();
            MainWorker.userPathShared = folder;
            MainWorker.userPathSettings = folder + "\\Settings";
            MainWorker.userPathFile = folder + "\\HPM150.db";
            return folder;
        }

        public static Form1 Start(bool newFolder = true)
        {
            if (newFolder)
            {
                NewFolder();
            }
            // This is set on the UI thread so that BackgroundWorker completion events post back to
            // it.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Settings load before Form1 is constructed, so the form sees them from the start.
            MainWorker.LoadSettings();
            Form1 form = new Form1();
            form.Show();
            Pump();
            return form;
        }

        public static void Pump(int milliseconds = 50)
        {
            // Because of the do/while, even Pump(0) processes pending messages once.
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            while (DateTime.UtcNow < end);
        }

        /// <summary>
        /// Types the exchange and presses Enter in the temperature box, then waits for the save.
        /// </summary>
        public static void Log(Form1 form, string call, string category = "2O", string section = "CT", string temperature = "72F")
        {
            form.txtEntryCall.Text = call;
            form.txtEntryClass.Text = category;
            form.txtEntrySection.Text = section;
            form.txtEntrySpcNum.Text = temperature;
            // Enter in the temperature box logs the contact.
            Key(form, "txtEntrySpcNum_KeyPress", form.txtEntrySpcNum, '\r');
            WaitForSave(form);
        }

        public static void WaitForSave(Form1 form)
        {
            // Waits up to 20 seconds while the worker is busy or the database flag is set, then
            // pumps once more for completion messages; a timeout is not reported.
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while ((form.backgroundWorker1.IsBusy || form.accessingDatabase) && DateTime.UtcNow < end)
            {
                Pump(20);
            }
            Pump();
        }

        public static KeyPressEventArgs Key(Form1 form, string handler, object sender, char key)
        {
            // The args are returned so that tests can read Handled and KeyChar as the handler left
            // them.
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            Call(form, handler, sender, e);
            return e;
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                // Both public and non-public instance methods are found, which reaches the form's
                // private handlers.
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // The exception is unwrapped so tests see the handler's own exception type.
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Answers the dialogs that open next, in turn: "=text" types into the dialog's text box,
        /// any other answer clicks the button with that caption.
        /// </summary>
        public static void Answer(params string[] answers)
        {
            // Answers are used in the order given, one per tick that finds a dialog.
            System.Collections.Generic.Queue<string> queue = new System.Collections.Generic.Queue<string>(answers);
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while a modal
            // dialog runs its own message loop.
            Timer timer = new Timer { Interval = 100 };
            Form clicked = null;
            timer.Tick += (sender, e) =>
            {
                // The dialog clicked last is skipped while it may still be in OpenForms, and the
                // logo form is ignored.
                Form dialog = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<Form>(Application.OpenForms), f => f.Modal && f != clicked && !(f is frmFENVIDEXLogo));
                if (dialog == null) { return; }
                string answer = queue.Dequeue();
                if (answer.StartsWith("="))
                {
                    System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<TextBox>(dialog.Controls)).Text = answer.Substring(1);
                }
                else
                {
                    clicked = dialog;
                    Button button = System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<Button>(dialog.Controls), b => b.Text.Replace("&", "") == answer);
                    Call(button, "OnClick", EventArgs.Empty);
                }
                // The timer is disposed once every answer is used; a text answer leaves the dialog
                // open, so a later tick can click a button on that same dialog.
                if (queue.Count == 0) { timer.Dispose(); }
            };
            timer.Start();
        }

        /// <summary>
        /// Starts a stand-in from stubs/ with python3 and waits until its port answers.
        /// </summary>
        public static System.Diagnostics.Process Stub(string script, int port)
        {
            return Stub(script, port.ToString(), port);
        }

        public static System.Diagnostics.Process Stub(string script, string arguments, int port)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder until a stubs directory is found; TrimEnd makes
            // GetDirectoryName drop the last folder rather than just a trailing slash.
            while (!System.IO.Directory.Exists(System.IO.Path.Combine(folder, "stubs"))) { folder = System.IO.Path.GetDirectoryName(folder.TrimEnd('/')); }
            System.Diagnostics.Process stub = System.Diagnostics.Process.Start("python3", System.IO.Path.Combine(folder, "stubs", script) + " " + arguments);
            // Up to 50 tries 100 ms apart, about 5 seconds; if the port never opens, the process
            // is returned anyway.
            for (int i = 0; i < 50; i++)
            {
                try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); break; }
                catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
            }
            return stub;
        }

        public static void Close(Form1 form)
        {
            // A pump after Close lets the messages queued by closing run before the next step.
            form.Close();
            Pump();
        }
    }
}
