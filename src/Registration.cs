using System.Windows.Forms;

namespace ZalleDor
{
    internal class frmSplash : Form
    {
    }

    internal class frmFENVIDEXLogo : Form
    {
    }
}
