/*
 * Drives the program's auxiliary windows against static shared state: statistics, hourly graph and
 * section map, station settings, voice navigation, the partial call checker, the gray line math,
 * the chat helper and the dark theme. Most tests run inside Harness.Run with a started main form.
 * They reset the static fields they touch before closing it, because later tests share the same
 * log and settings.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    public class WindowsTests
    {
        /// <summary>
        /// Three contacts across two bands, three modes and two sections, worked in hours 10 and
        /// 12. This lets every statistics total be checked by hand.
        /// </summary>
        private static void Seed()
        {
            QSOList.QSOlist.Clear();
            QSOList.QSOlist.Add(new VariablesQSORecord { fldBand = "40", fldModeContest = "CW", fldSection = "CT", fldPoints = 1, fldDateStr = "2026/06/01", fldTimeOnStr = "10:05" });
            QSOList.QSOlist.Add(new VariablesQSORecord { fldBand = "40", fldModeContest = "PH", fldSection = "CT", fldPoints = 2, fldDateStr = "2026/06/01", fldTimeOnStr = "10:55" });
            QSOList.QSOlist.Add(new VariablesQSORecord { fldBand = "20", fldModeContest = "DIG", fldSection = "ENY", fldPoints = 3, fldDateStr = "2026/06/01", fldTimeOnStr = "12:00" });
        }

        [Fact]
        public void StatisticsGraphAndSectionMapComeFromTheLog()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                Seed();
                ListView table = new frmStatistics().table;
                Func<string, string> row = name => string.Join(" ", table.Items.Cast<ListViewItem>().Single(i => i.Text == name).SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
                // The columns read CW, PH, DIG and total: band 40 has one CW and one PH contact.
                Assert.Equal("1 1 0 2", row("40"));
                Assert.Equal("1 1 1 3", row("All"));
                Assert.Equal("2", row("Sections"));
                // The points are 1+2+3=6, and with 2 sections the asserted 12 equals 6×2.
                Assert.Equal("12", row("Score"));
                // There are two contacts in hour 10 and one in hour 12. The empty hour 11 gives no
                // entry.
                Assert.Equal(new[] { 2, 1 }, new frmGraph().PerHour.Values);
                frmSectionMap map = new frmSectionMap();
                Assert.Equal(84, map.Controls.Count);
                // ENY was worked in the seed. NLI was not, so it keeps the remaining color.
                Assert.Equal(Variables.MultiplierColorWorked, map.Controls["lblSecENY"].ForeColor);
                Assert.Equal(Variables.MultiplierColorRemaining, map.Controls["lblSecNLI"].ForeColor);
                QSOList.QSOlist.Clear();
                Harness.Close(form);
            });
        }

        [Fact]
        public void SettingsWindowsSetWhatTheProgramUses()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                frmOperator station = new frmOperator();
                station.Show();
                string[] values = { "k1op", "ko", "w1aw", "2o", "ct", "72f" };
                // The boxes are filled in the same order as the field names reset at the end of
                // this test: operator, initials, call, class, section, check. Lower case is typed
                // on purpose, because the assertions expect upper case.
                for (int i = 0; i < values.Length; i++) { station.boxes[i].Text = values[i]; }
                station.Close();
                Assert.Equal("W1AW CT 72F", form.lblUrCall.Text + " " + form.lblUrSec.Text + " " + form.lblUrTemp.Text);
                Assert.Equal("2O", Variables.userClass);
                // The queued answers are used in order by the dialogs that the two menu clicks
                // below open. After both clicks the temperature reads 45F.
                Harness.Answer("=45f", "OK", "=", "OK", "Yes");
                Harness.Call(form, "temperatureToolStripMenuItem_Click", null, EventArgs.Empty);
                Harness.Call(form, "temperatureToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("45F", form.lblUrTemp.Text);
                Harness.Log(form, "K2ABC", section: "ENY");
                // The logged contact takes its initials and operator from the station window and
                // its check from the temperature just set.
                Assert.Equal("KO K1OP 45F", QSOList.QSOlist[0].fldInitials + " " + QSOList.QSOlist[0].fldOperator + " " + QSOList.QSOlist[0].fldCheck);
                Harness.Call(form, "veiwOnlineHelpToolStripMenuItem_Click", null, EventArgs.Empty);
                frmVoiceNavigation voice = new frmVoiceNavigation();
                voice.Show();
                voice.choices[2].Checked = true;
                voice.Close();
                Assert.Equal(2, Variables.VoiceNavigationEnabled);
                Variables.VoiceNavigationEnabled = 0;
                // Reflection blanks every station field so later tests start with no operator,
                // call or section.
                foreach (string name in new[] { "userOperator", "userInitials", "userCall", "userClass", "userSection", "userCheck" }) { typeof(Variables).GetField(name).SetValue(null, ""); }
                Harness.Close(form);
            });
        }

        [Fact]
        public void SuperCheckPartialListsKnownCallsAsTheCallIsTyped()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                SuperCheckPartial.FileName = MainWorker.userPathShared + "/calls.txt";
                // The leading # line is not expected back among the matches.
                System.IO.File.WriteAllText(SuperCheckPartial.FileName, "# known calls\nW1AW\nK1AWX\nN2XYZ\n");
                SuperCheckPartial.Reload();
                frmSCP scp = new frmSCP(form.txtEntryCall);
                scp.Show();
                form.txtEntryCall.Text = "1AW";
                // "1AW" matches inside W1AW and K1AWX but not N2XYZ. The matches keep the file's
                // order.
                Assert.Equal(new[] { "W1AW", "K1AWX" }, scp.list.Items.Cast<string>());
                scp.list.SelectedIndex = 1;
                Harness.Call(scp.list, "OnClick", EventArgs.Empty);
                // Clicking the selected match copies it into the main form's call box.
                Assert.Equal("K1AWX", form.txtEntryCall.Text);
                scp.Close();
                // Closing the window must clear the flag, or the checker would treat a window as
                // still open.
                Assert.False(SuperCheckPartial.currentlyShowingForm);
                SuperCheckPartial.FileName = "";
                SuperCheckPartial.Reload();
                Harness.Close(form);
            });
        }

        [Fact]
        public void GrayLineFollowsTheSun()
        {
            DateTime equinoxNoon = new DateTime(2026, 3, 20, 12, 0, 0, DateTimeKind.Utc);
            // At noon UTC the subsolar longitude is near 0. At the equinox its latitude is near 0,
            // so the point (0,0) is in daylight and longitude 180 is dark.
            Assert.InRange(SolarTerminatorForm.SubsolarPoint(equinoxNoon).X, -0.1, 0.1);
            Assert.InRange(SolarTerminatorForm.SubsolarPoint(equinoxNoon).Y, -1.5, 1.5);
            Assert.True(SolarTerminatorForm.IsDay(0, 0, equinoxNoon));
            Assert.False(SolarTerminatorForm.IsDay(0, 180, equinoxNoon));
            DateTime juneMidnight = new DateTime(2026, 6, 21, 0, 0, 0, DateTimeKind.Utc);
            Assert.InRange(SolarTerminatorForm.SubsolarPoint(juneMidnight).Y, 23, 23.5);
            // Near the June solstice the subsolar latitude is about 23.4°, so latitude 80 is still
            // lit at midnight UTC.
            Assert.True(SolarTerminatorForm.IsDay(80, 0, juneMidnight));
        }

        [Fact]
        public void JulietAsksTheChatService()
        {
            int port = 46500 + new Random().Next(400);
            System.Diagnostics.Process service = Harness.Stub("chatservice.py", port);
            try
            {
                Harness.Run(() =>
                {
                    Variables.JulietUrl = "http://127.0.0.1:" + port + "/";
                    Juliet juliet = new Juliet(null);
                    juliet.txtQuestion.Text = "What is 599?";
                    juliet.Ask();
                    // The stub service echoes the question. The answer box shows it after a
                    // "Juliet:" prefix.
                    Assert.Contains("Juliet: You asked: \"What is 599?\"", juliet.txtAnswers.Text);
                    juliet.Close();
                });
            }
            finally
            {
                service.Kill();
            }
        }

        [Fact]
        public void DarkThemeIsAppliedAndSurvivesARestart()
        {
            Harness.Run(() =>
            {
                Form1 form = Harness.Start();
                // This answers Yes to the confirmation that the theme reset asks for.
                Harness.Answer("Yes");
                Harness.Call(form, "resetColorsToDarkThemeToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(Variables.FormColor, form.BackColor);
                Assert.Equal(Variables.MultiplierColorRemaining, form.Controls["lblSecCT"].ForeColor);
                Assert.Equal(Variables.TextBoxBackColor, form.txtEntrySection.BackColor);
                Assert.Equal(Variables.TextBoxForeColor, form.txtEntrySection.ForeColor);
                Harness.Close(form);
                // The in-memory form color is put back to the light default before the restart.
                // This way the dark background checked next can only come from the saved settings.
                Variables.FormColor = System.Drawing.SystemColors.Control;
                form = Harness.Start(false);
                Assert.Equal(System.Drawing.Color.FromArgb(32, 32, 32).ToArgb(), form.BackColor.ToArgb());
                Assert.Equal(System.Drawing.Color.White.ToArgb(), form.txtEntrySection.ForeColor.ToArgb());
                // The light theme is restored so later tests do not start dark.
                DarkMode.ResetLightThemeColors();
                Harness.Close(form);
            });
        }
    }
}
