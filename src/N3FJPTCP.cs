using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalleDor
{
    internal static class N3FJPTCP
    {
        public static void Initialize(Form form, List<Control> controls, Label dialogue, RigInterface rig)
        {
        }

        public static void Open()
        {
        }

        public static void Close()
        {
        }

        public static void UpdateAllTextboxChanges(object sender, System.EventArgs e)
        {
        }
    }

    internal static class N3FJPAPIClient
    {
        public static void AddDirect(string value)
        {
        }

        public static void CheckMasterFileForEntity(string value, Label label, string field)
        {
        }

        public static void CloseClient()
        {
        }
    }

    internal class frmN3FJPTCP : Form
    {
    }
}
