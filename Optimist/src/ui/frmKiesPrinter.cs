using System.Windows.Forms;

namespace Optimist.ui
{
    /// <summary>
    /// Choose-printer form. Printing is off in this version, so only UiFactory creates it.
    /// </summary>
    internal class frmKiesPrinter : Form
    {
        internal frmKiesPrinter()
        {
        }
    }
}
