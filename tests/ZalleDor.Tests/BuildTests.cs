/*
 * Checks Form1's startup, logging, scoring, reload and entry-key behaviour. Each test starts the
 * form in a fresh folder through Harness, types into the entry boxes or calls handlers by
 * reflection, then reads labels, list view cells, QSOList and the log file. Section labels are
 * found by their lblSec name prefix, and Section fetches one of them by abbreviation. Tests clear
 * any static they change, such as Variables.userCall, because statics outlive the form and are
 * shared across tests.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class BuildTests
    {
        /// <summary>
        /// Single throws when no label or more than one label has that name, so a mistyped
        /// abbreviation fails the test at once.
        /// </summary>
        private static Label Section(Form1 form, string abbreviation)
        {
            return form.Controls.OfType<Label>().Single(l => l.Name == "lblSec" + abbreviation);
        }

        [Fact]
        public void StartShowsTitleColumnsSectionsAndCreatesTheLog()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                Assert.Equal(Constants.FullTitle, form.Text);
                Assert.True(ApplicationPath.FileExists(MainWorker.userPathFile));
                // All 84 section labels start in the remaining colour because nothing has been
                // logged yet.
                Assert.Equal(84, form.Controls.OfType<Label>().Count(l => l.Name.StartsWith("lblSec")));
                Assert.All(form.Controls.OfType<Label>().Where(l => l.Name.StartsWith("lblSec")), l => Assert.Equal(Variables.MultiplierColorRemaining, l.ForeColor));
                // Columns are picked by DisplayIndex, not collection order, because the two can
                // differ; the trailing space in the Mode header is part of the expected text.
                Assert.Equal("Call", form.listView1.Columns.Cast<ColumnHeader>().Single(c => c.DisplayIndex == 1).Text);
                Assert.Equal("Mode ", form.listView1.Columns.Cast<ColumnHeader>().Single(c => c.DisplayIndex == 7).Text);
                // The clock label is cleared and more than a second is pumped, so a timer tick
                // must refill it as HH:MM:SS.
                form.lblTimeUTC.Text = "";
                Harness.Pump(1200);
                Assert.Matches("^\\d\\d:\\d\\d:\\d\\d$", form.lblTimeUTC.Text);
                Assert.Equal("", form.lblDialogue.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void LoggingAContactListsSavesColoursAndScoresIt()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // With the defaults from Harness.Log, SubItems 4, 55 and 59 hold the call
                // W1AW/150, the section CT and the temperature 72F.
                Harness.Log(form, "W1AW/150");
                Assert.Equal("W1AW/150", form.listView1.Items[0].SubItems[4].Text);
                Assert.Equal("CT", form.listView1.Items[0].SubItems[55].Text);
                Assert.Equal("72F", form.listView1.Items[0].SubItems[59].Text);
                VariablesQSORecord qso = QSOList.QSOlist[0];
                // The record's key must match the key that DetermineLastIndexNumberEntered finds
                // in the file for the same call, date and time, which ties the list entry to the
                // saved row.
                Assert.Equal(qso.fldPrimaryKey, MainWorker.DetermineLastIndexNumberEntered(MainWorker.userPathFile, "W1AW/150", qso.fldDateStr, qso.fldTimeOnStr));
                Assert.Equal(Variables.MultiplierColorWorked, form.Controls.OfType<Label>().Single(l => l.Name == "lblSecCT").ForeColor);
                // After the first contact lblQSO4 and lblQSO1 read 1, points read 3 and the next
                // serial reads 2.
                Assert.Equal("1", form.lblQSO4.Text);
                Assert.Equal("1", form.lblQSO1.Text);
                Assert.Equal("3", form.lblQSOPoints.Text);
                Assert.Equal("2", form.lblSerialNext.Text);

                // A second CT contact raises points from 3 to 5 but leaves lblQSO4 at 1; the ENY
                // contact below lifts it to 2 and points to 12.
                Harness.Log(form, "K1ABC150", section: "CT");
                Assert.Equal("1", form.lblQSO4.Text);
                Assert.Equal("5", form.lblQSOPoints.Text);
                form.txtEntryCall.Text = "N2XYZ";
                form.txtEntryClass.Text = "2O";
                form.txtEntrySection.Text = "ENY";
                form.txtEntrySpcNum.Text = "72F";
                // This contact goes through the Log button rather than Enter, so both paths are
                // covered; CountRecords then confirms 3 rows on disk.
                form.btnLogContact.PerformClick();
                Harness.WaitForSave(form);
                Assert.Equal("2", form.lblQSO4.Text);
                Assert.Equal(3, MainWorker.CountRecords(MainWorker.userPathFile));
                Assert.Equal("12", form.lblQSOPoints.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void EmptyCallAndUnknownSectionAreRefused()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // An empty call gets a prompt and an unknown section gets a message that names it;
                // neither contact is added.
                Harness.Log(form, "");
                Assert.StartsWith("Please type a call sign", form.lblDialogue.Text);
                Harness.Log(form, "W1AW", section: "XX");
                Assert.Equal("XX is an invalid section abbreviation.", form.lblDialogue.Text);
                Assert.Empty(QSOList.QSOlist);
                // Reopening rebuilds QSOList from the file, so an empty list shows that nothing
                // reached disk either.
                MainWorker.OpenLogFile(MainWorker.userPathFile);
                Assert.Empty(QSOList.QSOlist);
                Harness.Close(form);
            });
        }

        [Fact]
        public void RestartLoadsTheLogAndSettings()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                Harness.Log(form, "W1AW", section: "EMA");
                Harness.Log(form, "VE3XYZ", section: "ONS");
                // userCall is set before Close and cleared afterwards, so K9TST after the restart
                // can only come from the saved settings.
                Variables.userCall = "K9TST";
                Harness.Close(form);
                Variables.userCall = "";
                // Start(false) keeps the same folder, so the second start reloads the first run's
                // log and settings.
                form = Harness.Start(false);
                Assert.Equal("K9TST", Variables.userCall);
                Assert.Equal(2, form.listView1.Items.Count);
                // VE3XYZ was logged second but is row 0, so the reloaded list shows the newest
                // contact first.
                Assert.Equal("VE3XYZ", form.listView1.Items[0].SubItems[4].Text);
                Assert.Equal("2", form.lblQSO4.Text);
                Assert.Equal("4", form.lblQSOPoints.Text);
                Assert.Equal(Variables.MultiplierColorWorked, Section(form, "ONS").ForeColor);
                Variables.userCall = "";
                Harness.Close(form);
            });
        }

        [Fact]
        public void EntryKeysMoveTabLogAndFilter()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // The call box handler returns the typed w as W through the event args.
                Assert.Equal('W', Harness.Key(form, "txtEntryCall_KeyPress", form.txtEntryCall, 'w').KeyChar);
                form.txtEntryCall.Text = "W1AW";
                form.txtEntryCall.SelectionStart = 4;
                // With the caret after W1AW, a typed digit is marked handled and goes into
                // txtEntryRSTR instead of the call.
                KeyPressEventArgs digit = Harness.Key(form, "txtEntryCall_KeyPress", form.txtEntryCall, '5');
                Assert.True(digit.Handled);
                Assert.Equal("5", form.txtEntryRSTR.Text);
                form.txtEntryClass.Focus();
                // A space in the class box is consumed; the temperature box refuses x but lets f
                // and - through.
                Assert.True(Harness.Key(form, "txtEntryClass_KeyPress", form.txtEntryClass, ' ').Handled);
                Assert.True(Harness.Key(form, "txtEntrySpcNum_KeyPress", form.txtEntrySpcNum, 'x').Handled);
                Assert.False(Harness.Key(form, "txtEntrySpcNum_KeyPress", form.txtEntrySpcNum, 'f').Handled);
                Assert.False(Harness.Key(form, "txtEntrySpcNum_KeyPress", form.txtEntrySpcNum, '-').Handled);
                Harness.Close(form);
            });
        }

        [Fact]
        public void TimersRunRatesAndOperatingTime()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                Harness.Log(form, "W1AW");
                Harness.Log(form, "W2AW", section: "ENY");
                // The minute and second timer handlers are called directly through reflection
                // instead of waiting for real ticks.
                Harness.Call(form, "tmrMinute_Tick", null, System.EventArgs.Empty);
                Assert.Equal("6", form.lblQSO20.Text);
                Assert.Equal("2", form.lblQSO60.Text);
                // One second tick must add exactly one to ContestSecondsElapsed.
                int seconds = MainWorker.ContestSecondsElapsed;
                Harness.Call(form, "tmrSecond_Tick", null, System.EventArgs.Empty);
                Assert.Equal(seconds + 1, MainWorker.ContestSecondsElapsed);
                Harness.Close(form);
            });
        }
    }
}
