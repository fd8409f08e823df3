/*
 * Runs a line-based TCP server that lets other programs set and read tracked controls, log the
 * contact and change the rig frequency. It also holds a client that sends commands to another
 * logging program's API. The server's accept thread starts one reader thread per client, and each
 * reader runs every line on the UI thread through mainForm.Invoke, so Initialize must run before
 * Open. The clients list is shared by those threads and the UI, and each access to it locks it.
 * The settings form stores ports and host, drops the API client's connection, and opens or closes
 * the server.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The program's API: a TCP server of lines &lt;CMD&gt;&lt;NAME&gt;...&lt;/CMD&gt; (CR LF) that
    /// sets and reads the tracked boxes, logs the contact and tunes the rig, and tells every
    /// client each change of a tracked box.
    /// </summary>
    internal static class N3FJPTCP
    {
        /// <summary>
        /// Status label written by N3FJPAPIClient; it stays null until Initialize, so its users
        /// check for null first.
        /// </summary>
        public static Label Dialogue;
        private static Form1 mainForm;
        /// <summary>
        /// Controls that commands can reach by Name; Initialize replaces the reference, so later
        /// changes to the caller's list are seen here.
        /// </summary>
        private static List<Control> tracked = new List<Control>();
        private static TcpListener listener;
        /// <summary>
        /// Shared by the accept thread, every Serve thread and the UI thread, and only touched
        /// inside lock(clients).
        /// </summary>
        private static readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>
        /// The text between &lt;tag&gt; and &lt;/tag&gt;, or "".
        /// </summary>
        public static string Tag(string message, string tag)
        {
            // Only the first opening and first closing tag count. Example: message
            // "<CMD><VALUE>14.2</VALUE></CMD>" with tag "VALUE" gives start 5 and end 16, so the
            // text starts at 5+5+2 = 12 and is 16-5-5-2 = 4 characters long, which is "14.2". A
            // missing opening tag, or a missing closing tag (end = -1), gives "".
            int start = message.IndexOf("<" + tag + ">");
            int end = message.IndexOf("</" + tag + ">");
            return start < 0 || end < start ? "" : message.Substring(start + tag.Length + 2, end - start - tag.Length - 2);
        }

        /// <summary>
        /// Must run before Open, because Execute uses mainForm and tracked; the cast throws unless
        /// form is a Form1.
        /// </summary>
        public static void Initialize(Form form, List<Control> controls, Label dialogue, RigInterface rig)
        {
            mainForm = (Form1)form;
            tracked = controls;
            Dialogue = dialogue;
        }

        public static void Open()
        {
            // Stops any earlier listener and drops its clients, so the port is free for the new
            // bind and a second Open leaves no old threads serving.
            Close();
            listener = new TcpListener(System.Net.IPAddress.Any, Variables.N3FJPTCPPort);
            listener.Start();
            // The listener is passed in, so the thread keeps the one it was started for even after
            // the field is cleared; a background thread does not keep the process alive.
            new System.Threading.Thread(Accept) { IsBackground = true }.Start(listener);
        }

        private static void Accept(object server)
        {
            try
            {
                // The loop ends only when AcceptTcpClient throws, which happens when Close stops
                // this listener.
                while (true)
                {
                    TcpClient client = ((TcpListener)server).AcceptTcpClient();
                    // The client joins the list before its reader starts, so change broadcasts
                    // reach it from the start.
                    lock (clients) { clients.Add(client); }
                    new System.Threading.Thread(Serve) { IsBackground = true }.Start(client);
                }
            }
            catch (Exception)
            {
            }
        }

        private static void Serve(object connection)
        {
            TcpClient client = (TcpClient)connection;
            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(client.GetStream());
                string line;
                // ReadLine accepts CR, LF or CR LF; it returns null when the client closes the
                // connection.
                while ((line = reader.ReadLine()) != null)
                {
                    // Invoke runs Execute on the UI thread and blocks here until it returns, so
                    // controls are only touched on that thread and one client's commands run in
                    // order. An exception thrown in Execute comes back here and ends this
                    // connection.
                    string answer = (string)mainForm.Invoke((Func<string>)(() => Execute(line)));
                    if (answer.Length > 0) { Send(client, answer); }
                }
            }
            catch (Exception)
            {
            }
            // Reached on both a normal end and an error, so a finished client never stays in the
            // broadcast list.
            lock (clients) { clients.Remove(client); }
            client.Close();
        }

        /// <summary>
        /// Runs one command on the UI thread; the answer, or "".
        /// </summary>
        private static string Execute(string command)
        {
            // Find returns null for an unknown name, so UPDATE and READ of an unknown control fall
            // through and answer nothing.
            Control control = tracked.Find(c => c.Name == Tag(command, "CONTROL"));
            if (command.StartsWith("<CMD><UPDATE>") && control != null)
            {
                control.Text = Tag(command, "VALUE");
            }
            else if (command.StartsWith("<CMD><READ>") && control != null)
            {
                // Example: a control named txtCall holding K1ABC answers
                // "<CMD><READRESPONSE><CONTROL>txtCall</CONTROL><VALUE>K1ABC</VALUE></CMD>".
                return "<CMD><READRESPONSE><CONTROL>" + control.Name + "</CONTROL><VALUE>" + control.Text + "</VALUE></CMD>";
            }
            else if (command.StartsWith("<CMD><ENTER>"))
            {
                mainForm.LogTheContact();
            }
            else if (command.StartsWith("<CMD><CHANGEFREQ>"))
            {
                // The invariant culture makes a dot the decimal separator, so "14.074" parses the
                // same on any locale. A value that is not a number throws FormatException, which
                // closes this client's connection.
                RigInterface.ChangeFrequency(double.Parse(Tag(command, "VALUE"), System.Globalization.CultureInfo.InvariantCulture), true, false);
            }
            return "";
        }

        private static void Send(TcpClient client, string message)
        {
            // Lines end in CR LF, so a client reading lines splits them where this server does.
            byte[] data = System.Text.Encoding.UTF8.GetBytes(message + "\r\n");
            client.GetStream().Write(data, 0, data.Length);
        }

        /// <summary>
        /// Safe to call when nothing is open. Stopping the listener ends the accept thread, and
        /// closing each client makes its Serve loop fail and exit.
        /// </summary>
        public static void Close()
        {
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            lock (clients)
            {
                clients.ForEach(c => c.Close());
                clients.Clear();
            }
        }

        /// <summary>
        /// The sender must be a Control; its name and current text go to every client in the same
        /// CONTROL and VALUE form as a READ answer.
        /// </summary>
        public static void UpdateAllTextboxChanges(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            lock (clients)
            {
                // Iterates over a copy, so a failed client can be removed inside the loop.
                foreach (TcpClient client in clients.ToArray())
                {
                    try { Send(client, "<CMD><CHANGE><CONTROL>" + control.Name + "</CONTROL><VALUE>" + control.Text + "</VALUE></CMD>"); }
                    catch (Exception) { clients.Remove(client); }
                }
            }
        }
    }

    /// <summary>
    /// The client of another logging program's API, at the host and port of the settings.
    /// </summary>
    internal static class N3FJPAPIClient
    {
        /// <summary>
        /// One connection is reused by every Ask; it is opened on first use and set back to null
        /// whenever it fails.
        /// </summary>
        private static TcpClient client;
        private static System.IO.StreamReader reader;

        /// <summary>
        /// One command and its answer line; null while the client is off or the program is not there.
        /// </summary>
        private static string Ask(string command)
        {
            // A disabled client returns null, which callers treat the same as an unreachable
            // program.
            if (!Variables.N3FJPAPIClientEnabled)
            {
                return null;
            }
            try
            {
                // A socket that polls readable with no bytes available has been closed by the
                // peer, so it is dropped and a new one is opened below.
                if (client != null && client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0)
                {
                    CloseClient(); // the other program has closed the connection
                }
                if (client == null)
                {
                    client = new TcpClient();
                    // The connect is given 500 ms. On timeout the catch drops the client, so an
                    // unanswering host costs about half a second per call.
                    if (!client.ConnectAsync(Variables.N3FJPAPIClientHost, Variables.N3FJPAPIClientPort).Wait(500)) { throw new TimeoutException(); }
                    // A read with no answer within 2000 ms throws, and the catch returns null.
                    client.ReceiveTimeout = 2000;
                    reader = new System.IO.StreamReader(client.GetStream());
                }
                byte[] data = System.Text.Encoding.UTF8.GetBytes(command + "\r\n");
                client.GetStream().Write(data, 0, data.Length);
                // Each command is expected to get exactly one answer line, read in order.
                string answer = reader.ReadLine();
                // A null line means the peer closed, so the next Ask reconnects; null is still
                // returned.
                if (answer == null) { CloseClient(); }
                return answer;
            }
            catch (Exception)
            {
                CloseClient();
                return null;
            }
        }

        /// <summary>
        /// Sends the whole log ("TRUE"), else the last contact, and tells how many were taken.
        /// </summary>
        public static void AddDirect(string value)
        {
            int taken = 0;
            // Example: with 5 contacts and any value but "TRUE", GetRange(4, 1) picks only the
            // last one. With 0 contacts it is GetRange(0, 0), so nothing is sent. The match on
            // "TRUE" is case-sensitive.
            List<VariablesQSORecord> records = value == "TRUE" ? QSOList.QSOlist : QSOList.QSOlist.GetRange(Math.Max(0, QSOList.QSOlist.Count - 1), Math.Min(1, QSOList.QSOlist.Count));
            foreach (VariablesQSORecord qso in records)
            {
                string answer = Ask("<CMD><ADD><XMLDATA>" + NetworkLogging.CreateStringRecord(qso) + "</XMLDATA></CMD>");
                // The first failed send stops the loop. Example: after 3 accepted out of 10, the
                // label reads "...; 3 of 10 contacts were taken."
                if (answer == null)
                {
                    if (N3FJPTCP.Dialogue != null) { N3FJPTCP.Dialogue.Text = "Unable to reach the other program's API at " + Variables.N3FJPAPIClientHost + ":" + Variables.N3FJPAPIClientPort + "; " + taken + " of " + records.Count + " contacts were taken."; }
                    return;
                }
                // Only an answer whose VALUE is exactly TRUE is counted; any other answer still
                // moves on to the next contact.
                if (N3FJPTCP.Tag(answer, "VALUE") == "TRUE") { taken++; }
            }
            // With no contacts and no earlier connection, client is null, so no summary replaces
            // the label.
            if (N3FJPTCP.Dialogue != null && client != null)
            {
                N3FJPTCP.Dialogue.Text = taken + " of " + records.Count + " contacts were taken by the other program.";
            }
        }

        public static void CheckMasterFileForEntity(string value, Label label, string field)
        {
            // An empty value sends no query at all.
            if (value.Length == 0) { return; }
            string answer = Ask("<CMD><CHECK><FIELD>" + field + "</FIELD><VALUE>" + value + "</VALUE></CMD>");
            // Only an explicit FALSE changes the label; no answer, or any other answer, leaves it
            // as it was.
            if (answer != null && N3FJPTCP.Tag(answer, "VALUE") == "FALSE")
            {
                label.Text = value + " is new: never worked before!";
            }
        }

        public static void CloseClient()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }
    }

    internal class frmN3FJPTCP : Form
    {
        internal CheckBox chkServer = new CheckBox { Text = "API server on, port:", Bounds = new System.Drawing.Rectangle(12, 12, 170, 24) };
        internal TextBox txtServerPort = new TextBox { Bounds = new System.Drawing.Rectangle(190, 12, 80, 24) };
        internal CheckBox chkClient = new CheckBox { Text = "API client on, host and port:", Bounds = new System.Drawing.Rectangle(12, 46, 230, 24) };
        internal TextBox txtClientHost = new TextBox { Bounds = new System.Drawing.Rectangle(12, 76, 170, 24) };
        internal TextBox txtClientPort = new TextBox { Bounds = new System.Drawing.Rectangle(190, 76, 80, 24) };

        public frmN3FJPTCP()
        {
            Window.Setup(this, "Application Program Interface", 290, 150);
            chkServer.Checked = Variables.N3FJPTCPEnabled;
            txtServerPort.Text = Variables.N3FJPTCPPort.ToString();
            chkClient.Checked = Variables.N3FJPAPIClientEnabled;
            txtClientHost.Text = Variables.N3FJPAPIClientHost;
            txtClientPort.Text = Variables.N3FJPAPIClientPort.ToString();
            // When the form is shown as a dialog, the OK result closes it after the Click handler
            // has run Apply.
            Button apply = new Button { Text = "Apply", DialogResult = DialogResult.OK, Bounds = new System.Drawing.Rectangle(190, 112, 80, 28) };
            apply.Click += (sender, e) => Apply();
            Controls.AddRange(new Control[] { chkServer, txtServerPort, chkClient, txtClientHost, txtClientPort, apply });
        }

        internal void Apply()
        {
            Variables.N3FJPTCPEnabled = chkServer.Checked;
            // A port that is not a number throws here, after the server flag is already stored,
            // and nothing later in Apply runs.
            Variables.N3FJPTCPPort = Int32.Parse(txtServerPort.Text);
            Variables.N3FJPAPIClientEnabled = chkClient.Checked;
            Variables.N3FJPAPIClientHost = txtClientHost.Text;
            Variables.N3FJPAPIClientPort = Int32.Parse(txtClientPort.Text);
            // Dropping the connection makes the next Ask reconnect to the new host and port.
            N3FJPAPIClient.CloseClient();
            // Open closes first, so an enabled server also rebinds to a changed port.
            if (Variables.N3FJPTCPEnabled) { N3FJPTCP.Open(); } else { N3FJPTCP.Close(); }
            MainWorker.SaveSettings();
        }
    }
}
