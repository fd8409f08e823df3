/*
 * Checks the DX cluster path against a Python script run from the stubs folder as the cluster. The
 * form logs in over telnet, and a second client connection feeds spot lines through the script.
 * The test then checks the spot list columns, the colour of a needed section, hover and click on a
 * section label, sending a spot back, automatic spotting and jumping to the next spot, and the
 * band map and spotting graph counts. Spot.Parse is also tested on its own with well-formed and
 * malformed lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using Xunit;

namespace ZalleDor.Tests
{
    public class DXTests
    {
        [Fact]
        public void ClusterSpotsAreListedColouredTakenAndSpottedBack()
        {
            // Next(400) keeps the port within 45500–45899.
            int port = 45500 + new Random().Next(400);
            System.Diagnostics.Process cluster = Harness.Stub("dxcluster.py", port);
            try
            {
                Harness.Run(() =>
                {
                    Harness.NewFolder();
                    Variables.TelnetEnabled = true;
                    Variables.TelnetPort = port;
                    Variables.TelnetLoginCall = "K1TST";
                    Variables.currentBand = "20";
                    Variables.currentMode = "CW";
                    MainWorker.SaveSettings();
                    Form1 form = Harness.Start(false);
                    Assert.True(form.lvDXSpot.Visible);
                    // The spot list must sit wholly below the log list.
                    Assert.True(form.listView1.Bottom <= form.lvDXSpot.Top);
                    // G4ABC is logged before the spots arrive, so its spot later shows as Dupe.
                    Harness.Log(form, "G4ABC", section: "DX");
                    TcpClient other = new TcpClient("127.0.0.1", port);
                    StreamReader reader = new StreamReader(other.GetStream());
                    // The first line is the login call, followed by three spots in kHz; W7XYZ,
                    // sent last, becomes row 0 and G4ABC row 1, so the newest spot is listed
                    // first.
                    byte[] login = System.Text.Encoding.ASCII.GetBytes("N0OTH\r\nDX 14250.0 N5XX STX\r\nDX 14025.0 G4ABC CW\r\nDX 7200.0 W7XYZ HPM 1O EWA\r\n");
                    other.GetStream().Write(login, 0, login.Length);
                    DateTime end = DateTime.UtcNow.AddSeconds(10);
                    while (form.lvDXSpot.Items.Count < 3 && DateTime.UtcNow < end) { Harness.Pump(100); }
                    // Sub-items 1 to 4 are the call, the frequency in MHz to five places (7200.0
                    // kHz shown as 7.20000), the country and the status.
                    Assert.Equal(new[] { "W7XYZ", "7.20000", "United States", "Needed" }, form.lvDXSpot.Items[0].SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Skip(1).Take(4).Select(s => s.Text));
                    Assert.Equal(new[] { "G4ABC", "England", "Dupe" }, new[] { 1, 3, 4 }.Select(i => form.lvDXSpot.Items[1].SubItems[i].Text));
                    // EWA, the section in W7XYZ's spot comment, is coloured as a needed spot.
                    Assert.Equal(Variables.MultiplierColorNeededSpot, form.Controls["lblSecEWA"].ForeColor);
                    Harness.Call(form, "SectionMouseHover", form.Controls["lblSecEWA"], EventArgs.Empty);
                    Assert.StartsWith("Spot: W7XYZ on 7.20000", form.lblPossibleDuplicates.Text);
                    // Clicking the section label loads the spot into the entry boxes and moves the
                    // band to 40 for 7.2 MHz.
                    Harness.Call(form, "SectionMouseClick", form.Controls["lblSecEWA"], EventArgs.Empty);
                    Assert.Equal("W7XYZ EWA", form.txtEntryCall.Text + " " + form.txtEntrySection.Text);
                    Assert.Equal("40", form.lblBand.Text);
                    form.txtEntryFrequency.Text = "7.20000";
                    Harness.Log(form, "W7XYZ", "1O", "EWA");
                    // Spotting the last contact sends a DX line with the frequency back in kHz;
                    // the loop skips other cluster output until that line arrives.
                    form.btnSpotLast.PerformClick();
                    string line;
                    while (!(line = reader.ReadLine()).StartsWith("DX de K1TST")) { }
                    Assert.Matches(@"^DX de K1TST:\s+7200\.0\s+W7XYZ\s+HPM 1O EWA\s+\d{4}Z", line);
                    // After these two clicks, logging K5NEW on 14.03000 sends a spot for it and
                    // then loads N5XX, the remaining unworked spot, into the call box.
                    form.spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.PerformClick();
                    form.jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.PerformClick();
                    form.txtEntryFrequency.Text = "14.03000";
                    Harness.Log(form, "K5NEW", "1O", "NTX");
                    while (!(line = reader.ReadLine()).StartsWith("DX de K1TST")) { }
                    Assert.Contains("K5NEW", line);
                    Assert.Equal("N5XX", form.txtEntryCall.Text);
                    Harness.Log(form, "N5XX", "1O", "STX");
                    // Logging the jumped-to N5XX leaves the call box empty.
                    Assert.Equal("", form.txtEntryCall.Text);
                    // The same two items are clicked again after the check.
                    form.spotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.PerformClick();
                    form.jumpToNextSpotOnEntryDisableWhenRunningAFrequencyToolStripMenuItem.PerformClick();
                    Variables.currentBand = "40";
                    // With the band set to 40, the band map lists W7XYZ twice: the cluster's spot
                    // and the one sent back.
                    Assert.Equal(new[] { "W7XYZ", "W7XYZ" }, new frmBandMap(form.txtEntryCall, form.txtEntryFrequency, null, null, form.txtEntryBand, form.txtEntryMode, null, form.txtEntryComments, null, null).list.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => i.SubItems[1].Text));
                    // The graph counts the same two spots on 40.
                    Assert.Equal(2, new frmDXSpottingGraph2().PerBand["40"]);
                    other.Close();
                    Variables.TelnetEnabled = false;
                    Variables.currentBand = "20";
                    Variables.currentMode = "CW";
                    Harness.Close(form);
                    // Spots are kept on MainWorker.telnetWorker beyond the form's life, so they
                    // are cleared for later tests.
                    MainWorker.telnetWorker.Spots.Clear();
                });
            }
            finally
            {
                cluster.Kill();
            }
        }

        [Fact]
        public void SpotLinesAreParsedAndOthersAreNot()
        {
            // The frequency in kHz becomes MHz (14025.0 gives 14.025), the comment is trimmed and
            // the time loses its Z; a line with no frequency, or one not starting with "DX de",
            // gives null.
            Spot spot = Spot.Parse("DX de W1ABC:     14025.0  K2XYZ        CW 599 ENY                    1234Z");
            Assert.Equal("W1ABC K2XYZ CW 599 ENY 1234", spot.Spotter + " " + spot.Call + " " + spot.Comment + " " + spot.Time);
            Assert.Equal(14.025, spot.Frequency, 5);
            Assert.Null(Spot.Parse("DX de W1ABC: K2XYZ no frequency 1234Z"));
            Assert.Null(Spot.Parse("To ALL de W1ABC: hello"));
        }
    }
}
