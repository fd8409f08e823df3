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
    }
}
