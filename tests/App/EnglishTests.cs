/*
 * Shows the main window under an English UI culture and checks the texts of the Project menu, the
 * Options menu and the page buttons, then saves through the menu and reads the status bar. The
 * Trial collection runs it one at a time with the other tests that start the program. xUnit builds
 * a new instance for each test, so the field keeps the culture from before that test and Dispose
 * puts it back afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Optimist.ui;
using Xunit;

namespace Optimist.Tests.App
{
    [Collection("Trial")]
    public class EnglishTests : IDisposable
    {
        /// <summary>
        /// Read when xUnit constructs the class for the test, before the test switches to English.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentUICulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = _culture;
        }

        [Fact]
        public void MainWindowReadsInEnglish()
        {
            // As Program.SetLanguage leaves it before the main window is created.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en");
            // A unique file in the temp folder: "N" writes the Guid as 32 hex digits without
            // dashes.
            string file = Path.Combine(Path.GetTempPath(), "optimist-english-" + Guid.NewGuid().ToString("N") + ".opj");
            var form = new frmOptimist();
            try
            {
                using (var closer = new ModalCloser())
                {
                    // Init runs while a ModalCloser is open; if it returns false, the texts in the
                    // closer's Seen list become the failure message.
                    Assert.True(form.Init(false), string.Join("; ", closer.Seen));
                    // Showing loads the menu texts, and then the trial status opens.
                    form.Show();
                }

                var menu = (MenuStrip)form.Controls.Find("menuStrip1", true)[0];
                var project = (ToolStripMenuItem)menu.Items["bestandToolStripMenuItem"];
                Assert.Equal(new[] { "&New", "&Open", "&Import", "&Save", "Save &as ...", "&Print...", "&Recently opened", "E&xit" },
                    project.DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text));
                Assert.Equal("&Options", menu.Items["optiesToolStripMenuItem"].Text);
                var pages = (PageNavigateButtons)form.Controls.Find("pageNavigateButtons1", true)[0];
                Assert.Equal(new[] { "Project", "Pieces", "Cut list", "Order list" },
                    pages.Buttons.Cast<PageNavigateButton>().Select(b => b.Text));

                // The private _projectFile field is set by reflection, so Save has the temp file
                // as its name.
                typeof(frmOptimist).GetField("_projectFile", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, file);
                // The trial status was shown modally: the linked menu items and buttons stay enabled.
                Assert.True(project.DropDownItems["mnuSave"].Enabled);
                project.DropDownItems["mnuSave"].PerformClick();
                var status = (StatusStrip)form.Controls.Find("statusStrip1", true)[0];
                // The status label shows the full path followed by " saved.".
                Assert.Equal(file + " saved.", status.Items["lblStatus"].Text);
            }
            finally
            {
                // Runs even when an assertion fails, so the window is hidden and the saved file
                // removed.
                form.Hide();
                File.Delete(file);
            }
        }
    }
}
