/*
 * Checks the web score uploader against a local stub scoreboard started on a random port. With the
 * uploader switched off, minute timer ticks must post nothing. A manual upload from a reopened
 * settings window must then deliver the one logged contact and its score.
 */
using System;
using Xunit;

namespace ZalleDor.Tests
{
    public class WebScoreTests
    {
        [Fact]
        public void UploadCarriesTheScoreAndNothingIsSentWhileOff()
        {
            // The random offset keeps the port within 46000–46999, so a port left busy by an
            // earlier run is less likely to be hit again.
            int port = 46000 + new Random().Next(1000);
            System.Diagnostics.Process site = Harness.Stub("scoreboard.py", port);
            try
            {
                Harness.Run(() =>
                {
                    Form1 form = Harness.Start();
                    Harness.Log(form, "W1AW/150");
                    frmWebContestUploaderOther settings = new frmWebContestUploaderOther();
                    settings.Show();
                    settings.txtUrl.Text = "http://127.0.0.1:" + port + "/";
                    settings.txtCall.Text = "k1tst";
                    settings.txtMinutes.Text = "1";
                    // The uploader is left disabled, so the three timer ticks below should reach
                    // the stub without sending anything.
                    settings.chkEnabled.Checked = false;
                    settings.Close();
                    for (int i = 0; i < 3; i++) { Harness.Call(form, "tmrMinute_Tick", null, EventArgs.Empty); }
                    string page = new System.Net.WebClient().DownloadString("http://127.0.0.1:" + port + "/");
                    Assert.DoesNotContain("K1TST", page);
                    // A fresh window is opened, so the URL and call must come from what the closed
                    // window stored, not from its text boxes.
                    settings = new frmWebContestUploaderOther();
                    settings.Show();
                    settings.btnUpload.PerformClick();
                    Assert.Equal("Score received for K1TST", settings.lblResult.Text);
                    page = new System.Net.WebClient().DownloadString("http://127.0.0.1:" + port + "/");
                    Assert.Contains("call: K1TST", page);
                    Assert.Contains("CW QSOs: 1", page);
                    // One CW contact gives a score of 3 here.
                    Assert.Contains("Score: 3", page);
                    settings.Close();
                    Harness.Close(form);
                });
            }
            finally
            {
                // Killed in finally so the stub never outlives a failed assertion.
                site.Kill();
            }
        }
    }
}
