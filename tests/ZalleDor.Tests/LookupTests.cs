/*
 * Exercises the main form's call lookups through a test harness that starts the form, logs
 * contacts and invokes private event handlers by name. The tests check duplicate detection, call
 * validation, country and zone fill-in, bearings, Canadian sections, the history file, the "new
 * section" label, Find and the country list. Several tests change static settings such as the
 * current band and mode, and they set them back before closing. Those values are shared by every
 * test in the process, so a leftover value would change what later tests log.
 */
using System;
using System.Linq;
using Xunit;

namespace ZalleDor.Tests
{
    public class LookupTests
    {
        [Fact]
        public void DupeIsTheSameCallOnTheSameBandAndContestMode()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                Variables.currentBand = "40";
                Variables.currentMode = "CW";
                // The second log of the same call, on the same band and mode, is refused as a
                // duplicate. That is why only one record exists afterwards and the label reads
                // "Dupe".
                Harness.Log(form, "W1AW");
                Harness.Log(form, "W1AW");
                Assert.Single(QSOList.QSOlist);
                Assert.StartsWith("Dupe: W1AW", form.lblPossibleDuplicates.Text);
                Variables.currentMode = "SSB";
                // The same call is accepted on another mode and then on another band, which brings
                // the count to three.
                Harness.Log(form, "W1AW");
                Variables.currentBand = "20";
                Harness.Log(form, "W1AW");
                Assert.Equal(3, QSOList.QSOlist.Count);
                form.txtEntryCall.Text = "W1AW";
                Harness.Call(form, "txtEntryCall_Leave", form.txtEntryCall, EventArgs.Empty);
                // The band is now 20 and the mode SSB, a pair already logged, so leaving the call
                // box reports a duplicate.
                Assert.StartsWith("Dupe: W1AW", form.lblPossibleDuplicates.Text);
                Variables.currentMode = "CW";
                Harness.Call(form, "txtEntryCall_Leave", form.txtEntryCall, EventArgs.Empty);
                // With CW on 20 there is no match, so the label lists every band and mode already
                // worked instead. SSB contacts appear there as PH.
                Assert.Equal("W1AW worked on: 40 CW, 40 PH, 20 PH", form.lblPossibleDuplicates.Text);
                form.txtEntryCall.Text = "W2AB";
                Harness.Call(form, "txtEntryCall_Leave", form.txtEntryCall, EventArgs.Empty);
                // An unworked call clears the label rather than leaving the previous text.
                Assert.Equal("", form.lblPossibleDuplicates.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void CallWithOtherCharactersIsRefused()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // The hyphen makes the call invalid, so nothing reaches the log and only the
                // dialogue line reports it.
                Harness.Log(form, "W1A-W");
                Assert.Contains("not a valid call sign", form.lblDialogue.Text);
                Assert.Empty(QSOList.QSOlist);
                Harness.Close(form);
            });
        }

        [Fact]
        public void TypingACallFillsCountryPrefixZonesAndBearing()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // Setting Text alone fills the lookup fields, so the lookup runs on the text
                // change and not only when focus leaves the box.
                form.txtEntryCall.Text = "G4ABC";
                Assert.Equal("England", form.txtEntryCountryWorked.Text);
                Assert.Equal("G4", form.txtEntryPrefix.Text);
                Assert.Equal("EU", form.txtEntryContinent.Text);
                Assert.Equal("14", form.txtEntryCQZone.Text);
                Assert.Equal("27", form.txtEntryITUz.Text);
                // Substring(9) skips the "Bearing: " prefix, which is nine characters long, and
                // leaves only the number.
                int bearing = int.Parse(form.lblFormBearing.Text.Substring(9));
                Assert.InRange(bearing, 45, 55);
                Harness.Call(form, "lblFormBearing_Click", null, EventArgs.Empty);
                // One click shows the reverse bearing. For example, a bearing of 50 becomes
                // "Bearing: 230".
                Assert.Equal("Bearing: " + (bearing + 180), form.lblFormBearing.Text);
                Harness.Call(form, "lblFormBearing_Click", null, EventArgs.Empty);
                // With compass points switched on, the label shows letters instead of degrees.
                Variables.BearingAsCompassPoint = true;
                form.txtEntryCall.Text = "JH1ABC";
                Assert.Equal("Bearing: NNW", form.lblFormBearing.Text);
                Variables.BearingAsCompassPoint = false;
                Harness.Close(form);
            });
        }

        [Fact]
        public void BearingBetweenKnownPoints()
        {
            // From (0,0) to (0,90) along the equator, the bearing is due east, 90 degrees, within
            // a small tolerance.
            Assert.InRange(CountryLookup.Bearing(0, 0, 0, 90), 89.9, 90.1);
            Assert.InRange(CountryLookup.Bearing(51.5, -0.1, 40.7, -74.0), 287, 289);
            // 44 degrees rounds to NE, and 355 falls back into the N sector, so the conversion
            // wraps around at 360.
            Assert.Equal("NE", MiscellaneousFunctions.ConvertBearingToLetters(44));
            Assert.Equal("N", MiscellaneousFunctions.ConvertBearingToLetters(355));
        }

        [Fact]
        public void CanadianPrefixesGiveTheirSectionsAndOntarioGivesNone()
        {
            string[] prefixes = { "VE1", "VE9", "VE2", "VE4", "VE5", "VE6", "VE7", "VE8", "VY1", "VO1", "VO2", "VY2", "VE3" };
            // Each prefix maps to the section at the same position. VE1 and VE9 both give MAR, VE8
            // and VY1 both give NT, and VE3 gives an empty section.
            Assert.Equal(new[] { "MAR", "MAR", "QC", "MB", "SK", "AB", "BC", "NT", "NT", "NL", "NL", "PE", "" }, prefixes.Select(p => BandSectionStateLookup.CanadianSectionFromCall(p, 0)));
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                form.txtEntryCall.Text = "VE7ABC";
                Harness.Call(form, "txtEntryCall_Leave", form.txtEntryCall, EventArgs.Empty);
                Assert.Equal("BC", form.txtEntrySection.Text);
                form.txtEntrySection.Text = "ON";
                // Typing 'g' into a section of "ON" replaces it with "GTA". The handler sets
                // Handled, so the key press itself does not add a 'g'.
                Assert.True(Harness.Key(form, "txtEntrySection_KeyPress", form.txtEntrySection, 'g').Handled);
                Assert.Equal("GTA", form.txtEntrySection.Text);
                Harness.Close(form);
            });
        }

        [Fact]
        public void HistoryFileFillsKnownCallsAndLearnsFromTheLog()
        {
            Harness.Run(() =>
            {
                Harness.NewFolder();
                // History lines hold call, name, class and section, separated by commas.
                // Start(false) then opens the form on this prepared folder.
                System.IO.File.WriteAllText(MainWorker.userPathShared + "/History.txt", "K1ABC,Hiram,3O,CT\n");
                Form1 form = Harness.Start(false);
                form.txtEntryCall.Text = "K1ABC";
                Harness.Call(form, "txtEntryCall_Leave", form.txtEntryCall, EventArgs.Empty);
                Assert.Equal("3O", form.txtEntryClass.Text);
                Assert.Equal("CT", form.txtEntrySection.Text);
                // A known call fills class and section from the history, and its name is shown in
                // the dialogue line.
                Assert.Equal("K1ABC: Hiram", form.lblDialogue.Text);
                Harness.Log(form, "K1ABC", "3O", "CT");
                form.txtEntryCall.Text = "N2XYZ";
                Harness.Call(form, "txtEntryCall_Leave", form.txtEntryCall, EventArgs.Empty);
                // A call that is not in the history leaves the name box empty.
                Assert.Equal("", form.txtEntryNameR.Text);
                Harness.Log(form, "N2XYZ", "1H", "ENY");
                Harness.Close(form);
                // The history file is read after Close. It keeps the original line and gains one
                // for the newly logged call, with an empty name field.
                string[] lines = System.IO.File.ReadAllLines(MainWorker.userPathShared + "/History.txt");
                Assert.Contains("K1ABC,Hiram,3O,CT", lines);
                Assert.Contains("N2XYZ,,1H,ENY", lines);
            });
        }

        [Fact]
        public void ListsNewLabelFindAndCountryListFollowTheLog()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                Harness.Log(form, "W1AW");
                Harness.Log(form, "W1AWX", section: "EMA");
                Harness.Log(form, "K2ABC", section: "ENY");
                form.txtEntrySection.Text = "CT";
                // The "new" label tracks sections: it stays hidden for CT after these logs and
                // shows for NLI, which no contact has used.
                Assert.False(form.lblNew.Visible);
                form.txtEntrySection.Text = "NLI";
                Assert.True(form.lblNew.Visible);
                form.txtEntryCall.Text = "W1AW";
                form.btnFind.PerformClick();
                // An exact Find matches only the first call. Matching any portion also finds the
                // longer call that contains it, which gives two rows.
                Assert.Single(form.listView1.Items);
                form.chkAnyPortionOfCall.Checked = true;
                form.btnFind.PerformClick();
                Assert.Equal(2, form.listView1.Items.Count);
                form.listPreviousContactsToolStripMenuItem.PerformClick();
                form.txtEntryCall.Text = "K2ABC";
                Harness.Call(form, "txtEntryCall_Leave", form.txtEntryCall, EventArgs.Empty);
                form.listPreviousContactsToolStripMenuItem.PerformClick();
                // With previous contacts listed, leaving the call box narrows the view to that
                // call's rows. Column 4 holds the call. The menu item is clicked again before this
                // assertion, so the listing is switched back off.
                Assert.Equal("K2ABC", form.listView1.Items.Cast<System.Windows.Forms.ListViewItem>().Single().SubItems[4].Text);
                frmCountryList countries = new frmCountryList();
                // A new country list marks countries already present in the log as checked: the
                // United States is checked and Canada is not.
                Assert.True(countries.list.Items["United States"].Checked);
                Assert.False(countries.list.Items["Canada"].Checked);
                Harness.Close(form);
            });
        }
    }
}
