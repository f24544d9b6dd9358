/*
 * Fills the about dialog from attributes of the executing assembly. The overload that takes the
 * plug-in manager runs the basic constructor first, then appends to the description it set: each
 * loaded plug-in's name and optional text, then the log file name.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class.Plugin;

namespace Optimist.ui
{
    /// <summary>
    /// Help > Info: the program's assembly attributes (set in the build files), the loaded
    /// plug-ins and the log file.
    /// </summary>
    internal partial class OptimistAboutBox : Form
    {
        internal OptimistAboutBox()
        {
            InitializeComponent();
            // The window title uses a fixed format, while the version line and button text go
            // through Strings.T.
            this.Text = String.Format("Info {0}", Attribute<AssemblyTitleAttribute>().Title);
            this.labelProductName.Text = Attribute<AssemblyProductAttribute>().Product;
            // The version comes from the assembly name, not from an attribute, so it needs no
            // declared attribute.
            this.labelVersion.Text = Strings.T("Versie {0}", Assembly.GetExecutingAssembly().GetName().Version);
            this.labelCopyright.Text = Attribute<AssemblyCopyrightAttribute>().Copyright;
            this.labelCompanyName.Text = Attribute<AssemblyCompanyAttribute>().Company;
            this.textBoxDescription.Text = Attribute<AssemblyDescriptionAttribute>().Description;
            this.okButton.Text = Strings.T("Ok");
        }

        internal OptimistAboutBox(PluginManager pluginManager, string logFileName)
            : this()
        {
            // Starts from the description that this() has already placed in the box.
            StringBuilder text = new StringBuilder(this.textBoxDescription.Text);
            text.AppendLine().AppendLine().AppendLine(Strings.T("Extensies:"));
            foreach (PluginDescription plugin in pluginManager.LoadedPlugins)
            {
                text.AppendLine(plugin.Name);
                // A plug-in with null or empty InfoBoxText adds only its name line.
                if (!String.IsNullOrEmpty(plugin.InfoBoxText))
                    text.AppendLine(plugin.InfoBoxText);
            }
            // Append rather than AppendLine, so the text ends on the log file line with no
            // trailing newline.
            text.AppendLine().Append(Strings.T("Logbestand: {0}", logFileName));
            this.textBoxDescription.Text = text.ToString();
        }

        private static T Attribute<T>() where T : Attribute
        {
            // The false argument leaves inherited attributes out. Indexing [0] throws
            // IndexOutOfRangeException when the assembly declares no T, so every attribute the
            // constructor reads must be declared.
            return (T)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false)[0];
        }
    }
}
