/*
 * Sets up and runs the main contest-logging window. On load it builds the QSO list view and the DX
 * spot list view, restores colors, fonts and window size, and then OnStart connects the rig,
 * network, telnet and N3FJPTCP pieces and loads the existing log. Keystrokes in the entry boxes go
 * through handlers that capitalize input, move the caret between fields and jump to the next
 * field. Enter goes to LogTheContact, which builds a record from the entry boxes. Without TCP
 * network logging it adds the record locally and hands it to backgroundWorker1 to save; with TCP
 * logging it sends the record over the network instead. The accessingDatabase flag and fileTimer
 * are shared across these paths, and CloseForm1Routine saves settings and layout and shuts
 * everything down.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Load handler: lays out both list views, restores look and position, makes the form
        /// visible, then runs OnStart and clears LoadingForm1 once startup work is done.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Text = Constants.FullTitle;

            #region Setup listView1 QSO List

            // FormColumnList and HeaderWidth are parallel lists: the Nth header pairs with the Nth
            // width, so every Add to one must be matched by an Add to the other at the same spot.
            // There are 65 columns (indexes 0 to 64), and the index-based settings below depend on
            // this exact order.
            List<string> FormColumnList = new List<string>();
            List<int> HeaderWidth = new List<int>();

            FormColumnList.Add("Rec");
            HeaderWidth.Add(90);
            FormColumnList.Add("Age");
            HeaderWidth.Add(0);
            FormColumnList.Add("ARCI");
            HeaderWidth.Add(0);
            FormColumnList.Add("Bnd");
            HeaderWidth.Add(100);
            FormColumnList.Add("Call");
            HeaderWidth.Add(170);
            FormColumnList.Add("Category");
            HeaderWidth.Add(0);
            FormColumnList.Add("Check");
            HeaderWidth.Add(0);
            FormColumnList.Add("Cat");
            HeaderWidth.Add(0);
            FormColumnList.Add("Comments");
            HeaderWidth.Add(0);
            FormColumnList.Add("PC Name");
            HeaderWidth.Add(0);
            FormColumnList.Add("Contest ID");
            HeaderWidth.Add(0);
            FormColumnList.Add("Cont");
            HeaderWidth.Add(0);
            FormColumnList.Add("DXCC");
            HeaderWidth.Add(0);
            FormColumnList.Add("Country");
            HeaderWidth.Add(150);
            FormColumnList.Add("County R");
            HeaderWidth.Add(0);
            FormColumnList.Add("County S");
            HeaderWidth.Add(0);
            FormColumnList.Add("CQz");
            HeaderWidth.Add(0);
            FormColumnList.Add("Date   /   Time");
            HeaderWidth.Add(170);
            FormColumnList.Add("Fists");
            HeaderWidth.Add(0);
            FormColumnList.Add("Frequency");
            HeaderWidth.Add(0);
            FormColumnList.Add("Future1");
            HeaderWidth.Add(0);
            FormColumnList.Add("Future2");
            HeaderWidth.Add(0);
            FormColumnList.Add("Grid R");
            HeaderWidth.Add(0);
            FormColumnList.Add("Grid S");
            HeaderWidth.Add(0);
            FormColumnList.Add("IARUz");
            HeaderWidth.Add(0);
            FormColumnList.Add("Initials");
            HeaderWidth.Add(90);
            FormColumnList.Add("IOTA");
            HeaderWidth.Add(0);
            FormColumnList.Add("ITUz");
            HeaderWidth.Add(0);
            FormColumnList.Add("Lighthouse");
            HeaderWidth.Add(0);
            FormColumnList.Add("Mode");
            HeaderWidth.Add(0);
            // This header is "Mode" with a trailing space, so it differs from the "Mode" header at
            // index 29. It sits at index 30, is the mode column given a width (90), and is the one
            // moved into the visible display order below.
            FormColumnList.Add("Mode ");
            HeaderWidth.Add(90);
            FormColumnList.Add("Name R");
            HeaderWidth.Add(0);
            FormColumnList.Add("Name S");
            HeaderWidth.Add(0);
            FormColumnList.Add("Operator");
            HeaderWidth.Add(120);
            FormColumnList.Add("Other 1");
            HeaderWidth.Add(0);
            FormColumnList.Add("Other 2");
            HeaderWidth.Add(0);
            FormColumnList.Add("Other 3");
            HeaderWidth.Add(0);
            FormColumnList.Add("Other 4");
            HeaderWidth.Add(0);
            FormColumnList.Add("Other 5");
            HeaderWidth.Add(0);
            FormColumnList.Add("Other 6");
            HeaderWidth.Add(0);
            FormColumnList.Add("Other 7");
            HeaderWidth.Add(0);
            FormColumnList.Add("Other 8");
            HeaderWidth.Add(0);
            FormColumnList.Add("Pnts");
            HeaderWidth.Add(0);
            FormColumnList.Add("Pwr");
            HeaderWidth.Add(0);
            FormColumnList.Add("Prec");
            HeaderWidth.Add(0);
            FormColumnList.Add("Pfx");
            HeaderWidth.Add(0);
            FormColumnList.Add("Prop Mode");
            HeaderWidth.Add(0);
            FormColumnList.Add("R Conf By");
            HeaderWidth.Add(0);
            FormColumnList.Add("S Conf By");
            HeaderWidth.Add(0);
            FormColumnList.Add("R");
            HeaderWidth.Add(0);
            FormColumnList.Add("S");
            HeaderWidth.Add(0);
            FormColumnList.Add("QTH Grp");
            HeaderWidth.Add(0);
            FormColumnList.Add("Rcvd");
            HeaderWidth.Add(80);
            FormColumnList.Add("Snt");
            HeaderWidth.Add(80);
            FormColumnList.Add("Sat Name");
            HeaderWidth.Add(0);
            FormColumnList.Add("Sec");
            HeaderWidth.Add(120);
            FormColumnList.Add("# R");
            HeaderWidth.Add(0);
            FormColumnList.Add("# S");
            HeaderWidth.Add(0);
            FormColumnList.Add("SPC");
            HeaderWidth.Add(0);
            FormColumnList.Add("SPC#");
            HeaderWidth.Add(0);
            FormColumnList.Add("ST");
            HeaderWidth.Add(0);
            FormColumnList.Add("Station");
            HeaderWidth.Add(0);
            FormColumnList.Add("10-10");
            HeaderWidth.Add(0);
            FormColumnList.Add("Off");
            HeaderWidth.Add(0);
            FormColumnList.Add("TrnID");
            HeaderWidth.Add(0);

            // Headers are applied first so the width array, which is matched by position, lines up
            // with columns that already exist.
            ListviewManager.SetHeaders(listView1, FormColumnList.ToArray(), true);
            ListviewManager.SetHeaderWidths(listView1, HeaderWidth.ToArray());


            // Reorders what the user sees without changing column indexes. Call (4), Rcvd (52),
            // Sec (55), Snt (53), Date / Time (17), Bnd (3) and "Mode " (30) take display
            // positions 1 to 7, just after Rec at position 0. Code that reads subitems by index is
            // unaffected.
            listView1.Columns[4].DisplayIndex = 1;
            listView1.Columns[52].DisplayIndex = 2;
            listView1.Columns[55].DisplayIndex = 3;
            listView1.Columns[53].DisplayIndex = 4;
            listView1.Columns[17].DisplayIndex = 5;
            listView1.Columns[3].DisplayIndex = 6;
            listView1.Columns[30].DisplayIndex = 7;

            // Right alignment by index: 3 Bnd, 19 Frequency, 42 Pnts, 56 # R, 57 # S, 63 Off.
            // These indexes must be kept in step with the column list.
            listView1.Columns[3].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[19].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[42].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[56].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[57].TextAlign = HorizontalAlignment.Right;
            listView1.Columns[63].TextAlign = HorizontalAlignment.Right;

            // These run after the default widths and display indexes are set, so whatever they
            // apply replaces those defaults.
            LoadColumnWidth();
            LoadColumnOrder();

            #endregion

            #region Setup lvDXSpot List

            // Same parallel-list layout as the QSO list, with 11 columns (indexes 0 to 10). Rec
            // gets width 0 and the alignment lines below address columns by these indexes.
            List<string> DXColumnList = new List<string>();
            List<int> DXHeaderWidth = new List<int>();



            DXColumnList.Add("Rec");
            DXHeaderWidth.Add(0);
            DXColumnList.Add("Call");
            DXHeaderWidth.Add(180);
            DXColumnList.Add("Frequency");
            DXHeaderWidth.Add(150);
            DXColumnList.Add("QTH");
            DXHeaderWidth.Add(180);
            DXColumnList.Add("Status");
            DXHeaderWidth.Add(180);
            DXColumnList.Add("Comments");
            DXHeaderWidth.Add(450);
            DXColumnList.Add("Prefix");
            DXHeaderWidth.Add(90);
            DXColumnList.Add("Time");
            DXHeaderWidth.Add(90);
            DXColumnList.Add("Continent");
            DXHeaderWidth.Add(70);
            DXColumnList.Add("Bearing");
            DXHeaderWidth.Add(90);
            DXColumnList.Add("Distance");
            DXHeaderWidth.Add(90);

            ListviewManager.SetHeaders(lvDXSpot, DXColumnList.ToArray(), true);
            ListviewManager.SetHeaderWidths(lvDXSpot, DXHeaderWidth.ToArray());


            lvDXSpot.Columns[2].TextAlign = HorizontalAlignment.Right; //Frequency
            lvDXSpot.Columns[4].TextAlign = HorizontalAlignment.Center; //Status
            lvDXSpot.Columns[8].TextAlign = HorizontalAlignment.Center; //Continent
            lvDXSpot.Columns[9].TextAlign = HorizontalAlignment.Right; //Bearing
            lvDXSpot.Columns[10].TextAlign = HorizontalAlignment.Right; //Distance


            #endregion

            // Starts with all entry boxes empty before any saved fonts or sizes are applied.
            FormFunctions.ClearAllEntryTextBoxes(this);

            FormResize.Resize(this, 1, 0, 1904, 1014, false);  //don't resize at all, just set vars

            // Keeps the designer fonts as they are before any stored customization replaces them,
            // so there is a baseline to go back to.
            Variables.RestoreTextBoxFont = txtEntryCall.Font;
            Variables.RestoreFormFont = this.Font;
            Variables.RestoreMainListFont = listView1.Font;
            Variables.RestoreDXListFont = lvDXSpot.Font;
            Variables.RestoreLabelFont = lblEntryCall.Font;

            if (Variables.MainListFont != null) //if stored values exist in xml, they will be assigned to this variable, otherwise null
            {
                // Stored settings exist here because MainListFont was loaded from the settings
                // file. Colors and fonts are applied first and then reloaded.
                AssignColors(true);  // assigns and saves colors and fonts manually
                UpdateCustomizedColorsAndFonts();  //reload colors and fonts from file
                txtEntryCall.BackColor = Variables.ActiveTextBoxBackColor;  //updateConfig reset this, and it is assigned from xml file
            }
            else  //write new ones
            {
                // First-run path: the form's current designer colors and fonts become the stored
                // values, so a later run finds MainListFont set and takes the branch above.
                Variables.FormColor = this.BackColor;
                Variables.FormForeColor = lblScorePoints.ForeColor;
                Variables.LabelBackColor = lblScore.BackColor;
                Variables.LabelForeColor = lblScorePoints.ForeColor;
                Variables.ActiveTextBoxBackColor = txtEntryCall.BackColor;
                Variables.MainListFont = listView1.Font;
                Variables.DXListFont = lvDXSpot.Font;
                Variables.FormFont = lblScorePoints.Font;
                Variables.LabelFont = lblScore.Font;
                Variables.TextBoxBackColor = txtEntryCall.BackColor;
                Variables.TextBoxForeColor = txtEntryCall.ForeColor;
                Variables.TextBoxFont = txtEntryCall.Font;
            }

            //Make Form Smaller, if stored xml value exists for percentage size:
            if (Variables.userFormSize < 1 && Variables.userFormSize > 0.2)
            {
                // Only a stored fraction strictly between 0.2 and 1 shrinks the form; for example
                // 0.8 is applied, while 1, 0 or 0.2 leave the size alone.
                FormResize.MakeFormPercentageSmaller(this, Variables.userFormSize, true);
            }


            //Resize Form based on size of display
            //First load stored values from xml, if they exist
            if (Variables.FormHeight > 100 && Variables.FormWidth > 100)
            {
                // Reached only when both stored dimensions exceed 100. CloseForm1Routine stores 0
                // for a minimized or reset window, so such a session skips this restore. The
                // per-form XML under userPathSettings is tried first, and the manual
                // X/Y/height/width values are used only if that call returns false.
                if (!FormResize.OpenFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + this.Name + ".xml", false, true, false, true, Variables.userFormSize))
                {
                    FormResize.CheckForValidManualLocationAndSizeAndShow(this, Variables.FormLocationX, Variables.FormLocationY, Variables.FormHeight, Variables.FormWidth, false, true, true, "", false);
                }
            }



            // ResizeDXSpotting needs the form and spot list assigned before it can lay them out.
            // The resize itself runs only when telnet spotting is enabled.
            ResizeDXSpotting.MainForm = this;
            ResizeDXSpotting.SpotList = lvDXSpot;
            if (MainWorker.telnetWorker.TelnetEnabled())
            {
                ResizeDXSpotting.ResizeForDXSpotting();
            }

            ResizeCleanup();
            lstCountryWorked.Height = labelSectionBottom.Top - labelSectionTop.Top;  //standardize even with lblFrequency on all resizing factors based on bottom of the section record groupbox

            // Pumps pending paint messages so the form appears before the longer OnStart work,
            // whose progress text in lblDialogue is then visible.
            Application.DoEvents();

            this.Visible = true;

            Application.DoEvents();

            OnStart();

            // Startup is finished from here on; LoadingForm1 stays true for all of OnStart.
            LoadingForm1 = false;
            Application.DoEvents();
            this.Visible = true;

            if (label10.Visible)
            {
                // Each score label is passed on to WebContestStatusUploader only if it is visible.
                // Hidden labels leave that uploader slot as it was.
                WebContestStatusUploader.LabelScore1 = label10.Text;
            }
            if (label11.Visible)
            {
                WebContestStatusUploader.LabelScore2 = label11.Text;
            }
            if (label12.Visible)
            {
                WebContestStatusUploader.LabelScore3 = label12.Text;
            }
            if (label7.Visible)
            {
                WebContestStatusUploader.LabelScore4 = label7.Text;
            }
            if (lblScorePoints.Visible)
            {
                WebContestStatusUploader.LabelScore5 = lblScorePoints.Text;
            }
        }

        /// <summary>
        /// Startup sequence run from Form1_Load after the form is shown. Menus, labels and tooltips
        /// come first, then the rig port, the network display and subscriptions, then the log data.
        /// Timers are enabled only after the log is loaded, followed by the N3FJPTCP hookup.
        /// </summary>
        private void OnStart()
        {
            mnuBandCheckOnStartup();
            mnuModeCheckOnStartup();

            // Menu check marks here and below only mirror values already loaded into MainWorker,
            // Variables and DXFiltering; they don't change them.
            allowDuplicatesToolStripMenuItem.Checked = MainWorker.AllowDuplicates;

            aboutToolStripMenuItem.Text = "About FENVIDEX's Hiram P. Maxim Contest Log " + Constants.ProgramVersion; //Must assign this here because can only update program version and date once this code is flushed out and recompiled

            AssignLabelsAndEventsOnLoad();

            // The master section list is built before the log loads, so the section coloring done
            // after loading has entries to mark.
            PopulaterMasterSectionList();

            SetToolTips();
            SetToolTipsStatic();

            // The rig event subscription is attached before the port opens, so events from the
            // port have a handler. With RigName "None" no port is opened, and a failed open is
            // followed by ClosePort.
            SubscribeRigInterface(RFI);
            if (RigInterface.RigName != "None") { if (RFI.OpenPort() == false) { RFI.ClosePort(); } }

            formNetworkDisplay.ShowInTaskbar = false;
            formNetworkDisplay.Opacity = 0;
            formNetworkDisplay.Show();
            formNetworkDisplay.Hide();  //this makes several other objects (sockettool) work without throwing any errors if they are opened
            formNetworkDisplay.Opacity = 100;
            formNetworkDisplay.ShowInTaskbar = true;

            SubscribeNetworkBandAndChat(NBaC);

            if (NetworkBandAndChat.NetworkFunctionsEnabled)  //The Server wil let this a display (Needs to verify against Config on DB)
            {
                // The waiting message is shown only on machines whose host name differs from the
                // configured server name; the server itself gets no notice.
                if (System.Net.Dns.GetHostName() != NetworkBandAndChat.ServerName)
                {
                    lblDialogue.Text = "Attempting to connect to " + NetworkBandAndChat.ServerName + " for band status and messaging options.  If " + NetworkBandAndChat.ServerName + " is inaccessible or you are not currently running this program on the server, please wait and this client will unlock momentarily.";
                }
                Application.DoEvents();
            }

            SubscribeCWSendingComplete();

            MainWorker.telnetWorker.StartDXSpottingFormInvisibly();

            mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem.Text = "Start a New Contest with the &Current Database File: (" + MainWorker.userPathFile + ")";

            listPreviousContactsToolStripMenuItem.Checked = Variables.ListPreviousMatchesOnCallTab;
            leapOverRSTFieldToolStripMenuItem.Checked = Variables.LeapOverRSTFields;
            recordRSTToolStripMenuItem.Checked = Variables.RecordRST;
            // Leap-over is offered only while RST is being recorded, since it skips fields that
            // exist only in that case.
            leapOverRSTFieldToolStripMenuItem.Enabled = Variables.RecordRST;
            jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = DXFiltering.JumpToNextDXSpotOnEntry;
            spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.Checked = Variables.SpotStationsOnEntry;
            fillFieldsWhenTabbingFromCallToolStripMenuItem.Checked = Variables.FillFieldsWhenTabbingFromCall;
            qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = Variables.QSOsHrRateThisPCOnly;

            UpdateClocks(); //Update LabelUTCTime and LabelLocalTime
            UpdateTotalOperatingTime();
            PopulateExchangeLabels();  //update labels for exchange records

            WebContestStatusUploader.LoadPreferences();

            // The condition is false only for a TCP network client. Every other setup loads the
            // local database here, and the TCP client case instead enables tmrTCPCheckRequest
            // below.
            if (!NetworkLogging.TCPNetworkLogging || !NetworkLogging.TCPNetworkClient) //don't attempt with client because trying with sqlAccess anyway, not SQL Server
            {

                lblDialogue.Text = "Loading Log Data!";
                Application.DoEvents();

                MainWorker.OpenLogFile(MainWorker.userPathFile); //puts data from db file in MainWorker.QSOList

                // The MDB connection is closed right after reading, so later saves through
                // backgroundWorker1 open their own access.
                AccessDatabaseManager.CloseMDBConnection();

                // Multiplier lists and section colors are built from the loaded QSO list before
                // the score labels and list view, which show the same data.
                UpdateMultiplierListsOnLoad();
                ColorSectionsWorkedOnLoad();

                UpdateScoreLabels();

                MainWorker.ListCallsInMainList(this, listView1, -1); //put data from QSO List in the ListView
            }

            HistoryFile.OpenHistoryFile();

            // fileTimer is started only after the log is loaded, so its periodic refresh never
            // runs against an empty list.
            fileTimer.Interval = MainWorker.RefreshRate;
            GC.KeepAlive(fileTimer);

            fileTimer.Enabled = true;
            tmrOnStartAfterLoad.Enabled = true;

            if (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient)
            {
                tmrTCPCheckRequest.Enabled = true; //23 for client only!
            }

            //----------N3FJPTCP----------

            //Initialize the N3FJPTCP
            List<Control> MyTextBoxes = new List<Control>();

            //Tracking textboxes currently uses ENTRY box prefix: ex: txtEntryCall
            foreach (Control c in this.Controls)
            {
                // Only direct children of the form are scanned; controls nested inside containers
                // are not visited.
                if ((c is TextBox || c is ComboBox || c.Name == "lblDialogue"))
                {
                    // Entry controls whose names begin with "txtEntry", plus lblDialogue, are both
                    // tracked in the list and watched for text changes.
                    if (c.Name.Substring(0, 8) == "txtEntry" || c.Name == "lblDialogue")
                    {
                        MyTextBoxes.Add(c);
                        c.TextChanged += new EventHandler(N3FJPTCPControlChange);
                    }
                }

                // lblBand and lblMode raise the same change handler but are not in the list handed
                // to N3FJPTCP.Initialize.
                if (c.Name == "lblBand" || c.Name == "lblMode")
                {
                    c.TextChanged += new EventHandler(N3FJPTCPControlChange);
                }
            }

            N3FJPTCP.Initialize(this, MyTextBoxes, lblDialogue, RFI);  //Adding a label to list might have issues?

            // Handlers are attached whether or not the feature is on; only opening the link
            // depends on N3FJPTCPEnabled.
            if (Variables.N3FJPTCPEnabled) { N3FJPTCP.Open(); }

        }

        /// <summary>
        /// Handler wired in OnStart. It checks N3FJPTCPEnabled on each change, so turning the
        /// setting on or off at runtime takes effect without re-subscribing.
        /// </summary>
        private void N3FJPTCPControlChange(object sender, EventArgs e)
        {
            if (Variables.N3FJPTCPEnabled) { N3FJPTCP.UpdateAllTextboxChanges(sender, e); }
        }

        /// <summary>
        /// Exposes the list-view refresh to outside callers, passing count through unchanged;
        /// OnStart and LogTheContact use -1.
        /// </summary>
        public void ListCallsAPI(int count = -1)
        {
            MainWorker.ListCallsInMainList(this, listView1, count);  //put data from QSO List in the ListView
        }

        /// <summary>
        /// Lets outside callers switch fileTimer on or off through FormFunctions.SetTimerEnableSafe
        /// rather than setting Enabled directly.
        /// </summary>
        public void SetFileTimerAPI(bool e = false)
        {
            FormFunctions.SetTimerEnableSafe(this, fileTimer, e);
        }


        /// <summary>
        /// Shows the logo form modally and disposes it after it closes. Any exception is written
        /// into lblDialogue instead of being thrown.
        /// </summary>
        private void DisplayLogo()
        {
            try
            {
                frmFENVIDEXLogo Logo = new frmFENVIDEXLogo();
                Logo.ShowDialog();
                Logo.Dispose();
            }
            catch (Exception ex)
            {
                lblDialogue.Text = ex.ToString();
            }

        }

        /// <summary>
        /// Picks the registered or unregistered title by comparing userPasswordStatus with a fixed
        /// string. Only the registered form includes RegistrationCall.
        /// </summary>
        private void UpdateTitleBar()
        {
            if (Variables.userPasswordStatus != "10.3")
            {
                this.Text = "FENVIDEX's Hiram P. Maxim Contest Log " + Constants.ProgramVersion + "                                                 Unregistered                                                          www.contestlog.example";
            }
            else
            {
                this.Text = "FENVIDEX's Hiram P. Maxim Contest Log " + Constants.ProgramVersion + "                                                 Registered to: " + Variables.RegistrationCall + "                                          www.contestlog.example";
            }
        }


        /// <summary>
        /// Logs the entry boxes as one contact. It refuses with a beep if a previous save is still
        /// in progress (accessingDatabase) or backgroundWorker1 is busy. Otherwise it pauses
        /// fileTimer, builds a VariablesQSORecord if PreLogCheck passes, clears the entry fields,
        /// and then either records locally and starts the background save or sends the record over
        /// TCP.
        /// </summary>
        public void LogTheContact()
        {

            if (accessingDatabase)
            {
                System.Media.SystemSounds.Beep.Play();
                lblDialogue.Text = "I wasn't ready to log this contact yet because I was still attempting to save the previous entry.  The delay is most likely due to a slow network connection.  Please try again.";
            }
            else if (backgroundWorker1.IsBusy)
            {
                System.Media.SystemSounds.Beep.Play();
                lblDialogue.Text = "I'm unable to log the contact.  There is a lock on the database.  Please wait a moment and try again.  If the problem persists, please close and restart this program.";
            }
            else
            {
                // Set before any work so a second Enter during this call hits the first refusal
                // branch; it is cleared at the end whether or not PreLogCheck passed.
                accessingDatabase = true;

                // The periodic file refresh is paused so it cannot touch the list or database
                // while this record is being added.
                fileTimer.Enabled = false;

                if (PreLogCheck())
                {

                    VariablesQSORecord QSORecord = new VariablesQSORecord();

                    lock (QSOList.QSOlist) //Mutual Exclusion for the list
                    {
                        lock (QSORecord) //prevent this from changing mid routine. Possibly not required, but let's be safe
                        {
                            QSORecord.fldAge = txtEntryAge.Text;
                        }
                    }

                    QSORecord.fldARCI = txtEntryARCI.Text;
                    QSORecord.fldBand = Variables.currentBand;
                    QSORecord.fldCall = txtEntryCall.Text;
                    QSORecord.fldCategory = txtEntryCategory.Text;
                    QSORecord.fldCheck = Variables.userCheck;
                    QSORecord.fldComments = txtEntryComments.Text;
                    QSORecord.fldComputerName = System.Net.Dns.GetHostName();

                    QSORecord.fldContestID = "ARRL-HPM150";

                    QSORecord.fldContinent = txtEntryContinent.Text;
                    QSORecord.fldCountryWorked = txtEntryCountryWorked.Text;
                    QSORecord.fldCountryDXCC = "";
                    QSORecord.fldCountyR = txtEntryCountyR.Text;
                    QSORecord.fldCountyS = "";
                    QSORecord.fldCQZone = txtEntryCQZone.Text;
                    QSORecord.fldClass = txtEntryClass.Text;
                    QSORecord.fldFists = txtEntryFists.Text;
                    QSORecord.fldFrequency = txtEntryFrequency.Text;

                    QSORecord.fldFuture1 = "";
                    QSORecord.fldFuture2 = "";

                    QSORecord.fldGridR = txtEntryGrid.Text;
                    QSORecord.fldGridS = "";
                    QSORecord.fldIARUZone = txtEntryIARUzone.Text;
                    QSORecord.fldInitials = Variables.userInitials;
                    QSORecord.fldIOTA = txtEntryIOTA.Text;
                    QSORecord.fldITUZone = txtEntryITUz.Text;
                    QSORecord.fldLightHouse = txtEntryLightHouse.Text;

                    // OverrideMode may fill txtEntryMode. If the box ends up empty, the band-wide
                    // current mode is used, and fldModeContest is then derived from whichever mode
                    // was chosen.
                    MainWorker.OverrideMode(txtEntryMode);
                    if (txtEntryMode.TextLength > 0)
                    {
                        QSORecord.fldMode = txtEntryMode.Text;
                    }
                    else
                    {
                        QSORecord.fldMode = Variables.currentMode;
                    }
                    QSORecord.fldModeContest = RigInterface.PH_CWorDig(QSORecord.fldMode);

                    QSORecord.fldNameR = txtEntryNameR.Text;
                    QSORecord.fldNameS = Variables.userName;
                    QSORecord.fldOperator = Variables.userOperator;
                    QSORecord.fldOther1 = txtEntryOther1.Text;
                    QSORecord.fldOther2 = txtEntryOther2.Text;
                    QSORecord.fldOther3 = txtEntryOther3.Text;
                    QSORecord.fldOther4 = txtEntryOther4.Text;
                    QSORecord.fldOther5 = txtEntryOther5.Text;
                    QSORecord.fldOther6 = txtEntryOther6.Text;
                    QSORecord.fldOther7 = txtEntryOther7.Text;
                    QSORecord.fldOther8 = txtEntryOther8.Text;

                    // The new key is one more than MainWorker.LastLoadedPrimaryKeyNumberIncrement;
                    // for example 41 gives 42. This line does not advance that counter.
                    QSORecord.fldPrimaryKey = MainWorker.LastLoadedPrimaryKeyNumberIncrement + 1;

                    // Points text that doesn't parse, including an empty box, is recorded as 0;
                    // "3" is recorded as 3.
                    if (!Double.TryParse(txtEntryPoints.Text, out QSORecord.fldPoints))
                    {
                        QSORecord.fldPoints = 0;
                    }
                    QSORecord.fldPower = txtEntryPower.Text;
                    QSORecord.fldPrecedence = txtEntryPrecedence.Text;
                    QSORecord.fldPrefix = txtEntryPrefix.Text;
                    QSORecord.fldPropMode = txtEntryPropMode.Text;
                    QSORecord.fldQSLConfByR = txtEntryQSLConfByR.Text;
                    QSORecord.fldQSLConfByS = txtEntryQSLConfByS.Text;
                    QSORecord.fldQSLR = txtEntryQSLR.Text;
                    QSORecord.fldQSLS = txtEntryQSLS.Text;
                    QSORecord.fldQTHGroup = txtEntryQTHGroup.Text;
                    QSORecord.fldRstR = txtEntryRSTR.Text;
                    QSORecord.fldRstS = txtEntryRSTS.Text;
                    QSORecord.fldSatName = txtEntrySatName.Text;
                    QSORecord.fldSection = txtEntrySection.Text;
                    QSORecord.fldSerialNoR = txtEntrySerialNoR.Text;
                    // The sent serial is taken from lblSerialNext, the displayed next number, not
                    // from an entry box.
                    QSORecord.fldSerialNoS = lblSerialNext.Text;
                    QSORecord.fldSPC = txtEntrySPC.Text;
                    QSORecord.fldSPCNum = txtEntrySpcNum.Text;
                    QSORecord.fldState = txtEntryState.Text;
                    QSORecord.fldStation = NetworkBandAndChat.thisClientName;
                    QSORecord.fldTenTen = txtEntry1010.Text;
                    QSORecord.fldTransmitterID = Variables.userTransmitterID;

                    // Live logging stamps the current UTC date and the time shown in lblTimeUTC.
                    // Post-contest entry takes both from the date and time boxes, with the date
                    // reformatted to yyyy/MM/dd.
                    if (!PostContestMode)
                    {
                        QSORecord.fldDateStr = DateTime.UtcNow.ToString("yyyy/MM/dd");
                        QSORecord.fldTimeOnStr = lblTimeUTC.Text;
                    }
                    else
                    {
                        QSORecord.fldDateStr = Convert.ToDateTime(txtEntryDate.Text).ToString("yyyy/MM/dd");
                        QSORecord.fldTimeOnStr = txtEntryTimeOn.Text;
                    }
                    QSORecord.fldTimeOffStr = txtEntryTimeOff.Text;


                    // Passed by ref, so FinalCheckBeforeAdding may alter or replace the record
                    // that all later steps use.
                    ADIF.FinalCheckBeforeAdding(ref QSORecord);

                    // The last call, class and section are saved before the boxes are cleared
                    // below, since clearing would lose them.
                    LastEnteredCall = txtEntryCall.Text;
                    LastEnteredClass = txtEntryClass.Text;
                    LastEnteredSection = txtEntrySection.Text;

                    ClearLocalAllEntryTextBoxes();

                    txtEntryCall.Focus();
                    //End of Preliminary work for preparing to log contact


                    // Have a thread attempt to save results to database a second or two later, whenever it is free Back
                    //Must go before any function that acceses database or it will interfere with it
                    if (!NetworkLogging.TCPNetworkLogging)
                    {
                        //This not might be required now that we are trying TrySaving using a threaded backgroundWorker1 Procedure.  Have experienced a few rare hangs, but not on same PC both times.
                        //If the main procedure hangs or fails, at least the network portion of the thread will succeed.  Which is better than not doing anything.  Most importantly, 
                        //all other local stations will have the record, but only some remote stations in which case, the the remote thread of the procedure will lag the main thread slightly.
                        //In SQL Server mode (which is the only mode that networks properly and uses a threaded "backgroundWorker1", nothing really needs to be done and it will self-resolve as new contacts are added.
                        //In the mean time, that remote station might needs to see the all of the same log before making their entry, but they will get it eventually.



                        QSOList.QSOlist.Add(QSORecord);

                        if (!Variables.ListPreviousMatchesOnCallTab)
                        {
                            // With previous-match listing on, the view may be showing a filtered
                            // list, so it is rebuilt in full instead of inserting a single row.
                            MainWorker.InsertCallInMainList(this, listView1, -1, QSORecord);  //put data from QSO List and ADD it to the ListView
                        }
                        else
                        {
                            MainWorker.ListCallsInMainList(this, listView1, -1);
                        }
                        Application.DoEvents();

                        // Section color, multipliers and score totals are updated from this one
                        // record instead of recomputing from the whole list.
                        ColorSectionsWorkedSingle(QSORecord.fldSection);
                        UpdateMultiplierListsSingle(QSORecord);
                        MainWorker.UpdateScoreTotals(QSORecord);
                        UpdateScoreLabels();
                        Application.DoEvents();
                    }

                    if (NetworkLogging.TCPNetworkLogging)
                    {

                        // In TCP mode the record is not added to QSOList here. It goes out as an
                        // ADD transaction wrapped in BOR/EOR tags, from the server to clients or
                        // from a client to the server depending on role, and TCPEntryVerified is
                        // reset first.
                        TCPEntryVerified = false;

                        if (!NetworkLogging.TCPNetworkClient)
                        {
                            NBaC.SendFromServerToClients("<BOR><NTWK><FROM>" + System.Net.Dns.GetHostName() + "</FROM><TRANSACTION>ADD</TRANSACTION><XMLDATA>" + NetworkLogging.CreateStringRecord(QSORecord) + "</XMLDATA><EOR>");
                        }
                        else
                        {
                            NBaC.SendFromClientToServer("<BOR><NTWK><FROM>" + System.Net.Dns.GetHostName() + "</FROM><TRANSACTION>ADD</TRANSACTION><XMLDATA>" + NetworkLogging.CreateStringRecord(QSORecord) + "</XMLDATA><EOR>");
                        }
                    }

                    //StartLoggingThread
                    MainWorker.CheckStatusOfSavingThread(backgroundWorker1, lblDialogue);  //If taking more than 60 seconds to heartbeat, restart anyway in hopes of unsticking something

                    if (!NetworkLogging.TCPNetworkLogging)
                    {
                        if (!backgroundWorker1.IsBusy)
                        {
                            // The record is handed to the worker as its argument, and the worker
                            // is started only when it is idle.
                            backgroundWorker1.RunWorkerAsync(QSORecord);
                        }
                        //past this point, the database might already be in use and wait until timer1 expires or backgroundworker is free
                    }
                    //End Thread for attempting to save to database
                }

                // Reached whether or not PreLogCheck passed, so a rejected entry still re-enables
                // the timer and clears the busy flag.
                fileTimer.Enabled = true; //timer is faster with scp, because have local copy of the file
                accessingDatabase = false;

                // Operating-time tracking starts with the first logging attempt that gets past the
                // busy checks, even if PreLogCheck rejected it.
                if (!TrackOperatingTime)
                {
                    TrackOperatingTime = true;
                    btnOpTime.Text = "Stop tracking op time";
                }
            }
        }

        /// <summary>
        /// Clears only these ten boxes after a contact is logged; other entry fields such as
        /// comments and name keep their text for the next contact.
        /// </summary>
        public void ClearLocalAllEntryTextBoxes()
        {
            txtEntryCall.Text = "";
            txtEntryClass.Text = "";
            txtEntrySection.Text = "";
            txtEntryMode.Text = "";
            txtEntryBand.Text = "";
            txtEntryFrequency.Text = "";
            txtEntrySpcNum.Text = "";
            txtEntryRSTR.Text = "";
            txtEntryRSTS.Text = "";
            txtEntryPoints.Text = "";
        }

        /// <summary>
        /// Thin wrapper that forwards to MainWorker.telnetWorker.
        /// </summary>
        private void OpenTelnet()
        {
            MainWorker.telnetWorker.OpenTelnet();
        }

        private void CloseTelnet()
        {
            MainWorker.telnetWorker.CloseTelnet();
        }

        /// <summary>
        /// Every close of the form runs the shutdown sequence.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {

            CloseForm1Routine();

        }

        /// <summary>
        /// Shutdown order: stop the timer and operating-time tracking, release the rig port, save
        /// list layout only if flagged, close N3FJPTCP, and save the window file. Then come telnet,
        /// CW, Winkey, network service and database, the window position for settings, and finally
        /// settings, backup and history.
        /// </summary>
        private void CloseForm1Routine()         //handles closing from form1, might not be redundant with cleanup
        {

            fileTimer.Enabled = false;
            TrackOperatingTime = false;
            lblDialogue.Text = "73 de Sam, FENVIDEX!";
            Application.DoEvents();

            RFI.ClosePort();

            // Each flag is cleared before its save so a repeat call does not write again.
            if (NeedToSaveColumnOrder)
            {
                NeedToSaveColumnOrder = false;
                SaveColumnOrder();
            }
            if (NeedToSaveColumnWidth)
            {
                NeedToSaveColumnWidth = false;
                SaveColumnWidth();
            }

            N3FJPTCP.Close();

            FormResize.SaveFormLocationAndSize(this, MainWorker.userPathSettings + "\\" + this.Name + ".xml", Variables.ResetFormWidthandHeight);

            MainWorker.telnetWorker.CloseTelnet();

            // Runs only while CW is being sent; the stop call can block for up to 2 seconds before
            // returning.
            if (CW.processingCWBuffer)
            {
                CW.StopSendingNow();  //takes up to 2 seconds for the procedure to return
                Application.DoEvents();
            }

            if (Winkey.WinkeyOpen)
            {
                Winkey.CloseWinkey();
            }

            NBaC.StopService();

            AccessDatabaseManager.CloseMDBConnection();

            // Zeros are stored for a minimized window or a requested reset. Form1_Load needs
            // height and width above 100 before restoring, so the next start keeps the default
            // placement.
            if (this.WindowState == FormWindowState.Minimized || Variables.ResetFormWidthandHeight)
            {
                Variables.FormLocationX = 0;
                Variables.FormLocationY = 0;
                Variables.FormWidth = 0;
                Variables.FormHeight = 0;
            }
            else
            {
                Variables.FormLocationX = this.Left;
                Variables.FormLocationY = this.Top;
                Variables.FormWidth = this.Width;
                Variables.FormHeight = this.Height;
            }


            RFI.ClosePort();
            Backup.StopBackupTimer();
            // The position variables are assigned above, before this call, so they are set by the
            // time settings are saved.
            MainWorker.SaveSettings();
            Backup.BackupOnClose();
            HistoryFile.CreateHistoryFile();
            N3FJPAPIClient.CloseClient();
        }




        /// <summary>
        /// Call box key handler. It resets the dialogue when the box is empty, forces capitals and
        /// runs the shared space/Enter handling. It can then move a typed digit into the received
        /// RST box.
        /// </summary>
        private void txtEntryCall_KeyPress(object sender, KeyPressEventArgs e)
        {
            
            // An empty call box means this key starts a new call, so the old message and its color
            // are cleared.
            if (txtEntryCall.Text.Length == 0)
            {
                lblDialogue.Text = "";  //clears 
                lblDialogue.BackColor = System.Drawing.Color.FromArgb(0, 192, 192);
            }

            StringFunctions.CapitalForce(e);

            // Space and Enter are converted to 0 here, so they can never match the digit test
            // below.
            ThisFormTxtEntryKeypressGeneric(sender, e);

            //Add auto-fill of RST upon entry of a number after a call sign ending in a letter

            if (e.KeyChar > 47 && e.KeyChar < 58 && txtEntryCall.TextLength > 2 && txtEntryCall.Text.IndexOf("/") == -1)
            {
                int value = 0;
                int lastNumberLocationForward = -1;
                int asciiLetter = 0;
                // Scans backward from the second-to-last character down to index 1 for a digit;
                // index 0 is never checked. For "W1AW" the scan sees 'A' at 2, then '1' at 1, and
                // stops with lastNumberLocationForward = 1.
                for (int i = txtEntryCall.TextLength - 2; i > 0; i--)
                {
                    if (int.TryParse(txtEntryCall.Text.Substring(i, 1), out value))
                    {
                        lastNumberLocationForward = i;
                        break;
                    }
                }

                asciiLetter = StringFunctions.AsciiValueSingleCharacterString(txtEntryCall.Text.Substring(txtEntryCall.TextLength - 1, 1));

                // The digit moves to RSTR only if RSTR is empty, a digit appeared before the end,
                // the last character is A to Z (65 to 90), the caret is at the end and leap-over
                // is off. "W1AW" plus '5' puts "5" in RSTR and leaves the call as typed. "W1A5"
                // plus '9' fails the letter test, so the 9 stays in the call.
                if (txtEntryRSTR.TextLength == 0 && lastNumberLocationForward > -1 && asciiLetter > 64 && asciiLetter < 91 && (txtEntryCall.SelectionStart == txtEntryCall.TextLength) && Variables.LeapOverRSTFields == false)
                {
                    txtEntryRSTR.Text = e.KeyChar.ToString();
                    txtEntryRSTR.SelectionLength = 0;
                    txtEntryRSTR.SelectionStart = txtEntryRSTR.TextLength;
                    // Zeroing the key and setting Handled keeps the digit out of the call box; it
                    // was already written into RSTR.
                    e.KeyChar = (char)0;
                    e.Handled = true;
                    txtEntryRSTR.Focus();
                }
            }
        }

        /// <summary>
        /// Class box key handler. It forces capitals, runs the shared space/Enter handling, and may
        /// move focus or the typed character on to the section box.
        /// </summary>
        private void txtEntryClass_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace returns before any other step, so capitalization and auto-advance never
            // interfere with deleting.
            if (e.KeyChar == (char)8)  //allow backspacing
            {
                return;
            }

            StringFunctions.CapitalForce(e);

            ThisFormTxtEntryKeypressGeneric(sender, e);

            //Add auto-fill of received section upon entry of a character after a class ending in a letter

            if (txtEntryClass.TextLength > 1 && txtEntryClass.SelectionLength == 0 && txtEntrySection.SelectionStart == 0 && !e.Handled)
            {
                // For a call of three or more characters not starting "VE7", a 'B' (66) key moves
                // focus to the section box without consuming the key. Calls of two characters or
                // fewer always fall to the next branch.
                if (txtEntryCall.Text.Length > 2 && txtEntryCall.Text.Substring(0, 3) != "VE7" && e.KeyChar == 66) //if not VE7, class suffix is B for Military Station
                {
                    txtEntrySection.Focus();
                }
                else if (StringFunctions.AsciiValueSingleCharacterString(txtEntryClass.Text.Substring(txtEntryClass.TextLength - 1, 1)) > 64)
                {
                    txtEntrySection.Text = e.KeyChar.ToString();
                    txtEntrySection.SelectionLength = 0;
                    txtEntrySection.SelectionStart = txtEntrySection.TextLength;
                    e.KeyChar = (char)0;
                    e.Handled = true;
                    txtEntrySection.Focus();
                }
            }
        }

        /// <summary>
        /// Section box key handler. A digit typed after at least two section characters moves to
        /// the sent RST box. ONtoGTAKeypressConversion then runs on every key, including one
        /// consumed here.
        /// </summary>
        private void txtEntrySection_KeyPress(object sender, KeyPressEventArgs e)
        {
            StringFunctions.CapitalForce(e);

            ThisFormTxtEntryKeypressGeneric(sender, e);

            if (e.KeyChar > 47 && e.KeyChar < 58 && txtEntrySection.TextLength > 1)
            {
                txtEntryRSTS.Text = e.KeyChar.ToString();
                txtEntryRSTS.SelectionLength = 0;
                txtEntryRSTS.SelectionStart = txtEntryRSTS.TextLength;
                e.KeyChar = (char)0;
                e.Handled = true;
                txtEntryRSTS.Focus();
            }

            BandSectionStateLookup.ONtoGTAKeypressConversion(txtEntrySection, txtEntryCountryWorked, e);

        }

        /// <summary>
        /// Shared by the entry-box key handlers. Space is swallowed and moves to the next field,
        /// and Enter is swallowed and logs the contact. Because space is zeroed first, the Enter
        /// test cannot also fire for it.
        /// </summary>
        private void ThisFormTxtEntryKeypressGeneric(object sender, KeyPressEventArgs e)
        {

            if (e.KeyChar == ' ')
            {
                e.KeyChar = (Char)0;
                e.Handled = true;
                FormFunctions.TabToNextField(sender, e);
            }

            if (e.KeyChar == (char)13)
            {
                e.KeyChar = (Char)0;
                e.Handled = true;
                LogTheContact();
            }

            // lblSmallDialogue stays visible while CW is being sent from the keyboard or the
            // buffer, and is hidden on any key otherwise.
            if (!(CW.keyboardSending == true || CW.processingCWBuffer == true))
            {
                lblSmallDialogue.Visible = false;
            }

        }




    }

}
