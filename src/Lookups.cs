using System.Windows.Forms;

namespace ZalleDor
{
    internal static class DupeCheck
    {
        public static void ListPrevousContacts(string call, ListView lv)
        {
        }
    }

    internal static class HistoryFile
    {
        public static void OpenHistoryFile()
        {
        }

        public static void CreateHistoryFile()
        {
        }

        public static void LookupCall(string call, Label dialogue, TextBox t1, TextBox t2, TextBox category, TextBox t4, TextBox t5, TextBox name, TextBox t7,
            TextBox section, TextBox t9, TextBox t10, TextBox t11, TextBox t12, TextBox t13, TextBox t14, TextBox t15, TextBox t16, TextBox t17, int option)
        {
        }

        public static void NameForDialogue(TextBox name, Label dialogue, string call)
        {
        }
    }

    internal class frmHistoryFile : Form
    {
    }

    internal class frmCountryList : Form
    {
    }

    internal static class MiscellaneousFunctions
    {
        public static string ConvertBearingToLetters(double bearing)
        {
            return bearing.ToString();
        }

        public static void DisplayHelpAbout()
        {
            MessageBox.Show("FENVIDEX's Hiram P. Maxim Contest Log\r\nVersion " + Constants.ProgramVersion + "\r\n\r\n"
                + (Variables.userPasswordStatus == "10.3" ? "Registered to: " + Variables.RegistrationCall : "Unregistered (limited to 30 contacts)"), "About", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
