/*
 * Holds the program's settings and shared state as public static fields that any class reads and
 * writes directly. The initializers are the values in force before anything is loaded. The option
 * windows write into these fields when they close and then call MainWorker.SaveSettings, and
 * DarkMode copies the colours and fonts onto the main window.
 */
using System.Drawing;

namespace ZalleDor
{
    /// <summary>
    /// The program's settings and shared state. MainWorker.LoadSettings and SaveSettings keep
    /// every public static field in Settings.xml, but userPasswordStatus, which the password
    /// check answers at each start.
    /// </summary>
    internal static class Variables
    {
        /// <summary>
        /// frmOperator writes userCall, userClass, userSection, userCheck, userOperator and
        /// userInitials trimmed and upper-cased. userCall is also the score upload call when
        /// WebUpload.xml holds none.
        /// </summary>
        public static string userCall = "";
        public static string userSection = "";
        public static string userCheck = "";
        public static string userClass = "";
        public static string userName = "";
        public static string userOperator = "";
        public static string userInitials = "";
        public static string userTransmitterID = "";
        public static string userPasswordStatus = "";
        public static string RegistrationCall = "";
        public static string RegistrationPassword = "";

        public static string currentBand = "20";
        public static string currentMode = "CW";

        public static string RSTDefaultCW = "599";
        public static string RSTDefaultPH = "59";
        public static string RSTDefaultDIG = "599";
        public static bool RecordRST = true;
        public static bool LeapOverRSTFields = false;
        public static bool FillFieldsWhenTabbingFromCall = false;
        public static bool ListPreviousMatchesOnCallTab = false;
        public static bool QSOsHrRateThisPCOnly = false;
        public static bool SpotStationsOnEntry = false;
        public static bool BearingAsCompassPoint = false;
        public static bool N3FJPTCPEnabled = false;
        public static int N3FJPTCPPort = 1100;
        public static bool N3FJPAPIClientEnabled = false;
        public static string N3FJPAPIClientHost = "127.0.0.1";
        public static int N3FJPAPIClientPort = 1000;
        /// <summary>
        /// 0 is off, 1 the call box only and 2 every entry box; the value is the index of the
        /// checked choice in frmVoiceNavigation.
        /// </summary>
        public static int VoiceNavigationEnabled = 0;
        public static bool HistoryFileEnabled = true;
        public static string HistoryFileName = "";
        public static double userLatitude = 41.714;
        public static double userLongitude = -72.727;

        public static string DatabaseDriver = "SQLite3";
        public static string RigAddress = "127.0.0.1:4532";
        public static int NetworkPort = 10300;
        public static bool TelnetEnabled = false;
        public static string TelnetHost = "127.0.0.1";
        public static int TelnetPort = 7300;
        public static string TelnetLoginCall = "";
        public static bool TelnetKeepAlive = true;
        public static int TelnetKeepAliveMinutes = 10;
        public static string JulietUrl = "http://127.0.0.1:8090/";
        public static string WinkeyPort = "/dev/ttyUSB0";
        public static int CWSpeed = 25;
        public static string CWMessageF1 = "CQ HPM {MYCALL} {MYCALL} TEST";
        public static string CWMessageF2 = "{CALL} 5NN";
        public static string CWMessageF3 = "TU {MYCALL}";
        public static string CWMessageF4 = "{MYCALL}";

        public static double userFormSize = 1;
        public static int FormLocationX = 0;
        public static int FormLocationY = 0;
        public static int FormWidth = 0;
        public static int FormHeight = 0;
        public static bool ResetFormWidthandHeight = false;

        /// <summary>
        /// DarkMode.ResetLightThemeColors sets nine of these back to exactly these starting values,
        /// and neither theme reset touches MultiplierColorNeededSpot. The section map draws worked
        /// sections in MultiplierColorWorked and the rest in MultiplierColorRemaining.
        /// </summary>
        public static Color MultiplierColorRemaining = Color.Black;
        public static Color MultiplierColorWorked = Color.Red;
        public static Color MultiplierColorNeededSpot = Color.Green;
        public static Color FormColor = SystemColors.Control;
        public static Color FormForeColor = Color.Black;
        public static Color LabelBackColor = SystemColors.Control;
        public static Color LabelForeColor = Color.Black;
        public static Color ActiveTextBoxBackColor = Color.LightYellow;
        public static Color TextBoxBackColor = Color.White;
        public static Color TextBoxForeColor = Color.Black;

        /// <summary>
        /// Fonts start null. DarkMode applies LabelFont only when it has been set, and sets both
        /// list fonts only when MainListFont has been set, so a null font leaves the control's own
        /// font in place.
        /// </summary>
        public static Font MainListFont;
        public static Font DXListFont;
        public static Font FormFont;
        public static Font LabelFont;
        public static Font TextBoxFont;
        public static Font RestoreTextBoxFont;
        public static Font RestoreFormFont;
        public static Font RestoreMainListFont;
        public static Font RestoreDXListFont;
        public static Font RestoreLabelFont;
    }
}
