/*
 * A Windows Forms dialog that shows a page-settings object in its controls and writes the edited
 * values back into the same object when Ok is clicked. The caller sets PrinterName first, which
 * reads that printer's paper sizes and trays into the two drop-down lists and selects the printer
 * defaults. Setting PageSettings then copies orientation, the margins (converted to display units)
 * and the chosen names onto the controls. Clicking Ok runs SetResult, which converts the margins
 * back to millimetres. Cancel runs no handler, so the object is left as it was. All texts are
 * translated through Gettext when the form loads.
 */
namespace Optimist.ui.Printing
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;
    using Gettext.Cs;

    /// <summary>
    /// This dialog edits an OptimistPageSettings in place. It covers orientation, the four margins,
    /// and the paper size and tray, chosen by name from the lists of the printer named in
    /// PrinterName.
    /// </summary>
    internal class frmPageSetting : Form
    {
        /// <summary>
        /// The caller's object itself, not a copy, so SetResult changes are visible to whoever
        /// passed it in.
        /// </summary>
        private OptimistPageSettings m_pageSettings;
        /// <summary>
        /// True shows margins in millimetres; false shows them in inches.
        /// </summary>
        private bool _isMetricUI;
        private string _printerName;
        /// <summary>
        /// Replaced on every PrinterName assignment and used only to fill the two lists.
        /// </summary>
        private PrinterSettings _printerSettings;
        private IContainer components;
        private Label lblPapier;
        private Label lblFormaat;
        private ComboBox cmbFormaat;
        private Label lblBron;
        private ComboBox cmbSource;
        private Label lblOrientatie;
        private RadioButton rbStaand;
        private RadioButton rbLiggend;
        private Label lblMarges;
        private Label lblLinks;
        private optNumericTextBox txtLinks;
        private optNumericTextBox txtRechts;
        private Label lblRechts;
        private optNumericTextBox txtBoven;
        private Label lblBoven;
        private optNumericTextBox txtOnder;
        private Label lblOnder;
        private Button btnOk;
        private Button btnCancel;

        internal frmPageSetting()
        {
            this.InitializeComponent();
            // This is decided once per dialog from the current culture's region. A culture change
            // after construction does not switch the margin units.
            this._isMetricUI = new RegionInfo(Thread.CurrentThread.CurrentCulture.LCID).IsMetric;
        }

        /// <summary>
        /// This selects the tray whose name equals the printer default. If nothing matches, nothing
        /// is selected and SetResult then stores null. An empty list disables the box.
        /// </summary>
        private void FillSources(PrinterSettings settings)
        {
            this.cmbSource.Items.Clear();
            foreach (PaperSource source in settings.PaperSources)
            {
                this.cmbSource.Items.Add(source.SourceName);
                if (source.SourceName == settings.DefaultPageSettings.PaperSource.SourceName)
                {
                    this.cmbSource.SelectedItem = source.SourceName;
                }
            }
            this.cmbSource.Enabled = this.cmbSource.Items.Count != 0;
        }

        /// <summary>
        /// Works like FillSources, but for paper sizes: the name equal to the printer default is
        /// selected. If no name matches, nothing is selected and SetResult stores null as
        /// PaperSizeName.
        /// </summary>
        private void FillPapersizes(PrinterSettings settings)
        {
            this.cmbFormaat.Items.Clear();
            foreach (PaperSize size in settings.PaperSizes)
            {
                this.cmbFormaat.Items.Add(size.PaperName);
                if (size.PaperName == settings.DefaultPageSettings.PaperSize.PaperName)
                {
                    this.cmbFormaat.SelectedItem = size.PaperName;
                }
            }
            this.cmbFormaat.Enabled = this.cmbFormaat.Items.Count != 0;
        }

        /// <summary>
        /// The name must match exactly, including case. An unknown name leaves the current
        /// selection, the printer default, in place.
        /// </summary>
        private void SetSource(string source)
        {
            foreach (object item in this.cmbSource.Items)
            {
                if (item.ToString() == source)
                {
                    this.cmbSource.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Works like SetSource, but for the paper list. A null or unknown name keeps the printer
        /// default selected.
        /// </summary>
        private void SetPaperSize(string size)
        {
            foreach (object item in this.cmbFormaat.Items)
            {
                if (item.ToString() == size)
                {
                    this.cmbFormaat.SelectedItem = item;
                    break;
                }
            }
        }

        /// <summary>
        /// Set PrinterName first. SetForm can only select names already in the lists, and setting
        /// PrinterName later refills them and reselects the printer defaults.
        /// </summary>
        internal OptimistPageSettings PageSettings
        {
            get
            {
                return this.m_pageSettings;
            }
            set
            {
                this.m_pageSettings = value;
                this.SetForm(this.m_pageSettings);
            }
        }

        /// <summary>
        /// The settings argument must not be null, because its properties are read directly.
        /// </summary>
        private void SetForm(OptimistPageSettings settings)
        {
            if (settings.Landscape)
            {
                this.rbLiggend.Checked = true;
            }
            else
            {
                this.rbStaand.Checked = true;
            }
            // Stored millimetres are shown in display units, so on an inch UI a margin of 25.4 mm
            // appears as 1.
            this.txtBoven.Value = this.ToUiUnits(settings.MarginTop);
            this.txtOnder.Value = this.ToUiUnits(settings.MarginBottom);
            this.txtLinks.Value = this.ToUiUnits(settings.MarginLeft);
            this.txtRechts.Value = this.ToUiUnits(settings.MarginRight);
            // Paper and tray come last and only match names already loaded by PrinterName.
            this.SetPaperSize(settings.PaperSizeName);
            this.SetSource(settings.PaperSourceName);
        }

        /// <summary>
        /// An exception from SetResult goes to OptimFout.Afhandelen. Any values SetResult wrote
        /// before the exception stay changed on the object passed in through PageSettings.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.SetResult(this.PageSettings);
                base.DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                OptimFout.Afhandelen(exception);
            }
        }

        /// <summary>
        /// Fields are written one at a time, so an exception partway leaves the earlier ones
        /// updated.
        /// </summary>
        private void SetResult(OptimistPageSettings settings)
        {
            settings.Landscape = this.rbLiggend.Checked;
            settings.MarginTop = this.FromUiUnits(this.txtBoven.Value);
            settings.MarginBottom = this.FromUiUnits(this.txtOnder.Value);
            settings.MarginLeft = this.FromUiUnits(this.txtLinks.Value);
            settings.MarginRight = this.FromUiUnits(this.txtRechts.Value);
            // The lists hold only the name strings added by the Fill methods. The cast therefore
            // gives either a name or null when nothing is selected.
            settings.PaperSourceName = (string) this.cmbSource.SelectedItem;
            settings.PaperSizeName = (string) this.cmbFormaat.SelectedItem;
        }

        /// <summary>
        /// The inverse of FromUiUnits: on an inch UI, 12.7 mm becomes 0.5.
        /// </summary>
        private double ToUiUnits(double millimetres)
        {
            double uiValue;
            if (this._isMetricUI)
            {
                uiValue = millimetres;
            }
            else
            {
                // One inch is 25.4 mm.
                uiValue = millimetres / 25.4;
            }
            return uiValue;
        }

        /// <summary>
        /// Margins are stored in millimetres, so inch input is multiplied by 25.4 (0.5 in becomes
        /// 12.7 mm). Metric input passes through unchanged.
        /// </summary>
        private double FromUiUnits(double uiValue)
        {
            double millimetres;
            if (this._isMetricUI)
            {
                millimetres = uiValue;
            }
            else
            {
                millimetres = uiValue * 25.4;
            }
            return millimetres;
        }

        /// <summary>
        /// Assigning a name discards any earlier list selections and reselects that printer's
        /// defaults.
        /// </summary>
        internal string PrinterName
        {
            get
            {
                return this._printerName;
            }
            set
            {
                this._printerName = value;
                // A new PrinterSettings is built for each name, so the lists reflect only the
                // printer just named.
                this._printerSettings = new PrinterSettings();
                this._printerSettings.PrinterName = this._printerName;
                this.FillPapersizes(this._printerSettings);
                this.FillSources(this._printerSettings);
            }
        }

     
        /// <summary>
        /// Disposes the components container only when it exists; the child controls are released
        /// by the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds and lays out the controls. Both buttons carry DialogResult values, and btnOk also
        /// runs btnOk_Click. The four margin boxes accept negative values with two decimals.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPageSetting));
            this.lblPapier = new Label();
            this.lblFormaat = new Label();
            this.cmbFormaat = new ComboBox();
            this.lblBron = new Label();
            this.cmbSource = new ComboBox();
            this.lblOrientatie = new Label();
            this.rbStaand = new RadioButton();
            this.rbLiggend = new RadioButton();
            this.lblMarges = new Label();
            this.lblLinks = new Label();
            this.txtLinks = new optNumericTextBox();
            this.txtRechts = new optNumericTextBox();
            this.lblRechts = new Label();
            this.txtBoven = new optNumericTextBox();
            this.lblBoven = new Label();
            this.txtOnder = new optNumericTextBox();
            this.lblOnder = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            base.SuspendLayout();
            this.lblPapier.AutoSize = true;
            this.lblPapier.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblPapier.Location = new Point(6, 6);
            this.lblPapier.Name = "lblPapier";
            this.lblPapier.Size = new Size(0x2b, 13);
            this.lblPapier.TabIndex = 0;
            this.lblPapier.Text = "Papier";
            this.lblFormaat.AutoSize = true;
            this.lblFormaat.Location = new Point(15, 0x19);
            this.lblFormaat.Margin = new Padding(3, 3, 3, 0);
            this.lblFormaat.Name = "lblFormaat";
            this.lblFormaat.Size = new Size(0x2d, 13);
            this.lblFormaat.TabIndex = 1;
            this.lblFormaat.Text = "Formaat";
            this.cmbFormaat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFormaat.FormattingEnabled = true;
            this.cmbFormaat.Location = new Point(100, 0x16);
            this.cmbFormaat.Name = "cmbFormaat";
            this.cmbFormaat.Size = new Size(0xe2, 0x15);
            this.cmbFormaat.TabIndex = 2;
            this.lblBron.AutoSize = true;
            this.lblBron.Location = new Point(15, 0x34);
            this.lblBron.Name = "lblBron";
            this.lblBron.Size = new Size(0x1d, 13);
            this.lblBron.TabIndex = 3;
            this.lblBron.Text = "Bron";
            this.cmbSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSource.FormattingEnabled = true;
            this.cmbSource.Location = new Point(100, 0x31);
            this.cmbSource.Name = "cmbSource";
            this.cmbSource.Size = new Size(0xe2, 0x15);
            this.cmbSource.TabIndex = 4;
            this.lblOrientatie.AutoSize = true;
            this.lblOrientatie.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblOrientatie.Location = new Point(6, 0x57);
            this.lblOrientatie.Name = "lblOrientatie";
            this.lblOrientatie.Size = new Size(0x3e, 13);
            this.lblOrientatie.TabIndex = 5;
            this.lblOrientatie.Text = "Orientatie";
            this.rbStaand.AutoSize = true;
            this.rbStaand.Location = new Point(0x12, 0x67);
            this.rbStaand.Name = "rbStaand";
            this.rbStaand.Size = new Size(0x3b, 0x11);
            this.rbStaand.TabIndex = 6;
            this.rbStaand.TabStop = true;
            this.rbStaand.Text = "Staand";
            this.rbStaand.UseVisualStyleBackColor = true;
            this.rbLiggend.AutoSize = true;
            this.rbLiggend.Location = new Point(0x12, 0x7e);
            this.rbLiggend.Name = "rbLiggend";
            this.rbLiggend.Size = new Size(0x3f, 0x11);
            this.rbLiggend.TabIndex = 7;
            this.rbLiggend.TabStop = true;
            this.rbLiggend.Text = "Liggend";
            this.rbLiggend.UseVisualStyleBackColor = true;
            this.lblMarges.AutoSize = true;
            this.lblMarges.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold);
            this.lblMarges.Location = new Point(0x61, 0x57);
            this.lblMarges.Name = "lblMarges";
            this.lblMarges.Size = new Size(0x30, 13);
            this.lblMarges.TabIndex = 8;
            this.lblMarges.Text = "Marges";
            this.lblLinks.AutoSize = true;
            this.lblLinks.Location = new Point(0x6f, 0x69);
            this.lblLinks.Name = "lblLinks";
            this.lblLinks.Size = new Size(0x20, 13);
            this.lblLinks.TabIndex = 9;
            this.lblLinks.Text = "Links";
            this.txtLinks.AllowNegative = true;
            this.txtLinks.Integer = false;
            this.txtLinks.Location = new Point(0xa3, 0x66);
            this.txtLinks.MaxLength = 9;
            this.txtLinks.Name = "txtLinks";
            this.txtLinks.Precision = 2;
            this.txtLinks.ShowTrailingZeros = false;
            this.txtLinks.Size = new Size(0x2d, 20);
            this.txtLinks.TabIndex = 10;
            this.txtLinks.Value = 0.0;
            this.txtRechts.AllowNegative = true;
            this.txtRechts.Integer = false;
            this.txtRechts.Location = new Point(280, 0x66);
            this.txtRechts.MaxLength = 9;
            this.txtRechts.Name = "txtRechts";
            this.txtRechts.Precision = 2;
            this.txtRechts.ShowTrailingZeros = false;
            this.txtRechts.Size = new Size(0x2d, 20);
            this.txtRechts.TabIndex = 12;
            this.txtRechts.Value = 0.0;
            this.lblRechts.AutoSize = true;
            this.lblRechts.Location = new Point(0xe4, 0x69);
            this.lblRechts.Name = "lblRechts";
            this.lblRechts.Size = new Size(0x29, 13);
            this.lblRechts.TabIndex = 11;
            this.lblRechts.Text = "Rechts";
            this.txtBoven.AllowNegative = true;
            this.txtBoven.Integer = false;
            this.txtBoven.Location = new Point(0xa3, 0x7d);
            this.txtBoven.MaxLength = 9;
            this.txtBoven.Name = "txtBoven";
            this.txtBoven.Precision = 2;
            this.txtBoven.ShowTrailingZeros = false;
            this.txtBoven.Size = new Size(0x2d, 20);
            this.txtBoven.TabIndex = 14;
            this.txtBoven.Value = 0.0;
            this.lblBoven.AutoSize = true;
            this.lblBoven.Location = new Point(0x6f, 0x80);
            this.lblBoven.Name = "lblBoven";
            this.lblBoven.Size = new Size(0x26, 13);
            this.lblBoven.TabIndex = 13;
            this.lblBoven.Text = "Boven";
            this.txtOnder.AllowNegative = true;
            this.txtOnder.Integer = false;
            this.txtOnder.Location = new Point(280, 0x7d);
            this.txtOnder.MaxLength = 9;
            this.txtOnder.Name = "txtOnder";
            this.txtOnder.Precision = 2;
            this.txtOnder.ShowTrailingZeros = false;
            this.txtOnder.Size = new Size(0x2d, 20);
            this.txtOnder.TabIndex = 0x10;
            this.txtOnder.Value = 0.0;
            this.lblOnder.AutoSize = true;
            this.lblOnder.Location = new Point(0xe4, 0x80);
            this.lblOnder.Name = "lblOnder";
            this.lblOnder.Size = new Size(0x24, 13);
            this.lblOnder.TabIndex = 15;
            this.lblOnder.Text = "Onder";
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(0xa3, 0x9d);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(0x4b, 0x17);
            this.btnOk.TabIndex = 0x11;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(250, 0x9d);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 0x12;
            this.btnCancel.Text = "Annuleer";
            this.btnCancel.UseVisualStyleBackColor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x14c, 0xba);
            base.ControlBox = false;
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOk);
            base.Controls.Add(this.txtOnder);
            base.Controls.Add(this.lblOnder);
            base.Controls.Add(this.txtBoven);
            base.Controls.Add(this.lblBoven);
            base.Controls.Add(this.txtRechts);
            base.Controls.Add(this.lblRechts);
            base.Controls.Add(this.txtLinks);
            base.Controls.Add(this.lblLinks);
            base.Controls.Add(this.lblMarges);
            base.Controls.Add(this.rbLiggend);
            base.Controls.Add(this.rbStaand);
            base.Controls.Add(this.lblOrientatie);
            base.Controls.Add(this.cmbSource);
            base.Controls.Add(this.lblBron);
            base.Controls.Add(this.cmbFormaat);
            base.Controls.Add(this.lblFormaat);
            base.Controls.Add(this.lblPapier);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "frmPageSetting";
                 this.Text = "Pagina instellingen";
            base.ResumeLayout(false);
            base.PerformLayout();
        }
                       
    
        /// <summary>
        /// Translation runs before base.OnLoad raises the Load event, so Load handlers already see
        /// translated texts.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.DoGeneratedTranslation();
            base.OnLoad(e);
        }
        
        /// <summary>
        /// The designer texts double as the Gettext lookup keys, so changing one here or in
        /// InitializeComponent needs a matching catalogue entry. The flag stops a repeated load
        /// from translating twice.
        /// </summary>
        private void DoGeneratedTranslation()
        {
            if (this._isTranslated)
            {
                return;
            }
            
            lblPapier.Text = Strings.T("Papier");
            lblFormaat.Text = Strings.T("Formaat");
            lblBron.Text = Strings.T("Bron");
            lblOrientatie.Text = Strings.T("Orientatie");
            rbStaand.Text = Strings.T("Staand");
            rbLiggend.Text = Strings.T("Liggend");
            lblMarges.Text = Strings.T("Marges");
            lblLinks.Text = Strings.T("Links");
            lblRechts.Text = Strings.T("Rechts");
            lblBoven.Text = Strings.T("Boven");
            lblOnder.Text = Strings.T("Onder");
            btnOk.Text = Strings.T("Ok");
            btnCancel.Text = Strings.T("Annuleer");
            this.Text = Strings.T("Pagina instellingen");
            _isTranslated = true;
        }
        /// <summary>
        /// Stays false until DoGeneratedTranslation first completes.
        /// </summary>
        private bool _isTranslated;
    }
}
