/*
 * Event handlers and helpers for the main contact-logging form: menu commands, per-field focus and
 * keystroke handling, background saving of a newly entered contact, and saving and loading of the
 * contact list's column layout. Code that rewrites the log follows one cycle: stop fileTimer,
 * change the database through MainWorker, reload or update QSOList, then rebuild the multiplier
 * lists, section colours, score labels and listView1 before restarting the timer. Field defaults
 * and field skipping read shared settings on Variables and RigInterface. Several menu items only
 * flip one of those settings and mirror it in their checked state. Column widths are stored as if
 * the form were 1920 pixels wide and scaled back when loaded.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Net;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Net.Http;
using Newtonsoft.Json;

namespace ZalleDor
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rewrites the whole contacts table in date and time order. It reads a sorted copy into
        /// QSOListTemp, recreates the database, re-adds every record in that order, and then
        /// reloads everything the form shows from the rebuilt file.
        /// </summary>
        private void sortLogOnDateToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            // A TCP network client has no direct access to the database file, so it is told to use
            // the file-share method or let the server run the sort, and it leaves before the timer
            // or cursor is touched.
            if (NetworkLogging.TCPNetworkLogging == true && NetworkLogging.TCPNetworkClient == true)
            {
                System.Windows.Forms.MessageBox.Show("This is a TCP Network client.  When using the TCP Network logging method, only the server " + NetworkBandAndChat.ServerName + " can perform this function.\r\n\r\nPlease either switch to the File Share Network method (Settings > Network) or have the server perform this function.", "Direct Database File Access is Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // fileTimer is stopped for the whole operation and restarted at the end of the method
            // on every path, whether the user clicks OK or Cancel.
            this.fileTimer.Enabled = false;
            System.Media.SystemSounds.Asterisk.Play();
            System.Windows.Forms.DialogResult result1 = System.Windows.Forms.MessageBox.Show("Use this function to sort your log by date and time.\r\n\r\n"
                + "Note that after you execute this function, if you previously deleted QSO records, some of your QSOs may be assigned new, lower record numbers.\r\n\r\n"
                + "Before continuing, please close any other clients connected to:\r\n\r\n"
                + MainWorker.userPathFile + ".\r\n\r\n"
                + "Once executed, this function can not be undone.  If you are uncertain, please first create a backup by clicking File > Export ADIF.\r\n\r\n"
                + "Please click OK to continue or Cancel to exit.", "Sort Log on Date", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (result1 == DialogResult.OK)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // A backup is written before anything changes, because the rebuild below
                    // cannot be undone.
                    ZalleDor.Backup.PrimaryBackup();

                    // The sort works on the stored strings, so the order is chronological only
                    // while dates and times use a fixed-width, year-first form like the yyyy/MM/dd
                    // that FillFieldsWhenTabbingFromCallField writes. Ties on date are broken by
                    // the time-on string.
                    String sqlString = "select * from tblcontacts order by fldDateStr, fldTimeOnStr";
                    MainWorker.RetrieveTempRecordsQuery(MainWorker.userPathFile, sqlString);
                    // The table is rebuilt only when the sorted read returns exactly as many
                    // records as the loaded log holds. If the counts differ, nothing is rewritten
                    // and the method falls through to restarting the timer without any message.
                    if (QSOListTemp.QSOlistTemp.Count == QSOList.QSOlist.Count)
                    {
                        // The connection is closed and reopened before CreateNewAccessDatabase
                        // runs on the same path. After that, the records are added back one at a
                        // time in sorted order.
                        AccessDatabaseManager.CloseMDBConnection();
                        AccessDatabaseManager.OpenAccessPersistentConnection(MainWorker.userPathFile);
                        MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);
                        // The bar is sized one step past the record count, so after the loop it
                        // stops one step short of its maximum and is then hidden.
                        this.progressBar1.Maximum = QSOListTemp.QSOlistTemp.Count + 1;
                        this.progressBar1.Value = 0;
                        this.progressBar1.Visible = true;
                        foreach (VariablesQSORecord qso in QSOListTemp.QSOlistTemp)
                        {
                            // FinalCheckBeforeAdding takes the record by ref, so it can change the
                            // record before AddRecord stores it. The copy in addQso is needed
                            // because a foreach variable cannot be passed by ref.
                            VariablesQSORecord addQso = qso;
                            ADIF.FinalCheckBeforeAdding(ref addQso);
                            MainWorker.AddRecord(addQso, 1);
                            this.progressBar1.Value++;
                        }

                        // The connection is cycled again so that later reads see the rebuilt
                        // table.
                        AccessDatabaseManager.CloseMDBConnection();
                        AccessDatabaseManager.OpenAccessPersistentConnection(MainWorker.userPathFile);

                        // The in-memory list and the list view are emptied before OpenLogFile
                        // reloads them, which keeps the old order from mixing with the new one.
                        // The multiplier lists, section colours and scores are then recomputed
                        // from the reloaded log, in that order.
                        QSOList.QSOlist.Clear();
                        this.listView1.Items.Clear();
                        this.progressBar1.Visible = false;
                        MainWorker.OpenLogFile(MainWorker.userPathFile);
                        UpdateMultiplierListsOnLoad();
                        ColorSectionsWorkedOnLoad();
                        UpdateScoreLabels();
                        MainWorker.ListCallsInMainList(this, this.listView1, -1);
                        // Once the edit/delete file is written, TCP clients are told that the file
                        // has changed.
                        MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, false);
                        TellTCPClientsAboutFileChange();
                    }

                }
                catch (Exception ex)
                {
                    // On failure the UI state is restored here as well, and the code after the try
                    // block does the same again.
                    System.Windows.Forms.MessageBox.Show(ex.Message + "\r\n\r\nError sorting log file.");
                    this.fileTimer.Enabled = true;
                    this.progressBar1.Visible = false;
                    this.Cursor = Cursors.Default;
                } 

            }
            this.fileTimer.Enabled = true;
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Fills the entry fields with a generated contact and logs it on every tick. The call is
        /// the machine's host name followed by the next key number; for host "PC1" with
        /// LastLoadedPrimaryKeyNumberIncrement at 41, the call becomes "PC142". Class and section
        /// are fixed at "2A" and "WWA".
        /// </summary>
        private void tmrTest_Tick(object sender, System.EventArgs e)
        {
            this.txtEntryCall.Text = System.Net.Dns.GetHostName() + (MainWorker.LastLoadedPrimaryKeyNumberIncrement + 1).ToString();
            this.txtEntryClass.Text = "2A";
            this.txtEntrySection.Text = "WWA";
            LogTheContact();
        }
        /// <summary>
        /// Runs on the BackgroundWorker thread and adds one contact passed in as e.Argument. It
        /// then decides how much reloading backgroundWorker1_RunWorkerCompleted must do and reports
        /// that choice through e.Result as "None", "Open" or "Update".
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The timer is switched off through SetTimerEnableSafe because this code is not on
                // the UI thread. It stays off until backgroundWorker1_RunWorkerCompleted turns it
                // back on.
                ZalleDor.FormFunctions.SetTimerEnableSafe(this, this.fileTimer, false);
                this.accessingDatabase = true;
                VariablesQSORecord qso = e.Argument as VariablesQSORecord;
                MainWorker.AddRecord(qso, 0);
                // The in-memory key counter and CCounter are raised after every AddRecord here.
                // The primary key that the check below expects therefore comes from the record
                // itself.
                MainWorker.LastLoadedPrimaryKeyNumberIncrement++;
                MainWorker.CCounter++;
                // "None" means the record landed at the end of the table, so the list needs no
                // reload.
                e.Result = "None";
                // Looks up the index of the record matching the new contact's call, date and
                // time-on, and compares it with the primary key the record was given. For example,
                // with a key of 120, a lookup of 120 gives "None", 118 gives "Open" and 125 gives
                // "Update".
                Int32 LastIndexNumberEntered = MainWorker.DetermineLastIndexNumberEntered(MainWorker.userPathFile, qso.fldCall, qso.fldDateStr, qso.fldTimeOnStr);
                if (LastIndexNumberEntered != qso.fldPrimaryKey)
                {
                    //  The new record was inserted into the table, but not at the end.  The whole table needs to be re-loaded (which will also renumber)
                    if (LastIndexNumberEntered < qso.fldPrimaryKey)
                    {
                        //  The new record seems to have been inserted before the last indexed record, so the whole table will have to be re-loaded.
                        e.Result = "Open";
                    }
                    else
                    {
                        //  The new record is NOT at the end and it's not before the last row, so the last row must be "bumped" down (and new records added)
                        e.Result = "Update";
                    }
                }
                // PostEnterProcessing runs only when everything above succeeded. An exception
                // skips it, shows a message, and leaves e.Result as it was at the point of
                // failure.
                MainWorker.PostEnterProcessing(this, this.txtEntryCall, this.txtEntryFrequency);
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message);
            }
        }
        /// <summary>
        /// Runs back on the UI thread and acts on the outcome chosen in DoWork. "None" only
        /// restores the timer and the accessingDatabase flag. Any other value reloads the log and
        /// rebuilds the dependent lists and labels.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A DoWork that failed before setting Result leaves result null. A null result is
                // neither "None" nor "Open", so it takes the UpdateLogFile branch.
                String result = e.Result as String;
                if (result == "None")
                {
                    ZalleDor.FormFunctions.SetTimerEnableSafe(this, this.fileTimer, true);
                    this.accessingDatabase = false;
                    return;
                }
                if (result == "Open")
                {
                    // "Open" reloads the whole file, because earlier rows were renumbered.
                    // "Update" (and any other value) calls UpdateLogFile.
                    MainWorker.OpenLogFile(MainWorker.userPathFile);
                }
                else
                {
                    MainWorker.UpdateLogFile(MainWorker.userPathFile);
                }

                // The same rebuild order as after a sort: multipliers first, then section colours
                // and scores, which are computed from them, then the list view.
                UpdateMultiplierListsOnLoad();
                ColorSectionsWorkedOnLoad();
                UpdateScoreLabels();
                MainWorker.ListCallsInMainList(this, this.listView1, -1);
                ZalleDor.FormFunctions.SetTimerEnableSafe(this, this.fileTimer, true);
                this.accessingDatabase = false;
            }
            catch (Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message);
            }
        }
        /// <summary>
        /// Records whether the current press is a right-button press. The flag is reset on every
        /// press, so a later left click clears it.
        /// </summary>
        private void listView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Listview1RightClickDetect = false;
            if (e.Button == MouseButtons.Right)
            {
                this.Listview1RightClickDetect = true;
            }
        }
        /// <summary>
        /// Flips the FillFieldsWhenTabbingFromCall setting and makes the menu tick match the new
        /// value.
        /// </summary>
        private void fillFieldsWhenTabbingFromCallToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Variables.FillFieldsWhenTabbingFromCall == true)
            {
                Variables.FillFieldsWhenTabbingFromCall = false;
            }
            else
            {
                Variables.FillFieldsWhenTabbingFromCall = true;
            }
            this.fillFieldsWhenTabbingFromCallToolStripMenuItem.Checked = Variables.FillFieldsWhenTabbingFromCall;
        }

        /// <summary>
        /// Pre-fills band, mode, signal reports, date and time for a new contact. Band and mode are
        /// copied from Variables only while the rig is not being polled.
        /// </summary>
        private void FillFieldsWhenTabbingFromCallField()
        {
            if (RigInterface.PollingRig == false)
            {
                this.txtEntryBand.Text = Variables.currentBand;
                this.txtEntryMode.Text = Variables.currentMode;
            }

            // This compares the raw mode with "CW" and gives "599". Every other mode, digital ones
            // included, gets "59". It does not use the RST defaults or PH_CWorDig that the RST
            // Enter handlers use.
            if (Variables.currentMode == "CW")
            {
                this.txtEntryRSTR.Text = "599";
                this.txtEntryRSTS.Text = "599";
            }
            else
            {
                this.txtEntryRSTR.Text = "59";
                this.txtEntryRSTS.Text = "59";
            }

            //  Set the date & time
            System.DateTime UTC = System.DateTime.UtcNow;
            // In a .NET custom format string, "/" is replaced by the current culture's date
            // separator, so the stored date follows that separator. The time-on comes from the
            // text of lblTimeUTC, not from the UTC value read just above.
            this.txtEntryDate.Text = UTC.ToString("yyyy/MM/dd");
            this.txtEntryTimeOn.Text = this.lblTimeUTC.Text;

        }
        /// <summary>
        /// Only marks that the column order needs saving. Reorders made while LoadingForm1 is true
        /// are not flagged.
        /// </summary>
        private void listView1_ColumnReordered(object sender, System.Windows.Forms.ColumnReorderedEventArgs e)
        {
            if (this.LoadingForm1 == false)
            {
                this.NeedToSaveColumnOrder = true;
            }
        }
        
        /// <summary>
        /// Stores each column's DisplayIndex keyed by its header text. Two columns with the same
        /// header would share one entry, and the last one written wins.
        /// </summary>
        private void SaveColumnOrder()
        {
            UserPreferencesGeneric prefs = new UserPreferencesGeneric();
            for (Int32 intColumn = 0; intColumn < this.listView1.Columns.Count; intColumn++)
            {
                prefs.UpdateUserPreferences(this.listView1.Columns[intColumn].Text, this.listView1.Columns[intColumn].DisplayIndex.ToString());
            }
            prefs.SaveSettingsFile(MainWorker.userPathSettings + @"\MainListColumnOrder.xml");
        }
        /// <summary>
        /// Puts back each column's saved DisplayIndex, matched by header text. Columns with no
        /// entry, or with a value that does not parse as an integer, keep their current position.
        /// If the file is missing, nothing changes.
        /// </summary>
        private void LoadColumnOrder()
        {
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + @"\MainListColumnOrder.xml") == true)
            {
                UserPreferencesGeneric prefs = new UserPreferencesGeneric();
                prefs.LoadSettingsFile(MainWorker.userPathSettings + @"\MainListColumnOrder.xml");
                for (Int32 intColumn = 0; intColumn < this.listView1.Columns.Count; intColumn++)
                {
                    String orderString = prefs.GetUserPerferences(this.listView1.Columns[intColumn].Text, "");
                    if (orderString.Length > 0)
                    {
                        Int32 orderInt32 = 0;
                        if (Int32.TryParse(orderString, out orderInt32) == true)
                        {
                            this.listView1.Columns[intColumn].DisplayIndex = orderInt32;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only marks that the column widths need saving. Changes made while LoadingForm1 is true
        /// are not flagged.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
        {
            if (this.LoadingForm1 == false)
            {
                this.NeedToSaveColumnWidth = true;
            }
        }

        /// <summary>
        /// Each stored value works out to column width × 1920 / form width, because the
        /// working-area width cancels between ratio and formWidth. For example, a 100-pixel column
        /// on a 960-pixel form is stored as 200.
        /// </summary>
        private void SaveColumnWidth()
        {
            //  To account for different screen resolutions, store an absolute size as 1920 monitor width.
            if (this.WindowState != FormWindowState.Minimized)
            {
                UserPreferencesGeneric prefs = new UserPreferencesGeneric();
                double ratio = 1920.0f / System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                double formWidth = (float)this.Width / System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
                for (Int32 intColumn = 0; intColumn < this.listView1.Columns.Count; intColumn++)
                {
                    prefs.UpdateUserPreferences(this.listView1.Columns[intColumn].Text, Math.Round((this.listView1.Columns[intColumn].Width / formWidth) * ratio, 0).ToString());
                }
                prefs.SaveSettingsFile(MainWorker.userPathSettings + @"\MainListColumnWidth.xml");
            }
        }
        /// <summary>
        /// Reverses SaveColumnWidth by scaling each stored width to the width the form opens at.
        /// Columns with a missing or non-integer entry keep their current width.
        /// </summary>
        private void LoadColumnWidth()
        {
            if (ApplicationPath.FileExists(MainWorker.userPathSettings + @"\MainListColumnWidth.xml") == true)
            {
                UserPreferencesGeneric prefs = new UserPreferencesGeneric();
                prefs.LoadSettingsFile(MainWorker.userPathSettings + @"\MainListColumnWidth.xml");
                // Widths are stored as if the form were 1920 wide (SaveColumnWidth), so they are
                // scaled back to the width that the form opens at.
                double formWidth = (Variables.FormWidth > 100 ? Variables.FormWidth : this.Width) / 1920.0;
                for (Int32 intColumn = 0; intColumn < this.listView1.Columns.Count; intColumn++)
                {
                    String widthString = prefs.GetUserPerferences(this.listView1.Columns[intColumn].Text, "");
                    if (widthString.Length > 0)
                    {
                        Int32 widthInt32 = 0;
                        if (Int32.TryParse(widthString, out widthInt32) == true)
                        {
                            this.listView1.Columns[intColumn].Width = (int)Math.Round(widthInt32 * formWidth);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shared Enter handler for the entry text boxes. It highlights the focused box and, when
        /// voice navigation is on, plays a WAV file named after the field from the shared user
        /// folder, if that file exists.
        /// </summary>
        private void TextEntryGenericEnterEvent (object sender, EventArgs e)
        {
            TextBox entry = (TextBox)sender;
            if (entry.BackColor != Variables.ActiveTextBoxBackColor)
            {
                entry.BackColor = Variables.ActiveTextBoxBackColor;
            }
            // VariablesQSORecord values are not involved here. Level 1 speaks only the call field,
            // using Call.wav. Level 2 speaks every field. Any other non-zero level plays nothing.
            if (Variables.VoiceNavigationEnabled > 0)
            {
                //  Say the field name.
                System.Media.SoundPlayer wavPlayer = new System.Media.SoundPlayer();
                if (Variables.VoiceNavigationEnabled == 1 && entry.Name == "txtEntryCall")
                {
                    //  Only speak if "Voice navigation" is "Partial".
                    if (ApplicationPath.FileExists(MainWorker.userPathShared + @"\Call.wav") == true)
                    {
                        wavPlayer.SoundLocation = MainWorker.userPathShared + @"\Call.wav";
                        wavPlayer.Play();
                    }
                }
                // Removes the 8-character "txtEntry" prefix, so "txtEntryBand" plays Band.wav.
                // This runs at every non-zero level, so every box using this handler needs a name
                // at least 8 characters long or Substring throws.
                String fieldName = entry.Name.Substring(8);
                if (Variables.VoiceNavigationEnabled == 2)
                {
                    if (ApplicationPath.FileExists(MainWorker.userPathShared + @"\" + fieldName + ".wav") == true)
                    {
                        wavPlayer.SoundLocation = MainWorker.userPathShared + @"\" + fieldName + ".wav";
                        // SoundPlayer.Play returns without waiting for playback to finish, so
                        // moving quickly between fields can start a new clip while the last one is
                        // still playing.
                        wavPlayer.Play();
                    }
                }
            }
        }

        /// <summary>
        /// Shared Leave handler that puts back the normal background colour set by the Enter
        /// handler.
        /// </summary>
        private void TextEntryGenericLeaveEvent(object sender, EventArgs e)
        {
            TextBox entry = (TextBox)sender;
            if (entry.BackColor != Variables.TextBoxBackColor)
            {
                entry.BackColor = Variables.TextBoxBackColor;
            }
        }

        /// <summary>
        /// Every KeyPress handler from here down to txtEntryCategory forwards to
        /// ThisFormTxtEntryKeypressGeneric. Only RSTR and SpcNum add their own checks after that
        /// call.
        /// </summary>
        private void txtEntryAge_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryARCI_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryBand_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryCheck_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryComments_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryContinent_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryCountyR_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryCQZone_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryFists_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryFrequency_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryGrid_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryIARUzone_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }

        private void txtEntryIOTA_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryITUz_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryLightHouse_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryMode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryNameR_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther5_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther6_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther7_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryOther8_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryPoints_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryPower_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryPrecedence_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryPrefix_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryPropMode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryQSLConfByR_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryQSLConfByS_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryQSLR_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryQSLS_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryQTHGroup_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryRSTR_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
            // The forced-capital keystroke is checked next. Backspace (8), Enter (13) and a
            // keystroke already cleared to 0 pass through unchanged.
            StringFunctions.CapitalForce(e);
            if (e.KeyChar != 8 && e.KeyChar != 13 && e.KeyChar != 0)
            {
                // Any other non-digit ends the received report and starts the section entry. For
                // example, typing "W" after "59" replaces the section box's text with "W", puts
                // the caret after it, swallows the key here and moves focus to the section box.
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    txtEntrySection.Text = e.KeyChar.ToString();
                    txtEntrySection.SelectionLength = 0;
                    txtEntrySection.SelectionStart = this.txtEntrySection.TextLength;
                    e.KeyChar = (char)0;
                    e.Handled = true;
                    txtEntrySection.Focus();
                }
            }
        }
        private void txtEntryRSTS_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntrySatName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntrySerialNoR_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntrySPC_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntrySpcNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
            StringFunctions.CapitalForce(e);
            ContestSpecific.TempKeypressCheck(e);
        }
        
        private void txtEntry1010_TextChanged(object sender, System.EventArgs e)
        {
        }
        private void txtEntry1010_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryState_TextChanged(object sender, System.EventArgs e)
        {
        }
        private void txtEntryState_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryTimeOff_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        private void txtEntryCategory_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            this.ThisFormTxtEntryKeypressGeneric(sender, e);
        }
        /// <summary>
        /// Modal settings dialog. fileTimer is paused while it is open and restarted after it
        /// closes. The Statistics item below does the same.
        /// </summary>
        private void voiceNavigationToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.fileTimer.Enabled = false;
            frmVoiceNavigation displayForm = new frmVoiceNavigation();
            displayForm.ShowDialog();
            this.fileTimer.Enabled = true;
        }
        private void statisticsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.fileTimer.Enabled = false;
            frmStatistics displayForm = new frmStatistics();
            displayForm.ShowDialog();
            this.fileTimer.Enabled = true;
        }
        /// <summary>
        /// These report windows open modelessly with Show, so fileTimer keeps running while they
        /// are open.
        /// </summary>
        private void frequencyPrivilegesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmFrequencyPrivileges displayForm = new frmFrequencyPrivileges();
            displayForm.Show();
        }
        private void txtEntryCountryWorked_TextChanged(object sender, System.EventArgs e)
        {

        }
        private void countryListToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            frmCountryList displayForm = new frmCountryList();
            displayForm.Show();
        }
        private void graphToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            frmGraph displayForm = new frmGraph();
            displayForm.Show();
        }
        private void mapToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            frmSectionMap displayForm = new frmSectionMap();
            displayForm.Show();
        }
        /// <summary>
        /// Opens the registration dialog and counts attempts. The counter goes up on every click.
        /// Once it passes 2 while the status is still not "10.3", the program closes, so the third
        /// such click ends the session.
        /// </summary>
        private void registerToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            //  Check it the user is currently registered.
            this.fileTimer.Enabled = false;
            this.SoftwareRegisterIterationCounter++;
            // When the status already equals "10.3", the user is warned and must confirm with Yes
            // before the dialog opens again. No is the default button.
            if (Variables.userPasswordStatus != "10.3")
            {
                frmSplash displayForm = new frmSplash();
                displayForm.ShowDialog();
                this.UpdateTitleBar();
            }
            else
            {
                DialogResult result1 = System.Windows.Forms.MessageBox.Show("This software is already registered.  If you would like to update the software for a new callsign, please click Yes.  Otherwise, click No.\r\n\r\n"
                    + "Proceeding will temporarily place this program in an unregistered status until you enter your new callsign and a new, valid password for the callsign you wish to register!\r\n\r\nPlease be sure you have already received a NEW password for the callsign you wish to register from us before continuing.  Otherwise, you will revert to the 30 contact limit.\r\n\r\n"
                    + "Only click Yes if you are sure you wish to proceed!",
                    "Software Already Registered!", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                if (result1 == DialogResult.Yes)
                {
                    frmSplash displayForm = new frmSplash();
                    displayForm.ShowDialog();
                    this.UpdateTitleBar();
                }
            }

            // CloseForm1Routine runs before Dispose and Application.Exit.
            if (this.SoftwareRegisterIterationCounter > 2 && Variables.userPasswordStatus != "10.3")
            {
                System.Windows.Forms.MessageBox.Show("There were too many invalid attempts.  Please restart this program to try again.", "Please Resart to Try Again", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.CloseForm1Routine();
                Dispose();
                Application.Exit();
            }
            // Reaching "10.3" resets the counter, so earlier failed attempts no longer count
            // toward the limit.
            if (Variables.userPasswordStatus == "10.3")
            {
                this.SoftwareRegisterIterationCounter = 0;
            }
            this.fileTimer.Enabled = true;
        }
        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// CheckClass runs only when the class box has text, so tabbing through an empty class
        /// field does not check it.
        /// </summary>
        private void txtEntryClass_Leave(object sender, System.EventArgs e)
        {
            if (this.txtEntryClass.TextLength > 0)
            {
                this.CheckClass();
            }
        }
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// Toggles operating-time tracking. Stopping appends the date and time of the last QSO in
        /// QSOList to the dialogue label, if the list has any QSOs. Starting clears that label.
        /// Focus returns to the call field either way.
        /// </summary>
        private void btnOpTime_Click(object sender, System.EventArgs e)
        {
            if (this.TrackOperatingTime == true)
            {
                TrackOperatingTime = false;
                this.btnOpTime.Text = "Start tracking op time";
                if (QSOList.QSOlist.Count > 0)
                {
                    this.lblDialogue.Text += "Last QSO Logged:\r\n" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldDateStr + "\r\n" + QSOList.QSOlist[QSOList.QSOlist.Count - 1].fldTimeOnStr;
                }
            }
            else
            {
                TrackOperatingTime = true;
                this.btnOpTime.Text = "Stop tracking op time";
                this.lblDialogue.Text = "";
            }
            txtEntryCall.Focus();
        }
        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            MiscellaneousFunctions.DisplayHelpAbout();
        }
        /// <summary>
        /// Shows a getting-started summary. Only a Yes answer opens the online help page.
        /// </summary>
        private void veiwOnlineHelpToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DialogResult result1 = System.Windows.Forms.MessageBox.Show("If you are just getting started with FENVIDEX's Hiram P. Maxim Contest Log and you need additional help, you'll find the online help resources useful, but please don’t begin there!" + "\r\n\r\n" +
                "First, please enter some test contacts, try some of the settings and see what happens." + "\r\n\r\n" +
                "After using FENVIDEX's Hiram P. Maxim Contest Log for just a few minutes, I hope that you will find the basic features very easy and intuitive." + "\r\n\r\n" +
                "The best way to learn is by experience.  Once you get the feel of the software, you'll likely find that you won't need any additional help at all!" + "\r\n\r\n" +
                "To enter a contact, just type the data in the appropriate fields and press enter." + "\r\n\r\n" +
                "You can move from one field to the next by pressing space bar or tab." + "\r\n\r\n" +
                "To edit or delete a contact, just click on it and then click the appropriate command button that appears." + "\r\n\r\n" +
                "To clear all the fields at once, press Esc." + "\r\n\r\n" +
                "After the contest, to submit your entry, just click File > Write Cabrillo (Contest Submittal) from the menu options,"
                + " complete the form that appears and e-mail the file that is created." + "\r\n\r\n" +
                "After experimenting, to clear your test data and start a new contest, click File > New." + "\r\n\r\n" +
                "If you would like to proceed to the online help page now for lots more details, please click Yes.", "Proceed To Online Help?  Much of what you need to know is right here!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result1 == DialogResult.Yes)
            {
                MiscellaneousFunctions.OpenWebPage("http://www.fenvidex.example/help");
            }
        }

        /// <summary>
        /// Rebuilds the multiplier state from the whole loaded log. The worked-country list box and
        /// the 160 list are cleared first, then each QSO's section goes through
        /// CheckAndAddMultiplier, which makes the method safe to repeat after every reload.
        /// </summary>
        private void UpdateMultiplierListsOnLoad()
        {
            ZalleDor.FormFunctions.SetClearAllListboxTextItems(this, this.lstCountryWorked);
            //  Reset the array for 160
            OtherMultiplierLists.OtherMultipliers160.Clear();
            
            //  Loop through the log and update the lists.
            for (int intCount = 0; intCount < QSOList.QSOlist.Count; intCount++)
            {
                //  We only need to add Section for Hiram.
                OtherMultiplierLists.CheckAndAddMultiplier(QSOList.QSOlist[intCount].fldSection);
            }
        }

        /// <summary>
        /// Adds one newly logged record to the multiplier state without rescanning QSOList.
        /// </summary>
        private void UpdateMultiplierListsSingle(VariablesQSORecord qso)
        {
            //  Since we have a new record to add to the QSOlist, we only need to handle the one record in "qso"
            //  We only need to add Section for Hiram.
            OtherMultiplierLists.CheckAndAddMultiplier(qso.fldSection);            
            
        }

        /// <summary>
        /// Prompts for the CW report default, starting from the current value. An empty answer
        /// keeps the old default. The Phone and Digital items below work the same way for their own
        /// defaults.
        /// </summary>
        private void cWToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.fileTimer.Enabled = false;
            String RSTDefaultCW = Variables.RSTDefaultCW;
            System.Media.SystemSounds.Beep.Play();
            InputBox.Display("CW RST Default?", "Please enter the RST default you would like to use for CW.", ref RSTDefaultCW);
            if (RSTDefaultCW.Length > 0)
            {
                Variables.RSTDefaultCW = RSTDefaultCW;
            }
            this.fileTimer.Enabled = true;
        }
        private void phoneToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.fileTimer.Enabled = false;
            String RSTDefaultPH = Variables.RSTDefaultPH;
            System.Media.SystemSounds.Beep.Play();
            InputBox.Display("Phone RS Default?", "Please enter the RS default you would like to use for Phone.", ref RSTDefaultPH);
            if (RSTDefaultPH.Length > 0)
            {
                Variables.RSTDefaultPH = RSTDefaultPH;
            }
            this.fileTimer.Enabled = true;
        }
        private void digitalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            this.fileTimer.Enabled = false;
            String RSTDefaultDIG = Variables.RSTDefaultDIG;
            System.Media.SystemSounds.Beep.Play();
            InputBox.Display("Digital RST Default?", "Please enter the RST default you would like to use for Digital.", ref RSTDefaultDIG);
            if (RSTDefaultDIG.Length > 0)
            {
                Variables.RSTDefaultDIG = RSTDefaultDIG;
            }
            this.fileTimer.Enabled = true;
        }
        /// <summary>
        /// Runs each time focus reaches the received-report box. SecondFieldEntry is called first
        /// with the call box and the dialogue labels, on every entry, whether or not the field is
        /// then skipped.
        /// </summary>
        private void txtEntryRSTR_Enter(object sender, System.EventArgs e)
        {
            MainWorker.SecondFieldEntry(this, this.txtEntryCall, this.lblDialogue, this.lblPossibleDuplicates, this.lblSmallDialogue);
            // The field is skipped with a Tab when reports are not recorded, or when it already
            // has text and leap-over is on.
            if (Variables.RecordRST == false || (txtEntryRSTR.Text.Length > 0 && Variables.LeapOverRSTFields == true))
            {
                //  The RST will be determined automatically
                System.Windows.Forms.SendKeys.Send("{tab}");
            }
            else
            {
                // An empty box gets the default for the mode group that PH_CWorDig returns. Any
                // other result leaves the box empty and sends no Tab.
                if (this.txtEntryRSTR.Text.Length == 0)
                {
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                    {
                        this.txtEntryRSTR.Text = Variables.RSTDefaultCW;
                    }
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                    {
                        this.txtEntryRSTR.Text = Variables.RSTDefaultPH;
                    }
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                    {
                        this.txtEntryRSTR.Text = Variables.RSTDefaultDIG;
                    }
                    if (Variables.LeapOverRSTFields == true)
                    {
                        System.Windows.Forms.SendKeys.Send("{tab}");
                    }
                }
                // The sent-report box is filled here too, so that when leap-over moves focus on,
                // txtEntryRSTS_Enter finds it filled and, with leap-over on, tabs past it as well.
                if (this.txtEntryRSTS.TextLength == 0)
                {
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                    {
                        this.txtEntryRSTS.Text = Variables.RSTDefaultCW;
                    }
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                    {
                        this.txtEntryRSTS.Text = Variables.RSTDefaultPH;
                    }
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                    {
                        this.txtEntryRSTS.Text = Variables.RSTDefaultDIG;
                    }
                }
            }
        }
        /// <summary>
        /// Same rules as the received-report Enter handler, applied only to the sent-report box,
        /// and without the SecondFieldEntry call.
        /// </summary>
        private void txtEntryRSTS_Enter(object sender, System.EventArgs e)
        {
            if (Variables.RecordRST == false || (txtEntryRSTS.Text.Length > 0 && Variables.LeapOverRSTFields == true))
            {
                //  The RST will be determined automatically
                System.Windows.Forms.SendKeys.Send("{tab}");
            }
            else
            {
                if (this.txtEntryRSTS.Text.Length == 0)
                {
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "CW")
                    {
                        this.txtEntryRSTS.Text = Variables.RSTDefaultCW;
                    }
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "PH")
                    {
                        this.txtEntryRSTS.Text = Variables.RSTDefaultPH;
                    }
                    if (RigInterface.PH_CWorDig(Variables.currentMode) == "DIG")
                    {
                        this.txtEntryRSTS.Text = Variables.RSTDefaultDIG;
                    }
                    if (Variables.LeapOverRSTFields == true)
                    {
                        System.Windows.Forms.SendKeys.Send("{tab}");
                    }
                }
            }
        }
        /// <summary>
        /// Flips the leap-over setting and keeps the menu tick in step with it.
        /// </summary>
        private void leapOverRSTFieldToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (Variables.LeapOverRSTFields == true)
            {
                this.leapOverRSTFieldToolStripMenuItem.Checked = false;
                Variables.LeapOverRSTFields = false;
            }
            else
            {
                this.leapOverRSTFieldToolStripMenuItem.Checked = true;
                Variables.LeapOverRSTFields = true;
            }
        }
    }
}
