namespace Optimist.ui {
    partial class ucRestLine {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent() {
            this.txtQty1 = new optNumericTextBox();
            this.txtLength1 = new optNumericTextBox();
            this.SuspendLayout();
            // 
            // txtQty1
            // 
            this.txtQty1.AllowNegative = false;
            this.txtQty1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtQty1.Integer = true;
            this.txtQty1.Location = new System.Drawing.Point(4, 4);
            this.txtQty1.Margin = new System.Windows.Forms.Padding(0);
            this.txtQty1.MaxLength = 9;
            this.txtQty1.Name = "txtQty1";
            this.txtQty1.Precision = 2;
            this.txtQty1.ShowTrailingZeros = false;
            this.txtQty1.Size = new System.Drawing.Size(38, 13);
            this.txtQty1.TabIndex = 0;
            this.txtQty1.Value = 0D;
            this.txtQty1.TextChanged += new System.EventHandler(this.txtQty_TextChanged);
            this.txtQty1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtQty_KeyUp);
            // 
            // txtLength1
            // 
            this.txtLength1.AllowNegative = false;
            this.txtLength1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLength1.Integer = false;
            this.txtLength1.Location = new System.Drawing.Point(46, 4);
            this.txtLength1.Margin = new System.Windows.Forms.Padding(0);
            this.txtLength1.MaxLength = 9;
            this.txtLength1.Name = "txtLength1";
            this.txtLength1.Precision = 2;
            this.txtLength1.ShowTrailingZeros = false;
            this.txtLength1.Size = new System.Drawing.Size(64, 13);
            this.txtLength1.TabIndex = 1;
            this.txtLength1.Value = 0D;
            this.txtLength1.TextChanged += new System.EventHandler(this.txtLength_TextChanged);
            this.txtLength1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtLength_KeyUp);
            // 
            // ucRestLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.txtLength1);
            this.Controls.Add(this.txtQty1);
            this.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.MaximumSize = new System.Drawing.Size(2048, 21);
            this.MinimumSize = new System.Drawing.Size(115, 21);
            this.Name = "ucRestLine";
            this.Size = new System.Drawing.Size(115, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private optNumericTextBox txtQty1;
        private optNumericTextBox txtLength1;
    }
}
