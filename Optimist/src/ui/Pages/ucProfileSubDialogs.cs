/*
 * Hosts a small tabbed panel that edits per-profile optimizer settings and stock reuse, and lets
 * callers add more tabs built from IProfileEditSubControl instances. A caller registers extra tabs
 * with AddDialog. It then pushes a profile in with SetProfile or AutoComplete, and calls EndEdit
 * to commit pending edits. Each extra tab's control may tighten the panel's shared minimum and
 * maximum size, which are kept in private fields that the overridden size properties return. The
 * Focus methods switch tabs and place the caret for keyboard shortcuts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class;

namespace Optimist.ui.Pages
    {
    internal class ucProfileSubDialogs : UserControl
        {
        /// <summary>
        /// Set once the captions are translated, so the call in the constructor and the one in
        /// OnLoad apply Strings.T only once.
        /// </summary>
        bool _isTranslated = false;

        private IContainer components;
        private TabControl tabCtl;
        private TabPage tabRest;
        private ucRestGrid ucRestGrid1;
        private TabPage tabOptions;
        private optNumericTextBox txtBundle;
        private CheckBox chkBundle;
        private ImageList imageList1;
        private optNumericTextBox txtBesparing;
        private CheckBox chkConnect;

        protected override void OnLoad(EventArgs e)
            {
            DoGeneratedTranslation();
            base.OnLoad(e);
            }

        /// <summary>
        /// Must run after InitializeComponent, because it writes to the designer-created tabs and
        /// check boxes.
        /// </summary>
        private void DoGeneratedTranslation()
            {
            if (_isTranslated == true) return;
            tabRest.Text = Strings.T("Restvoorraad");

            tabRest.ToolTipText = Strings.T("Restvoorraad voor hergebruik. (Ctrl+Shift+R))");

            tabOptions.Text = Strings.T("Opties");

            tabOptions.ToolTipText = Strings.T("Bundel stukken bij het zagen. (Ctrl+Shift+B)");

            chkConnect.Text = Strings.T("Verstek besparing");

            chkBundle.Text = Strings.T("Bundelen tot");

            _isTranslated = true;
            }

        /// <summary>
        /// Holds the controls added through AddDialog, in the order they were added.
        /// </summary>
        internal List<IProfileEditSubControl> ExtraSubControls { get; private set; }

        /// <summary>
        /// The size fields are set before InitializeComponent so the MinimumSize and MaximumSize
        /// overrides return 240x130 from the start.
        /// </summary>
        internal ucProfileSubDialogs()
            {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            _minSize = new Size(240, 130);
            _maxSize = new Size(240, 130);
            this.MaximumSize = _maxSize;
            this.MinimumSize = _minSize;
            InitializeComponent();
            DoGeneratedTranslation();
            // Starts the bundle count at 1.
            this.txtBundle.Text = "1";

            this.ExtraSubControls = new List<IProfileEditSubControl>();
            // These indexes follow the order of the first two images loaded from the resource
            // stream into imageList1. Images for extra tabs are appended after them.
            this.tabOptions.ImageIndex = 0;
            this.tabRest.ImageIndex = 1;
            }

        internal ucRestGrid RestGrid { get { return this.ucRestGrid1; } }

        /// <summary>
        /// The control is recorded and also placed on a new tab, so the profile, edit and focus
        /// methods can reach it.
        /// </summary>
        internal void AddDialog(IProfileEditSubControl subControl)
            {
            ExtraSubControls.Add(subControl);

            TabPage page = CreateTabPage(subControl);
            this.tabCtl.Controls.Add(page);
            }

        /// <summary>
        /// Builds the tab page for one extra control. Its tab image is appended to imageList1 so
        /// the page can point at the new last index.
        /// </summary>
        private TabPage CreateTabPage(IProfileEditSubControl subControl)
            {
            TabPage page = new TabPage();

            page.Location = new System.Drawing.Point(4, 23);
            page.Name = "tab" + subControl.TabName;
            // With only the two built-in tabs present, the first extra page gets TabIndex 3.
            page.TabIndex = tabCtl.TabPages.Count + 1;
            page.Text = subControl.TabName;
            page.UseVisualStyleBackColor = true;
            page.Controls.Add((Control)subControl);

            // Minimum is merged before maximum so SetMaxSize compares against the updated minimum
            // width.
            SetMinSize(((Control)subControl).MinimumSize);
            SetMaxSize(((Control)subControl).MaximumSize);
            imageList1.Images.Add(subControl.Image);
            page.ImageIndex = imageList1.Images.Count - 1;
            page.ToolTipText = subControl.ToolTipText;
            return page;
            }

        /// <summary>
        /// Narrows the panel's maximum to the smallest of the base value, the current value and the
        /// new value. For example, current and base 240x130 with a new maximum of 300x100 gives
        /// 240x100. A width below the current minimum width is raised back up to it.
        /// </summary>
        private void SetMaxSize(Size max)
            {
            int x = Math.Min(base.MaximumSize.Width, Math.Min(_maxSize.Width, max.Width));
            int y = Math.Min(base.MaximumSize.Height, Math.Min(_maxSize.Height, max.Height));
            _maxSize = new Size(x, y);
            if (_maxSize.Width < _minSize.Width)
                {
                _maxSize = new Size(_minSize.Width, _maxSize.Height);
                }
            }

        /// <summary>
        /// Widens the panel's minimum to the largest of the base value, the current value and the
        /// new value, taken per dimension.
        /// </summary>
        private void SetMinSize(Size min)
            {
            int x = Math.Max(base.MinimumSize.Width, Math.Max(_minSize.Width, min.Width));
            int y = Math.Max(base.MinimumSize.Height, Math.Max(_minSize.Height, min.Height));
            if (_maxSize.Width < _minSize.Width)
                {
                _maxSize = new Size(_minSize.Width, _maxSize.Height);
                }
            _minSize = new Size(x, y);
            }

        /// <summary>
        /// The getter returns this field rather than the base value, so limits merged by SetMinSize
        /// and SetMaxSize show up here even though they are never written to the base property.
        /// </summary>
        private Size _minSize;
        public override Size MinimumSize
            {
            get
                {
                return _minSize;
                }
            set
                {
                base.MinimumSize = value;
                _minSize = value;
                }
            }
        private Size _maxSize;
        public override Size MaximumSize
            {
            get
                {
                return _maxSize;
                }
            set
                {
                base.MaximumSize = value;
                _maxSize = value;
                }
            }

        /// <summary>
        /// The rest grid is committed explicitly first. Then every tab whose first child implements
        /// IProfileEditSubControl gets EndEdit. Tabs whose first child does not implement it are
        /// skipped.
        /// </summary>
        internal void EndEdit()
            {
            RestGrid.EndEdit();
            foreach (Control page in tabCtl.Controls)
                {
                if (page.Controls[0] is IProfileEditSubControl)
                    (page.Controls[0] as IProfileEditSubControl).EndEdit();
                }
            }

        /// <summary>
        /// Sends the profile to each extra control, then copies the profile's OptimizeSettings into
        /// the options tab.
        /// </summary>
        internal void SetProfile(IProfile prof)
            {
            foreach (Control page in tabCtl.Controls)
                {
                if (page.Controls[0] is IProfileEditSubControl)
                    (page.Controls[0] as IProfileEditSubControl).SetProfile(prof);
                }
            this.UpdateSettings(prof);
            }

        internal void AutoComplete(IProfile profile)
            {
            foreach (Control page in this.tabCtl.Controls)
                {
                if (page.Controls[0] is IProfileEditSubControl)
                    (page.Controls[0] as IProfileEditSubControl).AutoComplete(profile);
                }
            this.UpdateSettings(profile);
            }

        /// <summary>
        /// UseBundle is set before Bundel. A change in its checked state runs
        /// ChkBundleCheckedChanged, which enables or disables the count box.
        /// </summary>
        private void UpdateSettings(IProfile profile)
            {
            this.UseBundle = profile.OptimizeSettings.UseBundle;
            this.Bundel = profile.OptimizeSettings.Bundle;
            this.UseConnections = profile.OptimizeSettings.UseConnections;
            this.ConnectionSavings = profile.OptimizeSettings.ConnectionSavings;
            }

        public bool UseBundle
            {
            get
                {
                return this.chkBundle.Checked;
                }
            set
                {
                this.chkBundle.Checked = value;
                }
            }

        /// <summary>
        /// Truncates the box's double value toward zero, so 2.9 reads back as 2.
        /// </summary>
        public int Bundel
            {
            get
                {
                return (int) this.txtBundle.Value;
                }
            set
                {
                this.txtBundle.Value = value;
                }
            }
        public bool UseConnections
            {
            get
                {
                return this.chkConnect.Checked;
                }
            set
                {
                this.chkConnect.Checked = value;
                }
            }
        public double ConnectionSavings
            {
            get
                {
                return this.txtBesparing.Value;
                }
            set
                {
                this.txtBesparing.Value = value;
                }
            }
        /// <summary>
        /// Keeps the count box enabled only while bundling is checked. CanFocus is false for a
        /// disabled or hidden control, so unchecking the box leaves focus where it is.
        /// </summary>
        void ChkBundleCheckedChanged(object sender, EventArgs e)
            {
            this.txtBundle.Enabled = this.chkBundle.Checked;
            if (this.txtBundle.CanFocus)
                this.txtBundle.Focus();
            }
        /// <summary>
        /// Falls back to the check box when the count box cannot take focus, for example while it
        /// is disabled.
        /// </summary>
        internal void FocusBundle()
            {
            this.tabCtl.SelectedTab = this.tabOptions;
            if (this.txtBundle.CanFocus)
                {
                this.txtBundle.Focus();
                }
            else
                {
                if (this.chkBundle.CanFocus)
                    this.chkBundle.Focus();
                }
            }
        internal void FocusConnectionSavings()
            {
            this.tabCtl.SelectedTab = this.tabOptions;
            if (this.txtBesparing.CanFocus)
                {
                this.txtBesparing.Focus();
                }
            else
                {
                if (this.chkConnect.CanFocus)
                    this.chkConnect.Focus();
                }
            }
        internal void FocusRest()
            {
            this.tabCtl.SelectedTab = this.tabRest;
            if (this.ucRestGrid1.CanFocus)
                this.ucRestGrid1.Focus();
            }

        /// <summary>
        /// Expects a control that AddDialog placed directly on a tab page, because its Parent is
        /// cast to TabPage.
        /// </summary>
        internal void FocusExtraTab(IProfileEditSubControl c)
            {
            Control control = (Control) c;
            TabPage page = (TabPage) control.Parent;
            this.tabCtl.SelectedTab = page;
            if (control.CanFocus)
                control.Focus();
            }

        /// <summary>
        /// Selects the rest tab, then hands the target to the grid's own Focus overload to place
        /// the focus.
        /// </summary>
        internal void FocusRest(OptimistCore.IOptimizeTarget iRestBar)
            {
            this.tabCtl.SelectedTab = this.tabRest;

            this.ucRestGrid1.Focus(iRestBar);
            }
        void ChkConnectCheckedChanged(object sender, EventArgs e)
            {
            this.txtBesparing.Enabled = this.chkConnect.Checked;
            if (this.txtBesparing.CanFocus)
                this.txtBesparing.Focus();
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Designer-generated layout. Controls are created, configured and added between
        /// SuspendLayout and ResumeLayout so layout runs once at the end.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ucProfileSubDialogs));
            this.tabCtl = new TabControl();
            this.tabRest = new TabPage();
            this.ucRestGrid1 = new ucRestGrid();
            this.tabOptions = new TabPage();
            this.txtBesparing = new optNumericTextBox();
            this.chkConnect = new CheckBox();
            this.txtBundle = new optNumericTextBox();
            this.chkBundle = new CheckBox();
            this.imageList1 = new ImageList(this.components);
            this.tabCtl.SuspendLayout();
            this.tabRest.SuspendLayout();
            this.tabOptions.SuspendLayout();
            this.SuspendLayout();
            //
            // tabCtl
            //
            this.tabCtl.Controls.Add(this.tabRest);
            this.tabCtl.Controls.Add(this.tabOptions);
            this.tabCtl.Dock = DockStyle.Fill;
            this.tabCtl.ImageList = this.imageList1;
            this.tabCtl.Location = new Point(0, 0);
            this.tabCtl.Name = "tabCtl";
            this.tabCtl.SelectedIndex = 0;
            this.tabCtl.ShowToolTips = true;
            this.tabCtl.Size = new Size(240, 130);
            this.tabCtl.TabIndex = 6;
            //
            // tabRest
            //
            this.tabRest.AutoScroll = true;
            this.tabRest.BackColor = SystemColors.Window;
            this.tabRest.Controls.Add(this.ucRestGrid1);
            this.tabRest.Location = new Point(4, 23);
            this.tabRest.Name = "tabRest";
            this.tabRest.Padding = new Padding(3);
            this.tabRest.Size = new Size(232, 103);
            this.tabRest.TabIndex = 1;
            this.tabRest.Text = "Restvoorraad";
            this.tabRest.ToolTipText = "Restvoorraad voor hergebruik. (Ctrl+Shift+R))";
            //
            // ucRestGrid1
            //
            this.ucRestGrid1.BackColor = Color.Transparent;
            this.ucRestGrid1.Dock = DockStyle.Fill;
            this.ucRestGrid1.Location = new Point(3, 3);
            this.ucRestGrid1.Margin = new Padding(0);
            this.ucRestGrid1.Name = "ucRestGrid1";
            this.ucRestGrid1.PartFactory = null;
            this.ucRestGrid1.Size = new Size(226, 97);
            this.ucRestGrid1.TabIndex = 0;
            //
            // tabOptions
            //
            this.tabOptions.Controls.Add(this.txtBesparing);
            this.tabOptions.Controls.Add(this.chkConnect);
            this.tabOptions.Controls.Add(this.txtBundle);
            this.tabOptions.Controls.Add(this.chkBundle);
            this.tabOptions.Location = new Point(4, 23);
            this.tabOptions.Name = "tabOptions";
            this.tabOptions.Padding = new Padding(3);
            this.tabOptions.Size = new Size(232, 103);
            this.tabOptions.TabIndex = 2;
            this.tabOptions.Text = "Opties";
            this.tabOptions.ToolTipText = "Bundel stukken bij het zagen. (Ctrl+Shift+B)";
            this.tabOptions.UseVisualStyleBackColor = true;
            //
            // txtBesparing
            //
            this.txtBesparing.AllowNegative = false;
            this.txtBesparing.Enabled = false;
            this.txtBesparing.Integer = false;
            this.txtBesparing.Location = new Point(127, 28);
            this.txtBesparing.MaxLength = 9;
            this.txtBesparing.Name = "txtBesparing";
            this.txtBesparing.Precision = 2;
            this.txtBesparing.ShowTrailingZeros = false;
            this.txtBesparing.Size = new Size(36, 20);
            this.txtBesparing.TabIndex = 3;
            this.txtBesparing.Value = 0d;
            this.txtBesparing.Visible = false;
            //
            // chkConnect
            //
            this.chkConnect.AutoSize = true;
            this.chkConnect.ImeMode = ImeMode.NoControl;
            this.chkConnect.Location = new Point(7, 30);
            this.chkConnect.Name = "chkConnect";
            this.chkConnect.Size = new Size(114, 17);
            this.chkConnect.TabIndex = 2;
            this.chkConnect.Text = "Verstek besparing";
            this.chkConnect.UseVisualStyleBackColor = true;
            this.chkConnect.Visible = false;
            this.chkConnect.CheckedChanged += new EventHandler(this.ChkConnectCheckedChanged);
            //
            // txtBundle
            //
            this.txtBundle.AllowNegative = false;
            this.txtBundle.Enabled = false;
            this.txtBundle.Integer = true;
            this.txtBundle.Location = new Point(127, 4);
            this.txtBundle.MaxLength = 9;
            this.txtBundle.Name = "txtBundle";
            this.txtBundle.Precision = 2;
            this.txtBundle.ShowTrailingZeros = false;
            this.txtBundle.Size = new Size(36, 20);
            this.txtBundle.TabIndex = 1;
            this.txtBundle.Value = 1d;
            //
            // chkBundle
            //
            this.chkBundle.AutoSize = true;
            this.chkBundle.ImeMode = ImeMode.NoControl;
            this.chkBundle.Location = new Point(7, 7);
            this.chkBundle.Name = "chkBundle";
            this.chkBundle.Size = new Size(89, 17);
            this.chkBundle.TabIndex = 0;
            this.chkBundle.Text = "Bundelen tot";
            this.chkBundle.UseVisualStyleBackColor = true;
            this.chkBundle.CheckedChanged += new EventHandler(this.ChkBundleCheckedChanged);
            //
            // imageList1
            //
            this.imageList1.ImageStream = (ImageListStreamer) resources.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "arrow_join.png");
            this.imageList1.Images.SetKeyName(1, "trashcan_empty.png");
            //
            // ucProfileSubDialogs
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabCtl);
            this.Name = "ucProfileSubDialogs";
            this.Size = new Size(240, 130);
            this.tabCtl.ResumeLayout(false);
            this.tabRest.ResumeLayout(false);
            this.tabOptions.ResumeLayout(false);
            this.tabOptions.PerformLayout();
            this.ResumeLayout(false);
            }
        }
    }
