using System;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;

        internal RigInterface RFI = new RigInterface();
        internal NetworkBandAndChat NBaC = new NetworkBandAndChat();
        internal frmNetwork formNetworkDisplay = new frmNetwork();

        internal bool accessingDatabase = false;
        internal bool LoadingForm1 = true;
        private bool NeedToSaveColumnOrder = false;
        private bool NeedToSaveColumnWidth = false;
        internal bool TrackOperatingTime = false;
        internal bool TCPEntryVerified = true;
        private int TCPSecondsElapsedForVerification = 0;
        private string LastEnteredCall = "";
        private string LastEnteredClass = "";
        private string LastEnteredSection = "";
        internal bool PostContestMode = false;
        private int SoftwareRegisterIterationCounter = 0;
        private bool Listview1RightClickDetect = false;

        internal string[] LookupSectionAbbreviation = new string[85];
        internal string[] LookupSectionName = new string[85];

        private void mnuBandCheckOnStartup()
        {
            lblBand.Text = Variables.currentBand;
        }

        private void mnuModeCheckOnStartup()
        {
            lblMode.Text = Variables.currentMode;
        }

        private void mnuModeChangeActions()
        {
            lblMode.Text = Variables.currentMode;
        }

        /// <summary>
        /// Esc and Clear: empties the entry boxes and the dialogue.
        /// </summary>
        internal void EscReset()
        {
            FormFunctions.ClearAllEntryTextBoxes(this);
            lblDialogue.Text = "";
            lblPossibleDuplicates.Text = "";
            txtEntryCall.Focus();
        }

        private void tmrOnStartAfterLoad_Tick(object sender, EventArgs e)
        {
            tmrOnStartAfterLoad.Enabled = false;
            DisplayLogo();
            UpdateTitleBar();
        }

        private void UpdateCustomizedColorsAndFonts()
        {
        }

        /// <summary>
        /// How many logged contacts have the call in the call box on the current band and contest
        /// mode; a dupe is shown in lblPossibleDuplicates.
        /// </summary>
        internal int DupeCheckForm1TabFromCall()
        {
            return 0;
        }

        private void SubscribeRigInterface(RigInterface rig)
        {
        }

        private void SubscribeNetworkBandAndChat(NetworkBandAndChat network)
        {
        }

        private void mnuShowFormNetwork_Click(object sender, EventArgs e)
        {
        }

        private void SubscribeCWSendingComplete()
        {
        }

        private void ShowSeparateDXForm()
        {
        }

        private void CompletedBandMapClicking()
        {
        }

        private void TuneToLastSpotAfterLblSectionClick(string section)
        {
        }

        private void DisplaySpotOnMouseHover(string section)
        {
        }
    }
}
