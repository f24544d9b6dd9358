/*
 * Drives the program's dialogs and preference pages in code, mostly without showing them: the
 * about box, the units and language pages, the language chosen at start, the side panel of profile
 * tabs and the plug-in manager. Tests that need the program call Started for an initialised
 * ApplicationController and then read its Configuration, Interface, PluginManager or Logger. Every
 * test that writes to Settings.Default or the thread's UI culture keeps the old value first and
 * puts it back in a finally block, so a failed assertion leaves them as before.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Optimist.Class;
using Optimist.Class.Control;
using Optimist.Class.Plugin;
using Optimist.Class.Printing;
using Optimist.Properties;
using Optimist.StandardProfilePlugin;
using Optimist.ui;
using Optimist.ui.Pages;
using Optimist.ui.Preferences;
using Optimist.Util;
using Xunit;

namespace Optimist.Tests.App
{
    public class DialogTests
    {
        /// <summary>
        /// Returns a new controller on which Init has already run; each test gets its own.
        /// </summary>
        private static ApplicationController Started()
        {
            var app = new ApplicationController();
            app.Init();
            return app;
        }

        [Fact]
        public void AboutBoxShowsTheProgramItsPluginsAndTheLog()
        {
            // As frmOptimist joins them: the controller, its plug-ins, then Help > Info.
            ApplicationController app = Started();
            // The plug-ins are loaded before the box is built, so the profile plug-in's
            // InfoBoxText can be part of the description.
            app.PluginManager.LoadPlugins(app, false);
            using (var box = new OptimistAboutBox(app.PluginManager, app.Logger.LogFileName))
            {
                Assert.Equal("Info Optimist", box.Text);
                Assert.Equal("Optimist", box.Controls.Find("labelProductName", true)[0].Text);
                Assert.Equal("Optimist Software", box.Controls.Find("labelCompanyName", true)[0].Text);
                // The description holds both the plug-ins' info texts and the log file name; only
                // containment is checked, not their order.
                string text = box.Controls.Find("textBoxDescription", true)[0].Text;
                Assert.Contains(new ProfilePlugin().InfoBoxText, text);
                Assert.Contains(app.Logger.LogFileName, text);
            }
        }

        [Fact]
        public void UnitsPageChangesTheLengthUnitOfTheResultPages()
        {
            ApplicationController app = Started();
            IUnitSettings settings = app.Configuration.UnitSettings;
            Units stored = settings.Units;
            string currency = Settings.Default.CurrencySymbol;
            // Always differs from the stored unit: Meter when Millimeter is stored, Millimeter
            // otherwise, so selecting it always changes the page.
            Units other = stored == Units.Millimeter ? Units.Meter : Units.Millimeter;
            // As OptimistPageFactory gives it to the result pages.
            var formatter = new UnitFormatter(settings);
            int redraws = 0, changes = 0;
            formatter.UnitsChanged += (s, e) => redraws++;
            var page = app.Interface.PreferencePages.OfType<ucUnitsPreferences>().Single();
            page.Changed += (s, e) => changes++;
            page.Init();
            page.LoadPreferences();
            // The index shown after loading, to compare with what Undo puts back.
            int shown = page.cmbUnits.SelectedIndex;
            try
            {
                // The list follows the enum, without None.
                page.cmbUnits.SelectedIndex = (int)other - 1;
                // Selecting marks the page dirty but does not touch the settings. Undo restores
                // the shown index and clears the flag, and settings.Units still equals stored.
                Assert.True(page.IsDirty);
                page.Undo();
                Assert.Equal(shown, page.cmbUnits.SelectedIndex);
                Assert.False(page.IsDirty);
                Assert.Equal(stored, settings.Units);

                page.cmbUnits.SelectedIndex = (int)other - 1;
                page.SavePreferences();
                // The page raised Changed twice over the test, but the formatter raised
                // UnitsChanged once, as the unit setting itself changed once, on this save.
                Assert.Equal(2, changes);
                Assert.Equal(1, redraws);
                // After the save the formatter writes a length as the number, a space and the new
                // unit's short name, e.g. "5 " followed by ShortUnitString(other).
                Assert.Equal("5 " + formatter.ShortUnitString(other), formatter.LengthFormat(5));
                Assert.Equal(other, Settings.Default.Units);
            }
            finally
            {
                // Units and currency symbol are both put back and saved, so the stored settings
                // end as they were before the test.
                Settings.Default.Units = stored;
                Settings.Default.CurrencySymbol = currency;
                Settings.Default.Save();
            }
        }

        [Fact]
        public void LanguagePageStoresAnotherLanguage()
        {
            ApplicationController app = Started();
            string stored = Settings.Default.Language;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            int raised = 0;
            app.Configuration.LanguageChanged += (s, e) => raised++;
            var page = app.Interface.PreferencePages.OfType<ucLanguagePreferences>().Single();
            page.Init();
            page.LoadPreferences();
            try
            {
                // The options dialog saves every page when one changed: an unchanged one stores nothing.
                page.SavePreferences();
                Assert.Equal(0, raised);

                // 1 minus the index swaps the first two entries (0 becomes 1, 1 becomes 0), so the
                // list must hold at least two and one of them must be selected.
                page.cmbLanguage.SelectedIndex = 1 - page.cmbLanguage.SelectedIndex;
                // Index 0 is "nl" and index 1 "en" in this list, so the expected language follows
                // the new selection.
                string chosen = page.cmbLanguage.SelectedIndex == 0 ? "nl" : "en";
                Assert.True(page.IsDirty);
                page.SavePreferences();
                Assert.Equal(1, raised);
                Assert.Equal(chosen, Settings.Default.Language);
                // Saving a changed page also switches the thread's UI culture to the chosen
                // language.
                Assert.Equal(chosen, Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Settings.Default.Language = stored;
                Settings.Default.Save();
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void StoredEmptyLanguageKeepsTheMachinesLanguage()
        {
            string stored = Settings.Default.Language;
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // Not a new installation, with the Language that a settings save writes when none was chosen.
            using (new FreshTrial())
                try
                {
                    // An empty stored language together with a Dutch machine culture.
                    Settings.Default.Language = "";
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("nl-NL");
                    // SetLanguage is a private static method of Optimist.Program, found by
                    // reflection and invoked with no instance and no arguments.
                    typeof(frmOptimist).Assembly.GetType("Optimist.Program")
                        .GetMethod("SetLanguage", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                    // The empty setting leads to the machine's language, ending as the neutral
                    // "nl" culture rather than "nl-NL".
                    Assert.Equal("nl", Thread.CurrentThread.CurrentUICulture.Name);
                }
                finally
                {
                    Settings.Default.Language = stored;
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
        }

        [Fact]
        public void PluginTabKeepsTheSidePanelsMinimumAfterAWiderMaximum()
        {
            // The maximum of 600 x 400 is wider than the tab needs; after adding the tab the
            // minimum is 240 x 130, so it is not lost to the larger maximum.
            using (var panel = new ucProfileSubDialogs { MaximumSize = new Size(600, 400) })
            {
                panel.AddDialog(new PluginTab());
                Assert.Equal(new Size(240, 130), panel.MinimumSize);
            }
        }

        // A plug-in's tab: the program's options tab with an image.
        private class PluginTab : ucOptimizationSettings, IProfileEditSubControl
        {
            /// <summary>
            /// A new 16 x 16 bitmap on each read; the rest of the tab is the program's optimisation
            /// settings control.
            /// </summary>
            Image IProfileEditSubControl.Image
            {
                get { return new Bitmap(16, 16); }
            }
        }

        [Fact]
        public void PluginManagerSavesAChangedSelectionOnlyOnOk()
        {
            // Application.ProductVersion as the program reads it: its own, without an entry assembly.
            string version = typeof(PluginManager).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
            // The plug-in selection file lies in the roaming application data folder under
            // Optimist, its name holding that version.
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Optimist\\Optimist_" + version + "_config.xml");
            // The user's own file, if any, is kept as text (null when absent) and written back in
            // the finally block.
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                // Deleted first, so its existence after Cancel shows whether Cancel wrote
                // anything.
                File.Delete(file);
                Assert.False(Choose(DialogResult.Cancel));
                Assert.False(File.Exists(file));

                // OK keeps the change and writes the file, which names the plug-in's dll inside a
                // FileName element.
                Assert.True(Choose(DialogResult.OK));
                Assert.Contains("StandardProfilePlugin.dll</FileName>", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
                if (kept != null)
                    File.WriteAllText(file, kept);
            }
        }

        // Ticks the profile plug-in, which nothing has loaded here, and closes with the button.
        private static bool Choose(DialogResult button)
        {
            // Setting PluginManager fills lstPlugins with one PluginDescription per plug-in found;
            // the loop relies on that.
            using (var form = new frmPluginManager())
            {
                form.PluginManager = new PluginManager();
                for (int i = 0; i < form.lstPlugins.Items.Count; i++)
                {
                    // With no plug-in loaded, ticking the profile plug-in is a change of the
                    // selection.
                    if (((PluginDescription)form.lstPlugins.Items[i]).FileName.EndsWith("StandardProfilePlugin.dll"))
                        form.lstPlugins.SetItemChecked(i, true);
                }
                // A click as the user's, without showing the form (PerformClick needs it shown).
                typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(button == DialogResult.OK ? form.btnOk : form.btnCancel, new object[] { EventArgs.Empty });
                // The click sets the form's DialogResult to that of the button clicked; IsChanged
                // then tells whether the changed selection was kept.
                Assert.Equal(button, form.DialogResult);
                return form.IsChanged;
            }
        }
    }
}
