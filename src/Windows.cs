using System.Windows.Forms;

namespace ZalleDor
{
    internal class frmVoiceNavigation : Form { }
    internal class frmStatistics : Form { }
    internal class frmFrequencyPrivileges : Form { }
    internal class frmGraph : Form { }
    internal class frmSectionMap : Form { }
    internal class frmOperator : Form { }
    internal class frmSuperCPSettings : Form { }

    internal class frmSCP : Form
    {
        public frmSCP(TextBox call)
        {
        }
    }

    internal static class SuperCheckPartial
    {
        public static bool SCPEnabled = false;
        public static bool showResultsOnSeperateForm = false;
        public static bool currentlyShowingForm = false;
    }

    internal class SolarTerminatorForm : Form
    {
        public SolarTerminatorForm(Form owner)
        {
        }
    }

    internal class Juliet : Form
    {
        public Juliet(Form owner)
        {
        }
    }

    internal class ThirdPartyAcknowledgementsForm : Form
    {
        public ThirdPartyAcknowledgementsForm(Form owner)
        {
        }
    }

    internal static class DarkMode
    {
        public static bool VerifyResetMessage(Label dialogue)
        {
            return false;
        }

        public static void ResetLightThemeColors()
        {
        }

        public static void ResetDarkThemeColors()
        {
        }

        public static void ColorContestConfigurable(Form form, ListView list, ListView dxList, bool adjustFonts)
        {
        }
    }
}
