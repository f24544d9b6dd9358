using System;
using System.Drawing;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Licensing;

namespace Optimist.ui.TimeTrial
{
    /// <summary>
    /// Takes an extension code for the trial; the licence service decides on it. Closes with OK
    /// only when the code was accepted.
    /// </summary>
    internal class frmTrialExtender : Form
    {
        private Label lblCode;
        private TextBox txtCode;
        private Label lblMessage;
        private Button btnOk;
        private Button btnCancel;

        internal frmTrialExtender()
        {
            lblCode = new Label { Text = Strings.T("Verlengingscode:"), Location = new Point(12, 15), Size = new Size(100, 20) };
            txtCode = new TextBox { Name = "txtCode", Location = new Point(115, 12), Size = new Size(197, 20) };
            lblMessage = new Label { Name = "lblMessage", Location = new Point(12, 40), Size = new Size(300, 20), ForeColor = Color.Red };
            btnOk = new Button { Text = Strings.T("OK"), Location = new Point(156, 65) };
            btnCancel = new Button { Text = Strings.T("Annuleren"), DialogResult = DialogResult.Cancel, Location = new Point(237, 65) };
            btnOk.Click += new EventHandler(btnOk_Click);
            Controls.AddRange(new Control[] { lblCode, txtCode, lblMessage, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 100);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = Strings.T("Proefperiode verlengen");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (LicenseService.ExtendTrial(txtCode.Text.Trim()))
                DialogResult = DialogResult.OK;
            else
                lblMessage.Text = Strings.T("Deze code is niet geldig.");
        }
    }
}
