using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class.Plugin;

namespace Optimist.ui
{
    /// <summary>
    /// Extensies: lists the plug-ins in the program's folder with their Active state. Ok saves the
    /// selection for the next start; Cancel changes nothing.
    /// </summary>
    internal partial class frmPluginManager : Form
    {
        private PluginManager _pluginManager;
        private List<PluginDescription> _descriptions;

        internal frmPluginManager()
        {
            InitializeComponent();
            this.Text = Strings.T("Extensies");
            this.btnOk.Text = Strings.T("Ok");
            this.btnCancel.Text = Strings.T("Annuleer");
        }

        internal PluginManager PluginManager
        {
            set
            {
                _pluginManager = value;
                _descriptions = value.GetAllDescriptions();
                lstPlugins.Items.Clear();
                foreach (PluginDescription description in _descriptions)
                {
                    description.InitiallyActive = description.Active;
                    lstPlugins.Items.Add(description, description.Active);
                }
            }
        }

        /// <summary>
        /// Whether Ok saved a selection other than the plug-ins that were active.
        /// </summary>
        internal bool IsChanged { get; private set; }

        private void btnOk_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < _descriptions.Count; i++)
            {
                _descriptions[i].Active = lstPlugins.GetItemChecked(i);
                if (_descriptions[i].Active != _descriptions[i].InitiallyActive)
                    IsChanged = true;
            }
            _pluginManager.SaveDescriptions(_descriptions);
            this.DialogResult = DialogResult.OK;
        }
    }
}
