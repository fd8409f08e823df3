using System;

namespace ZalleDor
{
    /// <summary>
    /// The radio, reached through Hamlib's rigctld network protocol at Variables.RigAddress
    /// (host:port) when RigName is "rigctld".
    /// </summary>
    public class RigInterface
    {
        public static bool PollingRig = false;
        public static string strFrequency = "";
        public static string RigName = "None";

        private static System.Net.Sockets.TcpClient client;
        private static System.IO.StreamReader reader;
        private static System.IO.StreamWriter writer;
        private static readonly object port = new object();
        private System.Threading.Thread pollThread;
        private volatile bool polling;

        /// <summary>
        /// Raised, on the polling thread, with the rig's band and mode when either differs from
        /// the window's: the rig decides them while it is polled.
        /// </summary>
        public event Action<string, string> BandOrModeChanged;

        private static string Ask(string command, int lines)
        {
            lock (port)
            {
                writer.Write(command + "\n");
                writer.Flush();
                string answer = reader.ReadLine();
                for (int i = 1; i < lines; i++) { reader.ReadLine(); }
                return answer;
            }
        }

        public bool OpenPort()
        {
            ClosePort();
            try
            {
                string[] address = Variables.RigAddress.Split(':');
                client = new System.Net.Sockets.TcpClient(address[0], Int32.Parse(address[1]));
                client.ReceiveTimeout = 3000;
                reader = new System.IO.StreamReader(client.GetStream());
                writer = new System.IO.StreamWriter(client.GetStream());
            }
            catch (Exception)
            {
                return false;
            }
            polling = true;
            pollThread = new System.Threading.Thread(Poll) { IsBackground = true };
            pollThread.Start();
            return true;
        }

        private void Poll()
        {
            // A thread of an earlier OpenPort ends here, so the rig is asked once a second.
            while (polling && pollThread == System.Threading.Thread.CurrentThread)
            {
                try
                {
                    double hz = double.Parse(Ask("f", 1), System.Globalization.CultureInfo.InvariantCulture);
                    string rigMode = Ask("m", 2);
                    strFrequency = (hz / 1000000).ToString("N5");
                    PollingRig = true;
                    string band = BandSectionStateLookup.BandFromFrequency((hz / 1000000).ToString());
                    string mode = rigMode == "CW" || rigMode == "CWR" ? "CW" : rigMode == "USB" || rigMode == "LSB" || rigMode == "AM" || rigMode == "FM" ? "PH" : "DIG";
                    if ((band != Variables.currentBand || mode != PH_CWorDig(Variables.currentMode)) && band.Length > 0 && BandOrModeChanged != null)
                    {
                        BandOrModeChanged(band, mode);
                    }
                }
                catch (Exception)
                {
                    PollingRig = false;
                }
                System.Threading.Thread.Sleep(1000);
            }
        }

        public void ClosePort()
        {
            polling = false;
            PollingRig = false;
            if (client != null)
            {
                client.Close();
                client = null;
                // rigctld may drop a connection opened while it is still closing the one before.
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Tunes the radio to a frequency in MHz.
        /// </summary>
        public static void ChangeFrequency(double frequency, bool tune, bool split)
        {
            if (client != null)
            {
                Ask("F " + Math.Round(frequency * 1000000).ToString(System.Globalization.CultureInfo.InvariantCulture), 1);
            }
        }

        /// <summary>
        /// CW in the CW part of a band (MHz from, to), else the mode given.
        /// </summary>
        public static string DetermineMode(double frequency, string defaultMode, bool digital)
        {
            double[,] cw = { { 1.8, 1.85 }, { 3.5, 3.6 }, { 7.0, 7.125 }, { 14.0, 14.15 }, { 21.0, 21.2 }, { 28.0, 28.3 }, { 50.0, 50.1 }, { 144.0, 144.1 } };
            for (int i = 0; i < cw.GetLength(0); i++)
            {
                if (frequency >= cw[i, 0] && frequency < cw[i, 1]) { return "CW"; }
            }
            return defaultMode;
        }

        /// <summary>
        /// The contest mode of a mode: CW, PH (voice modes) or DIG (data modes); "" for others,
        /// such as TV and satellite.
        /// </summary>
        public static string PH_CWorDig(string mode)
        {
            switch (mode.ToUpper())
            {
                case "CW":
                    return "CW";
                case "PH":
                case "SSB":
                case "USB":
                case "LSB":
                case "AM":
                case "FM":
                    return "PH";
                case "DIG":
                case "RTTY":
                case "PSK":
                case "PSK31":
                case "FT8":
                case "FT4":
                case "DATA":
                    return "DIG";
            }
            return "";
        }
    }

    internal static class BandSectionStateLookup
    {
        /// <summary>
        /// The contest band of a frequency in MHz, or "" outside the bands.
        /// </summary>
        public static string BandFromFrequency(string frequency)
        {
            double mhz;
            double[,] edges = { { 1.8, 2.0 }, { 3.5, 4.0 }, { 7.0, 7.3 }, { 14.0, 14.35 }, { 21.0, 21.45 }, { 28.0, 29.7 }, { 50.0, 54.0 }, { 144.0, 148.0 } };
            string[] bands = { "160", "80", "40", "20", "15", "10", "6", "2" };
            if (double.TryParse(frequency, out mhz))
            {
                for (int i = 0; i < bands.Length; i++)
                {
                    if (mhz >= edges[i, 0] && mhz <= edges[i, 1]) { return bands[i]; }
                }
            }
            return "";
        }

        /// <summary>
        /// "ON" followed by G becomes GTA.
        /// </summary>
        public static void ONtoGTAKeypressConversion(System.Windows.Forms.TextBox section, System.Windows.Forms.TextBox country, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (section.Text == "ON" && char.ToUpper(e.KeyChar) == 'G')
            {
                section.Text = "GTA";
                section.SelectionStart = 3;
                e.KeyChar = (char)0;
                e.Handled = true;
            }
        }

        /// <summary>
        /// The section of a Canadian prefix's call area; "" where it is not known, as in
        /// Ontario's areas, which hold several sections.
        /// </summary>
        public static string CanadianSectionFromCall(string prefix, int option)
        {
            switch (prefix.Length > 3 ? prefix.Substring(0, 3) : prefix)
            {
                case "VE1": case "VA1": case "VE9": return "MAR";
                case "VE2": case "VA2": return "QC";
                case "VE4": case "VA4": return "MB";
                case "VE5": case "VA5": return "SK";
                case "VE6": case "VA6": return "AB";
                case "VE7": case "VA7": return "BC";
                case "VE8": case "VY1": return "NT";
                case "VO1": case "VO2": return "NL";
                case "VY2": return "PE";
            }
            return "";
        }
    }
}
