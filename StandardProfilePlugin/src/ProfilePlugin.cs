using System.IO;
using Gettext.Cs;
using Optimist.Class;
using Optimist.Plugin;

namespace Optimist.StandardProfilePlugin
{
    /// <summary>
    /// The plug-in that gives the program its profiles. Made without arguments it only describes
    /// itself; made with the application it hands the application its profile factory and the
    /// factory of the profile editor.
    /// </summary>
    public class ProfilePlugin : IOptimistPlugin
    {
        /// <summary>
        /// The file in the user's configuration folder that keeps the profiles entered before.
        /// </summary>
        public const string STORE_FILE = "Profiles.xml";

        public ProfilePlugin()
        {
        }

        public ProfilePlugin(IApplication app)
        {
            StandardProfileFactory factory = new StandardProfileFactory(Path.Combine(app.Configuration.UserConfigFolder, STORE_FILE));
            app.ProjectFactory.JobFactory.ProfileFactory = factory;
            if (app.Project != null)
            {
                app.Project.StandardProfileFactory = factory;
            }
            app.ControlFactory.AddFactory(new ProfileEditControlFactory());
        }

        public string PluginName
        {
            get { return Strings.T("Standaard profielen"); }
        }

        public string Description
        {
            get { return Strings.T("Profielen met naam, bestelcode, kleur, prijs, handelslengtes, zaagsnede en onbruikbaar einde."); }
        }

        public string BuildConfig
        {
#if DEBUG
            get { return "Debug"; }
#else
            get { return "Release"; }
#endif
        }

        public string AssemblyFile
        {
            get { return GetType().Assembly.Location; }
        }

        public string InfoBoxText
        {
            get { return PluginName + " " + GetType().Assembly.GetName().Version; }
        }
    }
}
