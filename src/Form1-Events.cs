/*
 * Event handlers and helpers for the main logging form. When focus leaves the call box, earlier
 * contacts and the history file fill the entry row, and the call is checked for duplicates. A
 * one-second timer refreshes the clocks, the rig frequency, the operating time and a pending TCP
 * entry check; a one-minute timer refreshes QSO rates, the telnet keep-alive and the web status.
 * Section labels are found at load and stored in the MainWorker arrays, which later drive
 * coloring, tooltips, hover and click handling and section validation. AssignLabelsAndEventsOnLoad
 * must therefore run before any of those, and PopulaterMasterSectionList must run before
 * LookupFullSectionName can return names.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Media;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs when focus leaves the call box. With a non-empty call it fills the entry row in
        /// this order: section from this log, then the optional previous-match list and field fill,
        /// a duplicate check, history-file lookup, Canadian section from prefix, country check,
        /// then MainWorker's call-tab processing. A later step can only fill what an earlier one
        /// left empty where it checks TextLength first.
        /// </summary>
        public void txtEntryCall_Leave(object sender, EventArgs e)
        {
            // When focus moves to the contact list, the log button, the menu, the spot list or the
            // find, clear or spot-last buttons, nothing is looked up. The handlers behind those
            // controls then act on the call box exactly as typed.
            if (ActiveControl.Name == "listView1" ||
                ActiveControl.Name == "btnLogContact" ||
                ActiveControl.Name == "menuStrip1" ||
                ActiveControl.Name == "lvDXSpot" ||
                ActiveControl.Name == "btnFind" ||
                ActiveControl.Name == "btnClear" ||
                ActiveControl.Name == "btnSpotLast")
            {
                return;
            }

            // An empty call box skips every lookup, so leaving it blank changes nothing.
            if (txtEntryCall.TextLength > 0)
            {
                // Runs before the history lookup, so a section from an earlier contact in this log
                // is in place first.
                PreviousContactInfo(txtEntryCall.Text);

                if (Variables.ListPreviousMatchesOnCallTab == true)
                {
                    DupeCheck.ListPrevousContacts(txtEntryCall.Text, listView1);
                }

                if (Variables.FillFieldsWhenTabbingFromCall == true)
                {
                    FillFieldsWhenTabbingFromCallField();
                }

                // The returned duplicate count is not used here; PreLogCheck calls the same method
                // again and uses the count to block logging.
                DupeCheckForm1TabFromCall();
                
                // One throwaway TextBox takes every output slot that this form has no field for.
                // Those values are written to a control that is never shown. Only class, name and
                // section reach real entry fields.
                TextBox tbIgnore = new TextBox();
                HistoryFile.LookupCall(txtEntryCall.Text, lblDialogue, tbIgnore, tbIgnore, txtEntryClass, tbIgnore, tbIgnore, txtEntryNameR, tbIgnore,
                    txtEntrySection, tbIgnore, tbIgnore, tbIgnore, tbIgnore, tbIgnore, tbIgnore, tbIgnore, tbIgnore, tbIgnore, 0);
                HistoryFile.NameForDialogue(txtEntryNameR, lblDialogue, txtEntryCall.Text);

                // Runs only if neither the earlier log nor the history file supplied a section,
                // and the country box reads exactly "Canada". The section is then derived from the
                // prefix box.
                if (txtEntrySection.TextLength == 0 && txtEntryCall.TextLength > 0 && txtEntryCountryWorked.Text == "Canada")
                {
                    txtEntrySection.Text = BandSectionStateLookup.CanadianSectionFromCall(txtEntryPrefix.Text, 0);
                }

                N3FJPAPIClient.CheckMasterFileForEntity(txtEntryCountryWorked.Text, lblDialogue, "COUNTRYWORKED");

                MainWorker.CallTab(txtEntryCall, lblDialogue, lblPossibleDuplicates, lblSmallDialogue);

                // An exact match on this one call sign beeps and replaces the dialogue text with a
                // fixed greeting on a light cyan background.
                if (txtEntryCall.Text == "FENVIDEX")
                {
                    SystemSounds.Beep.Play();
                    lblDialogue.BackColor = Color.LightCyan;
                    lblDialogue.Text = "FENVIDEX, Pat, wrote this software!  Please say hi!";
                }
            }
        }

        private void txtDXSpotting_TextChanged(object sender, EventArgs e)
        {
        }

        #region=====CONTROL FOCUS EVENTS

        /// <summary>
        /// This radio button, the next one and the check box below send focus back to the call box
        /// as soon as they receive it, so clicking or tabbing onto them leaves the cursor in the
        /// call box.
        /// </summary>
        private void radioButtonLast20_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void radioButtonAl_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }

        private void chkAnyPortionOfCall_Enter(object sender, EventArgs e)
        {
            txtEntryCall.Focus();
        }
        #endregion

        //=====TIMER EVENTS
        private void tmrSecond_Tick(object sender, EventArgs e)
        {
            // The empty catch means an exception in any step ends that tick's work silently. The
            // steps after it wait until the next second.
            try
            {
                UpdateClocks();
                DisplayFrequencyIfPolling();

                // The main list is rebuilt only under all of these conditions: TCP networking is
                // on, a refresh is pending, the call box is empty, no listing is already running
                // and the delete button is hidden. fileTimer is switched off during the rebuild
                // and back on afterwards.
                if (NetworkLogging.TCPNetworkLogging == true && MainWorker.NeedToList == true && txtEntryCall.TextLength == 0 && MainWorker.ListingNow == false && btnDelete.Visible == false)
                {
                    fileTimer.Enabled = false;
                    MainWorker.ListCallsInMainList(this, listView1, -1);
                    fileTimer.Enabled = true;
                }

                if (TrackOperatingTime == true)
                {
                    // One increment per tick, so the counter is in seconds of operating time.
                    MainWorker.ContestSecondsElapsed++;
                    UpdateTotalOperatingTime();
                }
                
                // Applies to keying option 3 in CW mode while the small dialogue is visible and
                // WKStatus is 0. The label is hidden unless keyboard sending is in progress. Its
                // text is then set to the F12 hint either way.
                if (CW.KeyingOption == 3 && Variables.currentMode == "CW" && lblSmallDialogue.Visible == true && Winkey.WKStatus == 0)
                {
                    if (CW.keyboardSending == false)
                    {
                        FormFunctions.SetControlVisibility(this, lblSmallDialogue, false);
                    }
                    FormFunctions.SetTextToControl(this, lblSmallDialogue, "Press F12 to exit keyboard CW.", 0, true);
                }
                
                // Called every tick, so each call here counts as one second toward the five-second
                // TCP timeout.
                CheckTCPEntryVerification();
            }
            catch
            { }
        }

        private void UpdateClocks()
        {
            MainWorker.UpdateClocks(lblTimeRegular, lblAMPM, lblTimeUTC, label5);
        }

        private void UpdateTotalOperatingTime()
        {
            // Seconds are turned into a TimeSpan for formatting; for example, 3725 seconds is 1
            // hour, 2 minutes and 5 seconds.
            TimeSpan ts = new TimeSpan(0, 0, MainWorker.ContestSecondsElapsed);
            lblOperatingTime.Text = StringFunctions.FormatElapsedTime(ts);
        }

        private void DisplayFrequencyIfPolling()
        {
            // The frequency label is hidden whenever the rig is not being polled, and it is
            // rewritten only when the text changes, to avoid needless repaints every second. The
            // entry row's frequency box follows the rig, so each contact carries its frequency,
            // and the rig's frequency leaves it when the rig is no longer polled.
            if (lblUserFrequency.Visible == true && RigInterface.PollingRig == false)
            {
                lblUserFrequency.Visible = false;
                // The entry frequency is cleared only if it still equals the last rig reading, so
                // a frequency the user typed by hand stays.
                if (txtEntryFrequency.Text == lblUserFrequency.Text)
                {
                    txtEntryFrequency.Text = "";
                }
            }
            if (RigInterface.PollingRig == true)
            {
                if (lblUserFrequency.Visible == false)
                {
                    lblUserFrequency.Visible = true;
                }
                if (RigInterface.strFrequency != lblUserFrequency.Text)
                {
                    FormFunctions.SetTextToControl(this, lblUserFrequency, RigInterface.strFrequency, 0, true); 
                }
                if (RigInterface.strFrequency != txtEntryFrequency.Text)
                {
                    txtEntryFrequency.Text = RigInterface.strFrequency;
                }
            }
        }

        /// <summary>
        /// Counts seconds from when TCPEntryVerified is false while TCP networking is on. On the
        /// fifth count it gives up waiting. It puts the last entered call, class and section back
        /// into the entry row, then warns in the dialogue label and in a message box. Setting
        /// TCPEntryVerified to true stops further counting and repeat warnings until something
        /// clears the flag again.
        /// </summary>
        private void CheckTCPEntryVerification()
        {
            if (NetworkLogging.TCPNetworkLogging == true && TCPEntryVerified == false)
            {
                TCPSecondsElapsedForVerification++;
                if (TCPSecondsElapsedForVerification > 4)
                {
                    TCPSecondsElapsedForVerification = 0;
                    TCPEntryVerified = true;

                    SystemSounds.Beep.Play();

                    txtEntryCall.Text = LastEnteredCall;
                    txtEntryClass.Text = LastEnteredClass;
                    txtEntrySection.Text = LastEnteredSection;

                    FormFunctions.SetTextToControl(this, lblDialogue, "The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again.", 0, true);
                    
                    MessageBox.Show("The server is taking an unexpectedly long time to process your last entry.  If the contact does not appear in your Recent Contacts list above, please check the server and then try entering the contact again.\r\n\r\nIf you continue to have trouble with the server, try using a PC with a faster processor for your server and make sure that there aren't any programs such as virus protection software blocking the TCP ports or adding unnecessary encryption overhead.  Also, for faster performance, make sure that your server is hosting your log file on its local hard drive, not over the network.\r\n\r\nIf that doesn't correct the problem, switch to the File Share networking option by clicking Settings > Network from the menu options and following the directions on the form that appears.",
                        "Server Failed to Respond.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }
        #region =====FORM INITIALIZATION
        
        /// <summary>
        /// Fills the operator's own exchange labels from the saved settings. The temperature label
        /// shows Variables.userCheck.
        /// </summary>
        internal void PopulateExchangeLabels()
        {
            lblUrCall.Text = Variables.userCall;
            lblUrSec.Text = Variables.userSection;
            lblUrTemp.Text = Variables.userCheck;
        }

        /// <summary>
        /// Walks only the form's direct child controls, not controls nested in containers. Each
        /// label whose name starts with "lblSec" gets the next index in the parallel arrays
        /// MainWorker.lblSecAbbr and lblSecCtl, in the order the Controls collection returns them.
        /// Each also gets hover and click handlers. Each text box whose name starts with "txtEntry"
        /// gets the generic enter and leave handlers.
        /// </summary>
        private void AssignLabelsAndEventsOnLoad()
        {
            System.Collections.IEnumerator en = this.Controls.GetEnumerator();
            int counter = 0;
            while (en.MoveNext())
            {
                if (en.Current is Label)
                {
                    Label lbl = (Label)en.Current;
                    if (lbl.Name.StartsWith("lblSec"))
                    {
                        // Abbreviations are stored in upper case, so later lookups match only
                        // upper-case section text.
                        MainWorker.lblSecAbbr[counter] = lbl.Text.ToUpper();
                        MainWorker.lblSecCtl[counter] = lbl;
                        lbl.MouseMove += new MouseEventHandler(this.SectionMouseHover);
                        lbl.MouseClick += new MouseEventHandler(this.SectionMouseClick);
                        counter++;
                    }
                }
                if (en.Current is TextBox)
                {
                    TextBox txtBx = (TextBox)en.Current;
                    if (txtBx.Name.StartsWith("txtEntry"))
                    {
                        txtBx.Enter += new EventHandler(this.TextEntryGenericEnterEvent);
                        txtBx.Leave += new EventHandler(this.TextEntryGenericLeaveEvent);
                    }
                }
            }
            // SectionCounter is the number of section labels found. Every later loop over the
            // section arrays stops there and does not use the arrays' length.
            MainWorker.SectionCounter = counter;
        }

        /// <summary>
        /// Applies the configurable dark-mode or contest colors to the form and both list views,
        /// then the user's customized colors and fonts. The adjustfonts flag is passed on to the
        /// first step only.
        /// </summary>
        private void AssignColors(bool adjustfonts = true)
        {
            DarkMode.ColorContestConfigurable(this, listView1, lvDXSpot, adjustfonts);
            UpdateCustomizedColorsAndFonts();
        }

        private void ResetSectionColors()
        {
            // Sets every section label back to the "remaining" multiplier color;
            // ColorSectionsWorkedOnLoad then recolors the worked ones.
            for (int counter = 0; counter < MainWorker.SectionCounter; counter++)
            {
                MainWorker.lblSecCtl[counter].ForeColor = Variables.MultiplierColorRemaining;
            }
        }
        #endregion
        //=====COUNTERS =====
        private void lblRecentContacts_Click(object sender, EventArgs e)
        {
            MainWorker.CopyLastContactToClipboard();
        }

        /// <summary>
        /// Finds the first section label whose abbreviation equals the section exactly. It writes
        /// the "worked" color only if the label does not already have it, which avoids a needless
        /// repaint. A section with no label, such as one missing from the form, changes nothing.
        /// </summary>
        private void ColorSectionsWorkedSingle(string section)
        {
            for (int counter = 0; counter < MainWorker.SectionCounter; counter++)
            {
                if (section == MainWorker.lblSecAbbr[counter])
                {
                    if (MainWorker.lblSecCtl[counter].ForeColor != Variables.MultiplierColorWorked)
                    {
                        MainWorker.lblSecCtl[counter].ForeColor = Variables.MultiplierColorWorked;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the section coloring from scratch: all labels are reset, then each logged
        /// contact marks its section. Duplicates just hit an already-worked label.
        /// </summary>
        private void ColorSectionsWorkedOnLoad()
        {
            ResetSectionColors();

            foreach (VariablesQSORecord txRecord in QSOList.QSOlist)
            {
                ColorSectionsWorkedSingle(txRecord.fldSection);
            }
        }

        /// <summary>
        /// Four characters with no colon are taken as HHMM and rewritten, so "1430" becomes
        /// "14:30". An empty box is accepted. Any other text that fails validation sends focus back
        /// with a message.
        /// </summary>
        private void txtEntryTimeOn_Leave(object sender, EventArgs e)
        {
            if (txtEntryTimeOn.TextLength == 4 && txtEntryTimeOn.Text.IndexOf(":") == -1)
            {
                txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
            }

            if (txtEntryTimeOn.TextLength > 0 && StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text) == false)
            {
                txtEntryTimeOn.Focus();
                MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Shows the CW, phone and digital contact counts, the multiplier count and the score, and
        /// copies each shown text to the web status uploader. The score is total contact points
        /// times the number of entries in OtherMultipliers160; for example, 250 points and 12
        /// multipliers give "3,000".
        /// </summary>
        private void UpdateScoreLabels()
        {
            FormFunctions.SetTextToControl(this, lblQSO1, MainWorker.CWContactCount.ToString("N0"), 0, true);
            WebContestStatusUploader.ValueScore1 = lblQSO1.Text;
            FormFunctions.SetTextToControl(this, lblQSO2, MainWorker.PHContactCount.ToString("N0"), 0, true);
            WebContestStatusUploader.ValueScore2 = lblQSO2.Text;
            FormFunctions.SetTextToControl(this, lblQSO3, MainWorker.DIGContactCount.ToString("N0"), 0, true);
            WebContestStatusUploader.ValueScore3 = lblQSO3.Text;
            FormFunctions.SetTextToControl(this, lblQSO4, OtherMultiplierLists.OtherMultipliers160.Count.ToString(), 0, true);
            WebContestStatusUploader.ValueScore4 = lblQSO4.Text;

            FormFunctions.SetTextToControl(this, lblQSOPoints, (MainWorker.TotalContactPoints * OtherMultiplierLists.OtherMultipliers160.Count).ToString("N0"), 0, true);
            WebContestStatusUploader.ValueScore5 = lblQSOPoints.Text;
            
            UpdateTimeLabels();
            MainWorker.TotalQSOPoints = Convert.ToDouble(lblQSOPoints.Text);
            FormFunctions.SetTextToControl(this, lblSerialNext, MainWorker.DetermineSerialNumberSent(true), 0, true);
        }

        /// <summary>
        /// Counts this log's contacts from the last 20 and 60 minutes, newest first. It skips
        /// records whose date and time do not parse. It also skips other PCs' records when "this PC
        /// only" is checked.
        /// </summary>
        private void UpdateTimeLabels()
        {
            int QSOsInLast20 = 0, QSOsInLast60 = 0;
            DateTime timestamp;
            string strLocalHost = System.Net.Dns.GetHostName();

            for (int loop = QSOList.QSOlist.Count - 1; loop > -1; loop--)
            {
                if (DateTime.TryParse(QSOList.QSOlist[loop].fldDateStr + " " + QSOList.QSOlist[loop].fldTimeOnStr, out timestamp) == true)
                {
                    if (qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == false || (qSOsHrRateThisPCOnlyToolStripMenuItem.Checked == true && QSOList.QSOlist[loop].fldComputerName == strLocalHost))
                    {
                        TimeSpan ts = GetAndSetSystemTime.GetCurrentSystemDateAndTimeFormatted() - timestamp;
                        // Whole minutes elapsed, dropping seconds; for example, 1 hour 5 minutes
                        // 30 seconds gives 65.
                        int iMin = ts.Minutes + (ts.Hours * 60) + (ts.Days * 24 * 60);
                        // A contact 20 minutes old still counts here, because the test is under
                        // 21.
                        if (iMin < 21)
                        {
                            QSOsInLast20++;
                        }
                        // The scan stops at the first counted record more than 60 minutes old,
                        // treating the list as ordered oldest first. A 60-minute-old contact is
                        // still counted.
                        if (iMin > 60)
                        {
                            break;
                        }
                        QSOsInLast60++;
                    }
                }
            }
            // The 20-minute count times 3 is shown as an hourly rate; for example, 7 contacts in
            // 20 minutes shows 21.
            FormFunctions.SetTextToControl(this, lblQSO20, (QSOsInLast20 * 3).ToString(), 0, true);
            FormFunctions.SetTextToControl(this, lblQSO60, QSOsInLast60.ToString(), 0, true);
            WebContestStatusUploader.Q20 = lblQSO20.Text;
            WebContestStatusUploader.Q60 = lblQSO60.Text;
        }

        /// <summary>
        /// Once a minute, this refreshes the rate labels and sends the minute tick to the web
        /// status uploader. It advances the telnet keep-alive counter only when telnet is enabled,
        /// the DX data source is 0 and keep-alive is on. Errors are swallowed, as in the one-second
        /// tick.
        /// </summary>
        private void tmrMinute_Tick(object sender, EventArgs e)
        {
            try
            {
                UpdateTimeLabels();
                if (MainWorker.telnetWorker.TelnetEnabled() == true && MainWorker.telnetWorker.TelnetDXDataSource() == 0 && MainWorker.telnetWorker.TelnetKeepAliveEnabled() == true)
                {
                    MainWorker.telnetWorker.IncrementKeepAliveCounter();
                }
                WebContestStatusUploader.MinuteTick();
            }
            catch { }
        }

        #region==== LOG ENTRY

        /// <summary>
        /// Validates the entry row before logging and returns false at the first failed check,
        /// usually after moving focus to the bad field and explaining why. The checks run in this
        /// order: MainWorker's own check, an empty call, an unknown section, time and date in
        /// post-contest mode, duplicates and TCP connection. Passing the section check also sets
        /// the points box.
        /// </summary>
        private bool PreLogCheck()
        {
            // The call is upper-cased first, so every later check and the logged record see the
            // upper-case form.
            txtEntryCall.Text = txtEntryCall.Text.ToUpper();

            if (MainWorker.PreLogCheck(txtEntryCall, lblDialogue, lblPossibleDuplicates) == false)
            {
                return false;
            }

            if (txtEntryCall.TextLength == 0)
            {
                SystemSounds.Beep.Play();
                lblDialogue.Text = "Please type a call sign before pressing enter.\r\n\r\nYou can use the space bar or tab key to tab between fields.";
                txtEntryCall.Focus();
                return false;
            }

            bool sectionok = false;

            // "DX" is accepted even though it may have no section label; any other section must
            // equal the abbreviation of one of the loaded section labels.
            if (txtEntrySection.Text == "DX")
            {
                sectionok = true;
            }

            for (int counter = 0; counter < MainWorker.SectionCounter; counter++)
            {
                if (txtEntrySection.Text == MainWorker.lblSecAbbr[counter])
                {
                    sectionok = true;
                    break;
                }
            }

            if (sectionok == false)
            {
                SystemSounds.Beep.Play();
                txtEntrySection.Focus();
                lblDialogue.Text = txtEntrySection.Text + " is an invalid section abbreviation.";
                return false;
            }

            // Points depend only on the call. Any call longer than three characters that ends in
            // "150" scores 2; for example, "K1ABC/150" scores 2. "W1AW/150" alone scores 3, and
            // all others score 1.
            txtEntryPoints.Text = "1";
            if (txtEntryCall.TextLength > 3 && txtEntryCall.Text.Substring(txtEntryCall.TextLength - 3, 3) == "150")
            {
                txtEntryPoints.Text = "2";
            }
            if (txtEntryCall.Text == "W1AW/150")
            {
                txtEntryPoints.Text = "3";
            }

            if (PostContestMode == true)
            {
                // In post-contest mode the time and date are required. The time gets the same
                // HHMM-to-HH:MM rewrite as when leaving the time box, but here validation runs
                // even on an empty box.
                if (txtEntryTimeOn.TextLength == 4 && txtEntryTimeOn.Text.IndexOf(":") == -1)
                {
                    txtEntryTimeOn.Text = txtEntryTimeOn.Text.Substring(0, 2) + ":" + txtEntryTimeOn.Text.Substring(2, 2);
                }

                if (StringFunctions.CheckValidDateTime(txtEntryTimeOn.Text) == false)
                {
                    txtEntryTimeOn.Focus();
                    MessageBox.Show(txtEntryTimeOn.Text + " is an invalid time format.", "Invalid Time Format.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }

                if (StringFunctions.CheckValidDateTime(txtEntryDate.Text) == false)
                {
                    txtEntryDate.Focus();
                    MessageBox.Show(txtEntryDate.Text + " is an invalid date format.", "Invalid Date Format", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }

            // A positive duplicate count blocks logging unless duplicates are allowed.
            if (DupeCheckForm1TabFromCall() > 0 && MainWorker.AllowDuplicates == false)
            {
                return false;
            }

            // With TCP networking on, logging is refused while the client reports no connection to
            // the server.
            if (NetworkLogging.TCPNetworkLogging == true && NBaC.ClientConnectionStatus() == false)
            {
                MessageBox.Show("You are networking via TCP, however, you have lost connection to the server.  Please wait until you reestablish TCP connection to the server and try again.\r\n\r\nAlternatively, switch to file share networking.  Click File > Open, navigate to the shared log file and select it.\r\n\r\nAll PCs on your network must either all be using file share networking or TCP networking.\r\n\r\nPlease try again.",
                    "TCP Server Connection Lost", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns ContestSpecific.CategoryCheck's verdict on the class box. On failure it puts a
        /// help text about transmitter count and site into the dialogue label.
        /// </summary>
        private bool CheckClass()
        {
            string helpmessage = "Please type a valid category.  The first character is the number of transmitters.  The second character is the site: Indoor, Outdoor, Home.";

            if (ContestSpecific.CategoryCheck(txtEntryClass) == false)
            {
                lblDialogue.Text = helpmessage;
                return false;
            }
            return true;
        }

        
        #endregion

        /// <summary>
        /// Gives each loaded section label its own ToolTip showing the full section name from
        /// LookupFullSectionName. It needs both the section arrays and the master section list to
        /// be filled first.
        /// </summary>
        private void SetToolTips()
        {
            ToolTip[] myToolTip = new ToolTip[MainWorker.SectionCounter];
            for (int counter = 0; counter < MainWorker.SectionCounter; counter++)
            {
                myToolTip[counter] = new System.Windows.Forms.ToolTip();
                myToolTip[counter].SetToolTip(MainWorker.lblSecCtl[counter], LookupFullSectionName(MainWorker.lblSecAbbr[counter]));
            }
        }

        /// <summary>
        /// One balloon ToolTip with an info icon explains the fixed entry, band, mode, own-station
        /// and call-area heading labels.
        /// </summary>
        private void SetToolTipsStatic()
        {
            System.Windows.Forms.ToolTip mtt = new System.Windows.Forms.ToolTip();
            mtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            mtt.IsBalloon = true;
            mtt.ShowAlways = true;

            mtt.SetToolTip(this.lblEntryCall, "Call sign of the station worked.");
            mtt.SetToolTip(this.lblEntryClass, "Category such as: 1I, 2H, 5I, 6O, etc.  Includes the number of stations and Indoor, Outdoor or Home.");
            mtt.SetToolTip(this.lblEntrySection, "The ARRL / RAC section of the station worked, or DX for DX stations.");
            mtt.SetToolTip(this.lblEntryTemp, "The current temperature with F or C.");

            mtt.SetToolTip(this.lblBand, "Your current band.  You can click here to change bands.");
            mtt.SetToolTip(this.lblMode, "Your current mode.  You can click here to change modes.");

            mtt.SetToolTip(this.lblUrCall, "Your station's call sign.");
            mtt.SetToolTip(this.lblUrClass, "RST.");
            mtt.SetToolTip(this.lblUrSec, "Your station's ARRL / RAC Section.");

            mtt.SetToolTip(this.label19, "Sections in USA call area 1.");
            mtt.SetToolTip(this.label20, "Sections in USA call area 2.");
            mtt.SetToolTip(this.label22, "Sections in USA call area 3.");
            mtt.SetToolTip(this.label23, "Sections in USA call area 4.");
            mtt.SetToolTip(this.label24, "Sections in USA call area 5.");
            mtt.SetToolTip(this.label25, "Sections in USA call area 6.");
            mtt.SetToolTip(this.label26, "Sections in USA call area 7.");
            mtt.SetToolTip(this.label27, "Sections in USA call area 8.");
            mtt.SetToolTip(this.label28, "Sections in USA call area 9.");
            mtt.SetToolTip(this.label29, "Sections in USA call area 0.");
            mtt.SetToolTip(this.label30, "Sections in Canada.");
            mtt.SetToolTip(this.label3, "DX Stations (DX stations are distant stations anywhere in the world, outside of the United States and Canada).");
        }

        /// <summary>
        /// Hooked to MouseMove, so it runs on every mouse movement over a section label. It shows
        /// the full name and that section's contact totals. It also shows the matching spot when
        /// the label has the "needed, spotted" color.
        /// </summary>
        private void SectionMouseHover(object sender, System.EventArgs e)
        {
            Label sectionLabel = (Label)sender;
            lblPossibleDuplicates.Text = LookupFullSectionName(sectionLabel.Text) + "   " + MainWorker.SectionContactTotals(sectionLabel.Text);
            if (sectionLabel.ForeColor == Variables.MultiplierColorNeededSpot)
            {
                DisplaySpotOnMouseHover(sectionLabel.Text);
            }
        }

        /// <summary>
        /// Clicking a section label copies its abbreviation into the section box, focuses it and
        /// tunes to that section's last spot.
        /// </summary>
        private void SectionMouseClick(object sender, System.EventArgs e)
        {
            Label sectionLabel = (Label)sender;
            txtEntrySection.Text = sectionLabel.Text;
            txtEntrySection.Focus();
            TuneToLastSpotAfterLblSectionClick(sectionLabel.Text);
        }

        #region ==== LOAD SECTIONS
        //----------------------------SECTION STRUCTURE
        private void Form1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Fills the parallel abbreviation and full-name arrays at indexes 0 to 84, one pair per
        /// index. Index 0 is set after 82, but only the index pairing matters to
        /// LookupFullSectionName.
        /// </summary>
        private void PopulaterMasterSectionList()
        {
            LookupSectionAbbreviation[1] = "CT";
                        LookupSectionName[1] = "Connecticut";
            LookupSectionAbbreviation[2] = "EMA";
                        LookupSectionName[2] = "East Massachusetts";
            LookupSectionAbbreviation[3] = "ME";
                        LookupSectionName[3] = "Maine";
            LookupSectionAbbreviation[4] = "NH";
                        LookupSectionName[4] = "New Hampshire";
            LookupSectionAbbreviation[5] = "RI";
                        LookupSectionName[5] = "Rhode Island";
            LookupSectionAbbreviation[6] = "VT";
                        LookupSectionName[6] = "Vermont";
            LookupSectionAbbreviation[7] = "WMA";
                        LookupSectionName[7] = "West Massachusetts";
            LookupSectionAbbreviation[8] = "NNY";
                        LookupSectionName[8] = "North New York";
            LookupSectionAbbreviation[9] = "ENY";
                        LookupSectionName[9] = "East New York";
            LookupSectionAbbreviation[10] = "NLI";
                        LookupSectionName[10] = "NY Long Island";
            LookupSectionAbbreviation[11] = "NNJ";
                        LookupSectionName[11] = "North New Jersey";
            LookupSectionAbbreviation[12] = "SNJ";
                        LookupSectionName[12] = "South New Jersey";
            LookupSectionAbbreviation[13] = "WNY";
                        LookupSectionName[13] = "West New York";
            LookupSectionAbbreviation[14] = "DE";
                        LookupSectionName[14] = "Delaware";
            LookupSectionAbbreviation[15] = "EPA";
                        LookupSectionName[15] = "East Pennsylvania";
            LookupSectionAbbreviation[16] = "MDC";
                        LookupSectionName[16] = "Maryland-DC";
            LookupSectionAbbreviation[17] = "WPA";
                        LookupSectionName[17] = "West Pennsylvania";
            LookupSectionAbbreviation[18] = "AL";
                        LookupSectionName[18] = "Alabama";
            LookupSectionAbbreviation[19] = "GA";
                        LookupSectionName[19] = "Georgia";
            LookupSectionAbbreviation[20] = "KY";
                        LookupSectionName[20] = "Kentucky";
            LookupSectionAbbreviation[21] = "NC";
                        LookupSectionName[21] = "North Carolina";
            LookupSectionAbbreviation[22] = "NFL";
                        LookupSectionName[22] = "North Florida";
            LookupSectionAbbreviation[23] = "SC";
                        LookupSectionName[23] = "South Carolina";
            LookupSectionAbbreviation[24] = "SFL";
                        LookupSectionName[24] = "South Florida";
            LookupSectionAbbreviation[25] = "TN";
                        LookupSectionName[25] = "Tennessee";
            LookupSectionAbbreviation[26] = "VA";
                        LookupSectionName[26] = "Virginia";
            LookupSectionAbbreviation[27] = "PR";
                        LookupSectionName[27] = "Puerto Rico";
            LookupSectionAbbreviation[28] = "VI";
                        LookupSectionName[28] = "Virgin Islands";
            LookupSectionAbbreviation[29] = "AR";
                        LookupSectionName[29] = "Arkansas";
            LookupSectionAbbreviation[30] = "LA";
                        LookupSectionName[30] = "Louisiana";
            LookupSectionAbbreviation[31] = "MS";
                        LookupSectionName[31] = "Mississippi";
            LookupSectionAbbreviation[32] = "NM";
                        LookupSectionName[32] = "New Mexico";
            LookupSectionAbbreviation[33] = "NTX";
                        LookupSectionName[33] = "North Texas";
            LookupSectionAbbreviation[34] = "OK";
                        LookupSectionName[34] = "Oklahoma";
            LookupSectionAbbreviation[35] = "STX";
                        LookupSectionName[35] = "South Texas";
            LookupSectionAbbreviation[36] = "WTX";
                        LookupSectionName[36] = "West Texas";
            LookupSectionAbbreviation[37] = "EB";
                        LookupSectionName[37] = "East Bay";
            LookupSectionAbbreviation[38] = "LAX";
                        LookupSectionName[38] = "Los Angeles";
            LookupSectionAbbreviation[39] = "ORG";
                        LookupSectionName[39] = "Orange";
            LookupSectionAbbreviation[40] = "SB";
                        LookupSectionName[40] = "Santa Barbara";
            LookupSectionAbbreviation[41] = "SCV";
                        LookupSectionName[41] = "Santa Clara Valley";
            LookupSectionAbbreviation[42] = "SDG";
                        LookupSectionName[42] = "San Diego";
            LookupSectionAbbreviation[43] = "SF";
                        LookupSectionName[43] = "San Francisco";
            LookupSectionAbbreviation[44] = "SJV";
                        LookupSectionName[44] = "San Joaquin Valley";
            LookupSectionAbbreviation[45] = "SV";
                        LookupSectionName[45] = "Sacramento Valley";
            LookupSectionAbbreviation[46] = "PAC";
                        LookupSectionName[46] = "Pacific";
            LookupSectionAbbreviation[47] = "AZ";
                        LookupSectionName[47] = "Arizona";
            LookupSectionAbbreviation[48] = "EWA";
                        LookupSectionName[48] = "East Washington";
            LookupSectionAbbreviation[49] = "ID";
                        LookupSectionName[49] = "Idaho";
            LookupSectionAbbreviation[50] = "MT";
                        LookupSectionName[50] = "Montana";
            LookupSectionAbbreviation[51] = "NV";
                        LookupSectionName[51] = "Nevada";
            LookupSectionAbbreviation[52] = "OR";
                        LookupSectionName[52] = "Oregon";
            LookupSectionAbbreviation[53] = "UT";
                        LookupSectionName[53] = "Utah";
            LookupSectionAbbreviation[54] = "WWA";
                        LookupSectionName[54] = "West Washington";
            LookupSectionAbbreviation[55] = "WY";
                        LookupSectionName[55] = "Wyoming";
            LookupSectionAbbreviation[56] = "AK";
                        LookupSectionName[56] = "Alaska";
            LookupSectionAbbreviation[57] = "MI";
                        LookupSectionName[57] = "Michigan";
            LookupSectionAbbreviation[58] = "OH";
                        LookupSectionName[58] = "Ohio";
            LookupSectionAbbreviation[59] = "WV";
                        LookupSectionName[59] = "West Virginia";
            LookupSectionAbbreviation[60] = "IL";
                        LookupSectionName[60] = "Illinois";
            LookupSectionAbbreviation[61] = "IN";
                        LookupSectionName[61] = "Indiana";
            LookupSectionAbbreviation[62] = "WI";
                        LookupSectionName[62] = "Wisconsin";
            LookupSectionAbbreviation[63] = "CO";
                        LookupSectionName[63] = "Colorado";
            LookupSectionAbbreviation[64] = "IA";
                        LookupSectionName[64] = "Iowa";
            LookupSectionAbbreviation[65] = "KS";
                        LookupSectionName[65] = "Kansas";
            LookupSectionAbbreviation[66] = "MN";
                        LookupSectionName[66] = "Minnesota";
            LookupSectionAbbreviation[67] = "MO";
                        LookupSectionName[67] = "Missouri";
            LookupSectionAbbreviation[68] = "NE";
                        LookupSectionName[68] = "Nebraska";
            LookupSectionAbbreviation[69] = "ND";
                        LookupSectionName[69] = "North Dakota";
            LookupSectionAbbreviation[70] = "SD";
                        LookupSectionName[70] = "South Dakota";
            LookupSectionAbbreviation[71] = "NL";
                        LookupSectionName[71] = "Newfoundland-Labrador";
            LookupSectionAbbreviation[72] = "MAR";
                        LookupSectionName[72] = "Maritime";
            LookupSectionAbbreviation[73] = "QC";
                        LookupSectionName[73] = "Quebec";
            LookupSectionAbbreviation[74] = "ONN";
                        LookupSectionName[74] = "Ontario North";
            LookupSectionAbbreviation[75] = "MB";
                        LookupSectionName[75] = "Manitoba";
            LookupSectionAbbreviation[76] = "SK";
                        LookupSectionName[76] = "Saskatchewan";
            LookupSectionAbbreviation[77] = "AB";
                        LookupSectionName[77] = "Alberta";
            LookupSectionAbbreviation[78] = "BC";
                        LookupSectionName[78] = "British Columbia";
            LookupSectionAbbreviation[79] = "NT";
                        LookupSectionName[79] = "Northern Territories";
            LookupSectionAbbreviation[80] = "WCF";
                        LookupSectionName[80] = "West Central Florida";
            LookupSectionAbbreviation[81] = "ONS";
                        LookupSectionName[81] = "Ontario South";
            LookupSectionAbbreviation[82] = "ONE";
                        LookupSectionName[82] = "Ontario East";
            LookupSectionAbbreviation[0] = "GTA";
                        LookupSectionName[0] = "Greater Toronto Area";
            LookupSectionAbbreviation[83] = "DX";
                        LookupSectionName[83] = "DX";
            LookupSectionAbbreviation[84] = "PE";
                        LookupSectionName[84] = "Prince Edward Island";
        }

        /// <summary>
        /// Linear search of the abbreviation array; the first exact, case-sensitive match returns
        /// the name at the same index. No match returns an empty string.
        /// </summary>
        private string LookupFullSectionName(string q)
        {
            for (int counter = 0; counter < LookupSectionAbbreviation.Length; counter++)
            {
                if (LookupSectionAbbreviation[counter] == q)
                {
                    return LookupSectionName[counter];
                }
            }
            return "";
        }

        /// <summary>
        /// Scans this log newest first for the same call, matched exactly. It fills the section box
        /// from the first match only if the box is empty. The scan stops at that first match either
        /// way.
        /// </summary>
        private void PreviousContactInfo(string call)
        {
            for (int loop = QSOList.QSOlist.Count - 1; loop > -1; loop--)
            {
                if (QSOList.QSOlist[loop].fldCall == call)
                {
                    if (txtEntrySection.TextLength == 0)
                    {
                        txtEntrySection.Text = QSOList.QSOlist[loop].fldSection;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Loads the clicked spot into the entry row: it clears the entry boxes, puts the spotted
        /// call in the call box and shows call, QTH and frequency in the dialogue label. It then
        /// tunes the rig and sets band, mode and frequency from the spot. Any exception is
        /// swallowed, leaving whatever had been set so far.
        /// </summary>
        private void lvDXSpot_Click(object sender, EventArgs e)
        {
            try
            {
                ClearLocalAllEntryTextBoxes();
                txtEntryCall.Focus();
                lblDialogue.BackColor = Color.FromArgb(0, 192, 192);
                if (lvDXSpot.SelectedItems.Count > 0)
                {
                    // Spot columns are read by position: 1 is the call, 2 is the frequency and 3
                    // is the QTH.
                    txtEntryCall.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text;
                    // The cursor is placed after the last character, with nothing selected, so
                    // typing adds to the call rather than replacing it.
                    txtEntryCall.SelectionLength = 0;
                    txtEntryCall.SelectionStart = txtEntryCall.TextLength;
                    lblDialogue.Text = lvDXSpot.SelectedItems[0].SubItems[1].Text + ": " + lvDXSpot.SelectedItems[0].SubItems[3].Text + " on " + lvDXSpot.SelectedItems[0].SubItems[2].Text + "!";

                    double fspot = 0.0;
                    // A frequency that fails to parse leaves fspot at 0. The rig is then not tuned
                    // and the frequency box is not filled.
                    double.TryParse(lvDXSpot.SelectedItems[0].SubItems[2].Text, out fspot);
                    if (RigInterface.PollingRig == true && fspot > 0.0)
                    {
                        RigInterface.ChangeFrequency(fspot, true, false);
                    }

                    // The mode guessed from the frequency, with SSB as the fallback, is reduced to
                    // CW or SSB; any other result becomes SSB.
                    string smode = RigInterface.DetermineMode(fspot, "SSB", false);

                    if (smode != "CW")
                    {
                        smode = "SSB";
                    }

                    Variables.currentBand = BandSectionStateLookup.BandFromFrequency(fspot.ToString());

                    // On 160 the current mode is kept, not the frequency guess.
                    if (Variables.currentBand == "160")
                    {
                        smode = Variables.currentMode;
                    }

                    Variables.currentMode = smode;

                    FormFunctions.SetTextToControl(this, txtEntryMode, smode, 0, true);
                    FormFunctions.SetTextToControl(this, txtEntryBand, Variables.currentBand, 0, true);

                    CompletedBandMapClicking();

                    if (fspot > 0.0)
                    {
                        // Shown with five decimals; for example, 14.025 becomes "14.02500" under a
                        // culture with a period decimal separator.
                        FormFunctions.SetTextToControl(this, txtEntryFrequency, fspot.ToString("N5"), 0, true);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Switches the main list between all bands and the current band only, rebuilds it at once
        /// and puts focus back in the call box.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            MainWorker.ListCurrentBandOnly = checkBox1.Checked;
            MainWorker.ListCallsInMainList(this, listView1, -1);
            txtEntryCall.Focus();
        }
        #endregion
    }
}
