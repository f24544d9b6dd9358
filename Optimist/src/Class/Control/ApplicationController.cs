using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class.Configuration;
using Optimist.Class.Factory;
using Optimist.Class.Logging;
using Optimist.Class.Plugin;
using Optimist.TimeTrial;
using Optimist.ui;
using Optimist.ui.Preferences;
using Optimist.ui.Printing;
using OptimistCore;

namespace Optimist.Class.Control
{
    /// <summary>
    /// The application as the main window and the plug-ins use it: the current project, the
    /// factories, the calculator, the configuration, the log and the main window's host.
    /// </summary>
    public class ApplicationController : IApplication
    {
        private const string LOG_FILE = "Optimist.log";

        private IProject _project;
        private ApplicationConfiguration _configuration;
        private ILogger _logger;
        private OptimistControlFactory _controlFactory;
        private IOptimistCalculator _calculator;
        private OptimistUI _interface;
        private PluginManager _pluginManager;
        private TrialChecker _license;
        private readonly List<IOptimistPrintEngine> _printEngines = new List<IOptimistPrintEngine>();

        public event SavedEventHandler ProjectSaved;
        public event PrintStartDelegate PrintStart;
        public event ProjectEventDelegate BeforeOptimizeProject;
        public event ProjectEventDelegate AfterOptimizeProject;

        /// <summary>
        /// Raised for errors that the main window shows; ExceptionObject is the Exception.
        /// </summary>
        public event UnhandledExceptionEventHandler ErrorOccured;

        /// <summary>
        /// Creates everything the program needs before the trial check and the plug-ins.
        /// </summary>
        public void Init()
        {
            _configuration = new ApplicationConfiguration();
            _logger = new FileLogger(Path.Combine(_configuration.UserConfigFolder, LOG_FILE));
            OptimFout.Logger = _logger;
            ErrorHandler = new OptimFout();

            // The project factory brings its job, piece and leftover-bar factories.
            ProjectFactory = new ProjectFactory();

            _controlFactory = new OptimistControlFactory();
            _calculator = new OptimistCalculator();
            _interface = new OptimistUI();
            _pluginManager = new PluginManager();
            _license = new TrialChecker();
            RefreshLicense();

            _interface.AddPreferencePage(new ucUnitsPreferences(_configuration));
            _interface.AddPreferencePage(new ucLanguagePreferences(_configuration));
        }

        /// <summary>
        /// Reads the trial's state again, after a trial was recorded.
        /// </summary>
        public void RefreshLicense()
        {
            _license.CheckTrial();
        }

        public PluginManager PluginManager
        {
            get { return _pluginManager; }
        }

        /// <summary>
        /// A project without a profile factory of its own gets the one of the plug-in, so that
        /// AddNewJob can make profiles.
        /// </summary>
        public IProject Project
        {
            get { return _project; }
            set
            {
                _project = value;
                if (_project != null && _project.StandardProfileFactory == null)
                    _project.StandardProfileFactory = ProjectFactory.JobFactory.ProfileFactory;
            }
        }

        public IProjectFactory ProjectFactory { get; set; }

        public IOptimistCalculator OptimistCalculator
        {
            get { return _calculator; }
        }

        public IErrorHandler ErrorHandler { get; set; }

        public IOptimistPrintOptions PrintOptions { get; set; }

        public IPrintApplication Printing { get; set; }

        public OptimistControlFactory ControlFactory
        {
            get { return _controlFactory; }
        }

        public ILogger Logger
        {
            get { return _logger; }
        }

        public IApplicationConfiguration Configuration
        {
            get { return _configuration; }
        }

        public IOptimistUI Interface
        {
            get { return _interface; }
        }

        public void LoadProject(string fileName)
        {
            Project = ProjectFactory.CreateProject(fileName);
            Project.ResetDirty();
        }

        /// <summary>
        /// A saved project is no longer changed; ProjectSaved tells the file.
        /// </summary>
        public bool SaveProject(string fileName)
        {
            if (!ProjectFactory.Save(Project, fileName))
                return false;
            Project.ResetDirty();
            if (ProjectSaved != null)
                ProjectSaved(this, new SaveEventArgs(fileName));
            return true;
        }

        public void OptimizeProject()
        {
            if (BeforeOptimizeProject != null)
                BeforeOptimizeProject(this, new ProjectEventArgs(Project));
            _calculator.OptimizeJobs(Project.Jobs);
            if (AfterOptimizeProject != null)
                AfterOptimizeProject(this, new ProjectEventArgs(Project));
        }

        /// <summary>
        /// The application's PrintStart passes on the PrintStart of every engine it keeps.
        /// </summary>
        public void AddPrintEngine(IOptimistPrintEngine engine)
        {
            _printEngines.Add(engine);
            engine.PrintStart += new PrintStartDelegate(engine_PrintStart);
        }

        public void RemovePrintEngine(IOptimistPrintEngine engine)
        {
            if (_printEngines.Remove(engine))
                engine.PrintStart -= new PrintStartDelegate(engine_PrintStart);
        }

        private void engine_PrintStart(object sender, PrintingEventArgs e)
        {
            if (PrintStart != null)
                PrintStart(sender, e);
        }

        /// <summary>
        /// The resource set of the calling assembly, e.g. a plug-in's own texts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResourceManager CreateI18NResourceManager(string resourceName)
        {
            return new ResourceManager(resourceName, Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Shows the help text Help/&lt;language&gt;/&lt;helpid&gt;.txt beside the program in a
        /// window of its own; a language without help texts gets the Dutch ones.
        /// </summary>
        public void ShowHelp(string helpid)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help");
            string file = Path.Combine(Path.Combine(folder, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName), helpid + ".txt");
            if (!File.Exists(file))
                file = Path.Combine(Path.Combine(folder, "nl"), helpid + ".txt");

            Form help = new Form();
            help.Text = Strings.T("Optimist Help");
            help.ClientSize = new Size(520, 420);
            help.StartPosition = FormStartPosition.CenterParent;
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Vertical;
            text.Dock = DockStyle.Fill;
            text.Lines = File.ReadAllLines(file);
            help.Controls.Add(text);
            help.Show(Interface.MainWindow);
        }
    }
}
