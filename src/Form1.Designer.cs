using System.Drawing;
using System.Windows.Forms;

namespace ZalleDor
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.aboutToolStripMenuItem = new ToolStripMenuItem("&About", null, this.aboutToolStripMenuItem_Click);
            this.applicationProgramInterfaceAPIToolStripMenuItem = new ToolStripMenuItem("Application Program &Interface (API)", null, this.applicationProgramInterfaceAPIToolStripMenuItem_Click);
            this.askJulietChatbotToolStripMenuItem = new ToolStripMenuItem("Ask &Juliet Chatbot", null, this.askJulietChatbotToolStripMenuItem_Click);
            this.bandMapToolStripMenuItem = new ToolStripMenuItem("&Band Map", null, this.bandMapToolStripMenuItem_Click);
            this.cWToolStripMenuItem = new ToolStripMenuItem("&CW", null, this.cWToolStripMenuItem_Click);
            this.countryListToolStripMenuItem = new ToolStripMenuItem("&Country List", null, this.countryListToolStripMenuItem_Click);
            this.dXSpotsSummaryGraphToolStripMenuItem = new ToolStripMenuItem("DX Spots Summary &Graph", null, this.dXSpotsSummaryGraphToolStripMenuItem_Click);
            this.digitalToolStripMenuItem = new ToolStripMenuItem("&Digital", null, this.digitalToolStripMenuItem_Click);
            this.donateToolStripMenuItem = new ToolStripMenuItem("&Donate", null, this.donateToolStripMenuItem_Click);
            this.fillFieldsWhenTabbingFromCallToolStripMenuItem = new ToolStripMenuItem("&Fill Fields When Tabbing From Call", null, this.fillFieldsWhenTabbingFromCallToolStripMenuItem_Click);
            this.frequencyPrivilegesToolStripMenuItem = new ToolStripMenuItem("&Frequency Privileges", null, this.frequencyPrivilegesToolStripMenuItem_Click);
            this.graphToolStripMenuItem1 = new ToolStripMenuItem("&Graph", null, this.graphToolStripMenuItem1_Click);
            this.grayLineMapToolStripMenuItem = new ToolStripMenuItem("Gray &Line Map", null, this.grayLineMapToolStripMenuItem_Click);
            this.historyFileToolStripMenuItem = new ToolStripMenuItem("&History File", null, this.historyFileToolStripMenuItem_Click);
            this.jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem = new ToolStripMenuItem("&Jump To Next Spot On Entry (Disable When Running a Frequency)", null, this.jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click);
            this.largeDXSpotsFormToolStripMenuItem = new ToolStripMenuItem("&Large DX Spots Form", null, this.largeDXSpotsFormToolStripMenuItem_Click);
            this.leapOverRSTFieldToolStripMenuItem = new ToolStripMenuItem("&Leap Over RST Field", null, this.leapOverRSTFieldToolStripMenuItem_Click);
            this.mapToolStripMenuItem1 = new ToolStripMenuItem("Section &Map", null, this.mapToolStripMenuItem1_Click);
            this.n3FJPHTMLFormattedToolStripMenuItem = new ToolStripMenuItem("&HTML Formatted Score Upload", null, this.n3FJPHTMLFormattedToolStripMenuItem_Click);
            this.networkToolStripMenuItem = new ToolStripMenuItem("&Network", null, this.networkToolStripMenuItem_Click);
            this.orderToolStripMenuItem = new ToolStripMenuItem("Reset Column &Order", null, this.orderToolStripMenuItem_Click);
            this.otherOnlineScoreSitesToolStripMenuItem = new ToolStripMenuItem("&Other Online Score Sites", null, this.otherOnlineScoreSitesToolStripMenuItem_Click);
            this.phoneToolStripMenuItem = new ToolStripMenuItem("&Phone", null, this.phoneToolStripMenuItem_Click);
            this.preContestChecklistToolStripMenuItem = new ToolStripMenuItem("&Pre-Contest Checklist", null, this.preContestChecklistToolStripMenuItem_Click);
            this.qSOsHrRateThisPCOnlyToolStripMenuItem = new ToolStripMenuItem("&QSOs/Hr Rate This PC Only", null, this.qSOsHrRateThisPCOnlyToolStripMenuItem_Click);
            this.recordRSTToolStripMenuItem = new ToolStripMenuItem("&Record RST", null, this.recordRSTToolStripMenuItem_Click);
            this.registerToolStripMenuItem = new ToolStripMenuItem("&Register", null, this.registerToolStripMenuItem_Click);
            this.removeDeltaStationContactsToolStripMenuItem = new ToolStripMenuItem("Remove &Delta Station Contacts", null, this.removeDeltaStationContactsToolStripMenuItem_Click);
            this.resetColorsToDarkThemeToolStripMenuItem = new ToolStripMenuItem("Reset Colors to &Dark Theme", null, this.resetColorsToDarkThemeToolStripMenuItem_Click);
            this.resetColorsToLightThemeToolStripMenuItem = new ToolStripMenuItem("Reset Colors to &Light Theme", null, this.resetColorsToLightThemeToolStripMenuItem_Click);
            this.satelliteToolStripMenuItem = new ToolStripMenuItem("&Satellite", null, this.satelliteToolStripMenuItem_Click) { Tag = "SA" };
            this.shortcutListToolStripMenuItem = new ToolStripMenuItem("&Shortcut List", null, this.shortcutListToolStripMenuItem_Click);
            this.sortLogOnDateToolStripMenuItem = new ToolStripMenuItem("&Sort Log on Date", null, this.sortLogOnDateToolStripMenuItem_Click);
            this.spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem = new ToolStripMenuItem("&Spot On Entry (Disable When Running a Frequency)", null, this.spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click);
            this.statisticsToolStripMenuItem = new ToolStripMenuItem("&Statistics", null, this.statisticsToolStripMenuItem_Click);
            this.superCheckPartialToolStripMenuItem = new ToolStripMenuItem("Super &Check Partial", null, this.superCheckPartialToolStripMenuItem_Click);
            this.tVToolStripMenuItem = new ToolStripMenuItem("&TV", null, this.tVToolStripMenuItem_Click) { Tag = "TV" };
            this.temperatureToolStripMenuItem = new ToolStripMenuItem("&Temperature", null, this.temperatureToolStripMenuItem_Click);
            this.thirdPartyAcknowledgementsToolStripMenuItem = new ToolStripMenuItem("&Third Party Acknowledgements", null, this.thirdPartyAcknowledgementsToolStripMenuItem_Click);
            this.transferViaAPIToolStripMenuItem = new ToolStripMenuItem("&Transfer Via API", null, this.transferViaAPIToolStripMenuItem_Click);
            this.veiwOnlineHelpToolStripMenuItem = new ToolStripMenuItem("View Online &Help", null, this.veiwOnlineHelpToolStripMenuItem_Click);
            this.voiceNavigationToolStripMenuItem = new ToolStripMenuItem("&Voice Navigation", null, this.voiceNavigationToolStripMenuItem_Click);
            this.webUploadToolStripMenuItem = new ToolStripMenuItem("&Web Upload", null, this.webUploadToolStripMenuItem_Click);
            this.widthsToolStripMenuItem = new ToolStripMenuItem("Reset Column &Widths", null, this.widthsToolStripMenuItem_Click);
            this.OperatortoolStripMenuItem = new ToolStripMenuItem("&Operator", null, this.OperatortoolStripMenuItem_Click);
            this.allowDuplicatesToolStripMenuItem = new ToolStripMenuItem("&Allow Duplicates", null, this.allowDuplicatesToolStripMenuItem_Click);
            this.listPreviousContactsToolStripMenuItem = new ToolStripMenuItem("&List Previous Contacts", null, this.listPreviousContactsToolStripMenuItem_Click);
            this.band160ToolStripMenuItem = new ToolStripMenuItem("160 m", null, this.bandMenuItem_Click) { Tag = "160" };
            this.band80ToolStripMenuItem = new ToolStripMenuItem("80 m", null, this.bandMenuItem_Click) { Tag = "80" };
            this.band40ToolStripMenuItem = new ToolStripMenuItem("40 m", null, this.bandMenuItem_Click) { Tag = "40" };
            this.band20ToolStripMenuItem = new ToolStripMenuItem("20 m", null, this.bandMenuItem_Click) { Tag = "20" };
            this.band15ToolStripMenuItem = new ToolStripMenuItem("15 m", null, this.bandMenuItem_Click) { Tag = "15" };
            this.band10ToolStripMenuItem = new ToolStripMenuItem("10 m", null, this.bandMenuItem_Click) { Tag = "10" };
            this.band6ToolStripMenuItem = new ToolStripMenuItem("6 m", null, this.bandMenuItem_Click) { Tag = "6" };
            this.band2ToolStripMenuItem = new ToolStripMenuItem("2 m", null, this.bandMenuItem_Click) { Tag = "2" };
            this.cWModeToolStripMenuItem = new ToolStripMenuItem("&CW", null, this.modeMenuItem_Click) { Tag = "CW" };
            this.pHModeToolStripMenuItem = new ToolStripMenuItem("&Phone", null, this.modeMenuItem_Click) { Tag = "PH" };
            this.dIGModeToolStripMenuItem = new ToolStripMenuItem("&Digital", null, this.modeMenuItem_Click) { Tag = "DIG" };
            this.cWKeyerToolStripMenuItem = new ToolStripMenuItem("C&W Keyer", null, this.cWKeyerToolStripMenuItem_Click);
            this.rigInterfaceToolStripMenuItem = new ToolStripMenuItem("&Rig Interface", null, this.rigInterfaceToolStripMenuItem_Click);
            this.postContestEntryToolStripMenuItem = new ToolStripMenuItem("&Post-Contest Entry", null, this.postContestEntryToolStripMenuItem_Click);
            this.mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem = new ToolStripMenuItem("Start a New Contest with the &Current Database File", null, this.mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem_Click);
            this.menuStrip1 = new MenuStrip();
            this.listView1 = new ListView();
            this.lvDXSpot = new ListView();
            this.lstCountryWorked = new ListBox();
            this.progressBar1 = new ProgressBar();
            this.checkBox1 = new CheckBox();
            this.chkAnyPortionOfCall = new CheckBox();
            this.radioButtonLast20 = new RadioButton();
            this.radioButtonAl = new RadioButton();
            this.txtDXSpotting = new TextBox();
            this.btnLogContact = new Button();
            this.btnClear = new Button();
            this.btnSpotLast = new Button();
            this.btnDelete = new Button();
            this.btnFind = new Button();
            this.btnOpTime = new Button();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label7 = new Label();
            this.label10 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.label19 = new Label();
            this.label20 = new Label();
            this.label22 = new Label();
            this.label23 = new Label();
            this.label24 = new Label();
            this.label25 = new Label();
            this.label26 = new Label();
            this.label27 = new Label();
            this.label28 = new Label();
            this.label29 = new Label();
            this.label30 = new Label();
            this.labelSectionTop = new Label();
            this.labelSectionBottom = new Label();
            this.lblAMPM = new Label();
            this.lblBand = new Label();
            this.lblMode = new Label();
            this.lblDialogue = new Label();
            this.lblEntryCall = new Label();
            this.lblEntryClass = new Label();
            this.lblEntrySection = new Label();
            this.lblEntryTemp = new Label();
            this.lblEntryRSTR = new Label();
            this.lblEntryRSTS = new Label();
            this.lblFormBearing = new Label();
            this.lblNew = new Label();
            this.lblOperatingTime = new Label();
            this.lblPossibleDuplicates = new Label();
            this.lblQSO1 = new Label();
            this.lblQSO2 = new Label();
            this.lblQSO3 = new Label();
            this.lblQSO4 = new Label();
            this.lblQSO20 = new Label();
            this.lblQSO60 = new Label();
            this.lblQSOPoints = new Label();
            this.lblRecentContacts = new Label();
            this.lblScore = new Label();
            this.lblScorePoints = new Label();
            this.lblSerialNext = new Label();
            this.lblSmallDialogue = new Label();
            this.lblTimeRegular = new Label();
            this.lblTimeUTC = new Label();
            this.lblUrCall = new Label();
            this.lblUrClass = new Label();
            this.lblUrSec = new Label();
            this.lblUrTemp = new Label();
            this.lblUserFrequency = new Label();
            this.label20Rate = new Label();
            this.label60Rate = new Label();
            this.labelSerial = new Label();
            this.labelOpTime = new Label();
            this.txtEntryCall = new TextBox();
            this.txtEntryClass = new TextBox();
            this.txtEntrySection = new TextBox();
            this.txtEntrySpcNum = new TextBox();
            this.txtEntryRSTR = new TextBox();
            this.txtEntryRSTS = new TextBox();
            this.txtEntry1010 = new TextBox();
            this.txtEntryARCI = new TextBox();
            this.txtEntryAge = new TextBox();
            this.txtEntryBand = new TextBox();
            this.txtEntryCQZone = new TextBox();
            this.txtEntryCategory = new TextBox();
            this.txtEntryCheck = new TextBox();
            this.txtEntryComments = new TextBox();
            this.txtEntryContinent = new TextBox();
            this.txtEntryCountryWorked = new TextBox();
            this.txtEntryCountyR = new TextBox();
            this.txtEntryDate = new TextBox();
            this.txtEntryFists = new TextBox();
            this.txtEntryFrequency = new TextBox();
            this.txtEntryGrid = new TextBox();
            this.txtEntryIARUzone = new TextBox();
            this.txtEntryIOTA = new TextBox();
            this.txtEntryITUz = new TextBox();
            this.txtEntryLightHouse = new TextBox();
            this.txtEntryMode = new TextBox();
            this.txtEntryNameR = new TextBox();
            this.txtEntryOther1 = new TextBox();
            this.txtEntryOther2 = new TextBox();
            this.txtEntryOther3 = new TextBox();
            this.txtEntryOther4 = new TextBox();
            this.txtEntryOther5 = new TextBox();
            this.txtEntryOther6 = new TextBox();
            this.txtEntryOther7 = new TextBox();
            this.txtEntryOther8 = new TextBox();
            this.txtEntryPoints = new TextBox();
            this.txtEntryPower = new TextBox();
            this.txtEntryPrecedence = new TextBox();
            this.txtEntryPrefix = new TextBox();
            this.txtEntryPropMode = new TextBox();
            this.txtEntryQSLConfByR = new TextBox();
            this.txtEntryQSLConfByS = new TextBox();
            this.txtEntryQSLR = new TextBox();
            this.txtEntryQSLS = new TextBox();
            this.txtEntryQTHGroup = new TextBox();
            this.txtEntrySPC = new TextBox();
            this.txtEntrySatName = new TextBox();
            this.txtEntrySerialNoR = new TextBox();
            this.txtEntryState = new TextBox();
            this.txtEntryTimeOff = new TextBox();
            this.txtEntryTimeOn = new TextBox();
            this.fileTimer = new Timer(this.components);
            this.tmrSecond = new Timer(this.components);
            this.tmrMinute = new Timer(this.components);
            this.tmrWinkeyStatus = new Timer(this.components);
            this.tmrTCPCheckRequest = new Timer(this.components);
            this.tmrTest = new Timer(this.components);
            this.tmrOnStartAfterLoad = new Timer(this.components);
            this.LooptimerDelay = new Timer(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // menuStrip1
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("&File", null, new ToolStripItem[] {
                    this.sortLogOnDateToolStripMenuItem,
                    this.removeDeltaStationContactsToolStripMenuItem,
                    this.mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem,
                    this.transferViaAPIToolStripMenuItem }),
                new ToolStripMenuItem("&Settings", null, new ToolStripItem[] {
                    this.allowDuplicatesToolStripMenuItem,
                    this.postContestEntryToolStripMenuItem,
                    this.rigInterfaceToolStripMenuItem,
                    this.cWKeyerToolStripMenuItem,
                    this.listPreviousContactsToolStripMenuItem,
                    this.fillFieldsWhenTabbingFromCallToolStripMenuItem,
                    this.leapOverRSTFieldToolStripMenuItem,
                    this.recordRSTToolStripMenuItem,
                    new ToolStripMenuItem("RST &Defaults", null, new ToolStripItem[] { this.cWToolStripMenuItem, this.phoneToolStripMenuItem, this.digitalToolStripMenuItem }),
                    this.qSOsHrRateThisPCOnlyToolStripMenuItem,
                    this.OperatortoolStripMenuItem,
                    this.voiceNavigationToolStripMenuItem,
                    this.networkToolStripMenuItem,
                    this.applicationProgramInterfaceAPIToolStripMenuItem,
                    this.historyFileToolStripMenuItem,
                    this.superCheckPartialToolStripMenuItem,
                    this.temperatureToolStripMenuItem,
                    this.webUploadToolStripMenuItem,
                    this.n3FJPHTMLFormattedToolStripMenuItem,
                    this.otherOnlineScoreSitesToolStripMenuItem,
                    this.widthsToolStripMenuItem,
                    this.orderToolStripMenuItem,
                    this.resetColorsToLightThemeToolStripMenuItem,
                    this.resetColorsToDarkThemeToolStripMenuItem }),
                this.bandToolStripMenuItem = new ToolStripMenuItem("&Band", null, new ToolStripItem[] {
                    this.band160ToolStripMenuItem, this.band80ToolStripMenuItem, this.band40ToolStripMenuItem, this.band20ToolStripMenuItem, this.band15ToolStripMenuItem, this.band10ToolStripMenuItem, this.band6ToolStripMenuItem, this.band2ToolStripMenuItem }),
                this.modeToolStripMenuItem = new ToolStripMenuItem("&Mode", null, new ToolStripItem[] {
                    this.cWModeToolStripMenuItem, this.pHModeToolStripMenuItem, this.dIGModeToolStripMenuItem,
                    this.tVToolStripMenuItem,
                    this.satelliteToolStripMenuItem }),
                new ToolStripMenuItem("&Tools", null, new ToolStripItem[] {
                    this.statisticsToolStripMenuItem,
                    this.graphToolStripMenuItem1,
                    this.mapToolStripMenuItem1,
                    this.countryListToolStripMenuItem,
                    this.frequencyPrivilegesToolStripMenuItem,
                    this.bandMapToolStripMenuItem,
                    this.largeDXSpotsFormToolStripMenuItem,
                    this.dXSpotsSummaryGraphToolStripMenuItem,
                    this.spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem,
                    this.jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem,
                    this.grayLineMapToolStripMenuItem }),
                new ToolStripMenuItem("&Help", null, new ToolStripItem[] {
                    this.aboutToolStripMenuItem,
                    this.veiwOnlineHelpToolStripMenuItem,
                    this.shortcutListToolStripMenuItem,
                    this.preContestChecklistToolStripMenuItem,
                    this.registerToolStripMenuItem,
                    this.donateToolStripMenuItem,
                    this.askJulietChatbotToolStripMenuItem,
                    this.thirdPartyAcknowledgementsToolStripMenuItem }) });
            this.menuStrip1.ItemClicked += new ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // recent contacts
            this.Place(this.lblRecentContacts, "Recent Contacts", 8, 30, 150, 24);
            this.lblRecentContacts.Click += new System.EventHandler(this.lblRecentContacts_Click);
            this.Place(this.radioButtonLast20, "Last 20", 170, 30, 80, 24);
            this.radioButtonLast20.Enter += new System.EventHandler(this.radioButtonLast20_Enter);
            this.radioButtonLast20.CheckedChanged += new System.EventHandler(this.radioButtonLast20_CheckedChanged);
            this.Place(this.radioButtonAl, "All", 255, 30, 50, 24);
            this.radioButtonAl.Checked = true;
            this.radioButtonAl.Enter += new System.EventHandler(this.radioButtonAl_Enter);
            this.Place(this.checkBox1, "Current band only", 310, 30, 150, 24);
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            this.Place(this.btnFind, "Find", 470, 28, 70, 26);
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            this.Place(this.label4, "Any portion of call:", 550, 30, 140, 24);
            this.Place(this.chkAnyPortionOfCall, "", 690, 30, 24, 24);
            this.chkAnyPortionOfCall.Enter += new System.EventHandler(this.chkAnyPortionOfCall_Enter);
            this.Place(this.btnDelete, "Delete", 730, 28, 80, 26);
            this.btnDelete.Visible = false;
            this.Place(this.listView1, "", 8, 58, 1340, 470);
            this.listView1.View = View.Details;
            this.listView1.FullRowSelect = true;
            this.listView1.AllowColumnReorder = true;
            this.listView1.ColumnReordered += new ColumnReorderedEventHandler(this.listView1_ColumnReordered);
            this.listView1.ColumnWidthChanged += new ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
            this.listView1.MouseDown += new MouseEventHandler(this.listView1_MouseDown);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.Place(this.lvDXSpot, "", 8, 330, 1340, 198);
            this.lvDXSpot.View = View.Details;
            this.lvDXSpot.FullRowSelect = true;
            this.lvDXSpot.Visible = false;
            this.lvDXSpot.Click += new System.EventHandler(this.lvDXSpot_Click);
            this.lvDXSpot.KeyPress += new KeyPressEventHandler(this.lvDXSpot_KeyPress);
            this.Place(this.progressBar1, "", 8, 532, 1340, 10);
            this.progressBar1.Visible = false;
            // entry row
            this.Place(this.lblEntryCall, "Call", 8, 548, 240, 24);
            this.lblEntryCall.Click += new System.EventHandler(this.lblEntryCall_Click);
            this.Place(this.lblEntryClass, "Category", 258, 548, 140, 24);
            this.Place(this.lblEntrySection, "Section", 408, 548, 140, 24);
            this.Place(this.lblEntryTemp, "Temperature", 558, 548, 140, 24);
            this.Place(this.lblEntryRSTR, "RST Rcvd", 708, 548, 100, 24);
            this.Place(this.lblEntryRSTS, "RST Sent", 818, 548, 100, 24);
            this.Place(this.txtEntryCall, "", 8, 574, 240, 36);
            this.txtEntryCall.KeyPress += new KeyPressEventHandler(this.txtEntryCall_KeyPress);
            this.txtEntryCall.Leave += new System.EventHandler(this.txtEntryCall_Leave);
            this.txtEntryCall.TextChanged += new System.EventHandler(this.txtEntryCall_TextChanged);
            this.Place(this.txtEntryClass, "", 258, 574, 140, 36);
            this.txtEntryClass.KeyPress += new KeyPressEventHandler(this.txtEntryClass_KeyPress);
            this.txtEntryClass.Enter += new System.EventHandler(this.txtEntryClass_Enter);
            this.txtEntryClass.Leave += new System.EventHandler(this.txtEntryClass_Leave);
            this.Place(this.txtEntrySection, "", 408, 574, 140, 36);
            this.txtEntrySection.KeyPress += new KeyPressEventHandler(this.txtEntrySection_KeyPress);
            this.txtEntrySection.Enter += new System.EventHandler(this.txtEntrySection_Enter);
            this.txtEntrySection.TextChanged += new System.EventHandler(this.txtEntrySection_TextChanged);
            this.Place(this.txtEntrySpcNum, "", 558, 574, 140, 36);
            this.txtEntrySpcNum.KeyPress += new KeyPressEventHandler(this.txtEntrySpcNum_KeyPress);
            this.txtEntrySpcNum.TextChanged += new System.EventHandler(this.txtEntrySpcNum_TextChanged);
            this.Place(this.txtEntryRSTR, "", 708, 574, 100, 36);
            this.txtEntryRSTR.KeyPress += new KeyPressEventHandler(this.txtEntryRSTR_KeyPress);
            this.txtEntryRSTR.Enter += new System.EventHandler(this.txtEntryRSTR_Enter);
            this.Place(this.txtEntryRSTS, "", 818, 574, 100, 36);
            this.txtEntryRSTS.KeyPress += new KeyPressEventHandler(this.txtEntryRSTS_KeyPress);
            this.txtEntryRSTS.Enter += new System.EventHandler(this.txtEntryRSTS_Enter);
            foreach (TextBox box in new TextBox[] { this.txtEntryCall, this.txtEntryClass, this.txtEntrySection, this.txtEntrySpcNum, this.txtEntryRSTR, this.txtEntryRSTS })
            {
                box.Font = new Font("Microsoft Sans Serif", 16F, FontStyle.Bold);
            }
            this.Place(this.btnLogContact, "Log", 930, 574, 80, 36);
            this.btnLogContact.Click += new System.EventHandler(this.btnLogContact_Click);
            this.Place(this.btnClear, "Clear", 1015, 574, 80, 36);
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.Place(this.btnSpotLast, "Spot Last", 1100, 574, 90, 36);
            this.btnSpotLast.Click += new System.EventHandler(this.btnSpotLast_Click);
            this.Place(this.lblNew, "New!", 558, 614, 60, 20);
            this.lblNew.ForeColor = Color.Red;
            this.lblNew.Visible = false;
            this.Place(this.lblFormBearing, "", 630, 614, 200, 20);
            this.lblFormBearing.Click += new System.EventHandler(this.lblFormBearing_Click);
            this.lblFormBearing.TextChanged += new System.EventHandler(this.lblFormBearing_TextChanged);
            this.Place(this.lblDialogue, "", 8, 640, 1180, 120);
            this.lblDialogue.BackColor = Color.FromArgb(0, 192, 192);
            this.lblDialogue.Font = new Font("Microsoft Sans Serif", 11F);
            this.lblDialogue.Click += new System.EventHandler(this.lblDialogue_Click);
            this.Place(this.lblPossibleDuplicates, "", 8, 766, 1180, 26);
            this.Place(this.lblSmallDialogue, "", 8, 796, 1180, 26);
            this.lblSmallDialogue.Visible = false;
            // hidden entry boxes that the record reads
            foreach (TextBox box in new TextBox[] {
                this.txtEntry1010, this.txtEntryARCI, this.txtEntryAge, this.txtEntryBand, this.txtEntryCQZone, this.txtEntryCategory,
                this.txtEntryCheck, this.txtEntryComments, this.txtEntryContinent, this.txtEntryCountryWorked, this.txtEntryCountyR, this.txtEntryDate,
                this.txtEntryFists, this.txtEntryFrequency, this.txtEntryGrid, this.txtEntryIARUzone, this.txtEntryIOTA, this.txtEntryITUz,
                this.txtEntryLightHouse, this.txtEntryMode, this.txtEntryNameR, this.txtEntryOther1, this.txtEntryOther2, this.txtEntryOther3,
                this.txtEntryOther4, this.txtEntryOther5, this.txtEntryOther6, this.txtEntryOther7, this.txtEntryOther8, this.txtEntryPoints,
                this.txtEntryPower, this.txtEntryPrecedence, this.txtEntryPrefix, this.txtEntryPropMode, this.txtEntryQSLConfByR, this.txtEntryQSLConfByS,
                this.txtEntryQSLR, this.txtEntryQSLS, this.txtEntryQTHGroup, this.txtEntrySPC, this.txtEntrySatName, this.txtEntrySerialNoR,
                this.txtEntryState, this.txtEntryTimeOff, this.txtEntryTimeOn })
            {
                this.Place(box, "", 8, 830, 60, 20);
                box.Visible = false;
            }
            this.txtEntry1010.KeyPress += new KeyPressEventHandler(this.txtEntry1010_KeyPress);
            this.txtEntryARCI.KeyPress += new KeyPressEventHandler(this.txtEntryARCI_KeyPress);
            this.txtEntryAge.KeyPress += new KeyPressEventHandler(this.txtEntryAge_KeyPress);
            this.txtEntryBand.KeyPress += new KeyPressEventHandler(this.txtEntryBand_KeyPress);
            this.txtEntryCQZone.KeyPress += new KeyPressEventHandler(this.txtEntryCQZone_KeyPress);
            this.txtEntryCategory.KeyPress += new KeyPressEventHandler(this.txtEntryCategory_KeyPress);
            this.txtEntryCheck.KeyPress += new KeyPressEventHandler(this.txtEntryCheck_KeyPress);
            this.txtEntryComments.KeyPress += new KeyPressEventHandler(this.txtEntryComments_KeyPress);
            this.txtEntryContinent.KeyPress += new KeyPressEventHandler(this.txtEntryContinent_KeyPress);
            this.txtEntryCountyR.KeyPress += new KeyPressEventHandler(this.txtEntryCountyR_KeyPress);
            this.txtEntryFists.KeyPress += new KeyPressEventHandler(this.txtEntryFists_KeyPress);
            this.txtEntryFrequency.KeyPress += new KeyPressEventHandler(this.txtEntryFrequency_KeyPress);
            this.txtEntryGrid.KeyPress += new KeyPressEventHandler(this.txtEntryGrid_KeyPress);
            this.txtEntryIARUzone.KeyPress += new KeyPressEventHandler(this.txtEntryIARUzone_KeyPress);
            this.txtEntryIOTA.KeyPress += new KeyPressEventHandler(this.txtEntryIOTA_KeyPress);
            this.txtEntryITUz.KeyPress += new KeyPressEventHandler(this.txtEntryITUz_KeyPress);
            this.txtEntryLightHouse.KeyPress += new KeyPressEventHandler(this.txtEntryLightHouse_KeyPress);
            this.txtEntryMode.KeyPress += new KeyPressEventHandler(this.txtEntryMode_KeyPress);
            this.txtEntryNameR.KeyPress += new KeyPressEventHandler(this.txtEntryNameR_KeyPress);
            this.txtEntryOther1.KeyPress += new KeyPressEventHandler(this.txtEntryOther1_KeyPress);
            this.txtEntryOther2.KeyPress += new KeyPressEventHandler(this.txtEntryOther2_KeyPress);
            this.txtEntryOther3.KeyPress += new KeyPressEventHandler(this.txtEntryOther3_KeyPress);
            this.txtEntryOther4.KeyPress += new KeyPressEventHandler(this.txtEntryOther4_KeyPress);
            this.txtEntryOther5.KeyPress += new KeyPressEventHandler(this.txtEntryOther5_KeyPress);
            this.txtEntryOther6.KeyPress += new KeyPressEventHandler(this.txtEntryOther6_KeyPress);
            this.txtEntryOther7.KeyPress += new KeyPressEventHandler(this.txtEntryOther7_KeyPress);
            this.txtEntryOther8.KeyPress += new KeyPressEventHandler(this.txtEntryOther8_KeyPress);
            this.txtEntryPoints.KeyPress += new KeyPressEventHandler(this.txtEntryPoints_KeyPress);
            this.txtEntryPower.KeyPress += new KeyPressEventHandler(this.txtEntryPower_KeyPress);
            this.txtEntryPrecedence.KeyPress += new KeyPressEventHandler(this.txtEntryPrecedence_KeyPress);
            this.txtEntryPrefix.KeyPress += new KeyPressEventHandler(this.txtEntryPrefix_KeyPress);
            this.txtEntryPropMode.KeyPress += new KeyPressEventHandler(this.txtEntryPropMode_KeyPress);
            this.txtEntryQSLConfByR.KeyPress += new KeyPressEventHandler(this.txtEntryQSLConfByR_KeyPress);
            this.txtEntryQSLConfByS.KeyPress += new KeyPressEventHandler(this.txtEntryQSLConfByS_KeyPress);
            this.txtEntryQSLR.KeyPress += new KeyPressEventHandler(this.txtEntryQSLR_KeyPress);
            this.txtEntryQSLS.KeyPress += new KeyPressEventHandler(this.txtEntryQSLS_KeyPress);
            this.txtEntryQTHGroup.KeyPress += new KeyPressEventHandler(this.txtEntryQTHGroup_KeyPress);
            this.txtEntrySPC.KeyPress += new KeyPressEventHandler(this.txtEntrySPC_KeyPress);
            this.txtEntrySatName.KeyPress += new KeyPressEventHandler(this.txtEntrySatName_KeyPress);
            this.txtEntrySerialNoR.KeyPress += new KeyPressEventHandler(this.txtEntrySerialNoR_KeyPress);
            this.txtEntryState.KeyPress += new KeyPressEventHandler(this.txtEntryState_KeyPress);
            this.txtEntryTimeOff.KeyPress += new KeyPressEventHandler(this.txtEntryTimeOff_KeyPress);
            this.txtEntryCountryWorked.TextChanged += new System.EventHandler(this.txtEntryCountryWorked_TextChanged);
            this.txtEntry1010.TextChanged += new System.EventHandler(this.txtEntry1010_TextChanged);
            this.txtEntryState.TextChanged += new System.EventHandler(this.txtEntryState_TextChanged);
            this.txtEntryTimeOn.Leave += new System.EventHandler(this.txtEntryTimeOn_Leave);
            this.txtEntryDate.SetBounds(8, 830, 150, 30);
            this.txtEntryTimeOn.SetBounds(170, 830, 100, 30);
            this.Place(this.txtDXSpotting, "", 8, 830, 60, 20);
            this.txtDXSpotting.Visible = false;
            this.txtDXSpotting.TextChanged += new System.EventHandler(this.txtDXSpotting_TextChanged);
            // clocks, band, mode and station
            this.Place(this.lblTimeUTC, "", 1360, 30, 150, 30);
            this.Place(this.label5, "", 1510, 30, 150, 30);
            this.Place(this.lblTimeRegular, "", 1360, 62, 150, 30);
            this.Place(this.lblAMPM, "", 1510, 62, 60, 30);
            this.Place(this.lblBand, "", 1360, 96, 90, 30);
            this.lblBand.Click += new System.EventHandler(this.lblBand_Click);
            this.Place(this.lblMode, "", 1455, 96, 90, 30);
            this.Place(this.lblUserFrequency, "", 1550, 96, 150, 30);
            this.lblUserFrequency.Visible = false;
            this.Place(this.lblUrCall, "", 1360, 130, 130, 26);
            this.Place(this.lblUrClass, "", 1490, 130, 80, 26);
            this.Place(this.lblUrSec, "", 1570, 130, 80, 26);
            this.Place(this.lblUrTemp, "", 1650, 130, 80, 26);
            // score
            this.Place(this.lblScore, "Score", 1360, 170, 540, 26);
            this.Place(this.label10, "CW QSOs", 1360, 200, 120, 26);
            this.Place(this.lblQSO1, "0", 1480, 200, 90, 26);
            this.Place(this.label11, "PH QSOs", 1360, 228, 120, 26);
            this.Place(this.lblQSO2, "0", 1480, 228, 90, 26);
            this.Place(this.label12, "DIG QSOs", 1360, 256, 120, 26);
            this.Place(this.lblQSO3, "0", 1480, 256, 90, 26);
            this.Place(this.label7, "Multipliers", 1360, 284, 120, 26);
            this.Place(this.lblQSO4, "0", 1480, 284, 90, 26);
            this.Place(this.lblScorePoints, "Score", 1360, 312, 120, 26);
            this.Place(this.lblQSOPoints, "0", 1480, 312, 120, 26);
            this.Place(this.label20Rate, "Rate (20 min)", 1620, 200, 120, 26);
            this.Place(this.lblQSO20, "0", 1740, 200, 80, 26);
            this.Place(this.label60Rate, "Rate (60 min)", 1620, 228, 120, 26);
            this.Place(this.lblQSO60, "0", 1740, 228, 80, 26);
            this.Place(this.labelSerial, "Next serial", 1620, 256, 120, 26);
            this.Place(this.lblSerialNext, "1", 1740, 256, 80, 26);
            this.Place(this.labelOpTime, "Operating time", 1620, 284, 120, 26);
            this.Place(this.lblOperatingTime, "0:00:00", 1740, 284, 100, 26);
            this.lblOperatingTime.Click += new System.EventHandler(this.lblOperatingTime_Click);
            this.Place(this.btnOpTime, "Start tracking op time", 1620, 312, 220, 28);
            this.btnOpTime.Click += new System.EventHandler(this.btnOpTime_Click);
            // sections by call area
            this.Place(this.labelSectionTop, "Sections", 1200, 548, 700, 20);
            this.Place(this.lstCountryWorked, "", 1200, 570, 150, 350);
            string[][] areas = {
                new[] { "label19", "1", "CT EMA ME NH RI VT WMA" }, new[] { "label20", "2", "ENY NLI NNJ NNY SNJ WNY" },
                new[] { "label22", "3", "DE EPA MDC WPA" }, new[] { "label23", "4", "AL GA KY NC NFL SC SFL TN VA PR VI WCF" },
                new[] { "label24", "5", "AR LA MS NM NTX OK STX WTX" }, new[] { "label25", "6", "EB LAX ORG SB SCV SDG SF SJV SV PAC" },
                new[] { "label26", "7", "AK AZ EWA ID MT NV OR UT WWA WY" }, new[] { "label27", "8", "MI OH WV" },
                new[] { "label28", "9", "IL IN WI" }, new[] { "label29", "0", "CO IA KS MN MO NE ND SD" },
                new[] { "label30", "VE", "NL MAR QC ONN ONS ONE GTA MB SK AB BC NT PE" }, new[] { "label3", "DX", "" } };
            for (int area = 0; area < areas.Length; area++)
            {
                Label areaLabel = (Label)this.GetType().GetField(areas[area][0], System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(this);
                this.Place(areaLabel, areas[area][1], 1360 + area * 45, 572, 44, 20);
                string[] sections = areas[area][2].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int row = 0; row < sections.Length; row++)
                {
                    Label section = new Label();
                    section.Name = "lblSec" + sections[row];
                    this.Place(section, sections[row], 1360 + area * 45, 594 + row * 24, 44, 22);
                    section.ForeColor = Variables.MultiplierColorRemaining;
                }
            }
            this.Place(this.labelSectionBottom, "", 1200, 920, 700, 4);
            // timers
            this.tmrSecond.Interval = 1000;
            this.tmrSecond.Enabled = true;
            this.tmrSecond.Tick += new System.EventHandler(this.tmrSecond_Tick);
            this.tmrMinute.Interval = 60000;
            this.tmrMinute.Enabled = true;
            this.tmrMinute.Tick += new System.EventHandler(this.tmrMinute_Tick);
            this.tmrWinkeyStatus.Tick += new System.EventHandler(this.tmrWinkeyStatus_Tick);
            this.tmrTCPCheckRequest.Interval = 5000;
            this.tmrTCPCheckRequest.Tick += new System.EventHandler(this.tmrTCPCheckRequest_Tick);
            this.tmrTest.Interval = 2000;
            this.tmrTest.Tick += new System.EventHandler(this.tmrTest_Tick);
            this.tmrOnStartAfterLoad.Interval = 500;
            this.tmrOnStartAfterLoad.Tick += new System.EventHandler(this.tmrOnStartAfterLoad_Tick);
            this.LooptimerDelay.Tick += new System.EventHandler(this.LooptimerDelay_Tick);
            this.fileTimer.Interval = 3000;
            this.fileTimer.Tick += new System.EventHandler(this.fileTimer_Tick);
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // Form1
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.ClientSize = new Size(1904, 1014);
            this.Font = new Font("Microsoft Sans Serif", 10F);
            this.Name = "Form1";
            this.Text = "Form1";
            this.KeyPreview = true;
            this.KeyDown += new KeyEventHandler(this.Form1_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.Form1_KeyPress);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new FormClosedEventHandler(this.Form1_FormClosed);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.ResizeBegin += new System.EventHandler(this.Form1_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.MouseMove += new MouseEventHandler(this.Form1_MouseMove);
            foreach (System.Reflection.FieldInfo field in this.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
            {
                if (field.GetValue(this) is Control)
                {
                    ((Control)field.GetValue(this)).Name = field.Name;
                }
                if (field.GetValue(this) is ToolStripItem)
                {
                    ((ToolStripItem)field.GetValue(this)).Name = field.Name;
                }
            }
            this.menuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Place(Control control, string text, int x, int y, int width, int height)
        {
            control.Text = text;
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
            this.Controls.Add(control);
        }
        #endregion

        internal ToolStripMenuItem aboutToolStripMenuItem;
        internal ToolStripMenuItem applicationProgramInterfaceAPIToolStripMenuItem;
        internal ToolStripMenuItem askJulietChatbotToolStripMenuItem;
        internal ToolStripMenuItem bandMapToolStripMenuItem;
        internal ToolStripMenuItem cWToolStripMenuItem;
        internal ToolStripMenuItem countryListToolStripMenuItem;
        internal ToolStripMenuItem dXSpotsSummaryGraphToolStripMenuItem;
        internal ToolStripMenuItem digitalToolStripMenuItem;
        internal ToolStripMenuItem donateToolStripMenuItem;
        internal ToolStripMenuItem fillFieldsWhenTabbingFromCallToolStripMenuItem;
        internal ToolStripMenuItem frequencyPrivilegesToolStripMenuItem;
        internal ToolStripMenuItem graphToolStripMenuItem1;
        internal ToolStripMenuItem grayLineMapToolStripMenuItem;
        internal ToolStripMenuItem historyFileToolStripMenuItem;
        internal ToolStripMenuItem jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem;
        internal ToolStripMenuItem largeDXSpotsFormToolStripMenuItem;
        internal ToolStripMenuItem leapOverRSTFieldToolStripMenuItem;
        internal ToolStripMenuItem mapToolStripMenuItem1;
        internal ToolStripMenuItem n3FJPHTMLFormattedToolStripMenuItem;
        internal ToolStripMenuItem networkToolStripMenuItem;
        internal ToolStripMenuItem orderToolStripMenuItem;
        internal ToolStripMenuItem otherOnlineScoreSitesToolStripMenuItem;
        internal ToolStripMenuItem phoneToolStripMenuItem;
        internal ToolStripMenuItem preContestChecklistToolStripMenuItem;
        internal ToolStripMenuItem qSOsHrRateThisPCOnlyToolStripMenuItem;
        internal ToolStripMenuItem recordRSTToolStripMenuItem;
        internal ToolStripMenuItem registerToolStripMenuItem;
        internal ToolStripMenuItem removeDeltaStationContactsToolStripMenuItem;
        internal ToolStripMenuItem resetColorsToDarkThemeToolStripMenuItem;
        internal ToolStripMenuItem resetColorsToLightThemeToolStripMenuItem;
        internal ToolStripMenuItem satelliteToolStripMenuItem;
        internal ToolStripMenuItem shortcutListToolStripMenuItem;
        internal ToolStripMenuItem sortLogOnDateToolStripMenuItem;
        internal ToolStripMenuItem spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem;
        internal ToolStripMenuItem statisticsToolStripMenuItem;
        internal ToolStripMenuItem superCheckPartialToolStripMenuItem;
        internal ToolStripMenuItem tVToolStripMenuItem;
        internal ToolStripMenuItem bandToolStripMenuItem;
        internal ToolStripMenuItem modeToolStripMenuItem;
        internal ToolStripMenuItem postContestEntryToolStripMenuItem;
        internal ToolStripMenuItem rigInterfaceToolStripMenuItem;
        internal ToolStripMenuItem cWKeyerToolStripMenuItem;
        internal ToolStripMenuItem band160ToolStripMenuItem;
        internal ToolStripMenuItem band80ToolStripMenuItem;
        internal ToolStripMenuItem band40ToolStripMenuItem;
        internal ToolStripMenuItem band20ToolStripMenuItem;
        internal ToolStripMenuItem band15ToolStripMenuItem;
        internal ToolStripMenuItem band10ToolStripMenuItem;
        internal ToolStripMenuItem band6ToolStripMenuItem;
        internal ToolStripMenuItem band2ToolStripMenuItem;
        internal ToolStripMenuItem cWModeToolStripMenuItem;
        internal ToolStripMenuItem pHModeToolStripMenuItem;
        internal ToolStripMenuItem dIGModeToolStripMenuItem;
        internal ToolStripMenuItem temperatureToolStripMenuItem;
        internal ToolStripMenuItem thirdPartyAcknowledgementsToolStripMenuItem;
        internal ToolStripMenuItem transferViaAPIToolStripMenuItem;
        internal ToolStripMenuItem veiwOnlineHelpToolStripMenuItem;
        internal ToolStripMenuItem voiceNavigationToolStripMenuItem;
        internal ToolStripMenuItem webUploadToolStripMenuItem;
        internal ToolStripMenuItem widthsToolStripMenuItem;
        internal ToolStripMenuItem OperatortoolStripMenuItem;
        internal ToolStripMenuItem allowDuplicatesToolStripMenuItem;
        internal ToolStripMenuItem listPreviousContactsToolStripMenuItem;
        internal ToolStripMenuItem mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem;
        internal MenuStrip menuStrip1;
        internal ListView listView1;
        internal ListView lvDXSpot;
        internal ListBox lstCountryWorked;
        internal ProgressBar progressBar1;
        internal CheckBox checkBox1;
        internal CheckBox chkAnyPortionOfCall;
        internal RadioButton radioButtonLast20;
        internal RadioButton radioButtonAl;
        internal TextBox txtDXSpotting;
        internal Button btnLogContact;
        internal Button btnClear;
        internal Button btnSpotLast;
        internal Button btnDelete;
        internal Button btnFind;
        internal Button btnOpTime;
        internal Label label3;
        internal Label label4;
        internal Label label5;
        internal Label label7;
        internal Label label10;
        internal Label label11;
        internal Label label12;
        internal Label label19;
        internal Label label20;
        internal Label label22;
        internal Label label23;
        internal Label label24;
        internal Label label25;
        internal Label label26;
        internal Label label27;
        internal Label label28;
        internal Label label29;
        internal Label label30;
        internal Label labelSectionTop;
        internal Label labelSectionBottom;
        internal Label lblAMPM;
        internal Label lblBand;
        internal Label lblMode;
        internal Label lblDialogue;
        internal Label lblEntryCall;
        internal Label lblEntryClass;
        internal Label lblEntrySection;
        internal Label lblEntryTemp;
        internal Label lblEntryRSTR;
        internal Label lblEntryRSTS;
        internal Label lblFormBearing;
        internal Label lblNew;
        internal Label lblOperatingTime;
        internal Label lblPossibleDuplicates;
        internal Label lblQSO1;
        internal Label lblQSO2;
        internal Label lblQSO3;
        internal Label lblQSO4;
        internal Label lblQSO20;
        internal Label lblQSO60;
        internal Label lblQSOPoints;
        internal Label lblRecentContacts;
        internal Label lblScore;
        internal Label lblScorePoints;
        internal Label lblSerialNext;
        internal Label lblSmallDialogue;
        internal Label lblTimeRegular;
        internal Label lblTimeUTC;
        internal Label lblUrCall;
        internal Label lblUrClass;
        internal Label lblUrSec;
        internal Label lblUrTemp;
        internal Label lblUserFrequency;
        internal Label label20Rate;
        internal Label label60Rate;
        internal Label labelSerial;
        internal Label labelOpTime;
        internal TextBox txtEntryCall;
        internal TextBox txtEntryClass;
        internal TextBox txtEntrySection;
        internal TextBox txtEntrySpcNum;
        internal TextBox txtEntryRSTR;
        internal TextBox txtEntryRSTS;
        internal TextBox txtEntry1010;
        internal TextBox txtEntryARCI;
        internal TextBox txtEntryAge;
        internal TextBox txtEntryBand;
        internal TextBox txtEntryCQZone;
        internal TextBox txtEntryCategory;
        internal TextBox txtEntryCheck;
        internal TextBox txtEntryComments;
        internal TextBox txtEntryContinent;
        internal TextBox txtEntryCountryWorked;
        internal TextBox txtEntryCountyR;
        internal TextBox txtEntryDate;
        internal TextBox txtEntryFists;
        internal TextBox txtEntryFrequency;
        internal TextBox txtEntryGrid;
        internal TextBox txtEntryIARUzone;
        internal TextBox txtEntryIOTA;
        internal TextBox txtEntryITUz;
        internal TextBox txtEntryLightHouse;
        internal TextBox txtEntryMode;
        internal TextBox txtEntryNameR;
        internal TextBox txtEntryOther1;
        internal TextBox txtEntryOther2;
        internal TextBox txtEntryOther3;
        internal TextBox txtEntryOther4;
        internal TextBox txtEntryOther5;
        internal TextBox txtEntryOther6;
        internal TextBox txtEntryOther7;
        internal TextBox txtEntryOther8;
        internal TextBox txtEntryPoints;
        internal TextBox txtEntryPower;
        internal TextBox txtEntryPrecedence;
        internal TextBox txtEntryPrefix;
        internal TextBox txtEntryPropMode;
        internal TextBox txtEntryQSLConfByR;
        internal TextBox txtEntryQSLConfByS;
        internal TextBox txtEntryQSLR;
        internal TextBox txtEntryQSLS;
        internal TextBox txtEntryQTHGroup;
        internal TextBox txtEntrySPC;
        internal TextBox txtEntrySatName;
        internal TextBox txtEntrySerialNoR;
        internal TextBox txtEntryState;
        internal TextBox txtEntryTimeOff;
        internal TextBox txtEntryTimeOn;
        internal Timer fileTimer;
        internal Timer tmrSecond;
        internal Timer tmrMinute;
        internal Timer tmrWinkeyStatus;
        internal Timer tmrTCPCheckRequest;
        internal Timer tmrTest;
        internal Timer tmrOnStartAfterLoad;
        internal Timer LooptimerDelay;
        internal System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
