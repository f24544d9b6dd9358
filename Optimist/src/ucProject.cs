/*
 * Lets the user edit the project's name and client. StartEdit fills the two text boxes from
 * Project, and EndEdit writes them back; both do nothing while no project is set.
 */
using System;
using System.ComponentModel;
using Gettext.Cs;
using Optimist.Class.Configuration;
using Optimist.ui;

namespace Optimist
{
    /// <summary>
    /// The Project page: the project's name and client, which no other page edits.
    /// </summary>
    [ToolboxItem(false)]
    internal partial class ucProject : OptimistPage
    {
        internal ucProject()
        {
            InitializeComponent();
            PageType = EnumPageType.Project;
        }

        internal ucProject(IApplicationConfiguration configuration)
            : this()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            // Translating at load replaces the Dutch texts that the designer set.
            lblProjectName.Text = Strings.T("Projectnaam");
            lblClientName.Text = Strings.T("Klant");
            base.OnLoad(e);
        }

        internal override void StartEdit()
        {
            if (Project != null)
            {
                txtProjectName.Text = Project.ProjectName;
                txtClientName.Text = Project.ClientName;
            }
        }

        /// <summary>
        /// Must follow StartEdit, or the project's names are overwritten with whatever the boxes
        /// happen to hold.
        /// </summary>
        internal override void EndEdit()
        {
            if (Project != null)
            {
                Project.ProjectName = txtProjectName.Text;
                Project.ClientName = txtClientName.Text;
            }
        }
    }
}
