namespace ZalleDor
{
    public class RigInterface
    {
        public static bool PollingRig = false;
        public static string strFrequency = "";
        public static string RigName = "None";

        public bool OpenPort()
        {
            return false;
        }

        public void ClosePort()
        {
        }

        public static void ChangeFrequency(double frequency, bool tune, bool split)
        {
        }

        public static string DetermineMode(double frequency, string defaultMode, bool digital)
        {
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
        public static string BandFromFrequency(string frequency)
        {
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
