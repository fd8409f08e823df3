/*
 * Part of the main window: the band and mode menus, the timer that saves and reloads the log,
 * network band status, chat and contact sharing, CW keys, and DX spots. Every band or mode change,
 * whether from a menu, the radio or the band map, goes through mnuBandChangeActions and
 * mnuModeChangeActions, which update the labels, menu checks and list and send BAND status. A
 * logged contact joins QSOList.QSOlist. backgroundWorker1 writes it, and fileTimer picks up any
 * contact the worker missed and reloads the log when another station has changed the file. Network
 * and rig events are queued onto the UI thread, and NetworkMessage handles each one according to
 * whether this station is the server or a client.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace ZalleDor
{
    public partial class Form1 : Form
    {
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;

        internal RigInterface RFI = new RigInterface();
        internal NetworkBandAndChat NBaC = new NetworkBandAndChat();
        internal frmNetwork formNetworkDisplay = new frmNetwork();

        /// <summary>
        /// fileTimer does nothing while this is true.
        /// </summary>
        internal bool accessingDatabase = false;
        internal bool LoadingForm1 = true;
        private bool NeedToSaveColumnOrder = false;
        private bool NeedToSaveColumnWidth = false;
        internal bool TrackOperatingTime = false;
        /// <summary>
        /// Set true when the server's ADD for an entry from this host comes back, which also resets
        /// TCPSecondsElapsedForVerification.
        /// </summary>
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
            mnuBandChangeActions();
        }

        private void mnuModeCheckOnStartup()
        {
            mnuModeChangeActions();
        }

        /// <summary>
        /// Shows the current band and checks its menu item only; the list follows the band when
        /// it shows the current band only.
        /// </summary>
        private void mnuBandChangeActions()
        {
            FormFunctions.SetTextToControl(this, lblBand, Variables.currentBand, 0, true);
            foreach (ToolStripMenuItem item in bandToolStripMenuItem.DropDownItems)
            {
                // Checks only the item whose Tag equals the current band and unchecks all the
                // others.
                FormFunctions.SetMenuItemSafe(this, item, (string)item.Tag == Variables.currentBand);
            }
            // Relisting is needed only when the list is filtered to the current band.
            if (MainWorker.ListCurrentBandOnly)
            {
                MainWorker.ListCallsInMainList(this, listView1, -1);
            }
            // Other stations learn the new band whenever network functions are on.
            SendBandStatus();
        }

        private void mnuModeChangeActions()
        {
            FormFunctions.SetTextToControl(this, lblMode, Variables.currentMode, 0, true);
            foreach (ToolStripMenuItem item in modeToolStripMenuItem.DropDownItems)
            {
                FormFunctions.SetMenuItemSafe(this, item, (string)item.Tag == Variables.currentMode);
            }
            SendBandStatus();
        }

        private void bandMenuItem_Click(object sender, EventArgs e)
        {
            // Each band item's Tag holds its band name, and that name becomes the current band.
            Variables.currentBand = (string)((ToolStripMenuItem)sender).Tag;
            this.mnuBandChangeActions();
            FormFunctions.SetMenuItemSafe(this, (ToolStripMenuItem)sender, true);
        }

        private void modeMenuItem_Click(object sender, EventArgs e)
        {
            Variables.currentMode = (string)((ToolStripMenuItem)sender).Tag;
            this.mnuModeChangeActions();
            FormFunctions.SetMenuItemSafe(this, (ToolStripMenuItem)sender, true);
        }

        private void allowDuplicatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWorker.AllowDuplicates = !MainWorker.AllowDuplicates;
            allowDuplicatesToolStripMenuItem.Checked = MainWorker.AllowDuplicates;
        }

        private void listPreviousContactsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Variables.ListPreviousMatchesOnCallTab = !Variables.ListPreviousMatchesOnCallTab;
            listPreviousContactsToolStripMenuItem.Checked = Variables.ListPreviousMatchesOnCallTab;
        }

        /// <summary>
        /// Post-contest entry logs the date and UTC time typed in the boxes that it shows.
        /// </summary>
        private void postContestEntryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PostContestMode = !PostContestMode;
            postContestEntryToolStripMenuItem.Checked = PostContestMode;
            // The date and time boxes are shown only in post-contest mode.
            txtEntryDate.Visible = PostContestMode;
            txtEntryTimeOn.Visible = PostContestMode;
            lblDialogue.Text = PostContestMode ? "Post-contest entry: type each contact's date (yyyy/MM/dd) and UTC time (HHmm) in the boxes below." : "";
        }

        private void mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The default button is No, so pressing Enter does not empty the log.
            if (MessageBox.Show("This empties the log file " + MainWorker.userPathFile + " for a new contest; a backup is taken first.\r\n\r\nDo you wish to continue?", "Start a New Contest", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }
            // With the timer off, no tick can save or reload while the file is rebuilt; it is
            // turned on again at the end.
            fileTimer.Enabled = false;
            Backup.PrimaryBackup();
            MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);
            ReloadLog();
            // Rewriting the edit file updates the write time that other stations' fileTimer
            // compares with LogLoadedAt, so they reload the emptied log.
            MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, false);
            TellTCPClientsAboutFileChange();
            fileTimer.Enabled = true;
        }

        private void ReloadLog()
        {
            // The log is loaded first; the multipliers, section colours, scores and list are then
            // rebuilt from it.
            MainWorker.OpenLogFile(MainWorker.userPathFile);
            UpdateMultiplierListsOnLoad();
            ColorSectionsWorkedOnLoad();
            UpdateScoreLabels();
            MainWorker.ListCallsInMainList(this, listView1, -1);
        }

        /// <summary>
        /// Saves a logged contact that the busy saving worker did not take, else reloads the log
        /// when its file holds contacts that this window does not (another station's), or when
        /// another station has rewritten it since it was loaded.
        /// </summary>
        private void fileTimer_Tick(object sender, EventArgs e)
        {
            // Nothing happens while the database is in use, while a save is running, or on a TCP
            // network client.
            if (accessingDatabase || backgroundWorker1.IsBusy || (NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient))
            {
                return;
            }
            // CCounter counts the contacts already written, so the first unwritten one is at that
            // index. Example: with CCounter 10 and 11 contacts, QSOlist[10] is saved, one per
            // tick.
            if (QSOList.QSOlist.Count > MainWorker.CCounter)
            {
                backgroundWorker1.RunWorkerAsync(QSOList.QSOlist[MainWorker.CCounter]);
            }
            else if (MainWorker.CountRecords(MainWorker.userPathFile) > MainWorker.CCounter || System.IO.File.GetLastWriteTimeUtc(MainWorker.userPathFile + ".edit") > MainWorker.LogLoadedAt)
            {
                ReloadLog();
            }
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                EscReset();
                e.Handled = true;
            }
            // Only in CW mode do F1 to F4, F11 and F12 go to the keyer; other keys pass through.
            if (Variables.currentMode == "CW" && (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F4 || e.KeyCode == Keys.F11 || e.KeyCode == Keys.F12))
            {
                CWKeys(e.KeyCode);
                e.Handled = true;
            }
        }

        private void radioButtonLast20_CheckedChanged(object sender, EventArgs e)
        {
            MainWorker.ListLast20 = radioButtonLast20.Checked;
            MainWorker.ListCallsInMainList(this, listView1, -1);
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
            // Only the loading message is cleared; any other dialogue text stays.
            if (lblDialogue.Text == "Loading Log Data!") { lblDialogue.Text = ""; }
            DisplayLogo();
            UpdateTitleBar();
        }

        /// <summary>
        /// The stored fonts and colours of the entry boxes.
        /// </summary>
        private void UpdateCustomizedColorsAndFonts()
        {
            // Only direct child text boxes whose names start with txtEntry are restyled; boxes
            // inside containers are not reached.
            foreach (TextBox box in Controls.OfType<TextBox>().Where(t => t.Name.StartsWith("txtEntry")))
            {
                box.Font = Variables.TextBoxFont;
                box.BackColor = Variables.TextBoxBackColor;
                box.ForeColor = Variables.TextBoxForeColor;
            }
        }

        /// <summary>
        /// How many logged contacts have the call in the call box on the current band and contest
        /// mode; lblPossibleDuplicates shows a dupe, and is emptied for none.
        /// </summary>
        internal int DupeCheckForm1TabFromCall()
        {
            // The mode box wins when it is filled. Example: with "CW" in the box and 40 as the
            // current band, the count is the logged contacts with that exact call on 40 in the
            // contest mode for CW.
            string mode = RigInterface.PH_CWorDig(txtEntryMode.TextLength > 0 ? txtEntryMode.Text : Variables.currentMode);
            // The call must match exactly, including case.
            int dupes = QSOList.QSOlist.FindAll(qso => qso.fldCall == txtEntryCall.Text && qso.fldBand == Variables.currentBand && qso.fldModeContest == mode).Count;
            lblPossibleDuplicates.Text = dupes > 0 ? "Dupe: " + txtEntryCall.Text + " was worked on " + Variables.currentBand + " " + mode + "." : "";
            return dupes;
        }

        /// <summary>
        /// Fills the country, prefix, zones and bearing of the call as it is typed.
        /// </summary>
        private void txtEntryCall_TextChanged(object sender, EventArgs e)
        {
            CountryEntry entry = CountryLookup.Find(txtEntryCall.Text);
            txtEntryPrefix.Text = CountryLookup.Prefix(txtEntryCall.Text);
            txtEntryCountryWorked.Text = entry == null ? "" : entry.Entity;
            txtEntryContinent.Text = entry == null ? "" : entry.Continent;
            txtEntryCQZone.Text = entry == null ? "" : entry.CQZone;
            txtEntryITUz.Text = entry == null ? "" : entry.ITUZone;
            // -1 is passed when no country entry matches.
            MainWorker.ShowBearing(lblFormBearing, entry == null ? -1 : CountryLookup.Bearing(Variables.userLatitude, Variables.userLongitude, entry.Latitude, entry.Longitude));
        }

        private void txtEntrySection_TextChanged(object sender, EventArgs e)
        {
            CheckForNewLabelDisplay();
        }

        private void btnLogContact_Click(object sender, EventArgs e)
        {
            LogTheContact();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            string call = txtEntryCall.Text;
            // The call is captured before the filter runs, so the search uses the text at the
            // moment of the click; the check box chooses between a substring match and an exact
            // match.
            DupeCheck.ListMatchingContacts(listView1, qso => chkAnyPortionOfCall.Checked ? qso.fldCall.Contains(call) : qso.fldCall == call);
        }

        /// <summary>
        /// The radio's band and mode become the log's, on the UI thread.
        /// </summary>
        private void SubscribeRigInterface(RigInterface rig)
        {
            // BeginInvoke queues the change onto the UI thread whatever thread raises the event;
            // both change actions run, so BAND status is sent twice.
            rig.BandOrModeChanged += (band, mode) => BeginInvoke((Action)(() =>
            {
                Variables.currentBand = band;
                Variables.currentMode = mode;
                mnuBandChangeActions();
                mnuModeChangeActions();
            }));
        }

        /// <summary>
        /// Settings > Rig Interface: the rigctld address (host:port); an empty answer sets None.
        /// </summary>
        private void rigInterfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When the rig is set to None, the box starts empty.
            string address = RigInterface.RigName == "None" ? "" : Variables.RigAddress;
            if (InputBox.Display("Rig Interface", "Please enter the address (host:port) of Hamlib's rigctld for your radio, or nothing for none.", ref address) != DialogResult.OK)
            {
                return;
            }
            // The current link is closed first, so even a failed or empty answer leaves no old
            // connection open.
            RFI.ClosePort();
            // A blank or whitespace-only answer selects None, and the saved address is then kept
            // unchanged.
            RigInterface.RigName = address.Trim().Length > 0 ? "rigctld" : "None";
            if (RigInterface.RigName != "None")
            {
                Variables.RigAddress = address.Trim();
                // A failed open is only reported; the settings are still saved.
                if (!RFI.OpenPort())
                {
                    lblDialogue.Text = "Unable to reach rigctld at " + Variables.RigAddress + ".";
                }
            }
            MainWorker.SaveSettings();
        }

        private void SubscribeNetworkBandAndChat(NetworkBandAndChat network)
        {
            network.MessageReceived += (message, client) => BeginInvoke((Action)(() => NetworkMessage(message, client)));
            network.Connected += () => BeginInvoke((Action)(() =>
            {
                SendBandStatus();
                // Only the connecting message is cleared.
                if (lblDialogue.Text.StartsWith("Attempting to connect to ")) { lblDialogue.Text = ""; }
            }));
            formNetworkDisplay.btnApply.Click += (sender, e) =>
            {
                formNetworkDisplay.ApplySettings();
                NBaC.StartService();
                // The check timer runs only on a TCP network client.
                tmrTCPCheckRequest.Enabled = NetworkLogging.TCPNetworkLogging && NetworkLogging.TCPNetworkClient;
                SendBandStatus();
            };
            formNetworkDisplay.btnSay.Click += (sender, e) =>
            {
                SendNetwork("CHAT", formNetworkDisplay.txtSay.Text);
                // Your own chat is shown locally because NetworkMessage ignores BAND and CHAT
                // messages carrying this client's name.
                formNetworkDisplay.ShowChat(NetworkBandAndChat.thisClientName, formNetworkDisplay.txtSay.Text);
                formNetworkDisplay.txtSay.Text = "";
            };
            network.StartService();
        }

        private void mnuShowFormNetwork_Click(object sender, EventArgs e)
        {
            formNetworkDisplay.Show();
            formNetworkDisplay.BringToFront();
        }

        private void SendNetwork(string transaction, string data)
        {
            // Example: a BAND message for 20 CW carries
            // <XMLDATA><BAND>20</BAND><MODE>CW</MODE></XMLDATA>.
            string message = "<BOR><NTWK><FROM>" + NetworkBandAndChat.thisClientName + "</FROM><TRANSACTION>" + transaction + "</TRANSACTION><XMLDATA>" + data + "</XMLDATA><EOR>";
            // A client sends only to the server; the server broadcasts to every client.
            if (NetworkLogging.TCPNetworkClient) { NBaC.SendFromClientToServer(message); } else { NBaC.Broadcast(message); }
        }

        private void SendBandStatus()
        {
            if (NetworkBandAndChat.NetworkFunctionsEnabled)
            {
                SendNetwork("BAND", "<BAND>" + Variables.currentBand + "</BAND><MODE>" + Variables.currentMode + "</MODE>");
                formNetworkDisplay.ShowStation(NetworkBandAndChat.thisClientName, Variables.currentBand, Variables.currentMode);
            }
        }

        private void AddContactToWindow(VariablesQSORecord qso)
        {
            // The contact joins the list before the score and multiplier updates, which then count
            // it.
            QSOList.QSOlist.Add(qso);
            MainWorker.InsertCallInMainList(this, listView1, -1, qso);
            ColorSectionsWorkedSingle(qso.fldSection);
            UpdateMultiplierListsSingle(qso);
            MainWorker.UpdateScoreTotals(qso);
            UpdateScoreLabels();
        }

        /// <summary>
        /// A message from the network, on the UI thread. The server logs each ADD and passes it
        /// to every client, answers CHECK and sends its whole log on request, and passes band
        /// status and chat on; a client shows what the server passes.
        /// </summary>
        private void NetworkMessage(string message, System.Net.Sockets.TcpClient client)
        {
            string transaction = N3FJPTCP.Tag(message, "TRANSACTION");
            string from = N3FJPTCP.Tag(message, "FROM");
            string data = N3FJPTCP.Tag(message, "XMLDATA");
            bool server = !NetworkLogging.TCPNetworkClient;
            // CHECK and LOGREQUEST requests are recognised by their prefix, without a transaction
            // tag.
            if (server && message.StartsWith("<BOR><NTWK><CHECK>"))
            {
                TellTCPClientsAboutFileChange();
            }
            else if (server && message.StartsWith("<BOR><NTWK><LOGREQUEST>"))
            {
                System.Text.StringBuilder log = new System.Text.StringBuilder();
                QSOList.QSOlist.ForEach(qso => log.Append("<REC>" + NetworkLogging.CreateStringRecord(qso) + "</REC>"));
                NetworkBandAndChat.Send(client, "<BOR><NTWK><FROM>" + NetworkBandAndChat.thisClientName + "</FROM><TRANSACTION>LOG</TRANSACTION><XMLDATA>" + log + "</XMLDATA><EOR>");
            }
            else if (transaction == "ADD")
            {
                VariablesQSORecord qso = NetworkLogging.ReadStringRecord(data);
                if (server)
                {
                    // The server numbers the contact one past the last loaded key; for example, 41
                    // gives 42.
                    qso.fldPrimaryKey = MainWorker.LastLoadedPrimaryKeyNumberIncrement + 1;
                    AddContactToWindow(qso);
                    // When the worker is busy, the contact waits in QSOlist and fileTimer saves it
                    // later, because Count then exceeds CCounter.
                    if (!backgroundWorker1.IsBusy) { backgroundWorker1.RunWorkerAsync(qso); }
                    // Broadcast with the original FROM and the server's key, so every client,
                    // including the sender, stores the same record.
                    NBaC.Broadcast("<BOR><NTWK><FROM>" + from + "</FROM><TRANSACTION>ADD</TRANSACTION><XMLDATA>" + NetworkLogging.CreateStringRecord(qso) + "</XMLDATA><EOR>");
                }
                else
                {
                    AddContactToWindow(qso);
                    MainWorker.LastLoadedPrimaryKeyNumberIncrement = qso.fldPrimaryKey;
                    // Keeping CCounter and the last key in step with the server makes the next
                    // CHECK match.
                    MainWorker.CCounter++;
                }
                // A matching host name means the entry came back to the station that made it.
                if (from == System.Net.Dns.GetHostName())
                {
                    TCPEntryVerified = true;
                    TCPSecondsElapsedForVerification = 0;
                }
            }
            else if (!server && transaction == "CHECK" && (N3FJPTCP.Tag(data, "COUNT") != MainWorker.CCounter.ToString() || N3FJPTCP.Tag(data, "LAST") != MainWorker.LastLoadedPrimaryKeyNumberIncrement.ToString()))
            {
                NBaC.SendFromClientToServer("<BOR><NTWK><LOGREQUEST>");
            }
            else if (!server && transaction == "LOG")
            {
                // LOG replaces the client's whole list, one record per piece split at </REC>.
                QSOList.QSOlist.Clear();
                foreach (string record in data.Split(new[] { "</REC>" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    QSOList.QSOlist.Add(NetworkLogging.ReadStringRecord(record));
                }
                // Totals are recounted from scratch because the list was replaced.
                MainWorker.RecountTotals();
                UpdateMultiplierListsOnLoad();
                ColorSectionsWorkedOnLoad();
                UpdateScoreLabels();
                ListCallsAPI();
            }
            else if ((transaction == "BAND" || transaction == "CHAT") && from != NetworkBandAndChat.thisClientName)
            {
                if (transaction == "BAND") { formNetworkDisplay.ShowStation(from, N3FJPTCP.Tag(data, "BAND"), N3FJPTCP.Tag(data, "MODE")); }
                else { formNetworkDisplay.ShowChat(from, data); }
                // The server passes other stations' BAND and CHAT messages on to every client.
                if (server) { NBaC.Broadcast(message); }
            }
        }

        private void SubscribeCWSendingComplete()
        {
            // Runs on the keyer's reading thread; after sending finishes, the label stays visible
            // only while keyboard CW is on.
            CW.SendingComplete += () => FormFunctions.SetControlVisibility(this, lblSmallDialogue, CW.keyboardSending);
        }

        /// <summary>
        /// In CW mode, F1 to F4 send their messages (F1 repeats while repeat is on), F11 starts
        /// keyboard CW and F12 stops all sending.
        /// </summary>
        private void CWKeys(Keys key)
        {
            string[] messages = { Variables.CWMessageF1, Variables.CWMessageF2, Variables.CWMessageF3, Variables.CWMessageF4 };
            try
            {
                if (key >= Keys.F1 && key <= Keys.F4)
                {
                    // The key picks its message by offset (F3 − F1 = 2 selects CWMessageF3), and
                    // the call box text fills {CALL}.
                    CW.Send(messages[key - Keys.F1], txtEntryCall.Text);
                    if (key == Keys.F1 && CW.RepeatOn)
                    {
                        // F1 with repeat on starts tmrWinkeyStatus at 500 ms; StopCW turns it off
                        // again.
                        tmrWinkeyStatus.Interval = 500;
                        tmrWinkeyStatus.Enabled = true;
                    }
                }
                else if (key == Keys.F11)
                {
                    CW.keyboardSending = true;
                    lblSmallDialogue.Text = "Press F12 to exit keyboard CW.";
                    lblSmallDialogue.Visible = true;
                }
                else if (key == Keys.F12)
                {
                    StopCW();
                }
            }
            catch (Exception ex)
            {
                // Any failure to open or write to the keyer is shown in the dialogue instead of
                // being thrown.
                CWFailed(ex);
            }
        }

        private void CWFailed(Exception ex)
        {
            lblDialogue.Text = "Unable to send CW through the Winkeyer on " + Variables.WinkeyPort + ": " + ex.Message;
        }

        private void StopCW()
        {
            // Both timers stop before the buffer is cleared, so no repeat can start sending again.
            tmrWinkeyStatus.Enabled = false;
            LooptimerDelay.Enabled = false;
            CW.keyboardSending = false;
            lblSmallDialogue.Visible = false;
            CW.StopSendingNow();
        }

        /// <summary>
        /// Every key typed in keyboard CW is sent, spaces included; otherwise a key typed in the
        /// call box stops a repeating CQ.
        /// </summary>
        private void Form1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Enter, Backspace and Esc are ignored; space is not below
            // ' ', so it is sent.
            if (e.KeyChar < ' ')
            {
                return;
            }
            if (CW.keyboardSending)
            {
                try { CW.Send(e.KeyChar.ToString()); }
                catch (Exception ex) { CWFailed(ex); }
            }
            else if (ActiveControl == txtEntryCall && (tmrWinkeyStatus.Enabled || LooptimerDelay.Enabled))
            {
                // Typing a call during a repeating CQ, or during its wait, stops it.
                StopCW();
            }
        }

        private void LooptimerDelay_Tick(object sender, EventArgs e)
        {
            // One-shot: F1 is sent again only if repeat is still on.
            LooptimerDelay.Enabled = false;
            if (CW.RepeatOn)
            {
                CWKeys(Keys.F1);
            }
        }

        private void cWKeyerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frmCWSettings().ShowDialog();
        }

        private void ShowSeparateDXForm()
        {
            // The form hides rather than closes, so it can be shown again.
            MainWorker.telnetWorker.Form.Show();
            MainWorker.telnetWorker.Form.BringToFront();
        }

        private void CompletedBandMapClicking()
        {
            mnuBandChangeActions();
            mnuModeChangeActions();
        }

        private void TuneToLastSpotAfterLblSectionClick(string section)
        {
            Spot spot;
            if (MainWorker.telnetWorker.SpotBySection.TryGetValue(section, out spot))
            {
                // TakeSpot takes the newest row with this call; the clicked section then goes into
                // the section box.
                TakeSpot(spot.Call);
                txtEntrySection.Text = section;
            }
        }

        private void DisplaySpotOnMouseHover(string section)
        {
            Spot spot;
            if (MainWorker.telnetWorker.SpotBySection.TryGetValue(section, out spot))
            {
                lblPossibleDuplicates.Text = "Spot: " + spot.Call + " on " + spot.Frequency.ToString("N5") + " " + spot.Comment + " (" + spot.Time + "Z)";
            }
        }

        /// <summary>
        /// A spot from the cluster: a row at the top of both spot lists, and its section, if not
        /// yet worked, in the needed-spot colour.
        /// </summary>
        internal void ShowSpot(Spot spot)
        {
            MainWorker.telnetWorker.Spots.Add(spot);
            // The number is the count after adding, so the first spot is 1 and numbers grow while
            // the newest row sits at the top.
            ListViewItem row = spot.Row(MainWorker.telnetWorker.Spots.Count);
            row.Tag = spot;
            lvDXSpot.Items.Insert(0, row);
            // The DX form's six columns get call, frequency, entity, status, comment and time, the
            // middle three copied from Row's columns 2 to 4.
            MainWorker.telnetWorker.Form.lvSpots.Items.Insert(0, new ListViewItem(new[] { spot.Call, row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[4].Text, spot.Comment, spot.Time }));
            string section = spot.Section();
            int index = Array.IndexOf(MainWorker.lblSecAbbr, section);
            // Only a known section below SectionCounter whose label is not already in the worked
            // colour is marked, and its latest spot is kept for it.
            if (index >= 0 && index < MainWorker.SectionCounter && MainWorker.lblSecCtl[index].ForeColor != Variables.MultiplierColorWorked)
            {
                MainWorker.telnetWorker.SpotBySection[section] = spot;
                MainWorker.lblSecCtl[index].ForeColor = Variables.MultiplierColorNeededSpot;
            }
        }

        /// <summary>
        /// Takes into the entry row, and tunes to, the newest spot whose call or status now is given.
        /// </summary>
        internal void TakeSpot(string callOrStatus)
        {
            // Rows are scanned newest first, and each row's status is refreshed as it is passed.
            // Example: TakeSpot("Needed") picks the newest spot that is still needed now.
            foreach (ListViewItem row in lvDXSpot.Items)
            {
                row.SubItems[4].Text = ((Spot)row.Tag).Status();
                if (row.SubItems[1].Text == callOrStatus || row.SubItems[4].Text == callOrStatus)
                {
                    lvDXSpot.SelectedItems.Clear();
                    row.Selected = true;
                    // The click handler is called directly to take the selected spot.
                    lvDXSpot_Click(lvDXSpot, EventArgs.Empty);
                    return;
                }
            }
        }
    }
}
