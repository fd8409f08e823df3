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

        /// <summary>
        /// Every field of a record as &lt;fldName&gt;value&lt;/fldName&gt;.
        /// </summary>
        public static string CreateStringRecord(VariablesQSORecord qso)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (System.Reflection.FieldInfo field in VariablesQSORecord.Fields)
            {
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
                string value = System.Net.WebUtility.HtmlDecode(N3FJPTCP.Tag(text, field.Name));
                field.SetValue(qso, field.FieldType == typeof(string) ? value : System.Convert.ChangeType(value.Length > 0 ? value : "0", field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
            return qso;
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
