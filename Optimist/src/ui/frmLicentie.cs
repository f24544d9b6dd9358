using System;
using System.Drawing;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Licensing;

namespace Optimist.ui
{
    /// <summary>
    /// Takes the licence holder's name and licence key; the licence service decides on them.
    /// Closes with OK only when the key was accepted.
    /// </summary>
    internal class frmLicentie : Form
    {
        private Label lblName;
        private TextBox txtName;
        private Label lblCode;
        private TextBox txtCode;
        private Label lblMessage;
        private Button btnOk;
        private Button btnCancel;

        internal frmLicentie()
        {
            lblName = new Label { Text = Strings.T("Naam:"), Location = new Point(12, 15), Size = new Size(100, 20) };
            txtName = new TextBox { Name = "txtName", Location = new Point(115, 12), Size = new Size(197, 20) };
            lblCode = new Label { Text = Strings.T("Licentiecode:"), Location = new Point(12, 41), Size = new Size(100, 20) };
            txtCode = new TextBox { Name = "txtCode", Location = new Point(115, 38), Size = new Size(197, 20) };
            lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 66), Size = new Size(300, 20), ForeColor = Color.Red };
            btnOk = new Button { Text = Strings.T("OK"), Location = new Point(156, 91) };
            btnCancel = new Button { Text = Strings.T("Annuleren"), DialogResult = DialogResult.Cancel, Location = new Point(237, 91) };
            btnOk.Click += new EventHandler(btnOk_Click);
            Controls.AddRange(new Control[] { lblName, txtName, lblCode, txtCode, lblMessage, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 126);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Strings.T("Licentie");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (LicenseService.RegisterKey(txtName.Text.Trim(), txtCode.Text.Trim()))
                DialogResult = DialogResult.OK;
            else
                lblMessage.Text = Strings.T("Deze licentiecode is niet geldig.");
        }
    }
}
