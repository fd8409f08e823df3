/*
 * Handles the main logging window's menu clicks, label clicks, timers and resize events, and reads
 * and writes shared static settings such as Variables, MainWorker and NetworkLogging. Handlers
 * that open modal dialogs or rebuild the log turn fileTimer off first and back on afterwards, so
 * its ticks don't run while the dialog or rebuild is in progress. Network handlers act on TCP
 * mode: a client periodically sends a check request, and the server tells clients the current
 * record count after it rewrites the log. Every resize path (drag end, maximize, title-bar
 * double-click and the screen-fit check) calls into FormResize and then ResizeCleanup, which
 * realigns a few controls the general scaling leaves out of place.
 */
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Media;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        #region Standard Windows form construction steps:
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose (disposing
        /// true), then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Miscellaneous controls' and form events

        #region menu controls and clicking actions

       
        #endregion

        /// <summary>
        /// Polls the keyer every 50 ms while a message repeat is active, and hands off to
        /// LooptimerDelay once the keyer reports status 0. Any exception is swallowed, so a failed
        /// poll just waits for the next tick.
        /// </summary>
        private void tmrWinkeyStatus_Tick(object sender, EventArgs e)
        {
            try
            {
                // Forces the polling period back to 50 ms in case the timer was started with a
                // different interval.
                if (tmrWinkeyStatus.Interval != 50) tmrWinkeyStatus.Interval = 50;
                if (!CW.RepeatOn)
                {
                    // Repeat was turned off, so polling stops and the delay timer is not
                    // restarted.
                    tmrWinkeyStatus.Enabled = false;
                    return;
                }
                if (Winkey.WKStatus == 0)
                {
                    tmrWinkeyStatus.Enabled = false;
                    // RepeatDelay is in seconds and the timer takes milliseconds, for example 2.5
                    // becomes 2500.
                    LooptimerDelay.Interval = Convert.ToInt32(CW.RepeatDelay * 1000);
                    LooptimerDelay.Enabled = true;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Toggles RST recording. Turning it off also clears and disables the leap-over option,
        /// because skipping RST fields only matters while RST is recorded. Turning it on re-enables
        /// that option but leaves it unchecked.
        /// </summary>
        private void recordRSTToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Variables.RecordRST)
            {
                Variables.RecordRST = false;
                this.recordRSTToolStripMenuItem.Checked = false;
                this.leapOverRSTFieldToolStripMenuItem.Checked = false;
                Variables.LeapOverRSTFields = false;
                this.leapOverRSTFieldToolStripMenuItem.Enabled = false;
            }
            else
            {
                Variables.RecordRST = true;
                this.recordRSTToolStripMenuItem.Checked = true;
                this.leapOverRSTFieldToolStripMenuItem.Enabled = true;
            }
        }
        /// <summary>
        /// Shows lblNew only when the entered section matches a section label that is not yet
        /// colored as worked. A blank or one-character entry, no match, or a match already in the
        /// worked color all leave the label hidden.
        /// </summary>
        private void CheckForNewLabelDisplay()
        {
            this.lblNew.Visible = false;
            if (this.txtEntrySection.TextLength > 1)
            {
                bool matched = false;
                for (int i = 0; i < MainWorker.SectionCounter; i++)
                {
                    // Example: entry "OH" matching a label still in the unworked color breaks out
                    // of the loop and shows lblNew; if that label were in MultiplierColorWorked,
                    // the method returns with lblNew hidden.
                    if (this.txtEntrySection.Text == MainWorker.lblSecCtl[i].Text)
                    {
                        matched = true;
                        if (MainWorker.lblSecCtl[i].ForeColor != Variables.MultiplierColorWorked)
                        {
                            break;
                        }
                        return;
                    }
                }
                if (matched)
                {
                    this.lblNew.Visible = true;
                }
            }
        }
        private void txtEntrySpcNum_TextChanged(object sender, EventArgs e)
        {
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.EscReset();
        }
        private void lblBand_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Warns when both the operator's class and the entered class end in "D". The length checks
        /// come first so that Substring never runs on an empty string.
        /// </summary>
        private void txtEntrySection_Enter(object sender, EventArgs e)
        {
            if (Variables.userClass.Length > 0 && this.txtEntryClass.TextLength > 0 && Variables.userClass.Substring(Variables.userClass.Length - 1) == "D" && this.txtEntryClass.Text.Substring(this.txtEntryClass.TextLength - 1) == "D")
            {
                SystemSounds.Beep.Play();
                this.lblDialogue.Text = "Delta stations (stations on commercial power) are not allowed to work other Delta stations.\r\nYou can work all other classes as D, but use a generator, battery, etc. from home and you can work everyone as an E class station!";
            }
        }
        private void networkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.mnuShowFormNetwork_Click(sender, e);
        }
        /// <summary>
        /// fileTimer stays off while the modal operator dialog is open and is turned back on after
        /// it closes.
        /// </summary>
        private void OperatortoolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            fileTimer.Enabled = false;
            frmOperator OperatorForm = new frmOperator();
            OperatorForm.ShowDialog();
            fileTimer.Enabled = true;
        }
        /// <summary>
        /// Only a TCP network client sends this check request; a server or a non-TCP setup does
        /// nothing on the tick.
        /// </summary>
        private void tmrTCPCheckRequest_Tick(object sender, EventArgs e)
        {
            if (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient)
            {
                NBaC.SendFromClientToServer("<BOR><NTWK><CHECK>");
            }
        }
        /// <summary>
        /// Runs only on the TCP server. The message carries the server's record count and last
        /// loaded primary-key increment, so each client can compare them with its own copy.
        /// </summary>
        private void TellTCPClientsAboutFileChange()
        {
            if (NetworkLogging.TCPNetworkLogging && !NetworkLogging.TCPNetworkClient) 
            {
                NBaC.SendFromServerToClients("<BOR><NTWK><FROM>" + NetworkBandAndChat.thisClientName + "</FROM><TRANSACTION>CHECK</TRANSACTION><XMLDATA><COUNT>" + MainWorker.CCounter.ToString() + "</COUNT><LAST>" + MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString() + "</LAST></XMLDATA><EOR>");
            }
        }
        /// <summary>
        /// The web page is opened only when the user answers Yes; No simply closes the message.
        /// </summary>
        private void donateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SystemSounds.Beep.Play();
            if (MessageBox.Show("In response to the often asked question, for which Pat and I are extremely grateful...\r\n\r\n'I know your upgrades are free, but I also realize how much time and effort coding enhancements and new programs takes and that your pricing policy doesn't fully reflect that. Can I send you something to show my appreciation for your continued efforts?'\r\n\r\nYes, thanks so much, your continued support in any amount is very welcome and deeply appreciated!\r\n\r\nPlease click Yes to easily donate on line, or send cash, a check or money order, payable to Example Software Inc. to:\r\n\r\nJohn Q. Sample, W0XYZ\r\n100 Example Street\r\nSpringfield, ZZ, 00000-0000\r\n\r\nThanks so much for your continued support!", "Thanks so much for your continued support!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MiscellaneousFunctions.OpenWebPage("http://www.logger-author.example/donations.html");
            }
        }
        /// <summary>
        /// Enter (character 13) is marked handled so the list view does no further processing of
        /// it, and then it acts like a click on the selected spot.
        /// </summary>
        private void lvDXSpot_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                this.lvDXSpot_Click(sender, e);
            }
        }
        private void webUploadToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            fileTimer.Enabled = false;
            frmWebContestUploaderOther WebContestUploaderOtherForm = new frmWebContestUploaderOther();
            WebContestUploaderOtherForm.ShowDialog();
            fileTimer.Enabled = true;
        }
        /// <summary>
        /// Deletes every contact whose class ends in "D" and rebuilds the log database from the
        /// remaining records. It refuses when the operator's class doesn't end in "D", and when
        /// this PC is a TCP client, because the rebuild needs direct access to the database file.
        /// An empty operator class is not refused and falls through to the delete path.
        /// </summary>
        private void removeDeltaStationContactsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Variables.userClass.Length > 0 && Variables.userClass.Substring(Variables.userClass.Length - 1) != "D")
            {
                MessageBox.Show("Contacts between two Delta stations are not permitted for Field Day contest points.  This function is used by Delta stations to remove all QSO records with other Delta stations before preparing their contest submittals.\r\n\r\nSince you are not a Delta station, this function is not applicable to your " + Variables.userClass + " Field Day class.  It is excellent that you are operating with emergency power!", "This function is not applicable to your " + Variables.userClass + " Field Day class.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient)
                {
                    MessageBox.Show("This is a TCP Network client.  When using the TCP Network logging method, only the server " + NetworkBandAndChat.ServerName + " can perform this function.\r\n\r\nPlease either switch to the File Share Network method (Settings > Network) or have the server perform this function.", "Direct Database File Access is Required", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // fileTimer is turned off before the confirmation and turned back on after it,
                    // whether the user answers Yes or No.
                    fileTimer.Enabled = false;
                    FormFunctions.Beep();
                    if (MessageBox.Show("Are you sure?  This action will DELETE all QSO records with Delta stations.\r\n\r\nThis function is used to remove all QSO records with Delta stations.  Since you were operating as a Delta station, your contacts with other Delta stations are not permitted for Field Day contest points, so this function should be run before preparing your submittal.\r\n\r\nIf you wish to preserve these contacts for transfer to your permanent log, click No and FIRST export this log in ADIF from the File menu options.  Then return here to remove the Delta station contacts from this log before preparing your contest submittal.\r\n\r\nThe deleted records will not be recoverable!\r\n\r\nPlease close any other connected clients before continuing.\r\n\r\nIf you are unsure, first backup your data by clicking File > Export ADIF before executing this function.\r\n\r\nPlease click Yes to continue.  Please click No if you have any doubt!", "Confirm delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this.Cursor = Cursors.WaitCursor;
                        // A backup is taken before any record is removed, because the removal and
                        // the rebuild cannot be undone from inside the program.
                        Backup.PrimaryBackup();
                        this.progressBar1.Value = 0;
                        this.progressBar1.Maximum = QSOList.QSOlist.Count;
                        this.progressBar1.Visible = true;
                        // Each pass moves the progress bar; the Maximum is set again each time
                        // because the list shrinks as records are removed, which keeps Value (i)
                        // below Maximum.
                        for (int i = 0; i < QSOList.QSOlist.Count; i++)
                        {
                            this.progressBar1.Maximum = QSOList.QSOlist.Count;   //need to keep reconfiguring this as the object collection lessens
                            this.progressBar1.Value = i;
                            for (int j = i; j < QSOList.QSOlist.Count; j++)
                            {
                                if (QSOList.QSOlist[j].fldClass.Length > 0 && QSOList.QSOlist[j].fldClass.Substring(QSOList.QSOlist[j].fldClass.Length - 1) == "D")
                                {
                                    // After RemoveAt the next record shifts into slot j, so j is
                                    // stepped back to check that slot again. Example: with classes
                                    // 1D, 2D, 3A starting at j=0, both D records are removed and
                                    // 3A stays.
                                    QSOList.QSOlist.RemoveAt(j);
                                    j--;
                                }
                            }
                        }
                        // The database file is recreated from scratch and every record that
                        // remains in memory is written back into it, so the file ends up matching
                        // the filtered list.
                        MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);                       
                        int count = 0;
                        this.progressBar1.Value = 0;
                        this.progressBar1.Maximum = QSOList.QSOlist.Count;
                        foreach (VariablesQSORecord QSOrecord in QSOList.QSOlist)
                        {
                            this.progressBar1.Value = count;
                            MainWorker.AddRecord(QSOrecord, 1);
                            count++;
                        }

                        // The connection is closed before OpenLogFile reloads the rebuilt file,
                        // then the multiplier lists, section colors, scores and main list are
                        // refreshed from the reloaded data.
                        AccessDatabaseManager.CloseMDBConnection();
                        this.progressBar1.Visible = false;
                        MainWorker.OpenLogFile(MainWorker.userPathFile);
                        UpdateMultiplierListsOnLoad();
                        ColorSectionsWorkedOnLoad();
                        UpdateScoreLabels();
                        this.txtEntryCall.Focus();
                        MainWorker.ListCallsInMainList(this, this.listView1, -1);
                        MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, false);
                        this.Cursor = Cursors.Default;
                        // TCP clients are told about the new count only after the rebuilt file has
                        // been written.
                        this.TellTCPClientsAboutFileChange();
                        MessageBox.Show("Removal of your contacts with other Delta stations is complete.\r\n\r\nOperating as a Delta station is a lot of fun!  Operating with emergency power is even better!\r\n\r\nIf you decide to operate from home again next year, please consider using a generator, battery or other emergency power source, so that you can operate in the E class (home station, emergency power) and work all other stations!\r\n\r\nIn addition to being eligible for more Field Day contacts and points by operating in the E class, your experience with a backup power source during Field Day will better equip and prepare you, should an actual emergency occur!", "Delta Station Removal Complete - Please Consider Emergency Power Next Year!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    fileTimer.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Flips the check mark, copies it into the shared setting and refreshes the time labels so
        /// the rate is recalculated at once.
        /// </summary>
        private void qSOsHrRateThisPCOnlyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (!qSOsHrRateThisPCOnlyToolStripMenuItem.Checked)
            {
                qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = true;
            }
            else
            {
                qSOsHrRateThisPCOnlyToolStripMenuItem.Checked = false;
            }
            Variables.QSOsHrRateThisPCOnly = qSOsHrRateThisPCOnlyToolStripMenuItem.Checked;
            UpdateTimeLabels();
        }
        /// <summary>
        /// Text is expected as the 9-character prefix "Bearing: " followed by a number; for example
        /// "Bearing: 45" parses to 45 and is rewritten as "Bearing: " plus the converted value. The
        /// rewrite fires this handler again, and that second call changes nothing as long as the
        /// new text after the prefix does not parse as a number.
        /// </summary>
        private void lblFormBearing_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (Variables.BearingAsCompassPoint && lblFormBearing.Text.Length > 8)
                {
                    double bearingValue = 0;
                    if (double.TryParse(lblFormBearing.Text.Substring(9, lblFormBearing.Text.Length - 9), out bearingValue))
                    {
                        FormFunctions.SetTextToControl(this, lblFormBearing, "Bearing: " + MiscellaneousFunctions.ConvertBearingToLetters(bearingValue));
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Prompts with the current userCheck value as the default. A blank answer keeps the old
        /// value; otherwise it is trimmed and upper-cased (" 72f " becomes "72F"), then shown in
        /// the exchange labels and saved.
        /// </summary>
        private void temperatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.fileTimer.Enabled = false;
            String temperature = Variables.userCheck;
            System.Media.SystemSounds.Beep.Play();
            InputBox.Display("Temperature?", "Please enter the temperature you send in the exchange, for example 72F.", ref temperature);
            if (temperature.Trim().Length > 0)
            {
                Variables.userCheck = temperature.Trim().ToUpper();
                PopulateExchangeLabels();
                MainWorker.SaveSettings();
            }
            this.fileTimer.Enabled = true;
        }
        /// <summary>
        /// After the settings dialog closes, a separate results form is opened only if checking is
        /// enabled, the separate-form option is set and no such form is already showing. It is
        /// owned by this form and given the call entry box, and focus goes back to the call entry.
        /// </summary>
        private void superCheckPartialToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmSuperCPSettings SuperCPSettingsForm = new frmSuperCPSettings();
            SuperCPSettingsForm.ShowDialog();
            if (!SuperCheckPartial.currentlyShowingForm && SuperCheckPartial.SCPEnabled && SuperCheckPartial.showResultsOnSeperateForm)
            {
                frmSCP SuperCheckPartialForm = new frmSCP(this.txtEntryCall);
                SuperCheckPartialForm.Owner = this;
                SuperCheckPartialForm.Show();
                this.txtEntryCall.Focus();
            }
        }
        /// <summary>
        /// No is the default button. The restart notice appears only when a saved width file
        /// existed and was deleted; if none exists nothing more happens.
        /// </summary>
        private void widthsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DialogResult Rslt = MessageBox.Show("Are you sure that you want to reset your column widths to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (Rslt == DialogResult.Yes)
            {
                // NeedToSaveColumnWidth is cleared before the saved widths file is deleted.
                this.NeedToSaveColumnWidth = false;
                if (ApplicationPath.FileExists(MainWorker.userPathSettings + @"\MainListColumnWidth.xml"))
                {
                    ApplicationPath.DeleteFile(MainWorker.userPathSettings + @"\MainListColumnWidth.xml");
                    MessageBox.Show("Please close and restart this program to complete the default reset.", "Please Close and Restart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        /// <summary>
        /// Same flow as the width reset, but for the saved column order file, and with no flag to
        /// clear.
        /// </summary>
        private void orderToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DialogResult Rslt = MessageBox.Show("Are you sure that you want to reset your column order to default?", "Are You Sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (Rslt == DialogResult.Yes)
            {
                if (ApplicationPath.FileExists(MainWorker.userPathSettings + @"\MainListColumnOrder.xml"))
                {
                    ApplicationPath.DeleteFile(MainWorker.userPathSettings + @"\MainListColumnOrder.xml");
                    MessageBox.Show("Please close and restart this program to complete the default reset.", "Please Close and Restart", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        private void Form1_ResizeBegin(object sender, System.EventArgs e)
        {
            FormResize.UserManualResizeBegin(this);
        }
        /// <summary>
        /// The fourth argument to UserManualResizeEnd is true only when userFormSize is 1; then the
        /// controls are realigned and the width-save flag is cleared.
        /// </summary>
        private void Form1_ResizeEnd(object sender, System.EventArgs e)
        {
            if (Variables.userFormSize == 1)
            {
                FormResize.UserManualResizeEnd(this, true, true, true, true);
            }
            else
            {
                FormResize.UserManualResizeEnd(this, true, true, false, true);
            }
            this.ResizeCleanup();
            this.NeedToSaveColumnWidth = false;
        }
        private void btnSpotLast_Click(object sender, EventArgs e)
        {
            MainWorker.SpotLast(this.lblDialogue);
            this.txtEntryCall.Focus();
        }
        private void preContestChecklistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MiscellaneousFunctions.OpenWebPage("http://www.logger-author.example/help/contestchecklist.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to Retrieve Web Page", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        /// <summary>
        /// The mode code is set before mnuModeChangeActions runs, and the menu item is checked
        /// after those actions finish.
        /// </summary>
        private void tVToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Variables.currentMode = "TV";
            this.mnuModeChangeActions();
            FormFunctions.SetMenuItemSafe(this, this.tVToolStripMenuItem, true);
        }
        private void satelliteToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            Variables.currentMode = "SA";
            this.mnuModeChangeActions();
            FormFunctions.SetMenuItemSafe(this, this.satelliteToolStripMenuItem, true);
        }
        private void applicationProgramInterfaceAPIToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmN3FJPTCP N3FJPAPIForm = new frmN3FJPTCP();
            N3FJPAPIForm.ShowDialog();
        }
        private void historyFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmHistoryFile HistoryFileForm = new frmHistoryFile();
            HistoryFileForm.ShowDialog();
        }
        /// <summary>
        /// Passes the string "TRUE" as the AddDirect argument.
        /// </summary>
        private void transferViaAPIToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            N3FJPAPIClient.AddDirect("TRUE");
        }
        private void dXSpotsSummaryGraphToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmDXSpottingGraph2 DXSpotGraphForm = new frmDXSpottingGraph2();
            DXSpotGraphForm.Show();
        }
        /// <summary>
        /// Clicking the dialogue label logs the contact, but only when a call has been entered.
        /// </summary>
        private void lblDialogue_Click(object sender, EventArgs e)
        {
           if (this.txtEntryCall.TextLength > 0) this.LogTheContact();
        }
        private void lblFormBearing_Click(object sender, EventArgs e)
        {
            MainWorker.LabelBearingLongPath(this.lblFormBearing);
        }
        /// <summary>
        /// Copies a line such as "Trying: K1ABC, USA, 14.025, 20 CW!" to the clipboard. Clipboard
        /// errors are ignored, so a failed copy does nothing.
        /// </summary>
        private void lblEntryCall_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText("Trying: " + this.txtEntryCall.Text + ", " + this.txtEntryCountryWorked.Text + ", " + this.txtEntryFrequency.Text + ", " + this.txtEntryBand.Text + " " + this.txtEntryMode.Text + "!");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Updates the operating-time clock, refreshes the total and returns focus to the call
        /// entry.
        /// </summary>
        private void lblOperatingTime_Click(object sender, EventArgs e)
        {
            MainWorker.UpdateOpTimeClockToRobotQuestion();
            UpdateTotalOperatingTime();
            this.txtEntryCall.Focus();
        }
        /// <summary>
        /// Shares the web upload dialog with webUploadToolStripMenuItem_Click, including its
        /// fileTimer pause.
        /// </summary>
        private void n3FJPHTMLFormattedToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.webUploadToolStripMenuItem_Click(sender, e);
        }
        private void otherOnlineScoreSitesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            fileTimer.Enabled = false;
            frmWebContestUploaderOther WebContestUploaderOtherForm = new frmWebContestUploaderOther();
            WebContestUploaderOtherForm.ShowDialog();
            fileTimer.Enabled = true;
        }
        private void spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MainWorker.ToggleSpotStationsOnEntry(this, lblDialogue, spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem);
        }
        private void jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MainWorker.ToggleJumpToNextDXSpotOnEntry(this, lblDialogue, jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem);
        }
        /// <summary>
        /// The band map gets the main entry boxes and is shown modeless and owned by this form;
        /// focus then returns to the call entry.
        /// </summary>
        private void bandMapToolStripMenuItem_Click(object sender, System.EventArgs e)
        { 
            frmBandMap BandMapForm = new frmBandMap(this.txtEntryCall, this.txtEntryFrequency, this.txtEntryDate, this.txtEntryTimeOn, this.txtEntryBand, this.txtEntryMode, this.txtEntryNameR, this.txtEntryComments, this.txtEntryState, this.txtEntryCountyR);
            BandMapForm.Owner = this;
            BandMapForm.Show();
            this.txtEntryCall.Focus();
        }
        private void largeDXSpotsFormToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.ShowSeparateDXForm();
        }
        private void txtEntryClass_Enter(object sender, EventArgs e)
        {
        }
        private void shortcutListToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MainWorker.DisplayShortcutListForm(this);
        }
        /// <summary>
        /// Skipped while LoadingForm1 is set. Only when userFormSize is 1 are the second and third
        /// flags true.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (!LoadingForm1)
            {
                if (Variables.userFormSize == 1)
                {
                    FormResize.FormMaximizeButtonEvent(this, MouseButtons, true, true, true);
                }
                else
                {
                    FormResize.FormMaximizeButtonEvent(this, MouseButtons, true, false, false);
                }
                this.ResizeCleanup();
            }
        }
        /// <summary>
        /// A double click on the non-client area (WM_NCLBUTTONDBLCLK, such as the title bar) is
        /// handled by FormResize instead of Windows. Setting Result to zero and not calling
        /// base.WndProc stops the default maximize/restore toggle. All other messages go through
        /// base.WndProc unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_NCLBUTTONDBLCLK)
            {
                if (Variables.userFormSize == 1)
                {
                    FormResize.FormDoubleClickEvent(this, true);
                }
                else
                {
                    FormResize.FormDoubleClickEvent(this, false);
                }
                this.ResizeCleanup();
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        /// <summary>
        /// Returns true at once when the form already matches the primary screen's working area.
        /// Otherwise it offers to resize, and returns true only when the user accepts both the
        /// resize and the follow-up check, which also saves settings. Declining either prompt
        /// returns false. Example: a 1600x900 form on a 1920x1040 working area triggers the prompt.
        /// </summary>
        private bool CheckFormWidthAndHeight()
        {
            if (this.Width != Screen.PrimaryScreen.WorkingArea.Width || this.Height != Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (MessageBox.Show("The height and width of the form must match the height and width of your primary screen's working area.\r\n\r\nForm Height = " + Convert.ToString(this.Height) + "\r\nScreen Height = " + Convert.ToString(Screen.PrimaryScreen.WorkingArea.Height) + "\r\n\r\nForm Width = " + Convert.ToString(this.Width) + "\r\nScreen Width = " + Convert.ToString(Screen.PrimaryScreen.WorkingArea.Width) + "\r\n\r\nDo you wish to set AC Log to your screen dimensions now?", "Correct Dimensions", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The form is moved to the working area's top-left corner before resizing, so
                    // it ends up on the primary screen and not just sized like it.
                    this.Left = Screen.PrimaryScreen.WorkingArea.Left; //ensure that the form is on the primary screen
                    this.Top = Screen.PrimaryScreen.WorkingArea.Top;
                    // The size change is wrapped in the ResizeBegin and ResizeEnd handlers, so
                    // FormResize treats it like a manual drag of the edges.
                    this.Form1_ResizeBegin(this, EventArgs.Empty);
                    this.Width = Screen.PrimaryScreen.WorkingArea.Width;
                    this.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    this.Form1_ResizeEnd(this, EventArgs.Empty);
                    // Pending messages are processed so the resized form is drawn before the user
                    // is asked whether it fills the monitor.
                    System.Windows.Forms.Application.DoEvents();
                    if (MessageBox.Show("Form size updated.  Do you wish to proceed?\r\n\r\nIf the form is accurately filling your monitor, please click Yes to continue.  Otherwise, your customizations may not display properly after you close and restart AC Log.", "Proceed?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        MainWorker.SaveSettings();
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Run after every resize path. It keeps the menu at the top and lines up the controls
        /// above the lists with their labels. btnFind uses a vertical offset of 2 and a false final
        /// flag, unlike the others, which use 0 and true.
        /// </summary>
        private void ResizeCleanup()
        {
            this.menuStrip1.Top = 0;

            FormResize.PositionControlOnControlVerticalOffset(this.radioButtonLast20, this.lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(this.radioButtonAl, this.lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(this.checkBox1, this.lblRecentContacts, 0, true);
            FormResize.PositionControlOnControlVerticalOffset(this.btnFind, this.lblRecentContacts, 2, false);

            FormResize.PositionControlOnControlVerticalOffset(this.chkAnyPortionOfCall, this.label4, 0, true);

            // The menu font is scaled down to fit only when userFormSize is 1.
            if (Variables.userFormSize == 1)
            {
                FormResize.ScaleDownFontToContrlSize(this.menuStrip1);
            }
        }

        #region Submenu Actions

        #region Options Items
        /// <summary>
        /// The reset runs only if the user confirms. Colors are then applied to the form again and
        /// the worked sections are recolored, because those section colors come from the theme
        /// settings.
        /// </summary>
        private void resetColorsToLightThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DarkMode.VerifyResetMessage(this.lblDialogue))
            {
                DarkMode.ResetLightThemeColors();
                AssignColors(false);
                ColorSectionsWorkedOnLoad();
            }
        }
        private void resetColorsToDarkThemeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DarkMode.VerifyResetMessage(this.lblDialogue))
            {
                DarkMode.ResetDarkThemeColors();
                AssignColors(false);
                ColorSectionsWorkedOnLoad();
            }
        }
        #endregion
        #region Help Items

        /// <summary>
        /// A new form is created with this form passed to its constructor; the instance is not kept
        /// in a field.
        /// </summary>
        private void grayLineMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new SolarTerminatorForm(this);
        }

        private void askJulietChatbotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Juliet(this);
        }
        private void thirdPartyAcknowledgementsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new ThirdPartyAcknowledgementsForm(this);
        }
        #endregion

        #endregion
        #endregion
    }
}
