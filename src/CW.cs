/*
 * Sends CW through a Winkeyer on a serial port and reports when the keyer has finished. CW.Send
 * fills in the call placeholders, opens the keyer on first use, sets processingCWBuffer and passes
 * the text to Winkey. A background thread in Winkey reads the keyer's status bytes. When the keyer
 * goes from busy to idle, that thread calls CW.Completed, which clears the flag and raises
 * SendingComplete. frmCWSettings edits the port, speed, F-key messages and repeat, saves them, and
 * sends a new speed straight to an open keyer.
 */
using System;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// CW sending. KeyingOption 3 is the Winkeyer.
    /// </summary>
    internal static class CW
    {
        /// <summary>
        /// Set by Send and cleared by Completed, on the reading thread, or by StopSendingNow.
        /// </summary>
        public static bool processingCWBuffer = false;
        public static bool keyboardSending = false;
        public static bool RepeatOn = false;
        public static double RepeatDelay = 2;
        public static int KeyingOption = 3;

        /// <summary>
        /// Raised, on the keyer's reading thread, when the keyer has sent all it was given.
        /// </summary>
        public static event Action SendingComplete;

        /// <summary>
        /// A message with {MYCALL} standing for the station's call and {CALL} for the call box's.
        /// </summary>
        public static void Send(string text, string call = "")
        {
            // Only keying option 3 sends; with any other value Send returns without sending
            // anything.
            if (KeyingOption != 3) { return; }
            // The first Send opens the port and the keyer; later calls reuse them until
            // CloseWinkey.
            if (!Winkey.WinkeyOpen) { Winkey.OpenWinkey(); }
            // The flag is set before the text is written, so a completion reported right after
            // writing cannot be overwritten by a later set.
            processingCWBuffer = true;
            // Example: with userCall set to MYCALL and call set to THEIRCALL, "{CALL} DE {MYCALL}"
            // is sent as "THEIRCALL DE MYCALL".
            Winkey.SendText(text.Replace("{MYCALL}", Variables.userCall).Replace("{CALL}", call));
        }

        public static void StopSendingNow()
        {
            // With the port closed there is nothing to clear, but the flag is still reset.
            if (Winkey.WinkeyOpen) { Winkey.ClearBuffer(); }
            processingCWBuffer = false;
        }

        /// <summary>
        /// Runs on the keyer's reading thread, so SendingComplete handlers run there too.
        /// </summary>
        internal static void Completed()
        {
            processingCWBuffer = false;
            if (SendingComplete != null) { SendingComplete(); }
        }
    }

    /// <summary>
    /// The Winkeyer's protocol on its serial port's stream (1200 baud): host open, speed, text,
    /// clear buffer and host close; the keyer's status bytes (110xxxxx, 4 while busy) go into WKStatus.
    /// </summary>
    internal static class Winkey
    {
        /// <summary>
        /// Holds the low six bits of the last status byte; nonzero counts as busy.
        /// </summary>
        public static int WKStatus = 0;
        public static bool WinkeyOpen = false;
        /// <summary>
        /// Shared by the writers on the caller's thread and by the reading thread; null before
        /// OpenWinkey and after CloseWinkey.
        /// </summary>
        public static System.IO.Stream Stream;
        private static System.IO.Ports.SerialPort serial;

        public static void OpenWinkey()
        {
            // The port is built only when Stream is null; otherwise the open stream is reused and
            // only host open is repeated.
            if (Stream == null)
            {
                serial = new System.IO.Ports.SerialPort(Variables.WinkeyPort, 1200, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.Two);
                serial.Open();
                Stream = serial.BaseStream;
            }
            Write(0x00, 0x02);
            // A bounded wait, so a keyer that does not answer ends in a timeout exception rather
            // than a hang.
            Stream.ReadTimeout = 2000;
            Stream.ReadByte(); // the keyer answers host open with its version, within the timeout
            // The timeout goes back to infinite because the reading thread waits with no limit
            // between status bytes.
            Stream.ReadTimeout = System.Threading.Timeout.Infinite;
            SetSpeed(Variables.CWSpeed);
            WinkeyOpen = true;
            // A background thread, so it does not keep the process alive; it reads the stream
            // passed to it, not the field.
            new System.Threading.Thread(ReadStatus) { IsBackground = true }.Start(Stream);
        }

        private static void Write(params byte[] data)
        {
            Stream.Write(data, 0, data.Length);
            Stream.Flush();
        }

        private static void ReadStatus(object port)
        {
            try
            {
                int b;
                // ReadByte returns -1 at end of stream, which ends the loop; a port closed under
                // it throws, and the empty catch ends the thread quietly.
                while ((b = ((System.IO.Stream)port).ReadByte()) >= 0)
                {
                    // Only bytes with both top bits set are treated as status; all other bytes are
                    // ignored.
                    if ((b & 0xC0) == 0xC0)
                    {
                        bool wasBusy = WKStatus != 0;
                        WKStatus = b & 0x3F;
                        // Example: 0xC4 makes WKStatus 4 (busy); a later 0xC0 makes it 0, and
                        // because it was busy, Completed runs once.
                        if (wasBusy && WKStatus == 0) { CW.Completed(); }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SetSpeed(int wordsPerMinute)
        {
            // The cast keeps only the low eight bits, so only speeds from 0 to 255 arrive
            // unchanged.
            Write(0x02, (byte)wordsPerMinute);
        }

        public static void SendText(string text)
        {
            // Text is upper-cased, and ASCII encoding turns any character outside ASCII into '?'.
            Write(System.Text.Encoding.ASCII.GetBytes(text.ToUpper()));
        }

        public static void ClearBuffer()
        {
            Write(0x0A);
        }

        public static void CloseWinkey()
        {
            // Must follow OpenWinkey: host close is written on the still-open stream before the
            // port is closed.
            Write(0x00, 0x03);
            WinkeyOpen = false;
            if (serial != null)
            {
                serial.Close();
                serial = null;
            }
            // With Stream null, the next OpenWinkey builds a new port; the old reading thread's
            // read fails and that thread ends.
            Stream = null;
        }
    }

    /// <summary>
    /// The keyer's port and speed, the F1 to F4 messages, and the repeat.
    /// </summary>
    internal class frmCWSettings : Form
    {
        /// <summary>
        /// Seven boxes in the order of names and values below; the OK handler reads them back by
        /// index.
        /// </summary>
        private readonly TextBox[] boxes = new TextBox[7];
        private readonly CheckBox chkRepeat = new CheckBox { Text = "Repeat F1", Bounds = new System.Drawing.Rectangle(120, 200, 200, 24), Checked = CW.RepeatOn };

        public frmCWSettings()
        {
            Window.Setup(this, "CW Keyer", 440, 310);
            string[] names = { "Serial port:", "Speed (WPM):", "F1:", "F2:", "F3:", "F4:", "Repeat delay (s):" };
            string[] values = { Variables.WinkeyPort, Variables.CWSpeed.ToString(), Variables.CWMessageF1, Variables.CWMessageF2, Variables.CWMessageF3, Variables.CWMessageF4, CW.RepeatDelay.ToString() };
            for (int i = 0; i < names.Length; i++)
            {
                // Row i sits at y = 8 + 32·i, but the seventh box (i = 6) uses row 7 (y = 232),
                // leaving y = 200 for the repeat check box.
                boxes[i] = new TextBox { Text = values[i], Bounds = new System.Drawing.Rectangle(120, 8 + (i < 6 ? i : 7) * 32, 308, 24) };
                Controls.Add(new Label { Text = names[i], Bounds = new System.Drawing.Rectangle(8, 11 + (i < 6 ? i : 7) * 32, 110, 20) });
                Controls.Add(boxes[i]);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(348, 274, 80, 28) };
            ok.Click += (sender, e) =>
            {
                Variables.WinkeyPort = boxes[0].Text;
                // Parse throws on text that is not a number; fields assigned before the failing
                // line keep their new values and nothing is saved.
                Variables.CWSpeed = Int32.Parse(boxes[1].Text);
                Variables.CWMessageF1 = boxes[2].Text;
                Variables.CWMessageF2 = boxes[3].Text;
                Variables.CWMessageF3 = boxes[4].Text;
                Variables.CWMessageF4 = boxes[5].Text;
                CW.RepeatDelay = double.Parse(boxes[6].Text);
                CW.RepeatOn = chkRepeat.Checked;
                // An open keyer gets the new speed at once; a closed one gets it from OpenWinkey.
                if (Winkey.WinkeyOpen) { Winkey.SetSpeed(Variables.CWSpeed); }
                MainWorker.SaveSettings();
            };
            Controls.AddRange(new Control[] { chkRepeat, ok });
            AcceptButton = ok;
        }
    }
}
