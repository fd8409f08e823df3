/*
 * Checks CW sending against a scripted keyer on a loopback socket. Keyer accepts one connection on
 * a background thread and records each speed command and character it gets, while the test points
 * Winkey.Stream at that socket and presses keys through Form1's handlers. The test covers F1
 * repeating the CQ until F12, keyboard CW after F11, a speed change from the settings dialog and
 * that dialog's layout. It also checks the timeout message when the far end accepts the connection
 * but never answers.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class CWTests
    {
        /// <summary>
        /// A keyer at the other end of a loopback connection: it answers host open with a
        /// version byte, keeps each speed command as {WPM}, and reports busy and idle around
        /// each character it keeps.
        /// </summary>
        private static StringBuilder Keyer(TcpListener listener)
        {
            // The keyer thread appends to this builder while the test reads it, so appends are
            // made under a lock on it.
            StringBuilder sent = new StringBuilder();
            new System.Threading.Thread(() =>
            {
                NetworkStream port = listener.AcceptTcpClient().GetStream();
                int b;
                // ReadByte returns -1 once the connection closes, which ends the loop and the
                // thread.
                while ((b = port.ReadByte()) >= 0)
                {
                    // After a 0x00 the next byte is always consumed, so a 0x00 pair other than
                    // host open is dropped; other bytes below 0x20 are ignored.
                    if (b == 0x00 && port.ReadByte() == 0x02) { port.WriteByte(23); }
                    else if (b == 0x02) { int speed = port.ReadByte(); lock (sent) { sent.Append("{" + speed + "}"); } }
                    else if (b >= 0x20)
                    {
                        port.WriteByte(0xC4);
                        System.Threading.Thread.Sleep(2);
                        lock (sent) { sent.Append((char)b); }
                        port.WriteByte(0xC0);
                    }
                }
            }) { IsBackground = true }.Start();
            return sent;
        }

        [Fact]
        public void F1RepeatsTheCqUntilF12AndKeyboardCwSendsWhatIsTyped()
        {
            Harness.Run(() =>
            {
                // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
                TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
                listener.Start();
                StringBuilder sent = Keyer(listener);
                Winkey.Stream = new TcpClient("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port).GetStream();
                Form1 form = Harness.Start();
                Variables.userCall = "K1TST";
                Variables.currentMode = "CW";
                CW.RepeatOn = true;
                // With a 0.3 second repeat delay, 2.5 seconds of pumping is enough for the CQ to
                // appear twice in a row.
                CW.RepeatDelay = 0.3;
                Harness.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.F1));
                Harness.Pump(2500);
                // This is the expected CQ text with userCall K1TST filled in.
                string cq = "CQ HPM K1TST K1TST TEST";
                lock (sent) { Assert.Contains(cq + cq, sent.ToString()); }
                Harness.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.F12));
                Harness.Pump(200);
                // The length is taken after a short settle and compared with the length 1.5
                // seconds later, which proves F12 stopped the repeat.
                int length = sent.Length;
                Harness.Pump(1500);
                Assert.Equal(length, sent.Length);
                Harness.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.F11));
                form.ActiveControl = form.txtEntryCall;
                // Characters go through the form-level KeyPress handler; focus moves to the class
                // box after the space, yet the keyer still receives the whole CQ DE K1,
                // upper-cased.
                foreach (char c in "cq de k1")
                {
                    Harness.Call(form, "Form1_KeyPress", form, new KeyPressEventArgs(c));
                    if (c == ' ') { form.ActiveControl = form.txtEntryClass; }
                }
                Harness.Pump(300);
                lock (sent) { Assert.EndsWith("CQ DE K1", sent.ToString()); }
                Assert.Equal("Press F12 to exit keyboard CW.", form.lblSmallDialogue.Text);
                frmCWSettings settings = new frmCWSettings();
                // A value of 30 in the second text box, sent with the dialog's only button,
                // reaches the keyer as {30}.
                settings.Controls.OfType<TextBox>().ElementAt(1).Text = "30";
                Harness.Call(settings.Controls.OfType<Button>().Single(), "OnClick", EventArgs.Empty);
                Harness.Pump(200);
                lock (sent) { Assert.EndsWith("{30}", sent.ToString()); }
                CheckBox repeat = settings.Controls.OfType<CheckBox>().Single();
                // No other control in the dialog may overlap the repeat check box.
                Assert.DoesNotContain(settings.Controls.Cast<Control>(), c => c != repeat && c.Bounds.IntersectsWith(repeat.Bounds));
                Winkey.CloseWinkey();
                // This listener is never accepted or read, so nothing answers; the keypress must
                // give up within 1 to 5 seconds and show the error.
                TcpListener silent = new TcpListener(System.Net.IPAddress.Loopback, 0);
                silent.Start();
                Winkey.Stream = new TcpClient("127.0.0.1", ((System.Net.IPEndPoint)silent.LocalEndpoint).Port).GetStream();
                DateTime start = DateTime.UtcNow;
                Harness.Call(form, "Form1_KeyPress", form, new KeyPressEventArgs('a'));
                Assert.InRange((DateTime.UtcNow - start).TotalSeconds, 1, 5);
                Assert.StartsWith("Unable to send CW through the Winkeyer", form.lblDialogue.Text);
                Winkey.Stream = null;
                silent.Stop();
                Harness.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.F12));
                CW.RepeatOn = false;
                Variables.userCall = "";
                Harness.Close(form);
                listener.Stop();
            });
        }
    }
}
