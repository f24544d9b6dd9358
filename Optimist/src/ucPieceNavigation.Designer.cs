namespace Optimist {
  partial class ucPieceNavigation {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucPieceNavigation));
      this.listBox1 = new System.Windows.Forms.ListBox();
      this.PopupMenuProfiel = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.profieltoevoegenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.mnuItemVerwijderen = new System.Windows.Forms.ToolStripMenuItem();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.profielToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.profielToevoegenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.profielVerwijderenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.btnProfielToevoegen = new System.Windows.Forms.Button();
      this.PopupMenuProfiel.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // listBox1
      // 
      this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.listBox1.ContextMenuStrip = this.PopupMenuProfiel;
      this.listBox1.FormattingEnabled = true;
      this.listBox1.IntegralHeight = false;
      this.listBox1.Location = new System.Drawing.Point(0, 22);
      this.listBox1.Name = "listBox1";
      this.listBox1.Size = new System.Drawing.Size(150, 128);
      this.listBox1.TabIndex = 0;
      this.listBox1.SelectedValueChanged += new System.EventHandler(this.listBox1_SelectedValueChanged);
      this.listBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDown);
      // 
      // PopupMenuProfiel
      // 
      this.PopupMenuProfiel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.profieltoevoegenToolStripMenuItem1,
            this.mnuItemVerwijderen});
      this.PopupMenuProfiel.Name = "PopupMenuProfiel";
      this.PopupMenuProfiel.Size = new System.Drawing.Size(138, 48);
      // 
      // profieltoevoegenToolStripMenuItem1
      // 
      this.profieltoevoegenToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("profieltoevoegenToolStripMenuItem1.Image")));
      this.profieltoevoegenToolStripMenuItem1.Name = "profieltoevoegenToolStripMenuItem1";
      this.profieltoevoegenToolStripMenuItem1.Size = new System.Drawing.Size(137, 22);
      this.profieltoevoegenToolStripMenuItem1.Text = "Profiel &toevoegen";
      this.profieltoevoegenToolStripMenuItem1.Click += new System.EventHandler(this.profieltoevoegenToolStripMenuItem1_Click);
      // 
      // mnuItemVerwijderen
      // 
      this.mnuItemVerwijderen.Image = ((System.Drawing.Image)(resources.GetObject("mnuItemVerwijderen.Image")));
      this.mnuItemVerwijderen.Name = "mnuItemVerwijderen";
      this.mnuItemVerwijderen.Size = new System.Drawing.Size(137, 22);
      this.mnuItemVerwijderen.Text = "Profiel &verwijderen";
      this.mnuItemVerwijderen.Click += new System.EventHandler(this.mnuItemVerwijderen_Click);
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.profielToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(150, 24);
      this.menuStrip1.TabIndex = 2;
      this.menuStrip1.Visible = false;
      // 
      // profielToolStripMenuItem
      // 
      this.profielToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.profielToevoegenToolStripMenuItem,
            this.profielVerwijderenToolStripMenuItem});
      this.profielToolStripMenuItem.Name = "profielToolStripMenuItem";
      this.profielToolStripMenuItem.Size = new System.Drawing.Size(36, 20);
      this.profielToolStripMenuItem.Text = "&Profiel";
      // 
      // profielToevoegenToolStripMenuItem
      // 
      this.profielToevoegenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("profielToevoegenToolStripMenuItem.Image")));
      this.profielToevoegenToolStripMenuItem.Name = "profielToevoegenToolStripMenuItem";
      this.profielToevoegenToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
      this.profielToevoegenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.profielToevoegenToolStripMenuItem.Text = "Profiel &toevoegen";
      // 
      // profielVerwijderenToolStripMenuItem
      // 
      this.profielVerwijderenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("profielVerwijderenToolStripMenuItem.Image")));
      this.profielVerwijderenToolStripMenuItem.Name = "profielVerwijderenToolStripMenuItem";
      this.profielVerwijderenToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Delete)));
      this.profielVerwijderenToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.profielVerwijderenToolStripMenuItem.Text = "Profiel &verwijderen";
      // 
      // btnProfielToevoegen
      // 
      this.btnProfielToevoegen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.btnProfielToevoegen.Image = ((System.Drawing.Image)(resources.GetObject("btnProfielToevoegen.Image")));
      this.btnProfielToevoegen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.btnProfielToevoegen.Location = new System.Drawing.Point(0, 0);
      this.btnProfielToevoegen.Name = "btnProfielToevoegen";
      this.btnProfielToevoegen.Size = new System.Drawing.Size(150, 23);
      this.btnProfielToevoegen.TabIndex = 4;
      this.btnProfielToevoegen.Text = "Profiel toevoegen";
      this.btnProfielToevoegen.UseVisualStyleBackColor = true;
      this.btnProfielToevoegen.Click += new System.EventHandler(this.btnProfielToevoegen_Click);
      // 
      // ucPieceNavigation
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btnProfielToevoegen);
      this.Controls.Add(this.menuStrip1);
      this.Controls.Add(this.listBox1);
      this.Name = "ucPieceNavigation";
      this.PopupMenuProfiel.ResumeLayout(false);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ListBox listBox1;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem profielToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem profielToevoegenToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem profielVerwijderenToolStripMenuItem;
    private System.Windows.Forms.ContextMenuStrip PopupMenuProfiel;
    private System.Windows.Forms.ToolStripMenuItem profieltoevoegenToolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem mnuItemVerwijderen;
    private System.Windows.Forms.Button btnProfielToevoegen;
  }
}
