/*
 * Shows a preferences dialog with one tab for each preference page the application interface
 * supplies, and reconciles unsaved changes on close. Ok only closes the form, while Cancel undoes
 * dirty pages first. The FormClosing handler asks whether to save when any page is dirty, then
 * saves, undoes or cancels the close. Errors during closing are passed to OptimFout.Afhandelen and
 * keep the form open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class;

namespace Optimist.ui
    {
    internal class frmPreferences : Form
        {
        /// <summary>
        /// Stays null when the parameterless constructor is used. IsDirty checks for this case.
        /// </summary>
        readonly IApplication _applicationController;
        bool _isTranslated = false;

        private IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private TabControl tabControl1;

        /// <summary>
        /// Builds only the designer layout with no pages. IsDirty then reports false.
        /// </summary>
        internal frmPreferences()
            {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            }
        internal frmPreferences(IApplication applicationController)
            {
            InitializeComponent();
            _applicationController = applicationController;
            SetPages(this._applicationController.Interface.PreferencePages);
            }

        /// <summary>
        /// For each page, Init runs, then LoadPreferences, and only after that is the page added as
        /// a tab.
        /// </summary>
        void SetPages(IEnumerable<IPreferencePage> list)
            {
            foreach (IPreferencePage page in list)
                {
                page.Init();
                page.LoadPreferences();
                AddPage(page);
                }
            }

        private void AddPage(IPreferencePage page)
            {
            TabPage tabp = new TabPage();
            tabp.Controls.Add((Control) page);
            ((Control) page).Dock = DockStyle.Fill;
            tabp.Location = new System.Drawing.Point(4, 22);
            tabp.Padding = new Padding(3);
            tabp.Size = new System.Drawing.Size(419, 109);
            tabp.TabIndex = 0;
            tabp.Text = page.PageName;
            tabp.UseVisualStyleBackColor = true;
            tabp.ResumeLayout(false);
            this.tabControl1.Controls.Add(tabp);
            }
        /// <summary>
        /// Closing triggers frmPreferences_FormClosing, which handles the save prompt.
        /// </summary>
        void btnOk_Click(object sender, EventArgs e)
            {
            try
                {
                Close();
                }
            catch (Exception ex)
                {
                OptimFout.Afhandelen(ex);
                }
            }

        /// <summary>
        /// When nothing is dirty, the form closes without a prompt.
        /// </summary>
        void frmPreferences_FormClosing(object sender, FormClosingEventArgs e)
            {
            try
                {
                if (this.IsDirty)
                    {
                    switch (MessageBox.Show(
                                Strings.T("Wijzigingen opslaan?"),
                                Strings.T("Sluiten"),
                                MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question))
                        {
                        // Yes saves and closes, No undoes the dirty pages and closes, and Cancel
                        // keeps the form open.
                        case DialogResult.Yes:
                            Save();
                            e.Cancel = false;
                            break;
                        case DialogResult.No:
                            Undo();
                            e.Cancel = false;
                            break;
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                        }
                    }
                else
                    e.Cancel = false;
                }
            catch (Exception ex)
                {
                // If saving or undoing throws, the form stays open and the error is handed to
                // OptimFout.Afhandelen.
                e.Cancel = true;
                OptimFout.Afhandelen(ex);
                }
            }

        /// <summary>
        /// When any page is dirty, every page gets SavePreferences, not only the dirty ones.
        /// </summary>
        private void Save()
            {
            if (this.IsDirty)
                {
                foreach (IPreferencePage page in _applicationController.Interface.PreferencePages)
                    {
                    page.SavePreferences();
                    }
                }
            }

        /// <summary>
        /// Undo runs before Close, so each dirty page has already had Undo called by the time the
        /// closing handler checks IsDirty.
        /// </summary>
        void btnCancel_Click(object sender, EventArgs e)
            {
            Undo();
            Close();
            }

        private void Undo()
            {
            foreach (IPreferencePage page in _applicationController.Interface.PreferencePages)
                {
                if (page.IsDirty)
                    page.Undo();
                }
            }

        /// <summary>
        /// True if at least one page reports IsDirty. Save and Undo are reached only after this is
        /// true, so the controller is known to be non-null there.
        /// </summary>
        internal bool IsDirty
            {
            get
                {
                if (_applicationController == null ||
                    _applicationController.Interface == null ||
                    _applicationController.Interface.PreferencePages == null)
                    return false;
                return _applicationController.Interface.PreferencePages.Any(page => page.IsDirty == true);
                }
            }

        void frmPreferences_HelpRequested(object sender, HelpEventArgs hlpevent)
            {
            _applicationController.ShowHelp("pref");
            }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPreferences));
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.tabControl1 = new TabControl();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new System.Drawing.Point(364, 233);
            this.btnCancel.Margin = new Padding(0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Annuleer";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // btnOk
            //
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(286, 233);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            //
            // tabControl1
            //
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Location = new System.Drawing.Point(9, 9);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(427, 218);
            this.tabControl1.TabIndex = 4;
            //
            // frmPreferences
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 262);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
            this.Name = "frmPreferences";
            this.Padding = new Padding(6);
            this.Text = "Opties";
            this.FormClosing += new FormClosingEventHandler(this.frmPreferences_FormClosing);
            this.HelpRequested += new HelpEventHandler(this.frmPreferences_HelpRequested);
            this.ResumeLayout(false);
            }

        /// <summary>
        /// The translation flag makes repeated loads leave the captions alone.
        /// </summary>
        protected override void OnLoad(EventArgs e)
            {
            DoGeneratedTranslation();
            }

        private void DoGeneratedTranslation()
            {
            if (_isTranslated == true) return;
            this.btnCancel.Text = Strings.T("Annuleer");

            this.btnOk.Text = Strings.T("Ok");

            this.Text = Strings.T("Opties");

            _isTranslated = true;
            }
        }
    }
