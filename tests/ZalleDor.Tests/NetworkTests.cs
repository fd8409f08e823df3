/*
 * Tests network logging against a real socket on the loopback address: the form runs as the server
 * in one test and as the client in the other. Frame builds the message envelope that both sides
 * exchange. Send writes one line and then pumps the form's message loop so it can handle the line.
 * Next reads lines until the wanted transaction arrives. Settings saves the network options to a
 * fresh folder and clears the static flags again, so the form turns networking on only by loading
 * those settings in Start(false).
 */
using System;
using System.IO;
using System.Net.Sockets;
using Xunit;

namespace ZalleDor.Tests
{
    public class NetworkTests
    {
        private static string Frame(string transaction, string data)
        {
            // The FROM field is "peer", which is the name chat lines from this side show as.
            return "<BOR><NTWK><FROM>peer</FROM><TRANSACTION>" + transaction + "</TRANSACTION><XMLDATA>" + data + "</XMLDATA><EOR>";
        }

        private static void Send(TcpClient peer, string message)
        {
            // A newline ends each message, so the receiver can read it line by line.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message + "\n");
            peer.GetStream().Write(bytes, 0, bytes.Length);
            Harness.Pump(400);
        }

        private static string Next(StreamReader reader, string transaction)
        {
            string line;
            // Lines before the match are read and discarded, so earlier BAND or other traffic does
            // not disturb a test.
            while (!(line = reader.ReadLine()).Contains(transaction)) { }
            return line;
        }

        private static void Settings(bool client, int port)
        {
            Harness.NewFolder();
            NetworkBandAndChat.NetworkFunctionsEnabled = true;
            NetworkLogging.TCPNetworkLogging = true;
            NetworkLogging.TCPNetworkClient = client;
            NetworkBandAndChat.thisClientName = client ? "client" : "server";
            Variables.NetworkPort = port;
            MainWorker.SaveSettings();
            // Only the saved copy keeps these flags. Clearing them here stops networking from
            // running before the form starts.
            NetworkBandAndChat.NetworkFunctionsEnabled = NetworkLogging.TCPNetworkLogging = NetworkLogging.TCPNetworkClient = false;
        }

        [Fact]
        public void ServerLogsEachAddOncePassesItOnAnswersCheckAndRelaysChat()
        {
            Harness.Run(() =>
            {
                // Ports 49000 to 49499 keep this test apart from the client test, which uses 49500
                // to 49999.
                int port = 49000 + new Random().Next(500);
                Settings(false, port);
                Form1 form = Harness.Start(false);
                TcpClient peer = new TcpClient("127.0.0.1", port);
                StreamReader reader = new StreamReader(peer.GetStream());
                Harness.Pump(300);
                // On connection, the server sends a BAND message marked as coming from "server".
                Assert.Contains("<FROM>server</FROM>", Next(reader, "<TRANSACTION>BAND<"));
                Send(peer, Frame("ADD", NetworkLogging.CreateStringRecord(new VariablesQSORecord { fldCall = "K2ABC", fldSection = "ENY", fldModeContest = "CW", fldPoints = 1 })));
                // An ADD from the peer is logged and passed on in an ADD message that carries the
                // same call.
                Assert.Contains("<fldCall>K2ABC</fldCall>", Next(reader, "<TRANSACTION>ADD<"));
                Harness.Log(form, "W1AW");
                // A contact logged at the form is also sent out as an ADD.
                Assert.Contains("<fldCall>W1AW</fldCall>", Next(reader, "<TRANSACTION>ADD<"));
                Harness.WaitForSave(form);
                Harness.Call(form, "fileTimer_Tick", null, EventArgs.Empty);
                Harness.WaitForSave(form);
                // After the save and a timer tick, both contacts are in the file and the view. The
                // local entry counts as verified.
                Assert.Equal(2, MainWorker.CountRecords(MainWorker.userPathFile));
                Assert.Equal(2, form.listView1.Items.Count);
                Assert.True(form.TCPEntryVerified);
                // A bare CHECK request is answered with the record count, which is 2 here.
                Send(peer, "<BOR><NTWK><CHECK>");
                Assert.Contains("<COUNT>2</COUNT>", Next(reader, "<TRANSACTION>CHECK<"));
                Send(peer, Frame("CHAT", "hello from peer"));
                Assert.Contains("peer: hello from peer", form.formNetworkDisplay.txtChat.Text);
                form.formNetworkDisplay.txtSay.Text = "hi peer";
                // OnClick is called by name on the Say button. The typed text goes out as a chat
                // message from "server".
                Harness.Call(form.formNetworkDisplay.btnSay, "OnClick", EventArgs.Empty);
                Assert.Contains("<FROM>server</FROM>", Next(reader, "<XMLDATA>hi peer</XMLDATA>"));
                peer.Close();
                Harness.Close(form);
                // Starting the form loaded the flags back from the settings, so they are cleared
                // again here.
                NetworkBandAndChat.NetworkFunctionsEnabled = NetworkLogging.TCPNetworkLogging = false;
            });
        }

        [Fact]
        public void ClientTakesTheServersLogSendsItsAddsAndIsRefusedWhileTheServerIsDown()
        {
            Harness.Run(() =>
            {
                int port = 49500 + new Random().Next(500);
                Settings(true, port);
                // The listener must be running before Start, because the client connects while it
                // starts.
                TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, port);
                listener.Start();
                Form1 form = Harness.Start(false);
                System.Threading.Tasks.Task<TcpClient> accepted = listener.AcceptTcpClientAsync();
                // The message loop is pumped while waiting, so the form's connection work can run
                // during the accept.
                while (!accepted.IsCompleted) { Harness.Pump(50); }
                TcpClient peer = accepted.Result;
                StreamReader reader = new StreamReader(peer.GetStream());
                // The client opens with a bare CHECK, followed by a BAND message. The dialogue
                // stays empty, which shows no connection message was given.
                Assert.Equal("<BOR><NTWK><CHECK>", reader.ReadLine());
                Harness.Pump(300);
                Assert.Contains("<FROM>client</FROM>", Next(reader, "<TRANSACTION>BAND<"));
                Assert.Equal("", form.lblDialogue.Text);
                Send(peer, Frame("CHECK", "<COUNT>1</COUNT><LAST>1</LAST>"));
                // The server reports one record and the client has none, so the client asks for
                // the whole log.
                Assert.Equal("<BOR><NTWK><LOGREQUEST>", Next(reader, "LOGREQUEST"));
                Send(peer, Frame("LOG", "<REC>" + NetworkLogging.CreateStringRecord(new VariablesQSORecord { fldPrimaryKey = 1, fldCall = "K2ABC", fldSection = "ENY", fldModeContest = "CW", fldPoints = 1 }) + "</REC>"));
                // The received log is shown in the view, and the contact count becomes 1.
                Assert.Equal("K2ABC", form.listView1.Items[0].SubItems[4].Text);
                Assert.Equal("1", form.lblQSO4.Text);
                Harness.Log(form, "W1AW");
                // A client's own entry is unverified until the server echoes the ADD back, which
                // the next two lines do. The echoed contact then sits at the top of the view.
                Assert.False(form.TCPEntryVerified);
                string add = Next(reader, "<TRANSACTION>ADD<");
                Send(peer, add);
                Assert.True(form.TCPEntryVerified);
                Assert.Equal("W1AW", form.listView1.Items[0].SubItems[4].Text);
                peer.Close();
                listener.Stop();
                // With the socket closed and the listener stopped, the next log shows a message
                // that the "OK" answers. The contact is not logged, so the count stays at 2.
                Harness.Pump(500);
                Harness.Answer("OK");
                Harness.Log(form, "N3XYZ", section: "EPA");
                Assert.Equal(2, QSOList.QSOlist.Count);
                Harness.Close(form);
                NetworkBandAndChat.NetworkFunctionsEnabled = NetworkLogging.TCPNetworkLogging = NetworkLogging.TCPNetworkClient = false;
            });
        }
    }
}
