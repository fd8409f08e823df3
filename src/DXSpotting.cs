/*
 * Receives DX cluster spots over telnet and shows them. TelnetWorker connects, reads bytes on a
 * background thread, answers a login prompt with the call, and passes each complete line to
 * Spot.Parse. Each parsed spot is handed to the main form's ShowSpot on the UI thread, which fills
 * Spots and SpotBySection. Spot derives a spot's band, its dupe status against the log, its
 * section and its list row. The forms show the cluster's text and settings, a band map of the
 * current band's spots, and a bar chart of spots per band, while ResizeDXSpotting lets the spot
 * list and the contacts list share the same room.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    internal class Spot
    {
        public string Spotter, Call, Comment, Time;
        /// <summary>
        /// In MHz: Parse divides the cluster's kHz by 1000.
        /// </summary>
        public double Frequency;

        /// <summary>
        /// A cluster's "DX de SPOTTER: kHz CALL comment HHMMZ" line, or null for any other.
        /// </summary>
        public static Spot Parse(string line)
        {
            // Groups: 1 is the spotter, without any colon; 2 is the kHz, with optional decimals; 3
            // is the call; 4 is the comment, lazy and trimmed; 5 is the four digits before Z.
            // Example: "DX de SPOTTER: 14025.0 CALL CQ TEST 1234Z" gives 14.025 MHz, comment "CQ
            // TEST" and time "1234".
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(line, @"^DX de ([^\s:]+):?\s+(\d+(?:\.\d+)?)\s+(\S+)\s*(.*?)\s*(\d{4})Z");
            if (!m.Success) { return null; }
            // The invariant culture reads '.' as the decimal mark whatever the system culture is.
            return new Spot { Spotter = m.Groups[1].Value, Frequency = double.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture) / 1000, Call = m.Groups[3].Value, Comment = m.Groups[4].Value, Time = m.Groups[5].Value };
        }

        public string Band
        {
            // Recomputed on every read, from the frequency as text in the current culture.
            get { return BandSectionStateLookup.BandFromFrequency(Frequency.ToString()); }
        }

        /// <summary>
        /// Dupe (the call on this band and mode), Worked (the call elsewhere) or Needed.
        /// </summary>
        public string Status()
        {
            // The mode is taken from the frequency, with SSB as the default, then grouped by
            // PH_CWorDig the same way DupeCheckForm1TabFromCall groups it, so both dupe checks
            // agree.
            string mode = RigInterface.PH_CWorDig(RigInterface.DetermineMode(Frequency, "SSB", false));
            // The dupe test comes first, so "Worked" means the call is in the log only on another
            // band or mode.
            if (QSOList.QSOlist.Exists(q => q.fldCall == Call && q.fldBand == Band && q.fldModeContest == mode)) { return "Dupe"; }
            return QSOList.QSOlist.Exists(q => q.fldCall == Call) ? "Worked" : "Needed";
        }

        /// <summary>
        /// The spotted station's section: from the history file, else an abbreviation in the comment.
        /// </summary>
        public string Section()
        {
            string[] history;
            // A history entry takes priority over the comment; its element 3 is used as the
            // section.
            if (HistoryFile.Calls.TryGetValue(Call, out history)) { return history[3]; }
            // Otherwise the first space-separated word of the upper-cased comment that is a
            // section abbreviation is used; for example, "cq nh" gives "NH" when NH is in
            // lblSecAbbr.
            foreach (string word in Comment.ToUpper().Split(' '))
            {
                if (Array.IndexOf(MainWorker.lblSecAbbr, word) >= 0) { return word; }
            }
            // Empty when neither source gives a section; ShowSpot then finds no section label to
            // colour.
            return "";
        }

        /// <summary>
        /// Eleven columns, in this order: number, call, frequency, entity, status, comment, prefix,
        /// time, continent, bearing and distance. ShowSpot copies columns 2 to 4, and TakeSpot
        /// reads columns 1 and 4, so the order must be kept.
        /// </summary>
        public ListViewItem Row(int number)
        {
            CountryEntry entry = CountryLookup.Find(Call);
            string bearing = "", distance = "";
            // Without a country entry, entity, continent, bearing and distance stay empty.
            if (entry != null)
            {
                // Bearing and distance are rounded to whole degrees and kilometres from the
                // station's own position.
                bearing = Math.Round(CountryLookup.Bearing(Variables.userLatitude, Variables.userLongitude, entry.Latitude, entry.Longitude)).ToString();
                distance = Math.Round(CountryLookup.DistanceKm(Variables.userLatitude, Variables.userLongitude, entry.Latitude, entry.Longitude)).ToString();
            }
            return new ListViewItem(new[] { number.ToString(), Call, Frequency.ToString("N5"), entry == null ? "" : entry.Entity, Status(), Comment, CountryLookup.Prefix(Call), Time, entry == null ? "" : entry.Continent, bearing, distance });
        }
    }

    /// <summary>
    /// The DX cluster session (a telnet cluster, source 0). Its settings live in the DX
    /// spotting form; spots become rows of the main window's spot list, newest first.
    /// </summary>
    internal class TelnetWorker
    {
        /// <summary>
        /// Every spot since the start, oldest first; only ShowSpot appends to it, on the UI thread.
        /// </summary>
        public List<Spot> Spots = new List<Spot>();
        /// <summary>
        /// The latest spot for each section not yet worked, filled by ShowSpot and read by the
        /// section-label click and hover.
        /// </summary>
        public Dictionary<string, Spot> SpotBySection = new Dictionary<string, Spot>();
        public frmDXSpotting Form;
        private System.Net.Sockets.TcpClient client;
        /// <summary>
        /// Each call to IncrementKeepAliveCounter counts one; the count resets when a keep-alive
        /// line is sent.
        /// </summary>
        private int keepAliveMinutes = 0;

        public bool TelnetEnabled()
        {
            return Variables.TelnetEnabled;
        }

        public int TelnetDXDataSource()
        {
            return 0;
        }

        public bool TelnetKeepAliveEnabled()
        {
            return Variables.TelnetKeepAlive;
        }

        /// <summary>
        /// Sends a harmless empty line every TelnetKeepAliveMinutes, so the cluster keeps the link.
        /// </summary>
        public void IncrementKeepAliveCounter()
        {
            // Example: with TelnetKeepAliveMinutes set to 5, the fifth call sends an empty line
            // and the count starts again from 0.
            if (++keepAliveMinutes >= Variables.TelnetKeepAliveMinutes)
            {
                keepAliveMinutes = 0;
                // Send swallows its own failures, so this does no harm while disconnected.
                Send("");
            }
        }

        public void StartDXSpottingFormInvisibly()
        {
            Form = new frmDXSpotting();
            // Reading Handle creates the window, so IsHandleCreated is true and Show's BeginInvoke
            // works before the form is ever shown.
            IntPtr handle = Form.Handle; // makes the window, unshown, so that the cluster's text can reach it
            if (Variables.TelnetEnabled) { OpenTelnet(); }
        }

        public void OpenTelnet()
        {
            // Closing first drops any earlier link; its reading thread then ends through its
            // failing read.
            CloseTelnet();
            try
            {
                // The constructor connects at once and blocks the caller until the link is made or
                // fails.
                client = new System.Net.Sockets.TcpClient(Variables.TelnetHost, Variables.TelnetPort);
            }
            catch (Exception ex)
            {
                // A failed connect is reported in the cluster text rather than thrown.
                Show("Unable to connect to " + Variables.TelnetHost + ":" + Variables.TelnetPort + ": " + ex.Message + "\r\n");
                return;
            }
            // The thread receives this client as its argument, so it keeps reading the client it
            // started with even after the field changes.
            new System.Threading.Thread(Read) { IsBackground = true }.Start(client);
        }

        private void Read(object connection)
        {
            System.Text.StringBuilder line = new System.Text.StringBuilder();
            try
            {
                System.IO.Stream stream = ((System.Net.Sockets.TcpClient)connection).GetStream();
                int b;
                while ((b = stream.ReadByte()) >= 0)
                {
                    // Lines end at LF; the trailing CR is trimmed, so lines ending in CRLF and in
                    // LF parse alike.
                    if (b == '\n')
                    {
                        Received(line.ToString().TrimEnd('\r'));
                        line.Clear();
                    }
                    else
                    {
                        // Each byte becomes one char, so bytes above 127 map straight to the
                        // matching Latin-1 characters.
                        line.Append((char)b);
                        string text = line.ToString().ToLower();
                        // A prompt has no newline, so the line so far is tested after each byte.
                        // Text that ends in ": " and contains "call" or "login", such as "login:
                        // ", is shown and answered with TelnetLoginCall, or with userCall when
                        // that is empty.
                        if (text.EndsWith(": ") && (text.Contains("call") || text.Contains("login")))
                        {
                            Show(line.ToString());
                            line.Clear();
                            Send(Variables.TelnetLoginCall.Length > 0 ? Variables.TelnetLoginCall : Variables.userCall);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void Show(string text)
        {
            // Marshals onto the form's thread; text is dropped while the form or its window does
            // not exist.
            if (Form != null && Form.IsHandleCreated) { Form.BeginInvoke((Action)(() => Form.txtCluster.AppendText(text))); }
        }

        private void Received(string line)
        {
            Show(line + "\r\n");
            Spot spot = Spot.Parse(line);
            // Lines that are not spots are only shown; a spot also needs the main form.
            if (spot == null || ResizeDXSpotting.MainForm == null) { return; }
            // ShowSpot runs on the main form's UI thread, so Spots and both lists are changed only
            // there.
            ResizeDXSpotting.MainForm.BeginInvoke((Action)(() => ((Form1)ResizeDXSpotting.MainForm).ShowSpot(spot)));
        }

        public void Send(string command)
        {
            try
            {
                // Every command ends in CRLF; an empty command sends a bare line, which is what
                // the keep-alive uses.
                byte[] data = System.Text.Encoding.ASCII.GetBytes(command + "\r\n");
                client.GetStream().Write(data, 0, data.Length);
            }
            catch (Exception)
            {
            }
        }

        public void CloseTelnet()
        {
            if (client != null)
            {
                // Closing the socket makes the reading thread's ReadByte fail, and that thread
                // ends quietly.
                client.Close();
                client = null;
            }
        }
    }

    internal static class DXFiltering
    {
        public static bool JumpToNextDXSpotOnEntry = false;
    }

    /// <summary>
    /// The spot list shows while spotting is on; its room goes back to the recent contacts
    /// list while it is off.
    /// </summary>
    internal static class ResizeDXSpotting
    {
        /// <summary>
        /// Both fields must be set before ResizeForDXSpotting runs.
        /// </summary>
        public static Form MainForm;
        public static ListView SpotList;

        public static void ResizeForDXSpotting()
        {
            Control list = MainForm.Controls["listView1"];
            SpotList.Visible = MainWorker.telnetWorker.TelnetEnabled();
            // Example: with SpotList.Top 400, SpotList.Bottom 600 and list.Top 100, the height is
            // 296 while spotting is on (stopping 4 px above the spot list) and 500 while it is
            // off.
            list.Height = (SpotList.Visible ? SpotList.Top - 4 : SpotList.Bottom) - list.Top;
        }
    }

    /// <summary>
    /// The cluster's settings, connect and disconnect, its text, a command line, and a large
    /// copy of the spot list.
    /// </summary>
    internal class frmDXSpotting : Form
    {
        internal CheckBox chkEnabled = new CheckBox { Text = "Spotting on", Bounds = new Rectangle(8, 8, 110, 24) };
        internal TextBox txtHost = new TextBox { Bounds = new Rectangle(120, 8, 150, 24) };
        internal TextBox txtPort = new TextBox { Bounds = new Rectangle(276, 8, 60, 24) };
        internal TextBox txtLogin = new TextBox { Bounds = new Rectangle(342, 8, 100, 24) };
        internal CheckBox chkKeepAlive = new CheckBox { Text = "Keep alive", Bounds = new Rectangle(448, 8, 100, 24) };
        internal Button btnConnect = new Button { Text = "Connect", Bounds = new Rectangle(554, 6, 90, 28) };
        internal Button btnDisconnect = new Button { Text = "Disconnect", Bounds = new Rectangle(650, 6, 100, 28) };
        internal TextBox txtCluster = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(8, 40, 742, 160) };
        internal TextBox txtCommand = new TextBox { Bounds = new Rectangle(8, 206, 742, 24) };
        /// <summary>
        /// Six columns, added in the constructor, matching the rows that ShowSpot inserts.
        /// </summary>
        internal ListView lvSpots = new ListView { View = View.Details, FullRowSelect = true, Bounds = new Rectangle(8, 236, 742, 300), Font = new Font("Microsoft Sans Serif", 14F) };

        public frmDXSpotting()
        {
            Window.Setup(this, "DX Spotting", 758, 544);
            chkEnabled.Checked = Variables.TelnetEnabled;
            txtHost.Text = Variables.TelnetHost;
            txtPort.Text = Variables.TelnetPort.ToString();
            txtLogin.Text = Variables.TelnetLoginCall;
            chkKeepAlive.Checked = Variables.TelnetKeepAlive;
            foreach (string column in new[] { "Call", "Frequency", "QTH", "Status", "Comments", "Time" }) { lvSpots.Columns.Add(column, 120); }
            // Apply runs first, so the connection uses the host and port in the boxes; a port that
            // is not a number throws there, before any connect.
            btnConnect.Click += (sender, e) => { Apply(); MainWorker.telnetWorker.OpenTelnet(); };
            btnDisconnect.Click += (sender, e) => MainWorker.telnetWorker.CloseTelnet();
            txtCommand.KeyDown += (sender, e) =>
            {
                // Enter sends the typed line to the cluster and empties the box.
                if (e.KeyCode == Keys.Enter) { MainWorker.telnetWorker.Send(txtCommand.Text); txtCommand.Text = ""; e.Handled = true; }
            };
            Controls.AddRange(new Control[] { chkEnabled, txtHost, txtPort, txtLogin, chkKeepAlive, btnConnect, btnDisconnect, txtCluster, txtCommand, lvSpots });
        }

        internal void Apply()
        {
            Variables.TelnetEnabled = chkEnabled.Checked;
            Variables.TelnetHost = txtHost.Text;
            // Int32.Parse throws on a port that is not a number, leaving the earlier settings
            // assigned but not saved.
            Variables.TelnetPort = Int32.Parse(txtPort.Text);
            Variables.TelnetLoginCall = txtLogin.Text.ToUpper();
            Variables.TelnetKeepAlive = chkKeepAlive.Checked;
            MainWorker.SaveSettings();
            if (ResizeDXSpotting.MainForm != null) { ResizeDXSpotting.ResizeForDXSpotting(); }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A user close only hides the form, so telnetWorker.Form stays valid and keeps
            // receiving cluster text; other close reasons proceed normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }

    /// <summary>
    /// The current band's spots in frequency order; a double-click fills the boxes it was given.
    /// </summary>
    internal class frmBandMap : Form
    {
        internal ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        /// <summary>
        /// Ten boxes are passed in, but a double-click fills only call, frequency, band, mode and
        /// comments.
        /// </summary>
        public frmBandMap(TextBox call, TextBox frequency, TextBox date, TextBox timeOn, TextBox band, TextBox mode, TextBox name, TextBox comments, TextBox state, TextBox county)
        {
            Text = "Band Map " + Variables.currentBand;
            ClientSize = new Size(360, 500);
            list.Columns.Add("Frequency", 110);
            list.Columns.Add("Call", 110);
            list.Columns.Add("Comments", 130);
            // A snapshot taken at construction; spots that arrive later are not added.
            foreach (Spot spot in MainWorker.telnetWorker.Spots.Where(s => s.Band == Variables.currentBand).OrderBy(s => s.Frequency))
            {
                // Tag keeps the spot, so a double-click can recover it.
                list.Items.Add(new ListViewItem(new[] { spot.Frequency.ToString("N5"), spot.Call, spot.Comment }) { Tag = spot });
            }
            list.DoubleClick += (sender, e) =>
            {
                // A double-click with nothing selected does nothing.
                if (list.SelectedItems.Count == 0) { return; }
                Spot spot = (Spot)list.SelectedItems[0].Tag;
                call.Text = spot.Call;
                frequency.Text = spot.Frequency.ToString("N5");
                band.Text = spot.Band;
                mode.Text = RigInterface.DetermineMode(spot.Frequency, "SSB", false);
                comments.Text = spot.Comment;
            };
            Controls.Add(list);
        }
    }

    /// <summary>
    /// A bar for each band's spots.
    /// </summary>
    internal class frmDXSpottingGraph2 : Form
    {
        /// <summary>
        /// Spot counts per band name, built once when the form is made.
        /// </summary>
        internal Dictionary<string, int> PerBand;

        public frmDXSpottingGraph2()
        {
            Window.Setup(this, "DX Spots by Band", 480, 280);
            // Spots whose band is empty are left out.
            PerBand = MainWorker.telnetWorker.Spots.Where(s => s.Band.Length > 0).GroupBy(s => s.Band).ToDictionary(g => g.Key, g => g.Count());
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Eight fixed bands; counts for any other band are never drawn.
            string[] bands = { "160", "80", "40", "20", "15", "10", "6", "2" };
            // DefaultIfEmpty stops Max from throwing when there are no spots, and Max(1, …)
            // prevents a division by zero. Example: a width of 480 gives each band (480 − 20) / 8
            // = 57 px.
            int most = Math.Max(1, PerBand.Values.DefaultIfEmpty(0).Max()), width = (ClientSize.Width - 20) / bands.Length;
            for (int i = 0; i < bands.Length; i++)
            {
                // Multiplying before dividing keeps integer precision. Example: a height of 280,
                // most = 10 and count = 5 give 230 · 5 / 10 = 115 px.
                int count = PerBand.ContainsKey(bands[i]) ? PerBand[bands[i]] : 0, height = (ClientSize.Height - 50) * count / most;
                // Bars rise from 30 px above the bottom, with a 6 px gap between them; band labels
                // sit below.
                e.Graphics.FillRectangle(Brushes.DarkOrange, 10 + i * width, ClientSize.Height - 30 - height, width - 6, height);
                e.Graphics.DrawString(bands[i] + ": " + count, Font, Brushes.Black, 10 + i * width, ClientSize.Height - 25);
            }
        }
    }
}
