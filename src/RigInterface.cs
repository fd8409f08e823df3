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

        public static void ONtoGTAKeypressConversion(System.Windows.Forms.TextBox section, System.Windows.Forms.TextBox country, System.Windows.Forms.KeyPressEventArgs e)
        {
        }

        public static string CanadianSectionFromCall(string prefix, int option)
        {
            return "";
        }
    }
}
