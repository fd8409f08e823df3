/*
 * Drives the program's TCP command interface from both ends. The first test starts a rigctld
 * process and switches on the inbound API on a random port. It then checks that UPDATE, READ,
 * CHANGEFREQ and ENTER commands fill the entry boxes, answer reads, tune the rig and log a
 * contact, and that edits come back as CHANGE lines. The second test runs a Python script from the
 * stubs folder as the far program, sends the log to it through the API client menu item, checks
 * the message shown when the script is gone, and asks it whether a country is new. Both tests run
 * on the Harness UI thread and reset the shared static settings before closing the form.
 */
using System;
using System.Net.Sockets;
using Xunit;

namespace ZalleDor.Tests
{
    public class ApiTests
    {
        [Fact]
        public void ApiCommandsSetReadLogTuneAndTellChanges()
        {
            // Random.Next(1000) gives 0 to 999, so the API port lies in 47000–47999, and port + 1
            // is kept for rigctld so the two never share a number.
            int port = 47000 + new Random().Next(1000);
            // rigctld is told to listen on loopback at port + 1, which is the address saved as
            // Variables.RigAddress below; the finally block kills it even when an assertion fails.
            System.Diagnostics.Process rigctld = System.Diagnostics.Process.Start("rigctld", "-m 1 -T 127.0.0.1 -t " + (port + 1));
            try
            {
                Harness.Run(() =>
                {
                    Harness.NewFolder();
                    Variables.N3FJPTCPEnabled = true;
                    Variables.N3FJPTCPPort = port;
                    RigInterface.RigName = "rigctld";
                    Variables.RigAddress = "127.0.0.1:" + (port + 1);
                    // Settings are saved first and Start(false) keeps this folder, so LoadSettings
                    // at startup picks up the API and rig choices made here.
                    MainWorker.SaveSettings();
                    System.Threading.Thread.Sleep(300);
                    Form1 form = Harness.Start(false);
                    TcpClient client = new TcpClient("127.0.0.1", port);
                    System.IO.StreamReader reader = new System.IO.StreamReader(client.GetStream());
                    // send writes one CRLF-terminated command, then pumps the message loop for 300
                    // ms so the form can handle it; the null it returns is never used.
                    Func<string, string> send = command =>
                    {
                        byte[] data = System.Text.Encoding.UTF8.GetBytes(command + "\r\n");
                        client.GetStream().Write(data, 0, data.Length);
                        Harness.Pump(300);
                        return null;
                    };
                    // next skips every line that does not begin with the prefix, such as CHANGE
                    // notices for other boxes, and blocks with no timeout until a matching line
                    // arrives.
                    Func<string, string> next = start =>
                    {
                        string line;
                        while (!(line = reader.ReadLine()).StartsWith(start)) { }
                        return line;
                    };
                    send("<CMD><UPDATE><CONTROL>txtEntryCall</CONTROL><VALUE>W1AW</VALUE></CMD>");
                    Assert.Equal("W1AW", form.txtEntryCall.Text);
                    // Setting the box through UPDATE still produces a CHANGE notice on the same
                    // connection.
                    Assert.Equal("<CMD><CHANGE><CONTROL>txtEntryCall</CONTROL><VALUE>W1AW</VALUE></CMD>", next("<CMD><CHANGE><CONTROL>txtEntryCall<"));
                    // An edit made straight on the control, with no command behind it, is
                    // announced too.
                    form.txtEntrySection.Text = "CT";
                    Assert.Equal("<CMD><CHANGE><CONTROL>txtEntrySection</CONTROL><VALUE>CT</VALUE></CMD>", next("<CMD><CHANGE><CONTROL>txtEntrySection<"));
                    send("<CMD><READ><CONTROL>txtEntryCall</CONTROL></CMD>");
                    Assert.Equal("<CMD><READRESPONSE><CONTROL>txtEntryCall</CONTROL><VALUE>W1AW</VALUE></CMD>", next("<CMD><READRESPONSE>"));
                    // CHANGEFREQ is given in MHz; the rig reports it back as a five-decimal
                    // string, so 14.025 is later expected as 14.02500.
                    send("<CMD><CHANGEFREQ><VALUE>14.025</VALUE></CMD>");
                    send("<CMD><ENTER></CMD>");
                    Harness.WaitForSave(form);
                    Assert.Equal("W1AW", QSOList.QSOlist[0].fldCall);
                    DateTime end = DateTime.UtcNow.AddSeconds(5);
                    // The frequency comes back from rigctld asynchronously, so it is polled for up
                    // to 5 seconds while messages are pumped.
                    while (RigInterface.strFrequency != "14.02500" && DateTime.UtcNow < end) { Harness.Pump(100); }
                    Assert.Equal("14.02500", RigInterface.strFrequency);
                    client.Close();
                    // These statics outlive the form and are read by later tests, so they go back
                    // to their defaults before the form closes.
                    Variables.N3FJPTCPEnabled = false;
                    RigInterface.RigName = "None";
                    Variables.currentMode = "CW";
                    Variables.currentBand = "20";
                    Harness.Close(form);
                });
            }
            finally
            {
                rigctld.Kill();
            }
        }

        [Fact]
        public void ClientTransfersTheLogAndAsksWhetherACountryIsNew()
        {
            // The script gets the port and a temp file path; the assertions below read what it
            // received from that file, and Stub returns once the port accepts connections.
            int port = 48000 + new Random().Next(1000);
            string file = System.IO.Path.GetTempFileName();
            System.Diagnostics.Process other = Harness.Stub("generallog.py", port + " " + file, port);
            try
            {
                Harness.Run(() =>
                {
                    Form1 form = Harness.Start();
                    form.txtEntryCall.Text = "VE3ABC";
                    Harness.Log(form, "VE3ABC", section: "ONS");
                    Harness.Log(form, "W1AW");
                    Variables.N3FJPAPIClientEnabled = true;
                    Variables.N3FJPAPIClientPort = port;
                    // Both logged contacts are sent, giving 2 of 2 in the dialogue label.
                    form.transferViaAPIToolStripMenuItem.PerformClick();
                    Assert.Equal("2 of 2 contacts were taken by the other program.", form.lblDialogue.Text);
                    Assert.Contains("<fldCall>VE3ABC</fldCall>", System.IO.File.ReadAllText(file));
                    // The script is restarted between transfers; after the second transfer the
                    // file holds 4 lines, two per transfer, so a transfer sends every contact
                    // again.
                    other.Kill();
                    other.WaitForExit();
                    other = Harness.Stub("generallog.py", port + " " + file, port);
                    form.transferViaAPIToolStripMenuItem.PerformClick();
                    Assert.Equal("2 of 2 contacts were taken by the other program.", form.lblDialogue.Text);
                    Assert.Equal(4, System.IO.File.ReadAllLines(file).Length);
                    other.Kill();
                    other.WaitForExit();
                    // With no script listening, the transfer reports the failure in the label
                    // rather than throwing.
                    form.transferViaAPIToolStripMenuItem.PerformClick();
                    Assert.StartsWith("Unable to reach the other program's API", form.lblDialogue.Text);
                    other = Harness.Stub("generallog.py", port + " " + file, port);
                    form.lblDialogue.Text = "";
                    // Canada is already in the transferred log through VE3ABC, so the label stays
                    // empty; England was never logged and gets the new-entity message.
                    N3FJPAPIClient.CheckMasterFileForEntity("Canada", form.lblDialogue, "COUNTRYWORKED");
                    Assert.Equal("", form.lblDialogue.Text);
                    N3FJPAPIClient.CheckMasterFileForEntity("England", form.lblDialogue, "COUNTRYWORKED");
                    Assert.Equal("England is new: never worked before!", form.lblDialogue.Text);
                    Variables.N3FJPAPIClientEnabled = false;
                    Harness.Close(form);
                });
            }
            finally
            {
                // other is reassigned inside the test, so this kills whichever script instance was
                // started last.
                other.Kill();
            }
        }
    }
}
