/*
 * Checks the registration limits: an unregistered copy stops at 30 contacts, a wrong password
 * leaves the title marked Unregistered, and the start-up logo closes on its own. The password test
 * cannot reach the modal registration dialog from the test thread. A WinForms timer finds the
 * dialog on the message loop, fills it in, records the reply and then closes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class RegistrationTests
    {
        [Fact]
        public void UnregisteredCopyLogsThirtyContactsAndRefusesTheThirtyFirst()
        {
            Harness.Run(() =>
            {
                Harness.NewFolder();
                MainWorker.OpenLogFile(MainWorker.userPathFile);
                // 29 records are seeded, so the first contact logged at the form is the 30th.
                for (int i = 0; i < 29; i++)
                {
                    MainWorker.AddRecord(new VariablesQSORecord { fldCall = "W" + i + "AA", fldSection = "CT" }, 1);
                }
                AccessDatabaseManager.CloseMDBConnection();
                Form1 form = Harness.Start(false);
                Harness.Log(form, "K1ABC");
                Assert.Equal(30, QSOList.QSOlist.Count);
                // The 31st contact is refused. The count stays at 30, and the dialogue line names
                // the limit.
                Harness.Log(form, "K1XYZ");
                Assert.Equal(30, QSOList.QSOlist.Count);
                Assert.Contains("30 contacts", form.lblDialogue.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void RefusedPasswordLeavesTheTitleUnregistered()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // A disabled dialog ignores Close: let the start-up logo come and go first.
                while (form.tmrOnStartAfterLoad.Enabled) { Harness.Pump(100); }
                // The first tick after the dialog opens enters a lowercase call and a wrong
                // password and records the message. The next tick stops the timer and closes the
                // dialog, which lets the menu handler return.
                Timer answer = new Timer { Interval = 200 };
                string message = null;
                answer.Tick += (sender, e) =>
                {
                    frmSplash splash = Application.OpenForms.OfType<frmSplash>().FirstOrDefault();
                    // Ticks that come before the dialog has opened do nothing.
                    if (splash == null) { return; }
                    if (message == null)
                    {
                        splash.txtCall.Text = "w1aw";
                        splash.txtPassword.Text = "guess";
                        splash.btnOK.PerformClick();
                        message = splash.lblMessage.Text;
                    }
                    else
                    {
                        answer.Stop();
                        splash.Close();
                    }
                };
                answer.Start();
                Harness.Call(form, "registerToolStripMenuItem_Click", null, EventArgs.Empty);
                // The message shows the call in capitals although it was typed in lowercase.
                Assert.Contains("not accepted for W1AW", message);
                Assert.NotEqual("10.3", Variables.userPasswordStatus);
                Assert.Contains("Unregistered", form.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void LogoClosesByItself()
        {
            Harness.Run(() =>
            {
                DateTime start = DateTime.UtcNow;
                // ShowDialog blocks until the form closes itself. The elapsed time must fall
                // between 2 and 10 seconds.
                new frmFENVIDEXLogo().ShowDialog();
                Assert.InRange((DateTime.UtcNow - start).TotalSeconds, 2, 10);
            });
        }
    }
}
