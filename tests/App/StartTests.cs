/*
 * Drives the main window and its controller through start-up, page switching, menu commands and
 * modal dialogs, and also checks the help windows and the recent-files list. Started builds and
 * initialises a window and reaches its controller through a private field; most tests begin there
 * and find controls by name with Controls.Find. ModalCloser ticks a WinForms timer on the test
 * thread and records each modal form it finds, then closes or answers it, so a blocking call such
 * as Init or PerformClick returns and the test can assert on what appeared. FreshTrial clears the
 * trial-start registry value and puts it back on Dispose. Runs of the entry point, and a start
 * without the plug-in, each go through a separate AppDomain, with results passed back as domain
 * data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Gettext.Cs;
using Microsoft.Win32;
using Optimist.Class;
using Optimist.Class.Control;
using Optimist.Class.Project;
using Optimist.ui;
using Xunit;

namespace Optimist.Tests.App
{
    /// <summary>
    /// Shares an xUnit collection with TrialTests and ValidationTests, so tests of these classes
    /// never run at the same time; TrialTests rewrites the trial record that start-up reads and
    /// writes.
    /// </summary>
    [Collection("Trial")]
    public class StartTests
    {
        /// <summary>
        /// The main window after Init, as Program.Main starts it, and its controller.
        /// </summary>
        internal static frmOptimist Started(out ApplicationController app, string project = null)
        {
            // Not disposed: OptimistPageFactory keeps the page for the next window.
            var form = new frmOptimist { StartupProject = project };
            // Any dialog Init opens is closed. The message argument is built only after Init
            // returns, so a failing assertion lists what every dialog seen during Init showed.
            using (var closer = new ModalCloser())
                Assert.True(form.Init(false), string.Join("; ", closer.Seen));
            // The controller is private. GetField gives null if the field is renamed, and the
            // chained GetValue then throws NullReferenceException instead of failing an assertion.
            app = (ApplicationController)typeof(frmOptimist)
                .GetField("_applicationController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            return form;
        }

        /// <summary>
        /// An item of the main window's Project menu.
        /// </summary>
        internal static ToolStripItem ProjectMenu(frmOptimist form, string name)
        {
            // Find also searches nested controls; indexing the result with zero throws when no
            // control has that name.
            var menu = (MenuStrip)form.Controls.Find("menuStrip1", true)[0];
            // The string indexers look items up by Name and give null when none matches, so a
            // wrong name shows up as a NullReferenceException in the caller.
            return ((ToolStripMenuItem)menu.Items["bestandToolStripMenuItem"]).DropDownItems[name];
        }

        [Fact]
        public void InitStartsANewProjectOnTheProjectPage()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);

            // Panel2 holds the page currently shown; exactly one control there means no earlier
            // page was left behind.
            var pages = ((SplitContainer)form.Controls.Find("splitContainer1", true)[0]).Panel2.Controls;
            Assert.IsType<ucProject>(Assert.Single(pages.Cast<Control>()));
            IJob job = Assert.Single(app.Project.Jobs);
            // Strings.T gives the translation for the current UI culture, so the expected name
            // goes through the same translation the program uses.
            Assert.Equal(Strings.T("Nieuw profiel"), job.Profile.Name);
            // The new project counts as unchanged even though it already holds a job.
            Assert.False(app.Project.IsDirty);
        }

        [Fact]
        public void ShownMainWindowRaisesLoad()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);
            int loads = 0;
            // Subscribed after Init, so only a Load raised by Show itself is counted; a count of 2
            // would mean the event fired twice.
            form.Load += (s, e) => loads++;
            try
            {
                // Any modal dialog that opens while the window shows is closed, so Show returns.
                using (new ModalCloser())
                    form.Show();
                Assert.Equal(1, loads);
            }
            finally
            {
                // Hide keeps the form undisposed, because closing a shown form disposes it and,
                // with it, the page the factory keeps.
                form.Hide();
            }
        }

        [Fact]
        public void VerboseErrorSwitchBesideAProjectStartsThatProject()
        {
            // A unique name from a GUID in "N" format (32 hex digits), so leftover files from
            // earlier runs never collide with it.
            string file = Path.Combine(Path.GetTempPath(), "optimist-switch-" + Guid.NewGuid().ToString("N") + ".opj");
            // Writes a real project file for the program to open as its first argument.
            Assert.True(ProjectFileTests.CreateApplication().SaveProject(file));
            // The entry point runs on this same thread inside the other domain and may change its
            // UI culture; the finally block puts this value back.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // In a domain of its own, as the end of the main window disposes the pages that
            // OptimistPageFactory keeps; the domain stays loaded, as in the missing plug-in test.
            AppDomain domain = AppDomain.CreateDomain("main", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // Only plain data crosses between the domains: the path going in, and a bool and
                // two strings coming back.
                domain.SetData("file", file);
                // DoCallBack runs the static method in the new domain on this thread and returns
                // once the program's message loop has ended.
                domain.DoCallBack(MainInThisDomain);
                // Read from the program's static flag after its entry point returned, so it shows
                // how the /VERBOSEERROR switch was taken.
                Assert.True((bool)domain.GetData("verbose"));
                // No MessageBox type among the closed dialogs means opening the project raised no
                // message.
                Assert.DoesNotContain("MessageBox", (string)domain.GetData("seen"));
                // The caption names the opened file, which shows the file argument was loaded
                // rather than a new project.
                Assert.Equal(Path.GetFileNameWithoutExtension(file) + Strings.T(" - Optimist"), (string)domain.GetData("caption"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                // The project file is removed whether or not the assertions passed.
                File.Delete(file);
            }
        }

        private static void MainInThisDomain()
        {
            // Captured for the timer handler, which writes the caption into this domain's data.
            AppDomain domain = AppDomain.CurrentDomain;
            // Two timers run on this thread: the closer handles dialogs every 50 ms and closeMain
            // looks for the main window every 100 ms. Both tick only while the program's message
            // loop runs inside the entry point.
            using (var closer = new ModalCloser())
            using (var closeMain = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // Closes the main window once it shows and its trial status is closed.
                closeMain.Tick += (s, e) =>
                {
                    // The first visible main window; before the program shows it, main is null and
                    // the tick does nothing.
                    frmOptimist main = Application.OpenForms.OfType<frmOptimist>().FirstOrDefault(f => f.Visible);
                    // Waits until at least one dialog has been seen and none is still modal, so
                    // the main window closes only after the trial dialog. On a tick before the
                    // closer has caught that dialog, nothing happens and the next tick tries
                    // again.
                    if (main != null && closer.Seen.Count > 0 && !Application.OpenForms.Cast<Form>().Any(f => f.Modal))
                    {
                        // Read before Close, which disposes the shown form.
                        domain.SetData("caption", main.Text);
                        main.Close();
                        // Mono's loop in the test host goes on after the main window's
                        // Application.Exit; the program itself ends there.
                        Application.ExitThread();
                    }
                };
                // Started before the entry point so that it is already running when the message
                // loop begins.
                closeMain.Start();
                // The string array is wrapped in an object array so that it reaches Main as its
                // single args parameter; passed alone, Invoke would take its two strings as two
                // arguments. The call blocks until the program's message loop ends.
                typeof(frmOptimist).Assembly.EntryPoint.Invoke(null, new object[] { new[] { (string)domain.GetData("file"), "/VERBOSEERROR" } });
                // Stored as a boxed bool so the calling domain can read it back with GetData.
                domain.SetData("verbose", OptimFout.ShowVerboseErrors);
                // The closer's record joined into one string, which the calling domain searches
                // for a message box.
                domain.SetData("seen", string.Join("; ", closer.Seen));
            }
        }

        [Fact]
        public void PageMenusLeaveTheMainMenuWithTheirPage()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);
            var pages = (PageNavigateButtons)form.Controls.Find("pageNavigateButtons1", true)[0];
            var menu = (MenuStrip)form.Controls.Find("menuStrip1", true)[0];
            // Counts the top-level main-menu items tagged "Borrowed", the mark of a menu that a
            // page lends the window.
            Func<int> borrowed = () => menu.Items.Cast<ToolStripItem>().Count(i => "Borrowed".Equals(i.Tag));
            // The knopStukken page brings one borrowed menu and the knopProject page brings none.
            // Switching back and forth twice checks that the menu is removed each time and never
            // added a second time.
            pages.SelectButton("knopStukken");
            Assert.Equal(1, borrowed());
            pages.SelectButton("knopProject");
            Assert.Equal(0, borrowed());
            pages.SelectButton("knopStukken");
            Assert.Equal(1, borrowed());
            pages.SelectButton("knopProject");
            Assert.Equal(0, borrowed());
        }

        [Fact]
        public void PageActivatedAgainForItsTypeReplacesItselfAndItsMenus()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);
            var pages = ((SplitContainer)form.Controls.Find("splitContainer1", true)[0]).Panel2.Controls;
            var menu = (MenuStrip)form.Controls.Find("menuStrip1", true)[0];
            // As a validation problem on the page shown brings that page up once more.
            MethodInfo activate = typeof(frmOptimist).GetMethod("ActivatePage", BindingFlags.Instance | BindingFlags.NonPublic);
            // StatusMessage is read as the private delegate field behind the page's event, so its
            // invocation list shows how many handlers are attached.
            FieldInfo status = typeof(OptimistPage).GetField("StatusMessage", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                // Two activations of the same page type: the second must replace the first,
                // leaving one page, one borrowed menu and one status handler. Anything left over
                // from the first round would make one of these counts two.
                for (int i = 0; i < 2; i++)
                {
                    // The arguments are the page type and a flag, matching ActivatePage's private
                    // signature; Invoke throws if the signature differs.
                    activate.Invoke(form, new object[] { OptimistPage.EnumPageType.Stukken, true });
                    // ucOptimInput is the page shown for Stukken.
                    var page = Assert.IsType<ucOptimInput>(Assert.Single(pages.Cast<Control>()));
                    Assert.Equal(1, menu.Items.Cast<ToolStripItem>().Count(m => "Borrowed".Equals(m.Tag)));
                    // The window's status handler, once.
                    Assert.Single(((Delegate)status.GetValue(page)).GetInvocationList());
                }
            }
            finally
            {
                // The page and its menus outlive this window: they go back for the next one.
                activate.Invoke(form, new object[] { OptimistPage.EnumPageType.Project, false });
            }
        }

        [Fact]
        public void PiecesPageOpensAgainAfterItsOnlyProfileIsDeleted()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);
            var pages = (PageNavigateButtons)form.Controls.Find("pageNavigateButtons1", true)[0];
            var menu = (MenuStrip)form.Controls.Find("menuStrip1", true)[0];
            pages.SelectButton("knopStukken");
            try
            {
                // Yes answers the question asked before a profile is deleted.
                using (var closer = new ModalCloser { Answer = DialogResult.Yes })
                {
                    // The one borrowed item is the page's profile menu, which holds the delete
                    // command.
                    var profile = (ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().Single(m => "Borrowed".Equals(m.Tag));
                    profile.DropDownItems["mnuProfielVerwijderen"].PerformClick();
                    // Deleting the only profile leaves the project with no jobs.
                    Assert.Empty(app.Project.Jobs);
                    // Leaving the page and coming back rebuilds it for a project with no jobs, the
                    // case that must not raise an error.
                    pages.SelectButton("knopProject");
                    pages.SelectButton("knopStukken");
                    // The delete question alone, no error.
                    Assert.StartsWith("MessageBoxForm: ", Assert.Single(closer.Seen));
                }
                // The pieces page is shown again even without a profile.
                var shown = ((SplitContainer)form.Controls.Find("splitContainer1", true)[0]).Panel2.Controls;
                Assert.IsType<ucOptimInput>(Assert.Single(shown.Cast<Control>()));
            }
            finally
            {
                // Returns to the project page so the borrowed menu leaves the main menu before the
                // next test.
                pages.SelectButton("knopProject");
            }
        }

        [Fact]
        public void DeletingAProfileAboveTheSelectedOneKeepsThatOneSelected()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);
            // Started leaves one job, so the list holds above, B and C, with B to be selected at
            // index 1.
            IJob above = app.Project.Jobs[0], selected = app.Project.AddNewJob("B");
            app.Project.AddNewJob("C");
            var pages = (PageNavigateButtons)form.Controls.Find("pageNavigateButtons1", true)[0];
            pages.SelectButton("knopStukken");
            try
            {
                var list = (ListBox)form.Controls.Find("listBox1", true)[0];
                // Selecting by object works because the list holds the job objects themselves.
                list.SelectedItem = selected;
                // As a right click on the profile above and its delete item.
                ToolStripItem delete = list.ContextMenuStrip.Items["mnuItemVerwijderen"];
                delete.Tag = above;
                // Yes confirms the delete question.
                using (new ModalCloser { Answer = DialogResult.Yes })
                    delete.PerformClick();
                Assert.DoesNotContain(above, app.Project.Jobs);
                // Once above is gone, B moves to index 0; a selection kept by index 1 would land
                // on C instead, which this assertion rejects.
                Assert.Same(selected, list.SelectedItem);
            }
            finally
            {
                // Returns to the project page so the pieces page and its menu are put away.
                pages.SelectButton("knopProject");
            }
        }

        [Fact]
        public void NewAsksToSaveAChangedProjectThenGivesAFreshOne()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);
            IProject changed = app.Project;
            // Adding a job changes the project, which is why New asks about saving.
            changed.AddNewJob("Kozijn");
            // No declines saving, so no save dialog follows and New goes on to a fresh project.
            using (var closer = new ModalCloser { Answer = DialogResult.No })
            {
                ProjectMenu(form, "mnuNew").PerformClick();
                // Each seen entry starts with the dialog's type name, hence EndsWith for the
                // question text; Single shows that New asked nothing else.
                Assert.EndsWith(Strings.T("Wilt u dit project opslaan?"), Assert.Single(closer.Seen));
            }
            // A new project object replaces the changed one, rather than the old one being
            // cleared.
            Assert.NotSame(changed, app.Project);
            Assert.Equal(Strings.T("Nieuw profiel"), Assert.Single(app.Project.Jobs).Profile.Name);
            Assert.False(app.Project.IsDirty);
        }

        [Fact]
        public void PrintSaysItIsNotPossibleInThisVersion()
        {
            ApplicationController app;
            frmOptimist form = Started(out app);
            using (var closer = new ModalCloser())
            {
                ProjectMenu(form, "mnuPrint").PerformClick();
                // The whole entry: the type prefix the closer adds, then the translated text with
                // its line break.
                Assert.Equal("MessageBoxForm: " + Strings.T("Afdrukken is niet mogelijk in deze testversie.\nKoop de volledige versie als u wilt kunnen afdrukken."),
                    Assert.Single(closer.Seen));
            }
        }

        [Fact]
        public void InitWithoutProfilePluginEndsInTheMissingExtensionError()
        {
            // The program's folder without the plug-in, as the base folder of a domain of its own.
            // The domain stays loaded: Mono crashes later when one with WinForms in it is unloaded.
            string dir = Path.Combine(Path.GetTempPath(), "optimist-noplugin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // GetFiles lists only the base folder's own files, not its subfolders, and every one
            // except the profile plug-in is copied.
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (Path.GetFileName(file) != "StandardProfilePlugin.dll")
                    File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            // ApplicationBase points assembly loading in the new domain at the copy, where the
            // plug-in is absent.
            AppDomain domain = AppDomain.CreateDomain("noplugin", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                domain.DoCallBack(InitInThisDomain);
                // Init reports the failure by returning false instead of throwing.
                Assert.False((bool)domain.GetData("init"));
                // The error dialog's text names the exception type, and the closer records that
                // text.
                Assert.Contains("MissingPluginException", (string)domain.GetData("seen"));
            }
            finally
            {
                // Recursive delete of the copied folder.
                Directory.Delete(dir, true);
            }
        }

        private static void InitInThisDomain()
        {
            using (var closer = new ModalCloser())
            {
                // A new window's Init in this domain, with any dialog it opens closed; its result
                // is stored as a boxed bool.
                AppDomain.CurrentDomain.SetData("init", new frmOptimist().Init(false));
                AppDomain.CurrentDomain.SetData("seen", string.Join("; ", closer.Seen));
            }
        }

        [Fact]
        public void HelpShowsTheTextOfItsIdInTheUiLanguageOrInDutch()
        {
            // A controller on its own, without a frmOptimist window around it.
            var app = new ApplicationController();
            app.Init();
            // A bare form as main window, so each help window is owned by it and can be found
            // among its OwnedForms.
            app.Interface.MainWindow = new Form();
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Each row gives a UI culture, a help id and the folder whose text is expected:
                // English finds its own text, and German falls back to the nl folder.
                foreach (string[] help in new[] { new[] { "en", "pref", "en" }, new[] { "de", "main", "nl" } })
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(help[0]);
                    app.ShowHelp(help[1]);
                    // Last gives the window the call just opened; using disposes it after the
                    // check.
                    using (Form window = ((Form)app.Interface.MainWindow).OwnedForms.Last())
                        Assert.Equal(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", help[2], help[1] + ".txt")),
                            ((TextBox)window.Controls[0]).Lines);
                }
            }
            finally
            {
                // Puts back the UI culture the rows changed.
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void RecentFilesKeepTheirOrderWithoutDuplicates()
        {
            // A unique key under HKEY_CURRENT_USER, so runs never share a list and the finally
            // block can remove it.
            string path = "Software\\Optimist-Tests-" + Guid.NewGuid().ToString("N");
            var client = new Client();
            try
            {
                var menu = new ToolStripMenuItem();
                var mru = new MRUManager();
                mru.Initialize(client, menu, path);
                // With nothing stored yet, the recent-files menu starts disabled.
                Assert.False(menu.Enabled);
                mru.Add("a.opj");
                mru.Add("b.opj");
                // a is added twice, yet the list must hold it only once.
                mru.Add("a.opj");

                // A later start reads the list back from the registry.
                menu = new ToolStripMenuItem();
                // A second manager over the same key and a new menu, as at the next start, reads
                // the stored list.
                new MRUManager().Initialize(client, menu, path);
                // Each menu item carries its file name in Tag; the expected list is a then b, with
                // no second a.
                Assert.Equal(new[] { "a.opj", "b.opj" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => (string)i.Tag));
                // Clicking the second item hands b.opj to the client's OpenMRUFile.
                menu.DropDownItems[1].PerformClick();
                Assert.Equal("b.opj", client.Opened);
            }
            finally
            {
                // With false, there is no exception if the key was never created.
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }

        /// <summary>
        /// Records the file the manager asks to open, for the click assertion.
        /// </summary>
        private class Client : IMRUClient
        {
            internal string Opened;

            public void OpenMRUFile(string fileName)
            {
                Opened = fileName;
            }
        }
    }

    /// <summary>
    /// Clears the trial record, as on a machine where Optimist never ran, and puts it back after.
    /// </summary>
    internal sealed class FreshTrial : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this reads the install state
        /// before the trial value is deleted.
        /// </summary>
        private readonly bool _existed = !OptimLicense.IsNewInstallation;
        /// <summary>
        /// The earlier trial-start value, or null when there was none.
        /// </summary>
        private readonly object _saved;

        internal FreshTrial()
        {
            // CreateSubKey opens the key or creates it, so a machine with no record works too.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptimLicense.KEY_FOLDER))
            {
                _saved = key.GetValue(OptimLicense.VALUE_TRIALSTART);
                // With false, there is no error when the value is already absent.
                key.DeleteValue(OptimLicense.VALUE_TRIALSTART, false);
            }
        }

        /// <summary>
        /// Writes a first trial day as a string; the tests pass yyyy-MM-dd dates or text that is
        /// not a date.
        /// </summary>
        internal static void Start(string firstDay)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptimLicense.KEY_FOLDER))
                key.SetValue(OptimLicense.VALUE_TRIALSTART, firstDay);
        }

        /// <summary>
        /// The value as stored now, or null when the value is missing.
        /// </summary>
        internal static object Recorded
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OptimLicense.KEY_FOLDER))
                    return key.GetValue(OptimLicense.VALUE_TRIALSTART);
            }
        }

        public void Dispose()
        {
            // Where there was no earlier installation, the whole key is removed, including
            // anything the program wrote during the test.
            if (!_existed)
            {
                Registry.CurrentUser.DeleteSubKeyTree(OptimLicense.KEY_FOLDER, false);
                return;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptimLicense.KEY_FOLDER))
            {
                // Restores the saved value, or leaves the value absent as it was before.
                if (_saved != null)
                    key.SetValue(OptimLicense.VALUE_TRIALSTART, _saved);
                else
                    key.DeleteValue(OptimLicense.VALUE_TRIALSTART, false);
            }
        }
    }

    /// <summary>
    /// Closes each modal window (message box, trial dialog) that opens meanwhile on this thread
    /// and notes its type and text.
    /// </summary>
    internal sealed class ModalCloser : IDisposable
    {
        /// <summary>
        /// A WinForms timer ticks through this thread's message loop, so it also fires inside a
        /// modal dialog's own loop and can close the dialog while ShowDialog blocks. It must live
        /// on the thread that shows the dialogs.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Entries read "TypeName: text", one for each modal form on each tick in which it was
        /// found.
        /// </summary>
        internal readonly List<string> Seen = new List<string>();
        // The button to answer with; None closes the window.
        internal DialogResult Answer = DialogResult.None;

        internal ModalCloser()
        {
            _timer.Tick += (s, e) =>
            {
                // ToList copies the modal forms first, because closing one changes OpenForms
                // during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Mono's message box draws its text instead of holding it in a control.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    // The drawn text when the form has that field, otherwise the form's caption.
                    Seen.Add(form.GetType().Name + ": " + (text != null ? text.GetValue(form) : form.Text));
                    // None closes the form. Any other value, set as DialogResult on a modal form,
                    // ends it with that result.
                    if (Answer == DialogResult.None)
                        form.Close();
                    else
                        form.DialogResult = Answer;
                }
            };
            // Watching starts at construction, so the closer must exist before the blocking call
            // is made.
            _timer.Start();
        }

        public void Dispose()
        {
            // Stops the ticks; Seen stays readable afterwards.
            _timer.Dispose();
        }
    }
}
