namespace Optimist.ui {
    partial class ucRestGrid {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.btnAantal = new System.Windows.Forms.Button();
            this.pnlLines = new System.Windows.Forms.Panel();
            this.btnLength = new System.Windows.Forms.Button();
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.pnlScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAantal
            // 
            this.btnAantal.BackColor = System.Drawing.SystemColors.Control;
            this.btnAantal.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnAantal.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAantal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAantal.Location = new System.Drawing.Point(0, 0);
            this.btnAantal.Margin = new System.Windows.Forms.Padding(0);
            this.btnAantal.Name = "btnAantal";
            this.btnAantal.Size = new System.Drawing.Size(42, 23);
            this.btnAantal.TabIndex = 0;
            this.btnAantal.TabStop = false;
            this.btnAantal.Text = "Aantal";
            this.btnAantal.UseVisualStyleBackColor = false;
            this.btnAantal.Click += new System.EventHandler(this.btnAantal_Click);
            // 
            // pnlLines
            // 
            this.pnlLines.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlLines.BackColor = System.Drawing.SystemColors.Control;
            this.pnlLines.Location = new System.Drawing.Point(0, 0);
            this.pnlLines.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLines.Name = "pnlLines";
            this.pnlLines.Size = new System.Drawing.Size(112, 0);
            this.pnlLines.TabIndex = 1;
            // 
            // btnLength
            // 
            this.btnLength.BackColor = System.Drawing.SystemColors.Control;
            this.btnLength.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnLength.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnLength.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLength.Location = new System.Drawing.Point(42, 0);
            this.btnLength.Margin = new System.Windows.Forms.Padding(0);
            this.btnLength.Name = "btnLength";
            this.btnLength.Size = new System.Drawing.Size(70, 23);
            this.btnLength.TabIndex = 2;
            this.btnLength.TabStop = false;
            this.btnLength.Text = "Lengte";
            this.btnLength.UseVisualStyleBackColor = false;
            this.btnLength.Click += new System.EventHandler(this.btnLength_Click);
            // 
            // pnlScroll
            // 
            this.pnlScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.BackColor = System.Drawing.Color.Transparent;
            this.pnlScroll.Controls.Add(this.pnlLines);
            this.pnlScroll.Location = new System.Drawing.Point(0, 23);
            this.pnlScroll.Margin = new System.Windows.Forms.Padding(0);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Size = new System.Drawing.Size(112, 106);
            this.pnlScroll.TabIndex = 5;
            this.pnlScroll.ClientSizeChanged += new System.EventHandler(this.pnlScroll_ClientSizeChanged);
            // 
            // ucRestGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.btnLength);
            this.Controls.Add(this.btnAantal);
            this.Name = "ucRestGrid";
            this.Size = new System.Drawing.Size(186, 129);
            this.pnlScroll.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnAantal;
        private System.Windows.Forms.Panel pnlLines;
        private System.Windows.Forms.Button btnLength;
        private System.Windows.Forms.Panel pnlScroll;
    }
}
