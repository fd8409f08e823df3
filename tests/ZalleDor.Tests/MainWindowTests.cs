/*
 * Drives the main window's menus, toggles, dialogs and timers and checks their effect on the log,
 * the saved settings and the database file. Seed writes records straight into the log file and
 * closes the database connection before the form opens it, so the form loads them at start.
 * Harness.Answer queues replies ahead of a handler that shows dialogs, and the replies must follow
 * the order in which those dialogs appear. Tests that close and restart the form use Start(false)
 * for the second start, so the settings written on close are read back. Static settings are reset
 * at the end of each test because they outlive the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// Each record string holds call, class, section, date and time, separated by single
        /// spaces. Mode CW and one point are fixed for every record.
        /// </summary>
        private static void Seed(params string[] records)
        {
            Harness.NewFolder();
            MainWorker.OpenLogFile(MainWorker.userPathFile);
            foreach (string record in records)
            {
                string[] f = record.Split(' ');
                MainWorker.AddRecord(new VariablesQSORecord { fldCall = f[0], fldClass = f[1], fldSection = f[2], fldDateStr = f[3], fldTimeOnStr = f[4], fldModeContest = "CW", fldPoints = 1 }, 1);
            }
            // Closing the connection here lets the form open the file afresh when it starts.
            AccessDatabaseManager.CloseMDBConnection();
        }

        [Fact]
        public void BandAndModeMenusSetWhatIsLogged()
        {
            Harness.Run(() =>
            {
                // The band is set before Start so that the band menu shows it when the form loads.
                Variables.currentBand = "15";
                Form1 form = Harness.Start();
                Assert.True(form.band15ToolStripMenuItem.Checked);
                form.band40ToolStripMenuItem.PerformClick();
                // PH is clicked and then CW, so the check below proves that the mode items exclude
                // each other.
                form.pHModeToolStripMenuItem.PerformClick();
                form.cWModeToolStripMenuItem.PerformClick();
                Assert.Equal("40", form.lblBand.Text);
                Assert.False(form.band15ToolStripMenuItem.Checked);
                Assert.True(form.cWModeToolStripMenuItem.Checked && !form.pHModeToolStripMenuItem.Checked);
                Harness.Log(form, "W1AW");
                // The logged record takes its band and mode from the menu choices, not from the
                // earlier values.
                Assert.Equal("40", QSOList.QSOlist[0].fldBand);
                Assert.Equal("CW", QSOList.QSOlist[0].fldMode);
                Assert.Equal("1", form.lblQSO1.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void TogglesMirrorSavedSettings()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                form.allowDuplicatesToolStripMenuItem.PerformClick();
                form.listPreviousContactsToolStripMenuItem.PerformClick();
                form.qSOsHrRateThisPCOnlyToolStripMenuItem.PerformClick();
                form.recordRSTToolStripMenuItem.PerformClick();
                // When RST recording is turned off, the option to skip the RST field is disabled.
                Assert.False(form.leapOverRSTFieldToolStripMenuItem.Enabled);
                Harness.Close(form);
                form = Harness.Start(false);
                Assert.True(MainWorker.AllowDuplicates && form.allowDuplicatesToolStripMenuItem.Checked);
                Assert.True(form.listPreviousContactsToolStripMenuItem.Checked && form.qSOsHrRateThisPCOnlyToolStripMenuItem.Checked);
                Assert.False(form.recordRSTToolStripMenuItem.Checked);
                // These clicks switch the toggles off again. AllowDuplicates is static, so leaving
                // it on would carry into other tests.
                form.allowDuplicatesToolStripMenuItem.PerformClick();
                form.listPreviousContactsToolStripMenuItem.PerformClick();
                form.recordRSTToolStripMenuItem.PerformClick();
                Harness.Close(form);
            });
        }

        [Fact]
        public void RstDefaultsComeFromTheInputBoxAndFillTheRstBoxes()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // The input box answer 579 becomes the CW default. The following "OK" is queued
                // for the next dialog the handler shows.
                Harness.Answer("=579", "OK");
                Harness.Call(form, "cWToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("579", Variables.RSTDefaultCW);
                // An empty input keeps the earlier default, so the value stays 579.
                Harness.Answer("=", "OK");
                Harness.Call(form, "cWToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("579", Variables.RSTDefaultCW);
                Variables.currentMode = "CW";
                // Entering the received RST box in CW mode fills both the sent and the received
                // box with the CW default.
                Harness.Call(form, "txtEntryRSTR_Enter", form.txtEntryRSTR, EventArgs.Empty);
                Assert.Equal("579", form.txtEntryRSTR.Text);
                Assert.Equal("579", form.txtEntryRSTS.Text);
                // The static default is set back to 599 for later tests.
                Variables.RSTDefaultCW = "599";
                Harness.Close(form);
            });
        }

        [Fact]
        public void EscapeClearsTheEntryRowAndTheDialogue()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                form.txtEntryCall.Text = "W1AW";
                form.txtEntrySection.Text = "CT";
                form.lblDialogue.Text = "hello";
                // A single Escape clears the call, the section and the dialogue text together.
                Harness.Call(form, "Form1_KeyDown", form, new KeyEventArgs(Keys.Escape));
                Assert.Equal("", form.txtEntryCall.Text + form.txtEntrySection.Text + form.lblDialogue.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void SortOrdersTheLogOnDateAndTime()
        {
            Harness.Run(() =>
            {
                // The records are seeded out of order. Two share a date, at 12:00 and 09:30, and
                // the third is a day later at 10:00, so the sorted order is the 09:30, 12:00 and
                // next-day records.
                Seed("K3B 1O EPA 2026/06/02 10:00", "K2A 1O ENY 2026/06/01 12:00", "K1C 1O CT 2026/06/01 09:30");
                Form1 form = Harness.Start(false);
                Harness.Answer("OK");
                Harness.Call(form, "sortLogOnDateToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "K1C", "K2A", "K3B" }, QSOList.QSOlist.Select(q => q.fldCall));
                // Sorting also renumbers the primary keys 1 to 3 in the new order. It leaves at
                // least one file in the Backup folder.
                Assert.Equal(new[] { 1, 2, 3 }, QSOList.QSOlist.Select(q => q.fldPrimaryKey));
                Assert.NotEmpty(System.IO.Directory.GetFiles(MainWorker.userPathShared + "/Backup"));
                Harness.Close(form);
            });
        }

        [Fact]
        public void DeltaStationRemovalKeepsOnlyOtherClasses()
        {
            Harness.Run(() =>
            {
                // With the user class set to 1D, every record whose class ends in D is removed. Of
                // the four, only the 2O record remains.
                Seed("K1A 2D CT 2026/06/01 10:00", "K1B 1D CT 2026/06/01 10:01", "K1C 2O CT 2026/06/01 10:02", "K1D 3D CT 2026/06/01 10:03");
                Form1 form = Harness.Start(false);
                Variables.userClass = "1D";
                Harness.Answer("Yes", "OK");
                Harness.Call(form, "removeDeltaStationContactsToolStripMenuItem_Click", null, EventArgs.Empty);
                Variables.userClass = "";
                Assert.Equal(new[] { "K1C" }, QSOList.QSOlist.Select(q => q.fldCall));
                // The removal is written to the log file as well as the list, so the file holds
                // one record.
                Assert.Equal(1, MainWorker.CountRecords(MainWorker.userPathFile));
                Harness.Close(form);
            });
        }

        [Fact]
        public void NewContestEmptiesTheLogAndPostContestEntryLogsTheTypedTime()
        {
            Harness.Run(() =>
            {
                Seed("K1A 2O CT 2026/06/01 10:00");
                Form1 form = Harness.Start(false);
                // After the "Yes" confirmation, a new contest empties the list, the view and the
                // file.
                Harness.Answer("Yes");
                form.mnuStartANewContestUsingTheCurrentDatabaseToolStripMenuItem.PerformClick();
                Assert.Empty(QSOList.QSOlist);
                Assert.Empty(form.listView1.Items);
                Assert.Equal(0, MainWorker.CountRecords(MainWorker.userPathFile));
                form.postContestEntryToolStripMenuItem.PerformClick();
                // In post-contest entry mode, the typed date and the four-digit time 1432 are
                // logged as "14:32". The second menu click switches the mode off again.
                form.txtEntryDate.Text = "2026/06/01";
                form.txtEntryTimeOn.Text = "1432";
                Harness.Log(form, "W1AW");
                form.postContestEntryToolStripMenuItem.PerformClick();
                Assert.Equal("2026/06/01 14:32", QSOList.QSOlist[0].fldDateStr + " " + QSOList.QSOlist[0].fldTimeOnStr);
                Harness.Close(form);
            });
        }

        [Fact]
        public void ColumnLayoutIsSavedRestoredAndReset()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                form.listView1.Columns[3].DisplayIndex = 1;
                form.listView1.Columns[3].Width = 123;
                // The display index and width are changed directly first. The handlers are then
                // called by hand, because they are what save the layout.
                Harness.Call(form, "listView1_ColumnReordered", form.listView1, new ColumnReorderedEventArgs(6, 1, form.listView1.Columns[3]));
                Harness.Call(form, "listView1_ColumnWidthChanged", form.listView1, new ColumnWidthChangedEventArgs(3));
                Harness.Close(form);
                form = Harness.Start(false);
                Assert.Equal(1, form.listView1.Columns[3].DisplayIndex);
                // After restarting, the reordered index and a width other than 100 show that the
                // saved layout was applied.
                Assert.NotEqual(100, form.listView1.Columns[3].Width);
                // Each reset needs a "Yes" confirmation and an "OK" notice, so four replies are
                // queued for the two calls below. Each reset deletes its XML file.
                Harness.Answer("Yes", "OK", "Yes", "OK");
                Harness.Call(form, "orderToolStripMenuItem_Click", null, EventArgs.Empty);
                Harness.Call(form, "widthsToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.False(ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnOrder.xml"));
                Assert.False(ApplicationPath.FileExists(MainWorker.userPathSettings + "\\MainListColumnWidth.xml"));
                Harness.Close(form);
            });
        }

        [Fact]
        public void WindowScalesWithItsSizeAndKeepsItOnRestart()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                int callWidth = form.txtEntryCall.Width;
                FormResize.MakeFormPercentageSmaller(form, 0.5, false);
                // Scaling by 0.5 halves the control widths, with 2 pixels allowed for rounding,
                // and shrinks the fonts as well.
                Assert.InRange(form.txtEntryCall.Width, callWidth / 2 - 2, callWidth / 2 + 2);
                Assert.True(form.txtEntryCall.Font.Size < 10);
                form.SetBounds(20, 30, 1200, 800);
                Harness.Close(form);
                form = Harness.Start(false);
                // Closing saves the bounds set above to Form1.xml, and the next start restores
                // 1200 by 800.
                Assert.True(ApplicationPath.FileExists(MainWorker.userPathSettings + "\\Form1.xml"));
                Assert.Equal(1200, form.Width);
                Assert.Equal(800, form.Height);
                Harness.Close(form);
            });
        }

        [Fact]
        public void FileTimerSavesAnUntakenContactAndLoadsAnotherStationsContacts()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // This record is added only to the in-memory list and never saved. The timer tick
                // writes it out, and WaitForSave lets the save finish before the count is checked.
                QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "K1UNSAVED", fldSection = "CT" });
                Harness.Call(form, "fileTimer_Tick", null, EventArgs.Empty);
                Harness.WaitForSave(form);
                Assert.Equal(1, MainWorker.CountRecords(MainWorker.userPathFile));
                // A record written straight to the file, bypassing the form, appears at the top of
                // the view after the next tick. The contact count rises to 2.
                MainWorker.AddRecord(new VariablesQSORecord { fldCall = "K2OTHER", fldSection = "ENY", fldModeContest = "CW" }, 0);
                Harness.Call(form, "fileTimer_Tick", null, EventArgs.Empty);
                Assert.Equal("K2OTHER", form.listView1.Items[0].SubItems[4].Text);
                Assert.Equal("2", form.lblQSO4.Text);
                System.Threading.Thread.Sleep(20);
                MainWorker.CreateNewAccessDatabase(MainWorker.userPathFile);
                // The database is replaced by an empty one and the edit-delete file is written.
                // The next tick then reloads and empties the view.
                MainWorker.WriteEditDeleteFile(MainWorker.userPathFile, false);
                Harness.Call(form, "fileTimer_Tick", null, EventArgs.Empty);
                Assert.Empty(form.listView1.Items);
                Harness.Close(form);
            });
        }

        [Fact]
        public void LabelsAndListChoicesDoTheirJobs()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                Harness.Answer("=1:30:00", "OK");
                Harness.Call(form, "lblOperatingTime_Click", null, EventArgs.Empty);
                // The answer 1:30:00 is 1×3600 + 30×60, which gives 5400 elapsed seconds.
                Assert.Equal(5400, MainWorker.ContestSecondsElapsed);
                Assert.Equal("1:30:00", form.lblOperatingTime.Text);
                for (int i = 0; i < 21; i++)
                {
                    // This adds 21 contacts, K0 to K20. Only the last one, K20, is on 40, and the
                    // others are on 20.
                    QSOList.QSOlist.Add(new VariablesQSORecord { fldCall = "K" + i, fldBand = i == 20 ? "40" : "20" });
                }
                form.radioButtonLast20.Checked = true;
                // "Last 20" shows 20 of the 21 contacts, and "All" shows all 21.
                Assert.Equal(20, form.listView1.Items.Count);
                form.radioButtonAl.Checked = true;
                Assert.Equal(21, form.listView1.Items.Count);
                Variables.currentBand = "40";
                // This filter keeps only contacts on the current band 40, which leaves K20 alone.
                form.checkBox1.Checked = true;
                Assert.Single(form.listView1.Items);
                form.checkBox1.Checked = false;
                Harness.Call(form, "lblRecentContacts_Click", null, EventArgs.Empty);
                // Clicking the recent contacts label copies them to the clipboard, starting with
                // the newest contact, K20.
                Assert.StartsWith("K20 ", Clipboard.GetText());
                QSOList.QSOlist.Clear();
                MainWorker.ContestSecondsElapsed = 0;
                Harness.Close(form);
            });
        }
    }
}
