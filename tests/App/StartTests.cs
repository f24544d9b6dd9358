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
using Optimist.Class.Control;
using Optimist.Class.Project;
using Optimist.ui;
using Xunit;

namespace Optimist.Tests.App
{
    [Collection("Trial")]
    public class StartTests
    {
        [Fact]
        public void InitStartsANewProjectOnTheProjectPage()
        {
            // Not disposed: OptimistPageFactory keeps the page for the next window.
            var form = new frmOptimist();
            using (var closer = new ModalCloser())
                Assert.True(form.Init(false), string.Join("; ", closer.Seen));

            var pages = ((SplitContainer)form.Controls.Find("splitContainer1", true)[0]).Panel2.Controls;
            Assert.IsType<ucProject>(Assert.Single(pages.Cast<Control>()));
            var app = (ApplicationController)typeof(frmOptimist)
                .GetField("_applicationController", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            IJob job = Assert.Single(app.Project.Jobs);
            Assert.Equal(Strings.T("Nieuw profiel"), job.Profile.Name);
            Assert.False(app.Project.IsDirty);
        }

        [Fact]
        public void InitWithoutProfilePluginEndsInTheMissingExtensionError()
        {
            // The program's folder without the plug-in, as the base folder of a domain of its own.
            // The domain stays loaded: Mono crashes later when one with WinForms in it is unloaded.
            string dir = Path.Combine(Path.GetTempPath(), "optimist-noplugin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (Path.GetFileName(file) != "StandardProfilePlugin.dll")
                    File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            AppDomain domain = AppDomain.CreateDomain("noplugin", null, new AppDomainSetup { ApplicationBase = dir });
            try
            {
                domain.DoCallBack(InitInThisDomain);
                Assert.False((bool)domain.GetData("init"));
                Assert.Contains("MissingPluginException", (string)domain.GetData("seen"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        private static void InitInThisDomain()
        {
            using (var closer = new ModalCloser())
            {
                AppDomain.CurrentDomain.SetData("init", new frmOptimist().Init(false));
                AppDomain.CurrentDomain.SetData("seen", string.Join("; ", closer.Seen));
            }
        }

        [Fact]
        public void HelpShowsTheTextOfItsIdInTheUiLanguageOrInDutch()
        {
            var app = new ApplicationController();
            app.Init();
            app.Interface.MainWindow = new Form();
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                foreach (string[] help in new[] { new[] { "en", "pref", "en" }, new[] { "de", "main", "nl" } })
                {
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(help[0]);
                    app.ShowHelp(help[1]);
                    using (Form window = ((Form)app.Interface.MainWindow).OwnedForms.Last())
                        Assert.Equal(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help", help[2], help[1] + ".txt")),
                            ((TextBox)window.Controls[0]).Lines);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void RecentFilesKeepTheirOrderWithoutDuplicates()
        {
            string path = "Software\\Optimist-Tests-" + Guid.NewGuid().ToString("N");
            var client = new Client();
            try
            {
                var menu = new ToolStripMenuItem();
                var mru = new MRUManager();
                mru.Initialize(client, menu, path);
                Assert.False(menu.Enabled);
                mru.Add("a.opj");
                mru.Add("b.opj");
                mru.Add("a.opj");

                // A later start reads the list back from the registry.
                menu = new ToolStripMenuItem();
                new MRUManager().Initialize(client, menu, path);
                Assert.Equal(new[] { "a.opj", "b.opj" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => (string)i.Tag));
                menu.DropDownItems[1].PerformClick();
                Assert.Equal("b.opj", client.Opened);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }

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
        private readonly bool _existed = !OptimLicense.IsNewInstallation;
        private readonly object _saved;

        internal FreshTrial()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptimLicense.KEY_FOLDER))
            {
                _saved = key.GetValue(OptimLicense.VALUE_TRIALSTART);
                key.DeleteValue(OptimLicense.VALUE_TRIALSTART, false);
            }
        }

        internal static void Start(DateTime day)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptimLicense.KEY_FOLDER))
                key.SetValue(OptimLicense.VALUE_TRIALSTART, day.ToString("yyyy-MM-dd"));
        }

        public void Dispose()
        {
            if (!_existed)
            {
                Registry.CurrentUser.DeleteSubKeyTree(OptimLicense.KEY_FOLDER, false);
                return;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(OptimLicense.KEY_FOLDER))
            {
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
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        internal readonly List<string> Seen = new List<string>();

        internal ModalCloser()
        {
            _timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Mono's message box draws its text instead of holding it in a control.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Seen.Add(form.GetType().Name + ": " + (text != null ? text.GetValue(form) : form.Text));
                    form.Close();
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
