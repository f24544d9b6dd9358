/*
 * Shows a project's jobs in a bound list box, lets the user add and delete them through a button
 * and a context menu, and reports the chosen job through JobSelected. SetProject binds the list to
 * the project's Jobs. Selection changes go through SetActiveJob, which also watches the active
 * job's profile name so a rename refreshes the list. RefreshList re-reads the binding and picks
 * the job to select. While it runs, m_bRefreshingList makes the list box's own selection handler
 * ignore changes, so SetActiveJob is called only where RefreshList chooses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Optimist.Class;
using gl = Gettext.Cs.Strings;
using Optimist.Class.Project;
using Optimist.ui;

namespace Optimist {
  public partial class ucPieceNavigation : UserControl {
    #region IGeneratedTranslatableUserControl Members

    private bool _isTranslated;

    /// <summary>
    /// Translation runs before base.OnLoad raises Load, so Load handlers already see translated
    /// texts.
    /// </summary>
    protected override void OnLoad(EventArgs e) {
      DoGeneratedTranslation();
      base.OnLoad(e);
    }

    private void DoGeneratedTranslation() {
      if (_isTranslated) return;
      this.profieltoevoegenToolStripMenuItem1.Text = gl.T("Profiel &toevoegen");
      this.mnuItemVerwijderen.Text = gl.T("Profiel &verwijderen");
      this.profielToolStripMenuItem.Text = gl.T("&Profiel");
      this.profielToevoegenToolStripMenuItem.Text = gl.T("Profiel &toevoegen");
      this.profielVerwijderenToolStripMenuItem.Text = gl.T("Profiel &verwijderen");
      this.btnProfielToevoegen.Text = gl.T("Profiel toevoegen");
      _isTranslated = true;
    }

    #endregion

    internal event JobSelectedHandler JobSelected;
    private IProject m_oProject;
    /// <summary>
    /// True only while RefreshList runs, so selection changes caused by rebinding or by
    /// programmatic selection don't reach SetActiveJob twice.
    /// </summary>
    private bool m_bRefreshingList = false;
    private IJob m_ActiveJob;

    public ucPieceNavigation() {
      InitializeComponent();
    }
    private void listBox1_SelectedValueChanged(object sender, EventArgs e) {
      try {
        // An empty selection casts to null, which clears the active job and raises JobSelected
        // with null.
        if (!m_bRefreshingList) {
          SetActiveJob((IJob)listBox1.SelectedItem);
        }
      } catch (Exception ex) {
        OptimFout.Afhandelen(ex);
      }
    }
    /// <summary>
    /// The NameChanged handler moves from the previous job's profile to the new one, so only the
    /// active job's profile triggers refreshes. JobSelected is raised even when job is null or
    /// unchanged.
    /// </summary>
    private void SetActiveJob(IJob job) {
      if (this.m_ActiveJob != null && m_ActiveJob.Profile != null) {
        m_ActiveJob.Profile.NameChanged -= new EventHandler(Profile_NameChanged);
      }
      m_ActiveJob = job;
      if (this.JobSelected != null) {
        JobSelected(this, job);
      }
      if (m_ActiveJob != null && m_ActiveJob.Profile != null) {
        m_ActiveJob.Profile.NameChanged += new EventHandler(Profile_NameChanged);
      }
    }

    void Profile_NameChanged(object sender, EventArgs e) {
      RefreshList(-1);
    }
    /// <summary>
    /// Setting DataSource binds the list to the project's Jobs. Only an empty list raises
    /// JobSelected here, with null.
    /// </summary>
    internal void SetProject(IProject oProject) {
      m_oProject = oProject;
      listBox1.DataSource = oProject.Jobs;
      if (listBox1.Items.Count == 0) {  
        if (JobSelected != null) {
          JobSelected(this, null);
        }
      }
    }

    /// <summary>
    /// Prepares the context menu on right-click. The delete item is shown only over an existing
    /// row, labelled with that job's text, and the job is stored in its Tag for
    /// mnuItemVerwijderen_Click.
    /// </summary>
    private void listBox1_MouseDown(object sender, MouseEventArgs e) {
      try {
        if (e.Button == MouseButtons.Right) {
          int indexClicked = listBox1.IndexFromPoint(new Point(e.X, e.Y));
          if (indexClicked > -1) {
            mnuItemVerwijderen.Visible = true;
            mnuItemVerwijderen.Text = gl.T("{0} verwijderen", listBox1.Items[indexClicked].ToString());
            mnuItemVerwijderen.Tag = listBox1.Items[indexClicked];
          } else {
            mnuItemVerwijderen.Visible = false;
          }
        }
      } catch (Exception ex) {
        OptimFout.Afhandelen(ex);
      }
    }
    private void profieltoevoegenToolStripMenuItem1_Click(object sender, EventArgs e) {
      try {
        ProfielToevoegen();
      } catch (Exception ex) {
        OptimFout.Afhandelen(ex);
      }
    }
    /// <summary>
    /// Does nothing without a project. A project already holding two or more jobs gets the limit
    /// message and no new job. Otherwise the new job is selected and made active through
    /// RefreshList.
    /// </summary>
    private void ProfielToevoegen() {
      if (m_oProject != null) {
        if (m_oProject.Jobs.Count > 1) {
          MessageBox.Show(gl.T("In deze demo versie kunt u maximaal 2 verschillende profielen invoeren.{0}" +
                           "In de volledige versie kunt u tot 200 verschillende profielen invoeren.", Environment.NewLine),
                        gl.T("Demo"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
          return;
        }
        if (m_oProject.Jobs.Count > 199) {
          MessageBox.Show(gl.T("U kunt maximaal 200 verschillende profielen invoeren."));
          return;
        }
        IJob newJob = m_oProject.AddNewJob(gl.T("Nieuw profiel"));
        RefreshList(-1, newJob);
      }
    }

    private void RefreshList(int iSelectIndex) {
      RefreshList(iSelectIndex, null);
    }
    /// <summary>
    /// Refresh re-reads the bound Jobs list so additions and removals show. Selection then follows
    /// these rules in order. A new job is selected and made active. An index of -1, or one already
    /// holding the active job, reselects the active job. An empty list reports null. Otherwise the
    /// index is clamped, e.g. index 3 with 2 items selects index 1, which becomes active.
    /// </summary>
    private void RefreshList(int iSelectIndex, IJob newJob) {
      try {
        m_bRefreshingList = true;
        CurrencyManager cm = (CurrencyManager)( BindingContext[m_oProject.Jobs]);
        cm.Refresh();
        if (newJob != null) {
          this.listBox1.SelectedItem = newJob;
          SetActiveJob(newJob);
        } else if (iSelectIndex == -1 || IndexIsActive(iSelectIndex)) {
          if (m_ActiveJob != null) {
            listBox1.SelectedItem = m_ActiveJob;
          }
        } else if (listBox1.Items.Count == 0) {
          if (JobSelected != null) {
            JobSelected(this, null);
          }
        } else {
          this.listBox1.SelectedIndex = Math.Min(iSelectIndex, listBox1.Items.Count - 1);
          SetActiveJob((IJob)listBox1.Items[listBox1.SelectedIndex]);
        }
      } catch (Exception ex) {
        OptimFout.Afhandelen(ex);
      } finally {
        m_bRefreshingList = false;
      }
    }

    /// <summary>
    /// True only for an in-range index whose item is the same object as the active job.
    /// </summary>
    private bool IndexIsActive(int iSelectIndex) {
      if (iSelectIndex >= listBox1.Items.Count || iSelectIndex < 0) {
        return false;
      }
      return listBox1.Items[iSelectIndex] == m_ActiveJob;
    }

    private void mnuItemVerwijderen_Click(object sender, EventArgs e) {
      try {
        // The job is the one stored in the Tag by listBox1_MouseDown.
        IJob job = (IJob)((ToolStripMenuItem)sender).Tag;
        ProfielVerwijderen(job);
      } catch (Exception ex) {
        OptimFout.Afhandelen(ex);
      }
    }
    private bool VerwijderenBevestigd(string sJob) {
      string message = gl.T("{0} verwijderen?", sJob);
      DialogResult result = MessageBox.Show(message, gl.T("Verwijderen"), MessageBoxButtons.YesNo,
                                                       MessageBoxIcon.Question);
      return result == DialogResult.Yes;
    }

    private void ProfielVerwijderen(IJob job) {
      if (m_oProject != null && job != null && VerwijderenBevestigd(job.ToString())) {
        m_oProject.DeleteJob(job);
        // Deleting the active job moves the selection to the one now at its position: SelectedIndex
        // is read before the refresh, and RefreshList clamps it to the shorter list. Any other
        // deleted job leaves the active one selected.
        RefreshList(job == m_ActiveJob ? listBox1.SelectedIndex : -1);
      }
    }

    private void btnProfielToevoegen_Click(object sender, EventArgs e) {
      try {
        ProfielToevoegen();
      } catch (Exception ex) {
        OptimFout.Afhandelen(ex);
      }
    }

    /// <summary>
    /// Matches by reference and returns false, leaving the selection as it was, when the job isn't
    /// listed.
    /// </summary>
    internal bool SelectJob(IJob simpleJob) {
      foreach (IJob job in listBox1.Items) {
        if (job == simpleJob) {
          listBox1.SelectedItem = job;
          return true;
        }
      }
      return false;
    }

    internal void DeleteJob(IJob job) {
      ProfielVerwijderen(job);
    }

    internal void AddJob() {
      ProfielToevoegen();      
    }

    private int _stateId;
    /// <summary>
    /// Refreshes only when the Jobs StateId differs from _stateId and the list box no longer
    /// matches the project. It then asks for index 0, which keeps the active job if it is first and
    /// otherwise selects the first job.
    /// </summary>
    internal void StartEdit() {
      if (m_oProject != null && m_oProject.Jobs.StateId != _stateId) {
        if (JobsChanged()) {
          RefreshList(0);
        }          
      }
    }

    /// <summary>
    /// Compares the counts, then each position by reference, so reordered jobs also count as a
    /// change.
    /// </summary>
    private bool JobsChanged() {
      if (m_oProject.Jobs.Count != listBox1.Items.Count) {
        return true;
      }
      int i=0;
      foreach (IJob job in m_oProject.Jobs) {
        if (job != listBox1.Items[i++]) {
          return true;
        }
      }
      return false;
    }
  }
}
