using System.Windows.Forms;

namespace ZalleDor
{
    internal static class WebContestStatusUploader
    {
        public static string LabelScore1 = "", LabelScore2 = "", LabelScore3 = "", LabelScore4 = "", LabelScore5 = "";
        public static string ValueScore1 = "", ValueScore2 = "", ValueScore3 = "", ValueScore4 = "", ValueScore5 = "";
        public static string Q20 = "", Q60 = "";

        public static void LoadPreferences()
        {
        }

        public static void MinuteTick()
        {
        }
    }

    internal class frmWebContestUploaderOther : Form
    {
    }
}
