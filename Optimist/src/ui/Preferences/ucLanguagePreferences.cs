using System;
using System.Globalization;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class.Configuration;

namespace Optimist.ui.Preferences
{
    /// <summary>
    /// Options page for the language (nl or en). Saving a new choice sets
    /// IApplicationConfiguration.Language, which raises LanguageChanged; the main window then
    /// offers a restart.
    /// </summary>
    public class ucLanguagePreferences : UserControl, IPreferencePage
    {
        // The supported languages, in the order of the list; each is shown in its own language.
        private static readonly string[] _languages = { "nl", "en" };

        private readonly IApplicationConfiguration _configuration;
        private bool _dirty;
        private bool _loading;

        private Label lblLanguage;
        internal ComboBox cmbLanguage;

        public event EventHandler Changed;

        public ucLanguagePreferences(IApplicationConfiguration configuration)
        {
            InitializeComponent();
            _configuration = configuration;
        }

        public string PageName
        {
            get { return Strings.T("Taal"); }
        }

        public bool IsDirty
        {
            get { return _dirty; }
        }

        public void Init()
        {
            lblLanguage.Text = Strings.T("Taal:");
        }

        /// <summary>
        /// Shows the language in force: the program set the UI culture from the stored language at
        /// start (or from the machine's when none is stored), with en for any other.
        /// </summary>
        public void LoadPreferences()
        {
            int index = Array.IndexOf(_languages, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            _loading = true;
            cmbLanguage.SelectedIndex = index < 0 ? Array.IndexOf(_languages, "en") : index;
            _loading = false;
            _dirty = false;
        }

        /// <summary>
        /// The options dialog saves every page once any page changed, so only a choice made here
        /// is stored.
        /// </summary>
        public void SavePreferences()
        {
            if (_dirty)
                _configuration.Language = _languages[cmbLanguage.SelectedIndex];
            _dirty = false;
        }

        public void Undo()
        {
            LoadPreferences();
        }

        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_loading)
                return;
            _dirty = true;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.lblLanguage = new Label();
            this.cmbLanguage = new ComboBox();
            this.SuspendLayout();
            //
            // lblLanguage
            //
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Location = new System.Drawing.Point(6, 9);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(32, 13);
            this.lblLanguage.TabIndex = 0;
            this.lblLanguage.Text = "Taal:";
            //
            // cmbLanguage
            //
            this.cmbLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLanguage.Items.AddRange(new object[] { "Nederlands", "English" });
            this.cmbLanguage.Location = new System.Drawing.Point(120, 6);
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(121, 21);
            this.cmbLanguage.TabIndex = 1;
            this.cmbLanguage.SelectedIndexChanged += new EventHandler(this.cmbLanguage_SelectedIndexChanged);
            //
            // ucLanguagePreferences
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.cmbLanguage);
            this.Name = "ucLanguagePreferences";
            this.Size = new System.Drawing.Size(413, 112);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
