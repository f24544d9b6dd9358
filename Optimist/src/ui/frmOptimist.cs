/*
 * Runs the main window: Init builds the ApplicationController, checks the trial licence, loads
 * plugins, creates or loads a project and then shows one of four editing pages in the right panel
 * of the split container. Switching pages goes from pageNavigateButtons1_SelectedButtonChanged to
 * ActivatePage. ActivatePage ends editing on the old page and takes back its borrowed menus and
 * toolbar items. It then validates the project and mounts the new page with its navigation menu.
 * Validation failures go to FocusValidationProblem, which moves to the page that owns the problem
 * and may call ActivatePage again. Most handlers use _applicationController, which only Init
 * creates, and the file commands (new, open, recent, close) first call VraagOpslaan, which can
 * stop them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optimist.ui.Pages;
using System.IO;
using Optimist.Class.Control;
using Optimist.Class.Project;
using Optimist.Class.Validation;
using OptimistCore;
using Optimist.ui.TimeTrial;
using Optimist.TimeTrial;
using Optimist.Class.Plugin;
using System.Threading;
using Gettext.Cs;

namespace Optimist.ui
{
    /// <summary>
    /// Use GetText with poedir{"Optimist"}.
    /// </summary>
    partial class frmOptimist : Form, IMRUClient
    {
        /// <summary>
        /// Names given to the four navigation buttons in InitializeComponent; TranslateUi,
        /// SelectButton, ToPageType and the selection handler all match on these exact strings, so
        /// they must stay distinct and in step with the designer.
        /// </summary>
        private const string PAGE_PROJECT = "knopProject";
        private const string PAGE_STUKKEN = "knopStukken";
        private const string PAGE_ZAAGLIJST = "knopZaaglijst";
        private const string PAGE_BESTELLIJST = "knopBestellijst";

        /// <summary>
        /// Set once DoGeneratedTranslation has run, so a second OnLoad does not look the texts up
        /// again.
        /// </summary>
        private bool _isTranslated = false;
        
        /// <summary>
        /// Project path to open at start; Init loads it when non-empty and otherwise makes a new
        /// project with one job.
        /// </summary>
        public string StartupProject { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            // Texts are replaced before base.OnLoad raises the Load event, so Load handlers
            // already see the translated strings.
            DoGeneratedTranslation();
            base.OnLoad(e);
        }

        private void DoGeneratedTranslation()
        {
            // The lookup keys below are the same literals the designer assigns, so every menu and
            // tool button text goes through Strings.T once.
            if (_isTranslated)
                return;
            
            // Declare the translated texts.
            bestandToolStripMenuItem.Text = Strings.T("&Project");
            mnuNew.Text = Strings.T("&Nieuw");
            mnuNew.ToolTipText = Strings.T("Nieuw project");
            mnuOpen.Text = Strings.T("&Openen");
            mnuOpen.ToolTipText = Strings.T("Project openen");
            mnuImport.Text = Strings.T("&Import");
            mnuSave.Text = Strings.T("O&pslaan");
            mnuSave.ToolTipText = Strings.T("Project opslaan");
            mnuSaveAs.Text = Strings.T("Op&slaan als ...");
            mnuSaveAs.ToolTipText = Strings.T("Project opslaan onder een andere naaam");
            mnuPrint.Text = Strings.T("Af&drukken...");
            mnuMRU.Text = Strings.T("&Recent geopend");
            mnuExit.Text = Strings.T("&Afsluiten");
            optiesToolStripMenuItem.Text = Strings.T("&Opties");
            mnuLicentie.Text = Strings.T("&Licentie...");
            mnuOptions.Text = Strings.T("Opties...");
            mnuExtensies.Text = Strings.T("Extensies...");
            helpToolStripMenuItem.Text = Strings.T("&Help");
            helpToolStripMenuItem1.Text = Strings.T("&Help");
            infoToolStripMenuItem.Text = Strings.T("&Info");
            optToolButton3.Text = Strings.T("&Afsluiten");
            optToolButton1.Text = Strings.T("&Nieuw");
            optToolButton1.ToolTipText = Strings.T("Nieuw project");
            btnOpen.Text = Strings.T("&Openen");
            btnOpen.ToolTipText = Strings.T("Project openen");
            btnSave2.Text = Strings.T("O&pslaan");
            btnSave2.ToolTipText = Strings.T("Project opslaan");
            btnOptimaliseer.Text = Strings.T("Optimaliseer");
            optToolButton2.Text = Strings.T("Af&drukken...");
            
            _isTranslated = true;
        }

        #region " ** Members **"

        /// <summary>
        /// Path of the open project; empty means it was never saved, which makes SetCaption show
        /// the new-project title and Save fall through to SaveAs.
        /// </summary>
        private string _projectFile = "";
        /// <summary>
        /// Page currently mounted in MainContainer; null until the first ActivatePage succeeds, and
        /// the editing, resize and validation handlers all check it.
        /// </summary>
        private OptimistPage _currentpage;
        /// <summary>
        /// Created only in Init; handlers that run before Init has finished would find it null.
        /// </summary>
        private ApplicationController _applicationController;
        /// <summary>
        /// Created in Init after the project is in place; OpenProject and SaveAs add paths to it
        /// after a successful load or save.
        /// </summary>
        private MRUManager _mruManager;
        /// <summary>
        /// Set by Configuration_LanguageChanged; mnuOptions_Click clears it before showing the
        /// preferences dialog and reads it afterwards to decide whether to offer a restart.
        /// </summary>
        private bool _languageChanged;

        #endregion

        #region " ** Construction **"

        internal frmOptimist()
        {
            // Controls must exist before TranslateUi walks the navigation buttons.
            InitializeComponent();

            TranslateUi();

            //should be done by autoscaling, but autoscaling on navigateButtons does not work
            pnlNavigationContainer.Width = pageNavigateButtons1.Width;

            // The extensions item is shown only when the plugin manager allows configuration; the
            // licence item is hidden in every case.
            if (!PluginManager.PluginConfigAllowed)
                mnuExtensies.Visible = false;
            mnuLicentie.Visible = false;

            //we don't have any items in the options menu
            if (optiesToolStripMenuItem.DropDownItems.Count == 1)
                optiesToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Returns true only when the licence check passes, a profile factory exists and the
        /// startup project is in place; any exception, including one from LoadProject, is reported
        /// through OptimFout.Afhandelen and gives false.
        /// </summary>
        internal bool Init(bool loadTestPlugins)
        {
            try
            {
                _applicationController = new ApplicationController();
                _applicationController.Init();

                // False here means the trial ended and was not extended, so nothing else is wired
                // and Init returns false.
                if (CheckLicentie())
                {
                    // The interface is given the form, the menu strip and the window before
                    // plugins are loaded.
                    _applicationController.Interface.Init(this);
                    _applicationController.Interface.Menu = menuStrip1;
                    _applicationController.Interface.MainWindow = this;

                    // Errors raised by the controller are shown to the user through the same
                    // handler as the catch blocks.
                    _applicationController.ErrorOccured += new UnhandledExceptionEventHandler(_applicationController_ErrorOccured);

                    // loadTestPlugins from the caller is passed straight through to the plugin
                    // manager.
                    _applicationController.PluginManager.LoadPlugins(_applicationController, loadTestPlugins);

                    // These two events start and end editing on whichever page is current.
                    _applicationController.Interface.EditingStarted += new EventHandler(_applicationController_EditingStarted);
                    _applicationController.Interface.EditingEnded += new EventHandler(_applicationController_EditingEnded);
                    _applicationController.Interface.MainUIContentUpdateRequested += new EventHandler(Interface_MainUIContentUpdateRequested);

                    // Without a profile factory no project can be built; the code below shows an
                    // error and opens the plugin manager in forced mode, which restarts on an
                    // accepted change or exits on cancel.
                    if (_applicationController.ProjectFactory.JobFactory.ProfileFactory != null)
                    {
                        if (!string.IsNullOrEmpty(StartupProject))
                        {
                            // _projectFile is set before LoadProject so SetCaption shows the file
                            // name; if loading throws, the catch returns false.
                            _projectFile = StartupProject;
                            _applicationController.LoadProject(StartupProject);
                        }
                        else
                        {
                            // A new project gets one job with a translated default name.
                            _applicationController.Project = new Project();
                            _applicationController.Project.AddNewJob(Strings.T("Nieuw profiel"));
                            // Dirty state is reset after the job is added, so an untouched new
                            // project does not prompt to save on close or open.
                            _applicationController.Project.ResetDirty();
                        }

                        // Caption is set here because _projectFile is final for both branches
                        // above.
                        SetCaption();
                        _mruManager = new MRUManager();
                        // The form itself is passed, and it implements IMRUClient through
                        // OpenMRUFile, which handles a chosen recent file.
                        _mruManager.Initialize(this, mnuMRU, "Software\\Northwind Works\\Optimist2");

                        // Only the Project button is selected here; the page itself is built in
                        // pageNavigateButtons1_SelectedButtonChanged, which handles the buttons'
                        // selection event.
                        SelectButton(OptimistPage.EnumPageType.Project);

                        // Starts the profile-dialog preload on a separate thread so Init returns
                        // without waiting for it.
                        PreloadControls();

                        // Subscribed last, once start-up has succeeded, so only later language
                        // changes set _languageChanged.
                        _applicationController.Configuration.LanguageChanged += new EventHandler(Configuration_LanguageChanged);

                        return true;
                    }
                    // Reached when the licence passed but no profile factory exists.
                    MessageBox.Show(Strings.T("Geen extensie voor profielen gevonden.{0}Voeg deze toe.", Environment.NewLine), 
                        Strings.T("Missende extensie"), 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                        
                    // forceRestart true: an accepted change restarts the application and a cancel
                    // exits it, so Init's false is returned only when the dialog closes some other
                    // way.
                    ShowPluginManager(true);
                    return false;
                }
                // Licence check failed, so the user chose to stop.
                return false;
            }
            catch (Exception exc)
            {
                // Exceptions from any step above, including the trial-key failure in
                // CheckLicentie, end up here and make Init return false.
                OptimFout.Afhandelen(exc);
                return false;
            }
        }

        /// <summary>
        /// Handles a request to refresh the main content by restarting editing on the current page;
        /// exceptions are shown instead of going back to the raiser.
        /// </summary>
        private void Interface_MainUIContentUpdateRequested(object sender, EventArgs e)
        {
            try
            {
                StartEditActivePage();
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }

        /// <summary>selects the current start page for editing</summary>
        /// <remarks>
        /// 	<para>should check current project validity, and give the user
        /// 	a set of suggestingy 
        /// 	like "Go to this page and fix this validation issue", or
        /// 	"try to fix, or continue anyway".</para>
        /// 	<para>Also, this seems like an application controller's
        /// 	responsibility.</para>
        /// </remarks>
        private void StartEditActivePage()
        {
            // Nothing happens before the first page is mounted.
            if (_currentpage != null)
            {
                // make sure the project is valid
                ProjectValidator validator = new ProjectValidator();

                // The project is checked only when the page asks for it; on errors, all of them
                // are combined into one message, the page owning the problem is activated, and
                // StartEdit is skipped.
                if (_currentpage.ProjectValidationNeeded && !validator.Validate(_applicationController.Project))
                {
                    // search the relevant page and activate
                    FocusValidationProblem(validator.ValidationErrors, true);
                }
                else
                {
                    // send a warning!
                    if (validator.ValidationWarnings.Count > 0)
                        ShowValidationWarning(validator.ValidationWarnings);

                    // Warnings do not stop editing; they are shown first and StartEdit still runs.
                    try
                    {
                        // A LocatablePieceException is turned into a validation problem so the
                        // user is sent to the piece concerned.
                        _currentpage.StartEdit();
                    }
                    catch (LocatablePieceException exc)
                    {
                        // When the factory cannot map the exception it returns null and the
                        // original exception is rethrown to the caller.
                        var problem = ValidationProblemFactory.CreateProblem(exc);
                        if (problem != null)
                            FocusValidationProblem(problem, true);
                        else throw;
                    }
                }
            }
        }
        #region " ** Language **"

        private void Configuration_LanguageChanged(object sender, EventArgs e)
        {
            // Only records the change; mnuOptions_Click acts on it after the preferences dialog
            // closes.
            _languageChanged = true;
        }

        #endregion // Language

        #endregion

        #region " ** UI **"

        /// <summary>
        /// Matches buttons by Name, since Text is what gets replaced; buttons with other names keep
        /// their designer text.
        /// </summary>
        private void TranslateUi()
        {
            foreach (PageNavigateButton button in this.pageNavigateButtons1.Buttons)
            {
                switch (button.Name)
                {
                    case PAGE_PROJECT:
                        button.Text = Strings.T("Project");
                        break;
                    case PAGE_STUKKEN:
                        button.Text = Strings.T("Stukken");
                        break;
                    case PAGE_ZAAGLIJST:
                        button.Text = Strings.T("Zaaglijst");
                        break;
                    case PAGE_BESTELLIJST:
                        button.Text = Strings.T("Bestellijst");
                        break;
                    default:
                        break;
                }
            }
        }

        private void PreloadControls()
        {
            // The thread receives the controller as its start argument; it is not marked as
            // background, so it keeps the process alive until it finishes.
            Thread t = new Thread(new ParameterizedThreadStart(ucOptimInput.PreloadProfielDialog));
            t.Start(_applicationController);
        }

        /// <summary>
        /// Simple event handler to display an exception to the user.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event parameters.</param>
        void _applicationController_ErrorOccured(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is cast directly, so the controller must raise this event with an
            // Exception.
            OptimFout.Afhandelen((Exception)e.ExceptionObject);
        }

        private Panel MainContainer
        {
            // Panel2 is the right side of the split container and holds the page; Panel1 holds the
            // navigation menu and buttons.
            get { return splitContainer1.Panel2; }
        }

        private void _applicationController_EditingEnded(object sender, EventArgs e)
        {
            // Editing can end before any page exists, hence the null check.
            if (_currentpage != null)
                _currentpage.EndEdit();
        }

        private void _applicationController_EditingStarted(object sender, EventArgs e)
        {
            // Starting editing re-runs the page's validation check every time.
            StartEditActivePage();
        }

        /// <summary>
        /// forceRestart true means the application cannot continue without a change: it restarts
        /// without asking or exits on cancel.
        /// </summary>
        private void ShowPluginManager(bool forceRestart)
        {
            var manager = new frmPluginManager();
            manager.PluginManager = _applicationController.PluginManager;
            manager.ShowDialog();
            // Only OK with a change leads to a restart; OK without a change does nothing in either
            // mode.
            if (manager.DialogResult == DialogResult.OK && manager.IsChanged)
            {
                // With forceRestart the question is skipped and the restart below runs, because the
                // application cannot run without the changed plugins.
                if (!forceRestart &&
                    MessageBox.Show(Strings.T("Het aanpassen van extensies heeft pas effect als u Optimist de volgende start\nWilt u Optimist nu herstarten?"),
                        Strings.T("Herstart"),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Restart is requested only after the user answers Yes.
                    Application.Restart();
                }

                if (forceRestart)
                    Application.Restart();
            }
            else if (manager.DialogResult == DialogResult.Cancel)
            {
                // In forced mode a cancelled plugin dialog closes the application.
                if (forceRestart)
                    Application.Exit();
            }
        }

        /// <summary>
        /// Tears down the current page when it differs from pageType or when force is set, then
        /// builds and mounts the new one; force true always rebuilds, even for the same page type.
        /// </summary>
        private void ActivatePage(OptimistPage.EnumPageType pageType, bool force = false)
        {
            // Only a mounted page is torn down, and only if it will be replaced.
            if (_currentpage != null && (_currentpage.PageType != pageType || force))
            {
                // Editing is ended through the interface while the old page is still mounted.
                _applicationController.Interface.EndEdit();

                // Unsubscribed so a removed page can no longer write to the status bar.
                _currentpage.StatusMessage -= new StatusHandler(_currentpage_StatusMessage);
                // Borrowed menus and toolbar items go back to the old page before its controls are
                // cleared.
                this.RemoveMenus(_currentpage.Menus);
                RemoveToolbarItems(_currentpage.ToolbarItems);

                // Both panels are emptied so the new page and its navigation menu are the only
                // controls there.
                this.pnlNavigationContainer.Controls.Clear();
                this.MainContainer.Controls.Clear();

                // reset job because it may change
                _applicationController.Interface.ActiveJob = null;
            }
            // Same test as above but also true when no page exists yet, so the first call always
            // builds a page.
            if (_currentpage == null || _currentpage.PageType != pageType || force)
            {
                // validate project
                ProjectValidator validator = new ProjectValidator();

                // The page is created before validation because its ProjectValidationNeeded flag
                // decides whether validation matters; if validation fails it is never mounted and
                // _currentpage keeps its previous value.
                OptimistPage page = OptimistPageFactory.CreatePage(pageType, _applicationController);

                // On errors FocusValidationProblem may select another button or call ActivatePage
                // again, so this method can re-enter itself.
                if (page.ProjectValidationNeeded && !validator.Validate(_applicationController.Project))
                {
                    // search the relevant page and activate
                    FocusValidationProblem(validator.ValidationErrors, true);
                }
                else
                {
                    try
                    {
                        // Fill docking makes the page take the whole of Panel2.
                        page.Dock = DockStyle.Fill;
                        this.MainContainer.Controls.Add(page);
                        this.pnlNavigationContainer.Controls.Add(page.NavigationMenu);

                        // Page menus are inserted into the main menu strip and page tool items
                        // appended to toolStrip1 before the page becomes current.
                        AddMenus(page.Menus);
                        AddToolbarItems(page.ToolbarItems);
                        // The page receives the project before _currentpage is set and before
                        // editing starts.
                        page.Project = _applicationController.Project;
                        _currentpage = page;
                        _currentpage.StatusMessage += new StatusHandler(_currentpage_StatusMessage);
                        // StartEdit comes last, once _currentpage points at the new page, since
                        // this form's editing handlers act on _currentpage.
                        _applicationController.Interface.StartEdit();
                    }
                    catch (LocatablePieceException exc)
                    {
                        // A piece-specific error during setup is turned into a validation problem
                        // and focused; an unmapped one is rethrown.
                        var problem = ValidationProblemFactory.CreateProblem(exc);
                        if (problem != null)
                            FocusValidationProblem(problem, true);
                        else
                            throw;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the page's status messages to the status bar label.
        /// </summary>
        void _currentpage_StatusMessage(object sender, StatusEventArgs e)
        {
            SetStatus(e.Message);
        }

        /// <summary>
        /// Switch page
        /// </summary>
        /// <param name="button"></param>
        /// <param name="sender"></param>
        /// <remarks></remarks>
        private void pageNavigateButtons1_SelectedButtonChanged(object sender, PageNavigateButton button)
        {
            // count controls the loop: success sets it to 3 and ends it, a licence error with OK
            // adds one and tries again, and 0 left after any other error ends the loop after one
            // pass.
            int count = 0; //used for retries
            do
            {
                try
                {
                    // Each activation passes force true, so clicking the button of the page
                    // already shown still rebuilds it.
                    if (button.Name == PAGE_PROJECT)
                    {
                        ActivatePage(OptimistPage.EnumPageType.Project, true);
                    }

                    if (button.Name == PAGE_STUKKEN)
                    {
                        ActivatePage(OptimistPage.EnumPageType.Stukken, true);
                    }

                    if (button.Name == PAGE_ZAAGLIJST)
                    {
                        ActivatePage(OptimistPage.EnumPageType.Zaaglijst, true);
                    }

                    if (button.Name == PAGE_BESTELLIJST)
                    {
                        ActivatePage(OptimistPage.EnumPageType.Bestellijst, true);
                    }
                    // Reached only when activation did not throw.
                    count = 3;
                }
                catch (InvalidKeyException exc1)
                {
                    // The original licence exception becomes the inner exception of the translated
                    // one that is shown.
                    OptimFout.Afhandelen(new InvalidKeyException(Strings.T("Er lijkt iets mis te zijn met de licentie.{0}Controleer uw code.", Environment.NewLine), exc1));

                    // AskLicense returns Cancel here, so in this code count becomes 3 and no retry
                    // follows.
                    if (AskLicense() == DialogResult.OK)
                        count++;
                    else
                        count = 3;
                }
                catch (OptimistException exc)
                {
                    // Other errors are shown and count is left unchanged.
                    OptimFout.Afhandelen(exc);
                }
                catch (Exception exc)
                {
                    OptimFout.Afhandelen(exc);
                }
            } while (count > 0 && count < 3);
        }

        /// <summary>show a certain page for editing</summary>
        /// <param name="type"></param>
        private void SelectButton(OptimistPage.EnumPageType type)
        {
            // Selecting a button hands page building to the selection handler; None does nothing
            // and an unknown value throws with its name as the message.
            switch (type)
            {
                case OptimistPage.EnumPageType.None:
                    break;
                case OptimistPage.EnumPageType.Project:
                    pageNavigateButtons1.SelectButton(PAGE_PROJECT);
                    break;
                case OptimistPage.EnumPageType.Stukken:
                    pageNavigateButtons1.SelectButton(PAGE_STUKKEN);
                    break;
                case OptimistPage.EnumPageType.Zaaglijst:
                    pageNavigateButtons1.SelectButton(PAGE_ZAAGLIJST);
                    break;
                case OptimistPage.EnumPageType.Bestellijst:
                    pageNavigateButtons1.SelectButton(PAGE_BESTELLIJST);
                    break;
                default:
                    throw new InvalidOperationException(type.ToString());
            }
        }
        /// <summary>
        /// Activeer de knop behorend bij de meegegeven <see cref="OptimistPage.EnumPageType"/>. Eventueel opgegeven meldingen
        /// worden weergegeven in een message box.
        /// </summary>
        /// <param name="validationProblems">Foutmeldingen die bijde opgegeven type pagina's horen.</param>
        /// <param name="showMessage">Geef aan of de melding ook moet worden weergeven in een message box.</param>
        private void FocusValidationProblem(List<ValidationProblem> validationProblems, bool showMessage)
        {
            // Without a message only the first problem is focused, so the list must hold at least
            // one entry.
            if (!showMessage)
            {
                FocusValidationProblem(validationProblems[0], false);
            }
            else
            {
                // With a message all problems are merged into one, and that problem's page type
                // decides where to go.
                var combinedValidationProblem = ValidationProblemFactory.CombineProblems(validationProblems);
                FocusValidationProblem(combinedValidationProblem, true);
            }
        }

        /// <summary>
        /// Activeer de knop behorend bij de meegegeven <see cref="OptimistPage.EnumPageType"/>. Eventueel opgegeven melding
        /// wordt weergegeven in een message box.
        /// </summary>
        /// <param name="validationProblem">Foutmelding die bij het opgegeven type pagina hoort.</param>
        /// <param name="showMessage">Geef aan of de melding ook moet worden weergeven in een message box.</param>
        private void FocusValidationProblem(ValidationProblem validationProblem, bool showMessage)
        {
            // Optimist has four pages.
            // none of these pages can be regarded as "the main" page.
            OptimistPage.EnumPageType pageType = OptimistPageFactory.GetProblemPageType(validationProblem);

            // A problem with no page only produces the message below.
            if (pageType != OptimistPage.EnumPageType.None)
            {
                // Make sure that the correct page is active before focusing the input of the new page,
                // otherwise the controls will not be created yet, and the pageNavigateButton_Click event will
                // never fire to create the controls needed for focussing.
                if (_currentpage == null || ToPageType(pageNavigateButtons1.SelectedButton.Name) != pageType)
                {
                    // Another page is needed: selecting its button lets the selection handler
                    // build it.
                    SelectButton(pageType);
                }
                else
                {
                    // The button for this page is already selected, so the page is rebuilt
                    // directly with force.
                    ActivatePage(pageType, true);
                }

                // The rebuild can fail validation or throw before _currentpage is set, so it may
                // still be null here.
                if (_currentpage != null)
                    _currentpage.Focus(validationProblem);
            }
            // The message is shown whether or not a page was found.
            if (showMessage)
                MessageBox.Show(this, validationProblem.Omschrijving, Strings.T("Fout"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                
        }

        private void ShowValidationWarning(List<ValidationProblem> list)
        {
            // All warnings are combined into one message box.
            MessageBox.Show(this, ValidationProblemFactory.CombineProblems(list).Omschrijving, Strings.T("Waarschuwing"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Converteert de naam van een navigatieknop naar een pagina TYPE.
        /// </summary>
        /// <param name="buttonName">De naam van de knop op de knoppenbalk.</param>
        /// <returns>De bijbehorende <see cref="OptimistPage.EnumPageType"/>.</returns>
        /// <remarks>
        /// <ul type="disc">
        /// <item>
        /// <see cref="OptimistPage.EnumPageType.Project"/> voor project knop.
        /// </item>
        /// <item>
        /// <see cref="OptimistPage.EnumPageType.Stukken"/> voor de stukken knop.
        /// </item>
        /// <item>
        /// <see cref="OptimistPage.EnumPageType.Zaaglijst"/> voor de zaaglijst knop.
        /// </item>
        /// <item>
        /// <see cref="OptimistPage.EnumPageType.Bestellijst"/> voor de bestellijst knop.
        /// </item>
        /// <item>
        /// <c>OptimistPage.EnumPageType.None</c> wanneer de naam van een onbekende knop is meegegeven.
        /// </item>
        /// </ul>
        /// </remarks>
        private OptimistPage.EnumPageType ToPageType(string buttonName)
        {
            // Exact, case-sensitive comparisons against the button name constants; any other name
            // gives None.
            if (buttonName == PAGE_PROJECT)
            {
                return OptimistPage.EnumPageType.Project;
            }
            if (buttonName == PAGE_STUKKEN)
            {
                return OptimistPage.EnumPageType.Stukken;
            }
            if (buttonName == PAGE_ZAAGLIJST)
            {
                return OptimistPage.EnumPageType.Zaaglijst;
            }
            if (buttonName == PAGE_BESTELLIJST)
            {
                return OptimistPage.EnumPageType.Bestellijst;
            }
            return OptimistPage.EnumPageType.None;
        }

        private void AddToolbarItems(ToolStripItem[] list)
        {
            // Items are appended at the end of toolStrip1; the page keeps its own array, which
            // RemoveToolbarItems uses to take them off again.
            if (list != null)
                toolStrip1.Items.AddRange(list);
        }

        private void AddMenus(ToolStripItemCollection list)
        {
            if (list != null)
            {
                for (int i = list.Count - 1; i > -1; i -= 1)
                {
                    // Each Insert moves the item out of the page's collection, since a
                    // ToolStripItem has only one owner, so index i always holds the last item left
                    // and the loop runs Count times. Every item goes in at position 2, after
                    // Project and Opties, and pushes later ones right: page menus A, B end up as
                    // Project, Opties, A, B, Help.
                    ToolStripMenuItem item = (ToolStripMenuItem)list[i];
                    // This tag is how RemoveMenus finds the items to give back.
                    item.Tag = "Borrowed";
                    // Index 2 is after the Project and Opties menus of the designer.
                    this.MainMenuStrip.Items.Insert(2, item);
                }
            }
        }

        private void RemoveMenus(ToolStripItemCollection list)
        {
            if (list != null)
            {
                // Walks backwards because each item is taken off the main strip, which shifts the
                // indexes above it, and then moved back to the front of the page's collection, so
                // the page keeps its order.
                for (int i = this.MainMenuStrip.Items.Count - 1; i > -1; i -= 1)
                {
                    // Items are found by their tag, not from the passed list, so every borrowed
                    // item on the strip goes back into this list.
                    if (this.MainMenuStrip.Items[i].Tag != null && this.MainMenuStrip.Items[i].Tag.ToString() == "Borrowed")
                    {
                        ToolStripItem item = this.MainMenuStrip.Items[i];
                        this.MainMenuStrip.Items.RemoveAt(i);
                        // With the strip Project, Opties, A, B, Help, B is found first and
                        // inserted at 0, then A in front of it, so the list reads A, B again.
                        list.Insert(0, item);
                    }
                }
            }
        }

        private void RemoveToolbarItems(ToolStripItem[] list)
        {
            if (list != null)
            {
                foreach (ToolStripItem item in list)
                {
                    // Items are removed by reference, using the same array that AddToolbarItems
                    // added.
                    toolStrip1.Items.Remove(item);
                }
            }
        }
        #endregion

        #region " ** Bestandmenu event handlers **"

        /// <summary>
        /// Nieuw project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void mnuNew_Click(object sender, EventArgs e)
        {
            try
            {
                // False means the user cancelled or the save failed, so the current project is
                // kept.
                if (!VraagOpslaan())
                    return;

                // The new project is set up the same way as in Init: one job with a translated
                // default name.
                _applicationController.Project = new Project();
                _applicationController.Project.AddNewJob(Strings.T("Nieuw profiel"));

                // Clearing the path makes the caption show a new project and makes the next Save
                // ask for a file name.
                _projectFile = "";
                SetCaption();
                // Reset after the job is added, so the new project counts as unchanged.
                _applicationController.Project.ResetDirty();

                // onlyOnError false: from the result pages the user always goes back to the
                // Project page.
                SwitchFromResultPage(false);
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }

        private void SwitchFromResultPage(bool onlyOnError)
        {
            //dirty fix for displaying in the "wrong" order
            if (_currentpage.PageType != OptimistPage.EnumPageType.Project
                && _currentpage.PageType != OptimistPage.EnumPageType.Stukken)
            {
                // Result pages (neither Project nor Stukken): with onlyOnError true the page stays
                // only if the project validates and editing restarts without an exception;
                // otherwise the Project page is selected.
                if (onlyOnError)
                {
                    bool isinvalid = false;

                    // A project that fails validation cannot be shown on a result page.
                    if (!new ProjectValidator().Validate(_applicationController.Project))
                    {
                        isinvalid = true;
                    }
                    else
                    {

                        try
                        {
                            if (_currentpage != null)
                                _currentpage.Project = _applicationController.Project;

                            _applicationController.Interface.StartEdit();
                        }
                        catch
                        {
                            isinvalid = true;
                        }
                    }
                    if (isinvalid)
                        SelectButton(OptimistPage.EnumPageType.Project);
                }
                else
                    SelectButton(OptimistPage.EnumPageType.Project);
            }
            else
            {
                // On the Project and Stukken pages the page just receives the new project and
                // editing restarts.
                if (_currentpage != null)
                    _currentpage.Project = _applicationController.Project;

                _applicationController.Interface.StartEdit();
            }
        }

        private void SetCaption()
        {
            // For a path ending in kast.opj the caption becomes kast followed by the translated "
            // - Optimist"; an empty path gives the new-project title.
            if (string.IsNullOrEmpty(_projectFile))
                this.Text = Strings.T("Nieuw project - Optimist");
            else
                this.Text = System.IO.Path.GetFileNameWithoutExtension(_projectFile) + Strings.T(" - Optimist");
        }

        /// <summary>
        /// Open project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void mnuOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (!VraagOpslaan())
                    return;
                // The dialog starts in the folder of the current project; cancelling returns null,
                // which OpenProject ignores.
                string sFile = BrowseOpenFileName(_projectFile);
                OpenProject(sFile);
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }

        private void OpenProject(string sFile)
        {
            // A null or empty name does nothing, so a cancelled dialog leaves everything as it
            // was.
            if (!string.IsNullOrEmpty(sFile))
            {
                // Loading comes first; if it throws, the path, caption and recent list keep their
                // old values.
                _applicationController.LoadProject(sFile);
                _projectFile = sFile;
                this.SetCaption();
                // onlyOnError true: a result page stays in view if the loaded project still
                // validates.
                SwitchFromResultPage(true);

                // Only files that loaded are added to the recent list.
                _mruManager.Add(sFile);
                SetStatus(Strings.T("{0} ingelezen.", sFile));
            }
        }

        /// <summary>
        /// Vraag om het project op te slaan
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private bool VraagOpslaan()
        {
            // Returns true when the caller may go on: nothing changed, the user answered No, or
            // the save succeeded; Cancel or a failed save returns false.
            if (ProjectIsDirty())
            {
                string question;
                // A project that was never saved is asked about without a name.
                if (string.IsNullOrEmpty(_projectFile))
                {
                    question = Strings.T("Wilt u dit project opslaan?");
                }
                else
                {
                    question = Strings.T("Wilt u {0} opslaan?", System.IO.Path.GetFileNameWithoutExtension(_projectFile));
                }
                DialogResult result = MessageBox.Show(question, Strings.T("Opslaan"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                switch (result)
                {
                    case DialogResult.Cancel:
                        return false;
                    case DialogResult.No:
                        return true;
                    case DialogResult.Yes:
                        // Save may open the save-as dialog; cancelling it returns false, which
                        // stops the caller as well.
                        return Save();
                }
            }
            return true;
        }

        private bool ProjectIsDirty()
        {
            // Editing is ended before IsDirty is read.
            if (_applicationController!= null && _applicationController.Interface != null)
                _applicationController.Interface.EndEdit();

            // No controller or no project counts as not dirty, so closing before Init has finished
            // does not prompt.
            if (_applicationController == null || _applicationController.Project == null)
                return false;

            return _applicationController.Project.IsDirty;
        }

        /// <summary>opslaan</summary>
        private void mnuSave_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }
        private bool Save()
        {
            // A project with no path is handed to SaveAs, which asks for a file name.
            if (string.IsNullOrEmpty(_projectFile))
            {
                _applicationController.Interface.EndEdit();
                return SaveAs();
            }
            else
            {
                _applicationController.Interface.EndEdit();
                // SaveProject's result decides both the status text and the return value.
                bool success = _applicationController.SaveProject(_projectFile);

                if (success)
                {
                    SetStatus(Strings.T("{0} opgeslagen.", _projectFile));
                    return true;
                }
                else
                {
                    SetStatus(Strings.T("Opslaan van {0} mislukt.", _projectFile));
                    return false;
                }
            }
        }
        private void SetStatus(string message)
        {
            // The only writer of the status label; page messages reach it through
            // _currentpage_StatusMessage.
            this.lblStatus.Text = message;
        }

        private void mnuSaveAs_Click(object sender, EventArgs e)
        {
            try
            {
                SaveAs();
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }
        private bool SaveAs()
        {
            // Editing is ended first, so the direct menu path behaves like Save.
            _applicationController.Interface.EndEdit();

            // Null when the dialog is cancelled, which returns false without saving.
            string sFile = BrowseSaveFileName(_projectFile);
            if (!string.IsNullOrEmpty(sFile))
            {
                bool success = _applicationController.SaveProject(sFile);
                if (success)
                {
                    // The recent list, path and caption change only after a successful save; a
                    // failure keeps the previous path.
                    _mruManager.Add(sFile);
                    _projectFile = sFile;
                    this.SetCaption();
                    SetStatus(Strings.T("{0} opgeslagen.", _projectFile));
                    return true;
                }
                else
                {
                    SetStatus(Strings.T("Opslaan van {0} mislukt.", sFile));
                    return false;
                }
            }
            return false;
        }

        private string BrowseOpenFileName(string sFileName)
        {
            OpenFileDialog dialog = new OpenFileDialog();

            // Without a current file the dialog opens in the user's personal documents folder.
            if (string.IsNullOrEmpty(sFileName))
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            else
                dialog.InitialDirectory = Path.GetDirectoryName(sFileName);

            // Two filters, project files and all files; FilterIndex is 1-based, so 1 selects the
            // project filter.
            dialog.Filter = Strings.T("Optimist projecten") + " (*.opj)|*.opj|" + Strings.T("Alle bestanden") + " (*.*)|*.*";
            dialog.FilterIndex = 1;
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            dialog.RestoreDirectory = true;

            // The using block disposes the dialog on both return paths.
            using (dialog)
                if (dialog.ShowDialog() == DialogResult.OK)
                    return dialog.FileName;
                else
                    return null;
        }

        private string BrowseSaveFileName(string sFileName)
        {
            SaveFileDialog dialog = new SaveFileDialog();

            // As in BrowseOpenFileName, but an existing path also fills in the file name so Save
            // As suggests the current file.
            if (string.IsNullOrEmpty(sFileName))
            {
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            else
            {
                dialog.InitialDirectory = Path.GetDirectoryName(sFileName);
                dialog.FileName = Path.GetFileName(sFileName);
            }
            dialog.Filter = Strings.T("Optimist projecten") + " (*.opj)|*.opj|" + Strings.T("Alle bestanden") + " (*.*)|*.*";
            dialog.FilterIndex = 1;
            dialog.RestoreDirectory = true;

            // Null on cancel, which SaveAs treats as not saved.
            if (dialog.ShowDialog() == DialogResult.OK)
                return dialog.FileName;
            else
                return null;
        }

        #endregion

        #region " ** Printen **"

        private void mnuPrint_Click(object sender, EventArgs e)
        {
            // Printing only shows a message that the feature is unavailable.
            MessageBox.Show(Strings.T("Afdrukken is niet mogelijk in deze testversie.\nKoop de volledige versie als u wilt kunnen afdrukken."), 
                Strings.T("Functie niet beschikbaar"), 
                MessageBoxButtons.OK, 
                MessageBoxIcon.Information);
        }

        #endregion

        #region " ** Opties **"

        private void mnuLicentie_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog result is ignored here.
                AskLicense();
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Close goes through OnClosing, which may ask to save and can cancel closing.
            this.Close();
        }
        private void mnuOptions_Click(object sender, EventArgs e)
        {
            // Cleared first so only a change made in this dialog triggers the restart question.
            _languageChanged = false;
            frmPreferences formulier = new frmPreferences(_applicationController);
            formulier.ShowDialog();

            if (_languageChanged)
            {
                // Ask for restart, at this time, there is no other way to
                // show the selected language
                if (MessageBox.Show(Strings.T("Het wijzigen van de taal treedt pas in werking na een herstart van Optimist.{0}Nu herstarten?", Environment.NewLine), 
                    Strings.T("Herstart"), 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Close runs the save prompt in OnClosing before the restart is requested.
                    this.Close();
                    Application.Restart();
                }
            }
        }
        #endregion

        #region " ** Info **"

        private void mnuAbout_Click(object sender, EventArgs e)
        {
            try
            {
                // The about box gets the plugin manager and the log file name from the controller.
                OptimistAboutBox dialog = new OptimistAboutBox(_applicationController.PluginManager, _applicationController.Logger.LogFileName);

                dialog.ShowDialog();
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }

        #endregion

        private void mnuExtensies_Click(object sender, EventArgs e)
        {
            try
            {
                // forceRestart false: after a change the user is asked before restarting.
                ShowPluginManager(false);
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same help topic as the form's HelpRequested handler.
            _applicationController.ShowHelp("main");
        }

        /// <summary>
        /// Demonstratie versie activeren door toets
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        private DialogResult AskLicense()
        {
            // Vraag om een sleutel
            new frmLicentie();
            // Always returns Cancel, so callers that retry on OK do not retry.
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Time trial checker
        /// </summary>
        private bool CheckLicentie()
        {
            // A valid trial returns true at once; otherwise a new installation gets a trial key
            // and anything else shows the trial-end dialog.
            TrialChecker checker = new TrialChecker();
            if (!checker.CheckTrial())
            {
                if (OptimLicense.IsNewTrialInstallation)
                {
                    // After creating a key the trial is checked again; a second failure throws,
                    // and Init catches that and returns false.
                    OptimLicense.CreateTrialKey();
                    if (!checker.CheckTrial())
                        throw new ApplicationException("Unable to create trial key.");
                    // The controller reloads its licence so it sees the new key.
                    _applicationController.RefreshLicense();
                }
                else
                {
                    // The dialog gets the checker, and only an extended trial lets start-up
                    // continue.
                    frmTrialEnd end = new frmTrialEnd();
                    end.Checker = checker;
                    end.ShowDialog();
                    if (!end.TrialExtended)
                    {
                        // user decided to close application
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// IMRUClient implementation, opens a File if the user selects it
        /// from the Main_File menu.
        /// </summary>
        /// <param name="fileName">The file name that was passed from
        /// the MRUManager (i.e. selected by the user).</param>
        public void OpenMRUFile(string fileName)
        {
            // Called with a path picked from the recent list; the same save prompt and OpenProject
            // path as the Open menu are used.
            try
            {
                if (!VraagOpslaan())
                    return;

                OpenProject(fileName);
            }
            catch (Exception exc)
            {
                OptimFout.Afhandelen(exc);
            }
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Closing is cancelled only when the user cancels the save prompt or the save
                // fails.
                if (!VraagOpslaan())
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            catch (Exception exc)
            {
                // If the save prompt throws, the window still closes after the error is shown.
                e.Cancel = false;
                OptimFout.Afhandelen(exc);
            }
        }

        private void frmOptimist_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the main window ends the application's message loop.
            Application.Exit();
        }

        private void frmOptimist_ResizeBegin(object sender, EventArgs e)
        {
            // Resizing of the page is paused while the user drags the window edge and resumed when
            // the drag ends.
            if (_currentpage != null)
            {
                _currentpage.SuspendResize();
            }
        }

        private void frmOptimist_ResizeEnd(object sender, EventArgs e)
        {
            if (_currentpage != null)
            {
                _currentpage.ResumeResize();
            }
        }

        private void frmOptimist_Shown(object sender, EventArgs e)
        {
            // A new checker runs CheckTrial so DaysLeft is filled; the return value is not used
            // and the status dialog is shown modally each time the window first appears.
            TrialChecker checker = new TrialChecker();
            checker.CheckTrial();
            frmTrialStatus stat = new frmTrialStatus();
            stat.DaysLeft = checker.DaysLeft;
            stat.ShowDialog();
        }

        private void frmOptimist_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Raised for F1 on the form; opens the same help topic as the Help menu item.
            _applicationController.ShowHelp("main");
        }
    }
}
