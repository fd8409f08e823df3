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
        public static string NewFolder()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "zalledor-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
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
            MainWorker.LoadSettings();
            Form1 form = new Form1();
            form.Show();
            Pump();
            return form;
        }

        public static void Pump(int milliseconds = 50)
        {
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
            KeyPressEventArgs enter = Key(form, "txtEntrySpcNum_KeyPress", form.txtEntrySpcNum, '\r');
            WaitForSave(form);
        }

        public static void WaitForSave(Form1 form)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while ((form.backgroundWorker1.IsBusy || form.accessingDatabase) && DateTime.UtcNow < end)
            {
                Pump(20);
            }
            Pump();
        }

        public static KeyPressEventArgs Key(Form1 form, string handler, object sender, char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            Call(form, handler, sender, e);
            return e;
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void Close(Form1 form)
        {
            form.Close();
            Pump();
        }
    }
}
