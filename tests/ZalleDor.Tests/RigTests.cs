/*
 * Drives a rig connection through a rigctld process from Hamlib on a random local port and checks
 * the band and frequency lookups at their range edges. rigctld writes a verbose trace to a
 * temporary file, and each "rigctl_get_freq entered" line counts as one frequency poll. The
 * process is killed in finally, so it does not outlive a failing test.
 */
using System;
using Xunit;

namespace ZalleDor.Tests
{
    public class RigTests
    {
        [Fact]
        public void PollsAndTunesRigctldsDummyRig()
        {
            int port = 45000 + new Random().Next(1000);
            string trace = System.IO.Path.GetTempFileName();
            // rigctld model 1 is Hamlib's dummy rig. Its stderr trace is sent to the temporary
            // file.
            System.Diagnostics.Process rigctld = System.Diagnostics.Process.Start("sh", "-c \"exec rigctld -m 1 -T 127.0.0.1 -vvvv -t " + port + " 2>" + trace + "\"");
            Func<int> polls = () => System.Text.RegularExpressions.Regex.Matches(System.IO.File.ReadAllText(trace), "rigctl_get_freq entered").Count;
            try
            {
                Harness.Run(() =>
                {
                    Harness.NewFolder();
                    RigInterface.RigName = "rigctld";
                    Variables.RigAddress = "127.0.0.1:" + port;
                    MainWorker.SaveSettings();
                    // This pause gives rigctld time to start before the form starts and connects
                    // to it.
                    System.Threading.Thread.Sleep(500);
                    Form1 form = Harness.Start(false);
                    RigInterface.ChangeFrequency(7.03, true, false);
                    // The mode is changed from outside with rigctl, so the form must learn it by
                    // polling.
                    System.Diagnostics.Process.Start("rigctl", "-m 2 -r 127.0.0.1:" + port + " M CW 0").WaitForExit();
                    DateTime end = DateTime.UtcNow.AddSeconds(10);
                    // The loop waits up to 10 seconds for polling to show 40 and CW.
                    while ((form.lblBand.Text != "40" || form.lblMode.Text != "CW") && DateTime.UtcNow < end) { Harness.Pump(100); }
                    Assert.True(RigInterface.PollingRig);
                    Assert.Equal("7.03000", RigInterface.strFrequency);
                    Harness.Pump(1100);
                    Assert.Equal("7.03000", form.lblUserFrequency.Text);
                    Harness.Log(form, "W1AW");
                    Assert.Equal("40 CW 7.03000", QSOList.QSOlist[0].fldBand + " " + QSOList.QSOlist[0].fldMode + " " + QSOList.QSOlist[0].fldFrequency);
                    // The menu choice of 20 gives way to the rig's frequency, which stays in 40.
                    // The next contact is logged on 40.
                    form.band20ToolStripMenuItem.PerformClick();
                    end = DateTime.UtcNow.AddSeconds(5);
                    while (form.lblBand.Text != "40" && DateTime.UtcNow < end) { Harness.Pump(100); }
                    Harness.Log(form, "K3PHN");
                    Assert.Equal("40", QSOList.QSOlist[1].fldBand);
                    form.RFI.OpenPort();
                    // OpenPort is called twice. Over the next 3 seconds the trace must then show
                    // between 1 and 3 frequency polls.
                    form.RFI.OpenPort();
                    Harness.Pump(1100);
                    int asked = polls();
                    Harness.Pump(3000);
                    Assert.InRange(polls() - asked, 1, 3);
                    form.RFI.ClosePort();
                    Harness.Pump(1100);
                    // After the port closes, the frequency entry box is emptied.
                    Assert.Equal("", form.txtEntryFrequency.Text);
                    Harness.Close(form);
                    Assert.False(RigInterface.PollingRig);
                    RigInterface.RigName = "None";
                    Variables.currentMode = "CW";
                    Variables.currentBand = "20";
                });
            }
            finally
            {
                rigctld.Kill();
            }
        }

        [Fact]
        public void BandsAndCwPortionsAtTheirEdges()
        {
            // 1.8 and 7.3 are inside their bands, while 7.31, just above 40, has no band. 10.1
            // also has no band.
            Assert.Equal("160", BandSectionStateLookup.BandFromFrequency("1.8"));
            Assert.Equal("40", BandSectionStateLookup.BandFromFrequency("7.3"));
            Assert.Equal("", BandSectionStateLookup.BandFromFrequency("7.31"));
            Assert.Equal("2", BandSectionStateLookup.BandFromFrequency("148"));
            Assert.Equal("", BandSectionStateLookup.BandFromFrequency("10.1"));
            // On 20, 14.0 up to 14.149 counts as CW and 14.15 as SSB. At 13.999, below the band,
            // the given mode SSB is returned unchanged.
            Assert.Equal("CW", RigInterface.DetermineMode(14.0, "SSB", false));
            Assert.Equal("CW", RigInterface.DetermineMode(14.149, "SSB", false));
            Assert.Equal("SSB", RigInterface.DetermineMode(14.15, "SSB", false));
            Assert.Equal("SSB", RigInterface.DetermineMode(13.999, "SSB", false));
        }
    }
}
