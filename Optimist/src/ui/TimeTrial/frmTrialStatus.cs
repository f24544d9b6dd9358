using System.Drawing;
using System.Windows.Forms;
using Gettext.Cs;

namespace Optimist.ui.TimeTrial
{
    /// <summary>
    /// Tells at every start how many days of the trial are left.
    /// </summary>
    internal class frmTrialStatus : Form
    {
        private Label lblDaysLeft;
        private Button btnOk;

        internal frmTrialStatus()
        {
            lblDaysLeft = new Label { Location = new Point(12, 15), Size = new Size(300, 40) };
            btnOk = new Button { Text = Strings.T("OK"), DialogResult = DialogResult.OK, Location = new Point(237, 65) };
            Controls.AddRange(new Control[] { lblDaysLeft, btnOk });
            AcceptButton = btnOk;
            ClientSize = new Size(324, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Strings.T("Proefversie");
        }

        internal int DaysLeft
        {
            set { lblDaysLeft.Text = Strings.T("U kunt Optimist nog {0} dagen uitproberen.", value); }
        }
    }
}
