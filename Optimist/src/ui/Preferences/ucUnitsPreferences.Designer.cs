namespace Optimist.ui.Preferences
{
    partial class ucUnitsPreferences
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblUnits = new System.Windows.Forms.Label();
            this.cmbUnits = new System.Windows.Forms.ComboBox();
            this.lblPriceUnits = new System.Windows.Forms.Label();
            this.cmbPriceUnits = new System.Windows.Forms.ComboBox();
            this.lblPrecision = new System.Windows.Forms.Label();
            this.numPrecision = new System.Windows.Forms.NumericUpDown();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.txtCurrency = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numPrecision)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUnits
            // 
            this.lblUnits.AutoSize = true;
            this.lblUnits.Location = new System.Drawing.Point(6, 9);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(81, 13);
            this.lblUnits.TabIndex = 0;
            this.lblUnits.Text = "Lengte-eenheid:";
            // 
            // cmbUnits
            // 
            this.cmbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnits.Location = new System.Drawing.Point(120, 6);
            this.cmbUnits.Name = "cmbUnits";
            this.cmbUnits.Size = new System.Drawing.Size(121, 21);
            this.cmbUnits.TabIndex = 1;
            this.cmbUnits.SelectedIndexChanged += new System.EventHandler(this.Edited);
            // 
            // lblPriceUnits
            // 
            this.lblPriceUnits.AutoSize = true;
            this.lblPriceUnits.Location = new System.Drawing.Point(6, 36);
            this.lblPriceUnits.Name = "lblPriceUnits";
            this.lblPriceUnits.Size = new System.Drawing.Size(51, 13);
            this.lblPriceUnits.TabIndex = 2;
            this.lblPriceUnits.Text = "Prijs per:";
            // 
            // cmbPriceUnits
            // 
            this.cmbPriceUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPriceUnits.Location = new System.Drawing.Point(120, 33);
            this.cmbPriceUnits.Name = "cmbPriceUnits";
            this.cmbPriceUnits.Size = new System.Drawing.Size(121, 21);
            this.cmbPriceUnits.TabIndex = 3;
            this.cmbPriceUnits.SelectedIndexChanged += new System.EventHandler(this.Edited);
            // 
            // lblPrecision
            // 
            this.lblPrecision.AutoSize = true;
            this.lblPrecision.Location = new System.Drawing.Point(6, 62);
            this.lblPrecision.Name = "lblPrecision";
            this.lblPrecision.Size = new System.Drawing.Size(57, 13);
            this.lblPrecision.TabIndex = 4;
            this.lblPrecision.Text = "Decimalen:";
            // 
            // numPrecision
            // 
            this.numPrecision.Location = new System.Drawing.Point(120, 60);
            this.numPrecision.Maximum = new decimal(new int[] { 6, 0, 0, 0 });
            this.numPrecision.Name = "numPrecision";
            this.numPrecision.Size = new System.Drawing.Size(50, 20);
            this.numPrecision.TabIndex = 5;
            this.numPrecision.ValueChanged += new System.EventHandler(this.Edited);
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(6, 88);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(78, 13);
            this.lblCurrency.TabIndex = 6;
            this.lblCurrency.Text = "Valutasymbool:";
            // 
            // txtCurrency
            // 
            this.txtCurrency.Location = new System.Drawing.Point(120, 85);
            this.txtCurrency.MaxLength = 5;
            this.txtCurrency.Name = "txtCurrency";
            this.txtCurrency.Size = new System.Drawing.Size(50, 20);
            this.txtCurrency.TabIndex = 7;
            this.txtCurrency.TextChanged += new System.EventHandler(this.Edited);
            // 
            // ucUnitsPreferences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblUnits);
            this.Controls.Add(this.cmbUnits);
            this.Controls.Add(this.lblPriceUnits);
            this.Controls.Add(this.cmbPriceUnits);
            this.Controls.Add(this.lblPrecision);
            this.Controls.Add(this.numPrecision);
            this.Controls.Add(this.lblCurrency);
            this.Controls.Add(this.txtCurrency);
            this.Name = "ucUnitsPreferences";
            this.Size = new System.Drawing.Size(413, 112);
            ((System.ComponentModel.ISupportInitialize)(this.numPrecision)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUnits;
        internal System.Windows.Forms.ComboBox cmbUnits;
        private System.Windows.Forms.Label lblPriceUnits;
        private System.Windows.Forms.ComboBox cmbPriceUnits;
        private System.Windows.Forms.Label lblPrecision;
        private System.Windows.Forms.NumericUpDown numPrecision;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.TextBox txtCurrency;
    }
}
