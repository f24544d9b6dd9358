/*
 * A page for editing the selected job, made of three parts: a profile editor built by a factory, a
 * grid of input pieces, and a panel of sub-dialogs (bundle, connection savings, rest bars and
 * factory-supplied extra tabs). The navigation control raises JobSelected. The handler first
 * commits pending edits through EndEdit, then either loads the new job into every editor or clears
 * and disables them. EndEdit copies the panel values back into the job's profile settings and
 * records the job's StateId. StartEdit compares that StateId with the job's current one and
 * reloads the editors if they differ. Depending on the available width, the panel either sits
 * beside the profile editor or slides in and out behind btnMore, and validation problems are
 * routed to whichever editor holds the offending field.
 */
#region Using Directives

using Optimist.Class;
using Optimist.Class.Project;
using Optimist.ui;
using OptimistCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Optimist.ui.Factory;
using Optimist.ui.Pages;


#endregion

namespace Optimist
{
    /// <summary>
    /// This Control is responsible for Profiles and Pieces.
    /// <para>Add Remove Edit, sorting and clearing.</para>
    /// </summary>
    [ToolboxItem(false)]
    internal class ucOptimInput : OptimistPage
    {

        /// <summary>
        /// Makes DoGeneratedTranslation set the texts only once, even if OnLoad runs again.
        /// </summary>
        private bool _isTranslated = false;

        /// <summary>
        /// The job being edited, or null when none is selected; NavigationMenu_JobSelected sets it
        /// and Clear resets it.
        /// </summary>
        private IJob m_job;
        /// <summary>
        /// Created by the control factory in AddProfielDialog rather than in InitializeComponent,
        /// so it stays null until the IApplication constructor has run; ucOptimInput_SizeChanged
        /// checks for that.
        /// </summary>
        private IProfileEditControl ucProfileEdit1;

        /// <summary>
        /// Slides ucSubDialogs in and out; its AnimationEnded handler brings the panel's Visible
        /// and the button image in line with _subDialogShown.
        /// </summary>
        private ControlAnimater _animator = new ControlAnimater();
        /// <summary>
        /// Target state of the slide-out panel, set when an animation starts, so it can lead the
        /// panel's actual Visible until _animator finishes.
        /// </summary>
        private bool _subDialogShown;
        /// <summary>
        /// Moves btnMore alongside the panel; no end handler is attached to it.
        /// </summary>
        private ControlAnimater _animatorButton = new ControlAnimater();

        protected override void OnLoad(EventArgs e)
        {
            // Texts are replaced before base.OnLoad raises the Load event, so Load subscribers
            // already see the translated texts.
            DoGeneratedTranslation();
            base.OnLoad(e);
        }

        // BEGIN GENERATED [Generator="{4B491596-E4F3-44a3-A59E-BA307C3E761E}"]
        private void DoGeneratedTranslation()
        {
            // BEGIN GENERATED %filename%
            if (_isTranslated)
            {
                return;
            }

            // for translateable strings in the Designer
            this.lblStukken.Text = Gettext.Cs.Strings.T("Te zagen stukken");
            // The designer literals assigned in InitializeComponent are replaced by the results of
            // Gettext.Cs.Strings.T for the same texts.
            this.profielToolStripMenuItem.Text = Gettext.Cs.Strings.T("&Profiel");
            this.mnuProfielToevoegen.Text = Gettext.Cs.Strings.T("&Profiel toevoegen");
            this.mnuProfielToevoegen.ToolTipText = Gettext.Cs.Strings.T("Profiel toevoegen");
            this.mnuProfielVerwijderen.Text = Gettext.Cs.Strings.T("&Profiel verwijderen");
            this.mnuProfielVerwijderen.ToolTipText = Gettext.Cs.Strings.T("Verwijder het geselecteerde profiel en alle bijbehorende stukken.");
            this.mnuSorteer.Text = Gettext.Cs.Strings.T("Comprimeer stukken");
            this.mnuSorteer.ToolTipText = Gettext.Cs.Strings.T("Voegt identieke stukken samen en sorteert op lengte");
            // The StateId setter overwrites this text every time a job is loaded or EndEdit
            // records a state.
            this.lblState.Text = Gettext.Cs.Strings.T("Job stateId");
            _isTranslated = true;
            // END GENERATED %filename%
        }
        // END GENERATED [Generator="{4B491596-E4F3-44a3-A59E-BA307C3E761E}"]


        internal ucOptimInput()
        {
            // Builds only the designer controls; without the IApplication overload,
            // ucProfileEdit1, NavigationMenu and _app stay null.
            InitializeComponent();
        }

        internal ucOptimInput(IApplication app)
            : this()
        {
            // Places btnMore from the ClientSize the designer set, before any job or panel layout
            // exists.
            ResetMoreButton();

            NavigationMenu = new ucPieceNavigation();
            NavigationMenu.Dock = DockStyle.Fill;
            ((ucPieceNavigation)NavigationMenu).JobSelected += new JobSelectedHandler(NavigationMenu_JobSelected);
            // Exposes the items of the hidden mnuProfiel strip so the host can show them as this
            // page's menu.
            base.Menus = mnuProfiel.Items;
            AddProfielDialog(app.ControlFactory, app.ProjectFactory.JobFactory.ProfileFactory);
            AddProfielSubDialogs(app.ControlFactory);
            _animator.AnimationEnded += new EventHandler(_animator_AnimationEnded);
            // Has to come after AddProfielDialog, which is what creates ucProfileEdit1.
            ucProfileEdit1.AutoCompleted += new ProfileEventHandler(ucProfileEdit1_AutoCompleted);
            ucPieceGrid1.Precision = app.Configuration.UnitSettings.Precision;
            ucPieceGrid1.PartFactory = app.ProjectFactory.JobFactory.PartFactory;
            app.Configuration.UnitsChanged += new Optimist.Class.Configuration.UnitChangedHandler(Configuration_UnitsChanged);
            PageType = EnumPageType.Stukken;
            // Assigned last; nothing earlier in this constructor reads _app.
            _app = app;

        }

        /// <summary>
        /// Runs when the panel's slide finishes. On hide, the panel only becomes invisible here,
        /// after it has moved past the right edge. The button then shows image 1 when the panel is
        /// open and image 0 when it is closed.
        /// </summary>
        private void _animator_AnimationEnded(object sender, EventArgs e)
        {
            ucSubDialogs.Visible = _subDialogShown;
            if (SubDialogsShown)
            {
                btnMore.ImageIndex = 1;
            }
            else
            {
                btnMore.ImageIndex = 0;
            }
        }

        /// <summary>
        /// The panel is reset to its minimum width, placed just past the right edge and tweened in.
        /// Example: ClientSize.Width 554, panel 240, button 38 gives subx = 554-6-240 = 308 and
        /// buttonx = 308-38-6 = 264.
        /// </summary>
        private void ShowSubDialogs()
        {
            ucSubDialogs.Size = new Size(ucSubDialogs.MinimumSize.Width, ucSubDialogs.Size.Height);
            int subx = ClientSize.Width - 6 - ucSubDialogs.Width;
            int buttonx = subx - btnMore.Width - 6;
            ucSubDialogs.Location = new Point(ClientSize.Width, ucSubDialogs.Location.Y);
            ucSubDialogs.Visible = true;
            _animatorButton.startTweenEvent(btnMore, buttonx, btnMore.Location.Y, "easeincubic", 40);
            _animator.startTweenEvent(ucSubDialogs, subx, ucSubDialogs.Location.Y, "easeincubic", 40);
            _subDialogShown = true;
            // Right anchoring keeps the slid-in panel attached to the right edge while the page is
            // resized.
            ucSubDialogs.Anchor = AnchorStyles.Right | AnchorStyles.Top;
        }

        /// <summary>
        /// Tweens the panel to x = ClientSize.Width, just off the right edge, and the button back
        /// to its top-right spot (554-38-6 = 510 for a width of 554). The panel stays Visible until
        /// _animator ends.
        /// </summary>
        private void HideSubDialogs()
        {
            int x = this.ClientSize.Width;
            int buttonx = x - btnMore.Width - 6;
            _animatorButton.startTweenEvent(btnMore, buttonx, btnMore.Location.Y, "easeincubic", 40);
            _animator.startTweenEvent(ucSubDialogs, x, ucSubDialogs.Location.Y, "easeincubic", 40);
            _subDialogShown = false;
            
        }

        /// <summary>
        /// Reports the target state, not how far the animation has run.
        /// </summary>
        private bool SubDialogsShown
        {
            get { return _subDialogShown; }
        }



        /// <summary>
        /// Top-right with a 6px margin, showing image 0; a visible btnMore marks the slide-out
        /// layout in ucOptimInput_SizeChanged.
        /// </summary>
        private void ResetMoreButton()
        {
            btnMore.Location = new System.Drawing.Point(this.ClientSize.Width - btnMore.Width - 6, 6);
            btnMore.ImageIndex = 0;
            btnMore.Visible = true;
        }

        private bool SubDialogsFit()
        {
            // The free width right of the profile editor, less two 6px gaps, must hold the panel's
            // minimum width. Example: ClientSize 554 with editor Right 305 gives 237 < 240, so
            // false; with Right 300 it gives 242, so true.
            return ucSubDialogs.MinimumSize.Width <= (ClientSize.Width - ucProfileEdit1.Right - 12);
        }
        
        /// <summary>
        /// Snapshot of the job's StateId taken at the last load or EndEdit; StartEdit compares it
        /// with the job to see whether the job changed elsewhere.
        /// </summary>
        private int StateId
        {
            get
            {
                return _stateId;
            }
            set
            {
                _stateId = value;
                lblState.Text = "StateId = " + _stateId;
            }
        }


        private void Configuration_UnitsChanged(object sender, Optimist.Class.Configuration.UnitsChangedEventArgs e)
        {
            // Applies only to the piece grid; the rest-bar grid inside ucSubDialogs is not updated
            // here.
            ucPieceGrid1.Precision = e.UnitSettings.Precision;
        }

        void ucProfileEdit1_AutoCompleted(object sender, IProfile profile)
        {
            // Hands the profile completed by the editor on to ucSubDialogs.AutoComplete.
            ucSubDialogs.AutoComplete(profile);
        }

        private void AddProfielSubDialogs(OptimistControlFactory optimistControlFactory)
        {
            IProfileEditSubControl control;
            // One control per factory in SubFactories; they are added in the order the
            // dictionary's Values are enumerated.
            foreach (IProfileEditSubControlFactory factory in optimistControlFactory.SubFactories.Values)
            {
                control = factory.CreateControl();
                ucSubDialogs.AddDialog(control);
            }
        }

        private void AddProfielDialog(OptimistControlFactory optimistControlFactory, IProfileFactory profileFactory)
        {

            ucProfileEdit1 = optimistControlFactory.CreateProfileEditControl(profileFactory);
            Control profileEdit = (ucProfileEdit1 as Control);
            profileEdit.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            profileEdit.Location = new Point(0, 0);
            profileEdit.Name = "ucProfileEdit1";
            profileEdit.TabIndex = 1;
            Controls.Add(profileEdit);
            // Lays everything out from the editor: the panel matches its height and starts 6px to
            // its right, lblStukken sits 6px below the panel, and the grid sits 6px below the
            // label and stretches to the bottom.
            ucSubDialogs.Height = profileEdit.Height;
            ucSubDialogs.Left = profileEdit.Right + 6;
            lblStukken.Top = (ucSubDialogs.Bottom + 6);
            ucPieceGrid1.Top = lblStukken.Bottom + 6;
            ucPieceGrid1.Size = new Size(ucPieceGrid1.Width, (ClientSize.Height - ucPieceGrid1.Top));
            
        }

        #region IToolbarActions Members
       
        private void NavigationMenu_JobSelected(object source, IJob job)
        {
            // Runs before m_job changes, so edits to the previous job are written into that job
            // and not the new one.
            EndEdit();
            if (job != null)
            {
                m_job = job;
                LoadJobData(job);
                ucProfileEdit1.Enabled = true;
                lblStukken.Enabled = true;
                ucPieceGrid1.Enabled = true;
                ucSubDialogs.Enabled = true;
                mnuSorteer.Enabled = true;
              _app.Interface.ActiveJob = job;
            }
            else
            {
                // A null job leaves all editors cleared and disabled, and the application's
                // ActiveJob set to null.
                Clear();
                _app.Interface.ActiveJob = null;
            }
        }

        private void LoadJobData(IJob job)
        {
            // The profile goes in first, then pieces and rest bars, then the panel's four settings
            // from the profile's OptimizeSettings.
            ucProfileEdit1.SetProfile(job.Profile);
            ucPieceGrid1.SetInputPieces(job.InputParts);
            ucSubDialogs.RestGrid.SetInputPieces(job.RestBars);
            ucSubDialogs.UseBundle = job.Profile.OptimizeSettings.UseBundle;
            ucSubDialogs.Bundel = job.Profile.OptimizeSettings.Bundle;
            ucSubDialogs.UseConnections = job.Profile.OptimizeSettings.UseConnections;
            ucSubDialogs.ConnectionSavings = job.Profile.OptimizeSettings.ConnectionSavings;
            ucSubDialogs.SetProfile(job.Profile);
            // Taken last so that StartEdit sees no difference right after a load.
            StateId = job.StateId;
        }

        /// <summary>
        /// Clears all editable Data.
        /// </summary>
        private void Clear()
        {
            // ucSubDialogs is only disabled, not emptied, and StateId keeps its last value.
            m_job = null;
            ucProfileEdit1.Clear();
            ucPieceGrid1.Clear();
            ucProfileEdit1.Enabled = false;
            lblStukken.Enabled = false;
            ucPieceGrid1.Enabled = false;
            ucSubDialogs.Enabled = false;
            mnuSorteer.Enabled = false;
        }

        #endregion

        #region Validation methods
        /// <summary>
        /// Maps profile related problem types to the field of the profile editor that should
        /// receive focus; any other type maps to none.
        /// </summary>
        private ProfileFocusTarget GetProfielFocusTarget(ValidationProblem.Problem_Type problem_Type)
        {
            switch (problem_Type)
            {
                // Both a missing and an invalid trade length send focus to the first trade length
                // field.
                case ValidationProblem.Problem_Type.NoTradelength:
                case ValidationProblem.Problem_Type.InvalidTradelength:
                    return ProfileFocusTarget.FirstTradeLength;
                case ValidationProblem.Problem_Type.TradeLengthToLong:
                    return ProfileFocusTarget.longestTradeLength;
                case ValidationProblem.Problem_Type.ToManyTradelengths:
                    return ProfileFocusTarget.ExtraTradeLengths;
                case ValidationProblem.Problem_Type.UnusableToLong:
                    return ProfileFocusTarget.Unusable;
                default:
                    return ProfileFocusTarget.none;
            }
        }

        #endregion

        #region Menuitem handlers


        private bool SelectJob(IJob simpleJob)
        {
            // Focus treats a false result as "the problem cannot be shown on this page".
            return ((ucPieceNavigation)NavigationMenu).SelectJob(simpleJob);
        }

        private void mnuProfielVerwijderen_Click(object sender, EventArgs e)
        {
            try
            {
                ((ucPieceNavigation)NavigationMenu).DeleteJob(m_job);
            }
            catch (Exception ex)
            {
                // Each menu and button handler here passes exceptions to OptimFout.Afhandelen
                // instead of letting them leave the event.
                OptimFout.Afhandelen(ex);
            }
        }

        private void profielToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                if (m_job == null)
                {
                    // With no job selected the delete item is hidden; otherwise its text formats
                    // the job's ToString into the translated pattern.
                    mnuProfielVerwijderen.Visible = false;
                }
                else
                {
                    mnuProfielVerwijderen.Text = Gettext.Cs.Strings.T("{0} Verwijderen", m_job.ToString());
                    mnuProfielVerwijderen.Visible = true;
                }
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        private void mnuProfielToevoegen_Click(object sender, EventArgs e)
        {
            try
            {
                ((ucPieceNavigation)NavigationMenu).AddJob();
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        #endregion

        private void ucPieceGrid1_Load(object sender, EventArgs e)
        {

        }

        private void btnMore_Click(object sender, EventArgs e)
        {
            try
            {
                // Toggles on the target state, so a click during an animation reverses its
                // direction.
                if(SubDialogsShown)
                {
                    HideSubDialogs();
                }
                else
                {
                    ShowSubDialogs(); 
                }
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        private void ucOptimInput_SizeChanged(object sender, EventArgs e)
        {
            // Switches between two layouts: when the panel does not fit, it becomes a slide-out
            // behind btnMore; when it fits, it is docked beside the profile editor and btnMore is
            // hidden. btnMore's visibility tells which layout is current. Autoscaling in
            // InitializeComponent resizes the page before the profile editor exists.
            if (ucProfileEdit1 == null)
                return;
            bool fits = SubDialogsFit();
            // Docked layout (panel visible, button hidden) that no longer fits: hide the panel and
            // bring back the button. Afterwards Visible is false and fits is false, so neither
            // branch below runs.
            if(ucSubDialogs.Visible && !fits && !btnMore.Visible)
            {
                // move to Button
                ucSubDialogs.Visible = false;
                ResetMoreButton();
                _subDialogShown = false;
            }
            if (ucSubDialogs.Visible)
            {
                // Slide-out panel open and the width now fits: convert it to the docked layout.
                if (fits && btnMore.Visible)
                {
                    // Move to dialog
                    ucSubDialogs.Location = new Point(ucProfileEdit1.Right + 6, ucSubDialogs.Location.Y);
                    ucSubDialogs.Size = new Size(ClientSize.Width - (ucSubDialogs.Width) - 6, ucSubDialogs.Location.Y); 
                    btnMore.Visible = false;
                    ucSubDialogs.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                    _subDialogShown = true;
                }
            }
            else
            {
                // Slide-out panel closed and the width now fits: dock the panel and show it.
                if (fits && btnMore.Visible)
                {
                    btnMore.Visible = false;
                    ucSubDialogs.Location = new Point(ucProfileEdit1.Right + 6, ucSubDialogs.Location.Y);
                    ucSubDialogs.Size = new Size(ClientSize.Width - (ucSubDialogs.Width) - 6, ucSubDialogs.Size.Height);
                    ucSubDialogs.Visible = true;
                    btnMore.Visible = false;
                    ucSubDialogs.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                    _subDialogShown = true;
                }
            }
            
        }

        private void mnuSorteer_Click(object sender, EventArgs e)
        {
            try
            {
                // EndEdit first commits pending grid edits into m_job.InputParts; the compressed
                // result replaces the list, and the grid is reloaded from it.
                if (m_job != null  && m_job.InputParts != null)
                {
                    this.EndEdit();
                    m_job.InputParts = m_job.InputParts.Compressed();
                    ucPieceGrid1.SetInputPieces(m_job.InputParts);
                }
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        #region IPage members

        /// <summary>
        /// Each of these helpers first opens the slide-out panel if it is closed, so focus is
        /// requested while the slide-in is still running.
        /// </summary>
        private void FocusBundle()
        {
            if (!SubDialogsShown)
            {
                ShowSubDialogs();
            }
            ucSubDialogs.FocusBundle();
        }

        private void FocusConnectionSavings()
        {
            if (!SubDialogsShown)
            {
                ShowSubDialogs();
            }
            ucSubDialogs.FocusConnectionSavings();
        }

        private void FocusRest(IOptimizeTarget iRestBar)
        {
            if (!SubDialogsShown)
            {
                ShowSubDialogs();
            }
            ucSubDialogs.FocusRest(iRestBar);
        }

        private void FocusRest()
        {
            if (!SubDialogsShown)
            {
                ShowSubDialogs();
            }
            ucSubDialogs.FocusRest();
        }

        private void FocusExtraDialog(IProfileEditSubControl c)
        {
            if (!SubDialogsShown)
            {
                ShowSubDialogs();
            }
            ucSubDialogs.FocusExtraTab(c);
        }

        /// <summary>
        /// Process Key preview.
        /// <para>Used to detect the shortcurKeys for Extra Dialogs that are not handled by a Menu item. For example tab.</para>
        /// </summary>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            // Key messages first go through this control's own key events (including OnKeyDown),
            // so the Ctrl+Shift shortcuts work while a child control has focus; the base preview
            // runs only if those events did not handle the key.
            return this.ProcessKeyEventArgs(ref m) || base.ProcessKeyPreview(ref m);
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                // Ctrl+Shift+B and Ctrl+Shift+R are consumed here. Ctrl+Shift+Add and
                // Ctrl+Shift+Delete are the menu items' shortcut keys.
                if (e.Control && e.Shift)
                {
                    if (e.KeyCode == Keys.B)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        FocusBundle();
                    }
                    else if (e.KeyCode == Keys.R)
                    {
                        e.Handled = true;
                        e.SuppressKeyPress = true;
                        FocusRest();
                    }
                    else
                    {
                        foreach (IProfileEditSubControl c in ucSubDialogs.ExtraSubControls)
                        {
                            // KeyData includes the modifiers, so it must match ShortcutKeys
                            // exactly. If several extra controls match, each is focused in turn
                            // and the last one wins; the key still goes on to base.OnKeyDown.
                            if (c.ShortcutKeys == e.KeyData)
                            {
                                FocusExtraDialog(c);
                            }
                        }
                        
                        base.OnKeyDown(e);
                    }
                }
                else
                {
                    base.OnKeyDown(e);
                }
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }

        }


        #region preloading

        /// <summary>
        /// Builds a profile edit control and drops it; exceptions are logged through the
        /// application's ErrorHandler instead of being thrown.
        /// </summary>
        internal static void PreloadProfielDialog(object app)
        {
            try
            {
                ((IApplication)app).ControlFactory.CreateProfileEditControl(((IApplication)app).ProjectFactory.JobFactory.ProfileFactory);

            }
            catch (Exception exception)
            {
                ((IApplication)app).ErrorHandler.LogException(exception);
            }
        }
        #endregion
        /// <summary>
        /// Backing field for StateId; 0 until the first job is loaded.
        /// </summary>
        private int _stateId;
        /// <summary>
        /// Set by the IApplication constructor and read by job selection and StartEdit.
        /// </summary>
        private IApplication _app;

        internal override void StartEdit()
        {
            ((ucPieceNavigation)NavigationMenu).StartEdit();

            // Without a selected job (none left, or none chosen) the editors stay cleared. When the
            // job's StateId no longer matches the one captured by the last EndEdit or load, the job
            // changed elsewhere and the editors are reloaded from it.
            if (m_job != null && StateId != m_job.StateId)
            {
                LoadJobData(m_job);
            }

            // The editor is enabled only while a job is loaded, so with no job focus stays where
            // it is.
            if (ucProfileEdit1.Enabled && ucProfileEdit1.CanFocus)
            {
                ucProfileEdit1.Focus();
            }
            // Re-announces the current job, possibly null, each time the page is entered.
            _app.Interface.ActiveJob = m_job;
            // Sends an empty status message with false.
            SendStatus("", false);
        }

        internal override void EndEdit()
        {
            if (m_job != null)
            {
                // The four panel values are written before the StateId snapshot. If writing them
                // changes the job's StateId, the snapshot already includes that change, and
                // StartEdit will not reload.
                m_job.Profile.OptimizeSettings.Bundle = ucSubDialogs.Bundel;
                m_job.Profile.OptimizeSettings.UseBundle = ucSubDialogs.UseBundle;
                m_job.Profile.OptimizeSettings.UseConnections = ucSubDialogs.UseConnections;
                m_job.Profile.OptimizeSettings.ConnectionSavings = ucSubDialogs.ConnectionSavings;
                StateId = m_job.StateId;
            }

            // The child editors' EndEdit runs even when no job is selected.
            ucProfileEdit1.EndEdit();
            ucPieceGrid1.EndEdit();
            ucSubDialogs.EndEdit();
        }

        [Browsable(false)]
        public override IProject Project
        {
            protected get
            {
                return base.Project;
            }
            set
            {
                // The project is handed to the navigation control as well; the getter is
                // protected.
                base.Project = value;
                ((ucPieceNavigation)NavigationMenu).SetProject(value);
            }
        }

        internal override bool Focus(ValidationProblem validationProblem)
        {
            // Problems without a job, or whose job the navigation control cannot select, are left
            // to other pages by returning false.
            if (validationProblem.Job != null)
            {
                if (!SelectJob(validationProblem.Job))
                {
                    return false;
                }
            }
            else
            {
                // ignore unrelated Validateproblems
                return false;
            }
            // Bundle, connection-savings and rest problems open the panel; their order only
            // matters if a type matched more than one test.
            if (validationProblem.ProbleemType == ValidationProblem.Problem_Type.InvalidBundle)
            {
                FocusBundle();
                return true;
            }
            if (validationProblem.ProbleemType == ValidationProblem.Problem_Type.InvalidConnectionSavings)
            {
                FocusConnectionSavings();
                return true;
            }
            if(validationProblem.ProbleemType == ValidationProblem.Problem_Type.InvalidRestLength ||
                validationProblem.ProbleemType == ValidationProblem.Problem_Type.ToManyRestTargets)
            {
                FocusRest(validationProblem.RestBar);
                return true;
            }

            // GetProfielFocusTarget yields none for problem types it does not map; the profile
            // editor is then expected to return false so the grid is tried.
            if (ucProfileEdit1.Focus(GetProfielFocusTarget(validationProblem.ProbleemType)))
            {
                return true;
            }

            // The grid is the last to try, so it handles every problem the profile editor
            // declines.
            return ucPieceGrid1.Focus(validationProblem);
        }



        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // components holds the two image lists and the binding source created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Designer

        /// <summary>
        /// The panel starts hidden at a fixed 240x130 (minimum equals maximum), which SubDialogsFit
        /// measures against; mnuProfiel is hidden because its items are shown through Menus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ucSubDialogs = new Optimist.ui.Pages.ucProfileSubDialogs();
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ucOptimInput));
            this.lblStukken = new System.Windows.Forms.Label();
            this.ucPieceGrid1 = new Optimist.ui.ucPieceGrid();
            this.mnuProfiel = new System.Windows.Forms.MenuStrip();
            this.profielToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProfielToevoegen = new Optimist.ui.optMenuItem();
            this.mnuProfielVerwijderen = new Optimist.ui.optMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSorteer = new Optimist.ui.optMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pieceBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btnMore = new System.Windows.Forms.Button();
            this.imageListButton = new System.Windows.Forms.ImageList(this.components);
            this.lblState = new System.Windows.Forms.Label();
            this.mnuProfiel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pieceBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // lblStukken
            // 
            this.lblStukken.AutoSize = true;
            this.lblStukken.Location = new System.Drawing.Point(3, 140);
            this.lblStukken.Name = "lblStukken";
            this.lblStukken.Size = new System.Drawing.Size(96, 13);
            this.lblStukken.TabIndex = 3;
            this.lblStukken.Text = "Te zagen stukken";
            // 
            // ucPieceGrid1
            // 
            this.ucPieceGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPieceGrid1.Location = new System.Drawing.Point(5, 156);
            this.ucPieceGrid1.MinimumSize = new System.Drawing.Size(522, 4);
            this.ucPieceGrid1.Name = "ucPieceGrid1";
            this.ucPieceGrid1.PartFactory = null;
            this.ucPieceGrid1.Precision = 0;
            this.ucPieceGrid1.Size = new System.Drawing.Size(546, 214);
            this.ucPieceGrid1.TabIndex = 2;
            this.ucPieceGrid1.Load += new System.EventHandler(this.ucPieceGrid1_Load);
            // 
            // mnuProfiel
            // 
            this.mnuProfiel.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.profielToolStripMenuItem});
            this.mnuProfiel.Location = new System.Drawing.Point(0, 0);
            this.mnuProfiel.Name = "mnuProfiel";
            this.mnuProfiel.Size = new System.Drawing.Size(554, 24);
            this.mnuProfiel.TabIndex = 4;
            this.mnuProfiel.Visible = false;
            // 
            // profielToolStripMenuItem
            // 
            this.profielToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProfielToevoegen,
            this.mnuProfielVerwijderen,
            this.toolStripSeparator1,
            this.mnuSorteer});
            this.profielToolStripMenuItem.Name = "profielToolStripMenuItem";
            this.profielToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.profielToolStripMenuItem.Text = "&Profiel";
            this.profielToolStripMenuItem.DropDownOpening += new System.EventHandler(this.profielToolStripMenuItem_DropDownOpening);
            // 
            // mnuProfielToevoegen
            // 
            this.mnuProfielToevoegen.Image = ((System.Drawing.Image)(resources.GetObject("mnuProfielToevoegen.Image")));
            this.mnuProfielToevoegen.Name = "mnuProfielToevoegen";
            this.mnuProfielToevoegen.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Add)));
            this.mnuProfielToevoegen.Size = new System.Drawing.Size(220, 22);
            this.mnuProfielToevoegen.StandardIcon = Optimist.ui.optStdIcon.Add;
            this.mnuProfielToevoegen.Text = "&Profiel toevoegen";
            this.mnuProfielToevoegen.ToolTipText = "Profiel toevoegen";
            this.mnuProfielToevoegen.Click += new System.EventHandler(this.mnuProfielToevoegen_Click);
            // 
            // mnuProfielVerwijderen
            // 
            this.mnuProfielVerwijderen.Image = ((System.Drawing.Image)(resources.GetObject("mnuProfielVerwijderen.Image")));
            this.mnuProfielVerwijderen.Name = "mnuProfielVerwijderen";
            this.mnuProfielVerwijderen.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Delete)));
            this.mnuProfielVerwijderen.Size = new System.Drawing.Size(220, 22);
            this.mnuProfielVerwijderen.StandardIcon = Optimist.ui.optStdIcon.Delete;
            this.mnuProfielVerwijderen.Text = "&Profiel verwijderen";
            this.mnuProfielVerwijderen.ToolTipText = "Verwijder het geselecteerde profiel en alle bijbehorende stukken.";
            this.mnuProfielVerwijderen.Click += new System.EventHandler(this.mnuProfielVerwijderen_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
            // 
            // mnuSorteer
            // 
            this.mnuSorteer.Image = ((System.Drawing.Image)(resources.GetObject("mnuSorteer.Image")));
            this.mnuSorteer.Name = "mnuSorteer";
            this.mnuSorteer.Size = new System.Drawing.Size(220, 22);
            this.mnuSorteer.StandardIcon = Optimist.ui.optStdIcon.None;
            this.mnuSorteer.Text = "Comprimeer stukken";
            this.mnuSorteer.ToolTipText = "Voegt identieke stukken samen en sorteert op lengte";
            this.mnuSorteer.Click += new System.EventHandler(this.mnuSorteer_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "important.png");
            // 
            // pieceBindingSource
            // 
            this.pieceBindingSource.DataSource = typeof(Optimist.Class.IPart);
            // 
            // btnMore
            // 
            this.btnMore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMore.AutoSize = true;
            this.btnMore.ImageIndex = 0;
            this.btnMore.ImageList = this.imageListButton;
            this.btnMore.Location = new System.Drawing.Point(513, 3);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(38, 38);
            this.btnMore.TabIndex = 7;
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // imageListButton
            // 
            this.imageListButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListButton.ImageStream")));
            this.imageListButton.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListButton.Images.SetKeyName(0, "2leftarrow.png");
            this.imageListButton.Images.SetKeyName(1, "2rightarrow.png");
            // 
            // ucSubDialogs
            // 
            this.ucSubDialogs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ucSubDialogs.Bundel = 1;
            this.ucSubDialogs.ConnectionSavings = 0D;
            this.ucSubDialogs.Location = new System.Drawing.Point(311, 0);
            this.ucSubDialogs.MaximumSize = new System.Drawing.Size(240, 130);
            this.ucSubDialogs.MinimumSize = new System.Drawing.Size(240, 130);
            this.ucSubDialogs.Name = "ucSubDialogs";
            this.ucSubDialogs.Size = new System.Drawing.Size(240, 130);
            this.ucSubDialogs.TabIndex = 8;
            this.ucSubDialogs.UseBundle = false;
            this.ucSubDialogs.UseConnections = false;
            this.ucSubDialogs.Visible = false;
            // 
            // lblState
            // 
            this.lblState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblState.AutoSize = true;
            this.lblState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblState.ForeColor = System.Drawing.Color.Red;
            this.lblState.Location = new System.Drawing.Point(430, 140);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(85, 13);
            this.lblState.TabIndex = 9;
            this.lblState.Text = "Job stateId = ";
            this.lblState.Visible = false;
            // 
            // ucOptimInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.btnMore);
            this.Controls.Add(this.mnuProfiel);
            this.Controls.Add(this.lblStukken);
            this.Controls.Add(this.ucPieceGrid1);
            this.Controls.Add(this.ucSubDialogs);
            this.Name = "ucOptimInput";
            this.Size = new System.Drawing.Size(554, 373);
            this.SizeChanged += new System.EventHandler(this.ucOptimInput_SizeChanged);
            this.mnuProfiel.ResumeLayout(false);
            this.mnuProfiel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pieceBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Container disposed in Dispose along with the components added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Optimist.ui.ucPieceGrid ucPieceGrid1;
        private System.Windows.Forms.Label lblStukken;
        private System.Windows.Forms.MenuStrip mnuProfiel;
        private System.Windows.Forms.ToolStripMenuItem profielToolStripMenuItem;
        private Optimist.ui.optMenuItem mnuProfielToevoegen;
        private Optimist.ui.optMenuItem mnuProfielVerwijderen;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.BindingSource pieceBindingSource;
        /// <summary>
        /// Its Visible marks the slide-out layout; ImageIndex 0 or 1 shows whether the panel is
        /// closed or open.
        /// </summary>
        private System.Windows.Forms.Button btnMore;
        /// <summary>
        /// Either docked beside the profile editor or sliding in behind btnMore; see
        /// ucOptimInput_SizeChanged.
        /// </summary>
        private Optimist.ui.Pages.ucProfileSubDialogs ucSubDialogs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private Optimist.ui.optMenuItem mnuSorteer;
        private System.Windows.Forms.ImageList imageListButton;
        /// <summary>
        /// Hidden by default; the StateId setter writes the current snapshot into it.
        /// </summary>
        private System.Windows.Forms.Label lblState;

        #endregion
    }
}
