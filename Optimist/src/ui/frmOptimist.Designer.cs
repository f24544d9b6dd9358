using System;
using System.Drawing;
using System.Windows.Forms;
using Optimist.ui.Pages;
using Optimist.Class.Control;
using OptimistCore;

namespace Optimist.ui
{
    partial class frmOptimist
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            PageNavigateButton pageNavigateButton1 = new PageNavigateButton();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOptimist));
            PageNavigateButton pageNavigateButton2 = new PageNavigateButton();
            PageNavigateButton pageNavigateButton3 = new PageNavigateButton();
            PageNavigateButton pageNavigateButton4 = new PageNavigateButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.pageNavigateButtons1 = new PageNavigateButtons();
            this.pnlNavigationContainer = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.bestandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNew = new optMenuItem();
            this.mnuOpen = new optMenuItem();
            this.mnuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new optMenuItem();
            this.mnuSaveAs = new optMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuPrint = new optMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMRU = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new optMenuItem();
            this.optiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLicentie = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOptions = new optMenuItem();
            this.mnuExtensies = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.infoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.optToolButton3 = new optToolButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.optToolButton1 = new optToolButton();
            this.btnOpen = new optToolButton();
            this.btnSave2 = new optToolButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOptimaliseer = new System.Windows.Forms.ToolStripButton();
            this.optToolButton2 = new optToolButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pageNavigateButtons1);
            this.splitContainer1.Panel1.Controls.Add(this.pnlNavigationContainer);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer1.Panel2MinSize = 500;
            this.splitContainer1.Size = new System.Drawing.Size(934, 588);
            this.splitContainer1.SplitterDistance = 170;
            this.splitContainer1.TabIndex = 3;
            // 
            // pageNavigateButtons1
            // 
            this.pageNavigateButtons1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pageNavigateButtons1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pageNavigateButtons1.ButtonHeight = 30;
            pageNavigateButton1.Image = ((System.Drawing.Image)(resources.GetObject("pageNavigateButton1.Image")));
            pageNavigateButton1.Name = PAGE_PROJECT;
            pageNavigateButton1.Text = "Project";
            pageNavigateButton2.Image = ((System.Drawing.Image)(resources.GetObject("pageNavigateButton2.Image")));
            pageNavigateButton2.Name = PAGE_STUKKEN;
            pageNavigateButton2.Text = "Stukken";
            pageNavigateButton3.Image = ((System.Drawing.Image)(resources.GetObject("pageNavigateButton3.Image")));
            pageNavigateButton3.Name = PAGE_ZAAGLIJST;
            pageNavigateButton3.Text = "Zaaglijst";
            pageNavigateButton4.Image = ((System.Drawing.Image)(resources.GetObject("pageNavigateButton4.Image")));
            pageNavigateButton4.Name = PAGE_BESTELLIJST;
            pageNavigateButton4.Text = "Bestellijst";
            this.pageNavigateButtons1.Buttons.Add(pageNavigateButton1);
            this.pageNavigateButtons1.Buttons.Add(pageNavigateButton2);
            this.pageNavigateButtons1.Buttons.Add(pageNavigateButton3);
            this.pageNavigateButtons1.Buttons.Add(pageNavigateButton4);
            this.pageNavigateButtons1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pageNavigateButtons1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.pageNavigateButtons1.GradientButtonHoverDark = System.Drawing.SystemColors.GradientActiveCaption;
            this.pageNavigateButtons1.GradientButtonHoverLight = System.Drawing.Color.White;
            this.pageNavigateButtons1.GradientButtonNormalDark = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pageNavigateButtons1.GradientButtonNormalLight = System.Drawing.Color.White;
            this.pageNavigateButtons1.GradientButtonSelectedDark = System.Drawing.SystemColors.GradientActiveCaption;
            this.pageNavigateButtons1.GradientButtonSelectedLight = System.Drawing.SystemColors.GradientActiveCaption;
            this.pageNavigateButtons1.Location = new System.Drawing.Point(0, 462);
            this.pageNavigateButtons1.Margin = new System.Windows.Forms.Padding(0);
            this.pageNavigateButtons1.MaximumSize = new System.Drawing.Size(1024, 122);
            this.pageNavigateButtons1.MinimumSize = new System.Drawing.Size(2, 122);
            this.pageNavigateButtons1.Name = "pageNavigateButtons1";
            this.pageNavigateButtons1.SelectedButton = null;
            this.pageNavigateButtons1.Size = new System.Drawing.Size(166, 122);
            this.pageNavigateButtons1.TabIndex = 0;
            this.pageNavigateButtons1.SelectedButtonChanged += new SelectedButtonChangedHandler(this.pageNavigateButtons1_SelectedButtonChanged);
            // 
            // pnlNavigationContainer
            // 
            this.pnlNavigationContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlNavigationContainer.BackColor = System.Drawing.SystemColors.Window;
            this.pnlNavigationContainer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlNavigationContainer.BackgroundImage")));
            this.pnlNavigationContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlNavigationContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlNavigationContainer.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNavigationContainer.Name = "pnlNavigationContainer";
            this.pnlNavigationContainer.Size = new System.Drawing.Size(166, 461);
            this.pnlNavigationContainer.TabIndex = 2;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bestandToolStripMenuItem,
            this.optiesToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(934, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // bestandToolStripMenuItem
            // 
            this.bestandToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNew,
            this.mnuOpen,
            this.mnuImport,
            this.mnuSave,
            this.mnuSaveAs,
            this.toolStripSeparator2,
            this.mnuPrint,
            this.toolStripSeparator5,
            this.mnuMRU,
            this.toolStripSeparator3,
            this.mnuExit});
            this.bestandToolStripMenuItem.Name = "bestandToolStripMenuItem";
            this.bestandToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.bestandToolStripMenuItem.Text = "&Project";
            // 
            // mnuNew
            // 
            this.mnuNew.Image = ((System.Drawing.Image)(resources.GetObject("mnuNew.Image")));
            this.mnuNew.Name = "mnuNew";
            this.mnuNew.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.mnuNew.Size = new System.Drawing.Size(179, 22);
            this.mnuNew.StandardIcon = optStdIcon.New;
            this.mnuNew.Text = "&Nieuw";
            this.mnuNew.ToolTipText = "Nieuw project";
            this.mnuNew.Click += new System.EventHandler(this.mnuNew_Click);
            // 
            // mnuOpen
            // 
            this.mnuOpen.Image = ((System.Drawing.Image)(resources.GetObject("mnuOpen.Image")));
            this.mnuOpen.Name = "mnuOpen";
            this.mnuOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuOpen.Size = new System.Drawing.Size(179, 22);
            this.mnuOpen.StandardIcon = optStdIcon.Open;
            this.mnuOpen.Text = "&Openen";
            this.mnuOpen.ToolTipText = "Project openen";
            this.mnuOpen.Click += new System.EventHandler(this.mnuOpen_Click);
            // 
            // mnuImport
            // 
            this.mnuImport.Image = ((System.Drawing.Image)(resources.GetObject("mnuImport.Image")));
            this.mnuImport.Name = "mnuImport";
            this.mnuImport.Size = new System.Drawing.Size(179, 22);
            this.mnuImport.Text = "&Import";
            this.mnuImport.Visible = false;
            // 
            // mnuSave
            // 
            this.mnuSave.Image = ((System.Drawing.Image)(resources.GetObject("mnuSave.Image")));
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.mnuSave.Size = new System.Drawing.Size(179, 22);
            this.mnuSave.StandardIcon = optStdIcon.Save;
            this.mnuSave.Text = "O&pslaan";
            this.mnuSave.ToolTipText = "Project opslaan";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuSaveAs
            // 
            this.mnuSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("mnuSaveAs.Image")));
            this.mnuSaveAs.Name = "mnuSaveAs";
            this.mnuSaveAs.Size = new System.Drawing.Size(179, 22);
            this.mnuSaveAs.StandardIcon = optStdIcon.SaveAs;
            this.mnuSaveAs.Text = "Op&slaan als ...";
            this.mnuSaveAs.ToolTipText = "Project opslaan onder een andere naaam";
            this.mnuSaveAs.Click += new System.EventHandler(this.mnuSaveAs_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(176, 6);
            // 
            // mnuPrint
            // 
            this.mnuPrint.Image = ((System.Drawing.Image)(resources.GetObject("mnuPrint.Image")));
            this.mnuPrint.Name = "mnuPrint";
            this.mnuPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.mnuPrint.Size = new System.Drawing.Size(179, 22);
            this.mnuPrint.StandardIcon = optStdIcon.Print;
            this.mnuPrint.Text = "Af&drukken...";
            this.mnuPrint.Click += new System.EventHandler(this.mnuPrint_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(176, 6);
            // 
            // mnuMRU
            // 
            this.mnuMRU.Name = "mnuMRU";
            this.mnuMRU.Size = new System.Drawing.Size(179, 22);
            this.mnuMRU.Text = "&Recent geopend";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(176, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Image = ((System.Drawing.Image)(resources.GetObject("mnuExit.Image")));
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(179, 22);
            this.mnuExit.StandardIcon = optStdIcon.Exit;
            this.mnuExit.Text = "&Afsluiten";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // optiesToolStripMenuItem
            // 
            this.optiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuLicentie,
            this.toolStripSeparator4,
            this.mnuOptions,
            this.mnuExtensies});
            this.optiesToolStripMenuItem.Name = "optiesToolStripMenuItem";
            this.optiesToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.optiesToolStripMenuItem.Text = "&Opties";
            // 
            // mnuLicentie
            // 
            this.mnuLicentie.Image = ((System.Drawing.Image)(resources.GetObject("mnuLicentie.Image")));
            this.mnuLicentie.Name = "mnuLicentie";
            this.mnuLicentie.Size = new System.Drawing.Size(130, 22);
            this.mnuLicentie.Text = "&Licentie...";
            this.mnuLicentie.Click += new System.EventHandler(this.mnuLicentie_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(127, 6);
            // 
            // mnuOptions
            // 
            this.mnuOptions.Image = ((System.Drawing.Image)(resources.GetObject("mnuOptions.Image")));
            this.mnuOptions.Name = "mnuOptions";
            this.mnuOptions.Size = new System.Drawing.Size(130, 22);
            this.mnuOptions.StandardIcon = optStdIcon.Options;
            this.mnuOptions.Text = "Opties...";
            this.mnuOptions.Click += new System.EventHandler(this.mnuOptions_Click);
            // 
            // mnuExtensies
            // 
            this.mnuExtensies.Image = ((System.Drawing.Image)(resources.GetObject("mnuExtensies.Image")));
            this.mnuExtensies.Name = "mnuExtensies";
            this.mnuExtensies.Size = new System.Drawing.Size(130, 22);
            this.mnuExtensies.Text = "Extensies...";
            this.mnuExtensies.Click += new System.EventHandler(this.mnuExtensies_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.infoToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(99, 22);
            this.helpToolStripMenuItem1.Text = "&Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // infoToolStripMenuItem
            // 
            this.infoToolStripMenuItem.Name = "infoToolStripMenuItem";
            this.infoToolStripMenuItem.Size = new System.Drawing.Size(99, 22);
            this.infoToolStripMenuItem.Text = "&Info";
            this.infoToolStripMenuItem.Click += new System.EventHandler(this.mnuAbout_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optToolButton3,
            this.toolStripSeparator6,
            this.optToolButton1,
            this.btnOpen,
            this.btnSave2,
            this.toolStripSeparator1,
            this.btnOptimaliseer,
            this.optToolButton2});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(934, 25);
            this.toolStrip1.TabIndex = 1;
            // 
            // optToolButton3
            // 
            this.optToolButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optToolButton3.Image = ((System.Drawing.Image)(resources.GetObject("optToolButton3.Image")));
            this.optToolButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optToolButton3.LinkedMenuItem = this.mnuExit;
            this.optToolButton3.Name = "optToolButton3";
            this.optToolButton3.Size = new System.Drawing.Size(23, 22);
            this.optToolButton3.StandardIcon = optStdIcon.Exit;
            this.optToolButton3.Text = "&Afsluiten";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // optToolButton1
            // 
            this.optToolButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optToolButton1.Image = ((System.Drawing.Image)(resources.GetObject("optToolButton1.Image")));
            this.optToolButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optToolButton1.LinkedMenuItem = this.mnuNew;
            this.optToolButton1.Name = "optToolButton1";
            this.optToolButton1.Size = new System.Drawing.Size(23, 22);
            this.optToolButton1.StandardIcon = optStdIcon.New;
            this.optToolButton1.Text = "&Nieuw";
            this.optToolButton1.ToolTipText = "Nieuw project";
            // 
            // btnOpen
            // 
            this.btnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
            this.btnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOpen.LinkedMenuItem = this.mnuOpen;
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(23, 22);
            this.btnOpen.StandardIcon = optStdIcon.Open;
            this.btnOpen.Text = "&Openen";
            this.btnOpen.ToolTipText = "Project openen";
            // 
            // btnSave2
            // 
            this.btnSave2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave2.Image = ((System.Drawing.Image)(resources.GetObject("btnSave2.Image")));
            this.btnSave2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave2.LinkedMenuItem = this.mnuSave;
            this.btnSave2.Name = "btnSave2";
            this.btnSave2.Size = new System.Drawing.Size(23, 22);
            this.btnSave2.StandardIcon = optStdIcon.Save;
            this.btnSave2.Text = "O&pslaan";
            this.btnSave2.ToolTipText = "Project opslaan";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // btnOptimaliseer
            // 
            this.btnOptimaliseer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOptimaliseer.Image = ((System.Drawing.Image)(resources.GetObject("btnOptimaliseer.Image")));
            this.btnOptimaliseer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOptimaliseer.Name = "btnOptimaliseer";
            this.btnOptimaliseer.Size = new System.Drawing.Size(23, 22);
            this.btnOptimaliseer.Text = "Optimaliseer";
            this.btnOptimaliseer.Visible = false;
            // 
            // optToolButton2
            // 
            this.optToolButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optToolButton2.Image = ((System.Drawing.Image)(resources.GetObject("optToolButton2.Image")));
            this.optToolButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optToolButton2.LinkedMenuItem = this.mnuPrint;
            this.optToolButton2.Name = "optToolButton2";
            this.optToolButton2.Size = new System.Drawing.Size(23, 22);
            this.optToolButton2.StandardIcon = optStdIcon.Print;
            this.optToolButton2.Text = "Af&drukken...";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 640);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(934, 22);
            this.statusStrip1.TabIndex = 4;
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // frmOptimist
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(934, 662);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "frmOptimist";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmOptimist_FormClosed);
            this.Shown += new System.EventHandler(this.frmOptimist_Shown);
            this.ResizeBegin += new System.EventHandler(this.frmOptimist_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.frmOptimist_ResizeEnd);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmOptimist_HelpRequested);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem bestandToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnOptimaliseer;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private optMenuItem mnuNew;
        private optToolButton optToolButton1;
        private optMenuItem mnuOpen;
        private optMenuItem mnuSave;
        private optToolButton btnOpen;
        private optToolButton btnSave2;
        private optMenuItem mnuSaveAs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private optMenuItem mnuExit;
        private System.Windows.Forms.Panel pnlNavigationContainer;
        private optMenuItem mnuPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem optiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuLicentie;
        private optToolButton optToolButton2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private optMenuItem mnuOptions;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuMRU;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem infoToolStripMenuItem;
        private optToolButton optToolButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private PageNavigateButtons pageNavigateButtons1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ToolStripMenuItem mnuExtensies;
        private System.Windows.Forms.ToolStripMenuItem mnuImport;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
    }
}
