using System.Windows.Forms;

namespace ZalleDor
{
    public class NetworkBandAndChat
    {
        public static string ServerName = "127.0.0.1";
        public static string thisClientName = System.Net.Dns.GetHostName();
        public static bool NetworkFunctionsEnabled = false;

        public void SendFromServerToClients(string message)
        {
        }

        public void SendFromClientToServer(string message)
        {
        }

        public bool ClientConnectionStatus()
        {
            return false;
        }

        public void StopService()
        {
        }
    }

    internal static class NetworkLogging
    {
        public static bool TCPNetworkLogging = false;
        public static bool TCPNetworkClient = false;

        public static string CreateStringRecord(VariablesQSORecord qso)
        {
            return "";
        }
    }

    public class frmNetwork : Form
    {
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
                if (Visible || !IsHandleCreated) { base.ShowInTaskbar = value; }
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            if (Visible) { base.ShowInTaskbar = showInTaskbar; }
            base.OnVisibleChanged(e);
        }
    }
}
