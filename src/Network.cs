/*
 * Links stations over TCP in one of two roles, chosen by NetworkLogging.TCPNetworkClient. As
 * server it accepts stations and reads each one on its own thread; as client it connects to
 * ServerName and retries once a second after any drop. Every received line, and every connection,
 * is reported through events raised on network threads, so handlers must move to the UI thread
 * before touching controls. StartService reads the settings when it starts, and it stops any
 * running service first. NetworkLogging turns a record into tagged text and back, using reflection
 * over VariablesQSORecord.Fields and N3FJPTCP.Tag. The form edits these settings, shows stations
 * and chat, and only hides when the user closes it.
 */
using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// The TCP link between stations: the server listens on Variables.NetworkPort, a client
    /// connects to ServerName there, and again whenever the link drops. A message is a line.
    /// </summary>
    public class NetworkBandAndChat
    {
        /// <summary>
        /// Host that the client role connects to, with loopback as the default.
        /// </summary>
        public static string ServerName = "127.0.0.1";
        public static string thisClientName = System.Net.Dns.GetHostName();
        /// <summary>
        /// While false, StartService stops everything and starts nothing.
        /// </summary>
        public static bool NetworkFunctionsEnabled = false;

        /// <summary>
        /// Raised, on a network thread, with each message and the client it came from (null for
        /// the server's own ADD or for what a client receives).
        /// </summary>
        public event System.Action<string, System.Net.Sockets.TcpClient> MessageReceived;

        /// <summary>
        /// Raised, on a network thread, when a client has connected to the server, at either end.
        /// </summary>
        public event System.Action Connected;

        private System.Net.Sockets.TcpListener listener;
        /// <summary>
        /// Server-side connections, shared by the accept thread, the reader threads and senders,
        /// and only used inside lock(clients).
        /// </summary>
        private readonly System.Collections.Generic.List<System.Net.Sockets.TcpClient> clients = new System.Collections.Generic.List<System.Net.Sockets.TcpClient>();
        /// <summary>
        /// Client-side connection to the server; it is null while disconnected and read from other
        /// threads through a local copy.
        /// </summary>
        private System.Net.Sockets.TcpClient server;
        /// <summary>
        /// Volatile, so the Connect loop on its own thread sees StopService's false.
        /// </summary>
        private volatile bool running;

        public void StartService()
        {
            StopService();
            if (!NetworkFunctionsEnabled) { return; }
            // Set before the threads start; otherwise the Connect loop would exit at once.
            running = true;
            if (!NetworkLogging.TCPNetworkClient)
            {
                listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, Variables.NetworkPort);
                listener.Start();
                // A local copy keeps this thread on its own listener after the field is cleared or
                // replaced. When that listener stops, AcceptTcpClient throws and the thread ends.
                System.Net.Sockets.TcpListener accepting = listener;
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            System.Net.Sockets.TcpClient client = accepting.AcceptTcpClient();
                            lock (clients) { clients.Add(client); }
                            // The client is declared inside the loop, so each closure gets its
                            // own. It is passed both as the stream and as the sender, so handlers
                            // can answer that station.
                            new System.Threading.Thread(() => Read(client, client)) { IsBackground = true }.Start();
                            if (Connected != null) { Connected(); }
                        }
                    }
                    catch (System.Exception) { }
                }) { IsBackground = true }.Start();
            }
            else
            {
                new System.Threading.Thread(Connect) { IsBackground = true }.Start();
            }
        }

        private void Connect()
        {
            while (running)
            {
                try
                {
                    // The constructor connects synchronously and throws if the server cannot be
                    // reached; the catch then leads to the one-second wait and a retry.
                    System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient(ServerName, Variables.NetworkPort);
                    server = client;
                    // Every new connection first sends the CHECK message, before Connected is
                    // raised.
                    SendFromClientToServer("<BOR><NTWK><CHECK>");
                    if (Connected != null) { Connected(); }
                    // Blocks until the link drops; the null sender marks lines as coming from the
                    // server.
                    Read(client, null);
                }
                catch (System.Exception) { }
                // Clearing server makes ClientConnectionStatus report false and
                // SendFromClientToServer skip sending until the next connect succeeds.
                server = null;
                System.Threading.Thread.Sleep(1000);
            }
        }

        private void Read(System.Net.Sockets.TcpClient client, System.Net.Sockets.TcpClient from)
        {
            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(client.GetStream());
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (MessageReceived != null) { MessageReceived(line, from); }
                }
            }
            catch (System.Exception) { }
            // In the client role this connection is not in the list, so the removal changes
            // nothing.
            lock (clients) { clients.Remove(client); }
            client.Close();
        }

        public static void Send(System.Net.Sockets.TcpClient client, string message)
        {
            try
            {
                // Messages end in LF only; ReadLine at the other end accepts that as well as CR
                // LF.
                byte[] data = System.Text.Encoding.UTF8.GetBytes(message + "\n");
                client.GetStream().Write(data, 0, data.Length);
            }
            catch (System.Exception)
            {
                // Closing a failed connection makes its Read thread end, and that thread removes
                // it from the list.
                client.Close();
            }
        }

        public void Broadcast(string message)
        {
            lock (clients)
            {
                // A copy is iterated, and Send swallows its own failures, so one dead station does
                // not stop the rest.
                foreach (System.Net.Sockets.TcpClient client in clients.ToArray()) { Send(client, message); }
            }
        }

        /// <summary>
        /// The server's own ADD is handled as one from a client (logged, then passed to every
        /// client); anything else goes to every client.
        /// </summary>
        public void SendFromServerToClients(string message)
        {
            // Example: a server-side message containing <TRANSACTION>ADD</TRANSACTION> goes only
            // to the MessageReceived handlers, with a null sender, the same as an ADD that a
            // client sent. Without a handler it is broadcast instead.
            if (message.Contains("<TRANSACTION>ADD</TRANSACTION>") && MessageReceived != null)
            {
                MessageReceived(message, null);
            }
            else
            {
                Broadcast(message);
            }
        }

        public void SendFromClientToServer(string message)
        {
            // Copied first, because the Connect thread may set the field to null between the check
            // and the send.
            System.Net.Sockets.TcpClient client = server;
            if (client != null) { Send(client, message); }
        }

        public bool ClientConnectionStatus()
        {
            // Always true in the server role; in the client role it is true only while connected.
            return !NetworkLogging.TCPNetworkClient || server != null;
        }

        public void StopService()
        {
            running = false;
            if (listener != null) { listener.Stop(); listener = null; }
            // Closing the connection ends the Read that Connect is blocked on; the loop then sees
            // running false after its one-second wait and exits.
            if (server != null) { server.Close(); }
            lock (clients)
            {
                clients.ForEach(c => c.Close());
                clients.Clear();
            }
        }
    }

    internal static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;
        /// <summary>
        /// Chooses the role in StartService: true connects to ServerName, false listens on
        /// Variables.NetworkPort.
        /// </summary>
        public static bool TCPNetworkClient = false;

        /// <summary>
        /// Every field of a record as &lt;fldName&gt;value&lt;/fldName&gt;.
        /// </summary>
        public static string CreateStringRecord(VariablesQSORecord qso)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (System.Reflection.FieldInfo field in VariablesQSORecord.Fields)
            {
                // Values are converted with the invariant culture and escaped, so markup
                // characters cannot break the tags. Example: a field x holding A&B is written as
                // <x>A&amp;B</x>, and a null value is written as empty.
                text.Append("<" + field.Name + ">" + System.Security.SecurityElement.Escape(System.Convert.ToString(field.GetValue(qso), System.Globalization.CultureInfo.InvariantCulture)) + "</" + field.Name + ">");
            }
            return text.ToString();
        }

        /// <summary>
        /// The record that CreateStringRecord wrote.
        /// </summary>
        public static VariablesQSORecord ReadStringRecord(string text)
        {
            VariablesQSORecord qso = new VariablesQSORecord();
            foreach (System.Reflection.FieldInfo field in VariablesQSORecord.Fields)
            {
                // A field whose tags are missing reads as "" and so gets its empty or zero value.
                string value = System.Net.WebUtility.HtmlDecode(N3FJPTCP.Tag(text, field.Name));
                // A non-string field with empty text is given "0", so an int field missing from
                // the text becomes 0 instead of failing to convert.
                field.SetValue(qso, field.FieldType == typeof(string) ? value : System.Convert.ChangeType(value.Length > 0 ? value : "0", field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
            return qso;
        }
    }

    /// <summary>
    /// The network settings, the stations with their band and mode, and the chat.
    /// </summary>
    public class frmNetwork : Form
    {
        internal CheckBox chkNetwork = new CheckBox { Text = "Network functions on", Bounds = new System.Drawing.Rectangle(8, 8, 200, 22) };
        internal CheckBox chkLogging = new CheckBox { Text = "TCP logging on", Bounds = new System.Drawing.Rectangle(210, 8, 150, 22) };
        internal CheckBox chkClient = new CheckBox { Text = "This station is a client", Bounds = new System.Drawing.Rectangle(8, 34, 200, 22) };
        internal TextBox txtServer = new TextBox { Bounds = new System.Drawing.Rectangle(210, 34, 150, 22) };
        internal TextBox txtPort = new TextBox { Bounds = new System.Drawing.Rectangle(370, 34, 70, 22) };
        internal TextBox txtName = new TextBox { Bounds = new System.Drawing.Rectangle(210, 60, 150, 22) };
        internal Button btnApply = new Button { Text = "Apply", Bounds = new System.Drawing.Rectangle(370, 58, 70, 26) };
        internal ListView lvStations = new ListView { View = View.Details, Bounds = new System.Drawing.Rectangle(8, 92, 432, 110) };
        internal TextBox txtChat = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Bounds = new System.Drawing.Rectangle(8, 208, 432, 130) };
        internal TextBox txtSay = new TextBox { Bounds = new System.Drawing.Rectangle(8, 344, 352, 24) };
        internal Button btnSay = new Button { Text = "Send", Bounds = new System.Drawing.Rectangle(370, 342, 70, 26) };

        public frmNetwork()
        {
            Window.Setup(this, "Network", 448, 376);
            chkNetwork.Checked = NetworkBandAndChat.NetworkFunctionsEnabled;
            chkLogging.Checked = NetworkLogging.TCPNetworkLogging;
            chkClient.Checked = NetworkLogging.TCPNetworkClient;
            txtServer.Text = NetworkBandAndChat.ServerName;
            txtPort.Text = Variables.NetworkPort.ToString();
            txtName.Text = NetworkBandAndChat.thisClientName;
            lvStations.Columns.Add("Station", 200);
            lvStations.Columns.Add("Band", 100);
            lvStations.Columns.Add("Mode", 100);
            Controls.AddRange(new Control[] { chkNetwork, chkLogging, chkClient, txtServer, txtPort, new Label { Text = "This station's name:", Bounds = new System.Drawing.Rectangle(8, 63, 200, 20) }, txtName, btnApply, lvStations, txtChat, txtSay, btnSay });
            AcceptButton = btnSay;
        }

        public void ShowStation(string name, string band, string mode)
        {
            // Items are keyed by station name, so a station seen again updates its row instead of
            // adding another. Like every method of this form, it must run on the UI thread.
            ListViewItem item = lvStations.Items.ContainsKey(name) ? lvStations.Items[name] : lvStations.Items.Add(name, name, 0);
            // Makes sure the band and mode cells exist before they are written.
            while (item.SubItems.Count < 3) { item.SubItems.Add(""); }
            item.SubItems[1].Text = band;
            item.SubItems[2].Text = mode;
        }

        public void ShowChat(string name, string text)
        {
            // Each message is one line, in the form "name: text".
            txtChat.AppendText(name + ": " + text + "\r\n");
        }

        public void ApplySettings()
        {
            NetworkBandAndChat.NetworkFunctionsEnabled = chkNetwork.Checked;
            NetworkLogging.TCPNetworkLogging = chkLogging.Checked;
            NetworkLogging.TCPNetworkClient = chkClient.Checked;
            NetworkBandAndChat.ServerName = txtServer.Text;
            // A port that is not a number throws here, after the earlier settings are already
            // stored, and nothing is saved.
            Variables.NetworkPort = System.Int32.Parse(txtPort.Text);
            NetworkBandAndChat.thisClientName = txtName.Text;
            MainWorker.SaveSettings();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A user close only hides the form, so the station list and chat survive and it can be
            // shown again; other close reasons go ahead normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// The value last asked for, which can differ from the base property while the form is
        /// hidden.
        /// </summary>
        private bool showInTaskbar = true;

        /// <summary>
        /// Mono makes the window anew, and shows it, when ShowInTaskbar changes, even while the
        /// form is hidden; a change made while hidden waits until the form shows.
        /// </summary>
        public new bool ShowInTaskbar
        {
            get { return showInTaskbar; }
            set
            {
                showInTaskbar = value;
                // Before a handle exists, setting the base property creates no window, so it is
                // applied at once.
                if (Visible || !IsHandleCreated) { base.ShowInTaskbar = value; }
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            // Applies a value that was asked for while hidden, now that the form is showing.
            if (Visible) { base.ShowInTaskbar = showInTaskbar; }
            base.OnVisibleChanged(e);
        }
    }
}
