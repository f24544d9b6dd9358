/*
 * Starts the desktop application: it reads the command-line switches and project argument, sets
 * the user-interface language, and then builds and runs the main form. The language is fixed to
 * Dutch or English, taken from the stored setting or from the machine culture. Any exception
 * raised during startup is shown in a message box.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

namespace Optimist
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Exceptions thrown anywhere in startup, including while the form runs, end up in one
            // message box, and then the program exits.
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Stays null when no project argument is given.
                string project = null;
                var loadTests = false;

                // Switch names are compared case-insensitively. Every argument except the two
                // switches is stored as the project, so the last such argument wins.
                foreach (var arg in args)
                {
                    if (arg != null && arg.ToUpper() == "/VERBOSEERROR")
                    {
                        ui.OptimFout.ShowVerboseErrors = true;
                        continue;
                    }
                    if (arg != null && arg.ToUpper() == "/LOADTESTS")
                    {
                        loadTests = true;
                        continue;
                    }
                    project = arg;
                }

                // Runs before the main form is built, so that anything the form translates while
                // it is being built uses the chosen UI culture.
                SetLanguage();

                ui.frmOptimist mainForm = new ui.frmOptimist();

                mainForm.StartupProject = project;
                // The message loop starts only when Init returns true; otherwise Main returns and
                // the program ends without showing the form.
                if (mainForm.Init(loadTests))
                    Application.Run(mainForm);
            }
            catch (Exception exLvl0)
            {
                MessageBox.Show(exLvl0.Message, "Error");
            }

        }

        /// <summary>
        /// Only "nl" and "en" are allowed. For example, a machine culture of "de" with no stored
        /// setting gives "en", and a stored value of "fr" also gives "en".
        /// </summary>
        private static void SetLanguage()
        {
            var language = GetPreferenceLanguage();
            if (string.IsNullOrEmpty(language))
            {
                // language setting is default.
                // No setting stored yet
                // Base language on machine settings.
                var machineLanguage = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
                if (machineLanguage == "nl" || machineLanguage == "en")
                    language = machineLanguage;
                else
                    language = "en";
            }
            else if (language != "nl" && language != "en")
                language = "en";
            CultureInfo myCI = CultureInfo.GetCultureInfo(language);
            Thread.CurrentThread.CurrentUICulture = myCI;
        }

        private static string GetPreferenceLanguage()
        {
            // On a new installation the stored setting is ignored, so the machine language
            // decides.
            if (OptimLicense.IsNewInstallation)
                return null;
            return Optimist.Properties.Settings.Default.Language;
        }
    }
}
