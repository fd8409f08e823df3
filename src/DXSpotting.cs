using System.Windows.Forms;

namespace ZalleDor
{
    internal class TelnetWorker
    {
        public bool TelnetEnabled()
        {
            return false;
        }

        public int TelnetDXDataSource()
        {
            return 0;
        }

        public bool TelnetKeepAliveEnabled()
        {
            return false;
        }

        public void IncrementKeepAliveCounter()
        {
        }

        public void StartDXSpottingFormInvisibly()
        {
        }

        public void OpenTelnet()
        {
        }

        public void CloseTelnet()
        {
        }
    }

    internal static class DXFiltering
    {
        public static bool JumpToNextDXSpotOnEntry = false;
    }

    internal static class ResizeDXSpotting
    {
        public static Form f;
        public static ListView c;

        public static void ResizeForDXSpotting()
        {
        }
    }

    internal class frmBandMap : Form
    {
        public frmBandMap(TextBox call, TextBox frequency, TextBox date, TextBox timeOn, TextBox band, TextBox mode, TextBox name, TextBox comments, TextBox state, TextBox county)
        {
        }
    }

    internal class frmDXSpottingGraph2 : Form
    {
    }
}
