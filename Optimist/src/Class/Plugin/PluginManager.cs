/*
 * Finds, loads and records the application's plugins. LoadPlugins picks which plugin files to
 * load. LoadPlugin loads each assembly, builds its first IOptimistPlugin type with the
 * ApplicationController and adds a description to _inMemoryDescriptions, which IsLoaded,
 * GetAllDescriptions and LoadedPlugins then read. The file list would come from a per-version XML
 * config, but PluginConfigAllowed returns false, so the fixed default plugins, the plugins named
 * in the registry and, on request, the test plugins are loaded instead. GetAllDescriptions scans
 * every DLL in the plugin folder, and SaveDescriptions writes a chosen set to the config file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Optimist.Plugin;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Optimist.Class.Plugin;
using Optimist.Class.Logging;
using Microsoft.Win32;
using Optimist.Class.Control;

namespace Optimist.Class.Plugin
{
    public class PluginManager
    {
        #region Constants
        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE whose Plugins value lists installed plugin DLL
        /// names.
        /// </summary>
        private const string OPT_KEY_FOLDER = "Software\\Optimist Software\\Optimist2";
        #endregion Constants

        #region Fields
        /// <summary>
        /// One entry per successfully loaded plugin, appended by LoadPlugin; it is the state behind
        /// IsLoaded and LoadedPlugins.
        /// </summary>
        private List<PluginDescription> _inMemoryDescriptions = new List<PluginDescription>();
        #endregion Fields

        #region Class methods
        /// <summary>
        /// Each DLL in the plugin folder becomes a description whose Active is true when that exact
        /// path is already loaded; DLLs that fail to load or hold no plugin type are left out.
        /// </summary>
        internal List<PluginDescription> GetAllDescriptions()
        {
            List<PluginDescription> descriptions = new List<PluginDescription>();
            List<string> assemblyFiles = new List<string>(Directory.GetFiles((GetPluginDirectory()), "*.dll"));
            PluginDescription d;
            foreach (var file in assemblyFiles)
            {
                d = CreateDescription(file);
                if(d!=null)
                    descriptions.Add(d);                
            }
            return descriptions;
        }


        internal void SaveDescriptions(List<PluginDescription> descriptions)
        {
            // The serializer writes only entries whose Active is true, so this saves the enabled
            // set.
            string configFile = ConfigFileName();
            string directory = Path.GetDirectoryName(configFile);
            // The Optimist folder under AppData may not exist on the first save, and Save would
            // fail without it.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            PluginDesciptionSerializer.ToXmlFile(descriptions, configFile);            
        }
        #endregion Class methods

        #region User code

        #region Methods
        #region Plugin Loading
        internal void LoadPlugins(ApplicationController app, bool loadTestPlugins)
        {
            // SetLogger runs first so that LogError can report failures from the registry read.
            SetLogger(app);
            List<PluginDescription> userConfigured = GetConfiguredPluginDescriptions(app);
            // A null result means the config could not be read and is handled like having no
            // config at all.
            if (userConfigured == null || userConfigured.Count == 0)
            {
                LoadDefaultPlugins(app);
                LoadInstalledPlugins(app);
                if (loadTestPlugins)
                    LoadTestPlugins(app);
            }
            else
            {
                foreach (PluginDescription desc in userConfigured)
                {
                    // LoadPlugin logs and swallows its own load errors, so this catch only sees
                    // what escapes it; the config is then deleted so the next start takes the
                    // default branch, and the user is asked to restart.
                    try
                    {
                        if (desc.Active)
                            this.LoadPlugin(desc, app);
                    }
                    catch (Exception ex)
                    {
                        app.Logger.Error(ex);
                        DeletePluginConfig();
                        throw new ApplicationException(Gettext.Cs.Strings.T("Laden van plugins is mislukt.\nAlle extra plugins worden uitgeschakeld.\nHerstart Optimist AUB."));
                    }
                }
            }


            // Loading must leave a profile factory on the job factory; without one startup stops
            // with MissingPluginException.
            if (app.ProjectFactory.JobFactory.ProfileFactory == null)
            {
                throw new MissingPluginException();
            }
        }

        /// <summary>
        /// Errors thrown by the logger itself are swallowed so reporting never throws.
        /// </summary>
        private void LogError(Exception ex)
        {
            try
            {
                if (_logger != null)
                    _logger.Error(ex);
            }
            catch { }
        }

        /// <summary>
        /// Keeps app.Logger for LogError; with no app or no logger, _logger is null and LogError
        /// does nothing.
        /// </summary>
        private void SetLogger(ApplicationController app)
        {
            try
            {
                if (app != null && app.Logger != null)
                    _logger = app.Logger;
                else
                    _logger = null;
            }
            catch { }
        }

        /// <summary>
        /// Loads the assembly and builds its first IOptimistPlugin type with the parameterless
        /// constructor, only to read its metadata; any failure, or no such type, yields null.
        /// </summary>
        private PluginDescription CreateDescription(string assemblyFile)
        {
            try
            {
                Assembly pluginAssembly = Assembly.LoadFrom(assemblyFile);
                string version = pluginAssembly.GetName().Version.ToString();
                Type[] types = pluginAssembly.GetTypes();
                foreach (Type type in types)
                {
                    if (type.GetInterface(typeof(IOptimistPlugin).Name) != null)
                    {
                        IOptimistPlugin plugin =  (IOptimistPlugin)Activator.CreateInstance(type);
                        return CreateDescription(plugin);
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// With detailed set, the build configuration is appended to the name, so a plugin named
        /// Timing built as Release becomes Timing [Release]; LoadPlugin uses this form for the
        /// in-memory list.
        /// </summary>
        private PluginDescription CreateDescription(IOptimistPlugin plugin, bool detailed=false)
        {
            PluginDescription desc = new PluginDescription();
            desc.FileName = plugin.AssemblyFile;
            desc.Description = plugin.Description;
            desc.Name = plugin.PluginName;
            if (detailed)
                desc.Name = desc.Name + " [" + plugin.BuildConfig + "]";
            // Active here means the same file path is already in _inMemoryDescriptions.
            desc.Active = IsLoaded(desc);
            desc.InfoBoxText = plugin.InfoBoxText;
            return desc;
        }

        private bool IsLoaded(PluginDescription d)
        {
            return IsLoaded(d.FileName);
        }

        /// <summary>
        /// Paths are compared with exact, case-sensitive string equality, so the same file written
        /// with different spelling counts as not loaded.
        /// </summary>
        private bool IsLoaded(string filename)
        {
            return _inMemoryDescriptions.Any(desc => desc.FileName == filename);
        }

        /// <summary>
        /// Returns an empty list when config is not allowed or the file does not exist, and null
        /// after logging if reading throws.
        /// </summary>
        private List<PluginDescription> GetConfiguredPluginDescriptions(ApplicationController app)
        {
            try
            {
                List<PluginDescription> descriptions = new List<PluginDescription>();
                if (PluginConfigAllowed)
                {
                    string configFile = ConfigFileName();
                    if (File.Exists(configFile))
                        descriptions = PluginDesciptionSerializer.FromXmlFile(configFile);
                }
                return descriptions;
            }
            catch (Exception ex)
            {
                app.Logger.Error("Error loading plugin config", ex);
                return null;
            }
        }

        private void DeletePluginConfig()
        {
            try
            {
                string configFile = ConfigFileName();
                if (File.Exists(configFile))
                    File.Delete(configFile);
            }
            catch (Exception ex)
            {
                LogError(new ApplicationException("Error deleting plugin config", ex));
            }
        }

        /// <summary>
        /// These load without an IsLoaded check, each from the plugin folder.
        /// </summary>
        private void LoadDefaultPlugins(ApplicationController app)
        {
            LoadPlugin("StandardProfilePlugin.dll", app);
            LoadPlugin("TimingPlugin.dll", app);
            LoadPlugin("ExcelImport.dll", app);
        }

        /// <summary>
        /// Registry names that are already loaded, such as a default plugin listed again, are
        /// skipped by comparing full paths in the plugin folder.
        /// </summary>
        private void LoadInstalledPlugins(ApplicationController app)
        {
            List<string> pluginNames = GetRegistryPlugins();
            foreach (var pluginName in pluginNames)
            {
                if(!IsLoaded(Path.Combine(GetPluginDirectory(),pluginName)))
                    LoadPlugin(pluginName, app);
            }
        }

        private void LoadTestPlugins(ApplicationController app)
        {
            LoadPlugin("TimingTestPlugin.dll", app);
            LoadPlugin("UnitTestPlugin.dll", app);
        }

        /// <summary>
        /// Splits the Plugins value on semicolons, trims each name and drops blanks and repeats;
        /// for example "A.dll; B.dll;;A.dll" gives A.dll and B.dll. A missing key or value gives an
        /// empty list, and an error is logged and returns the names gathered so far.
        /// </summary>
        private List<string> GetRegistryPlugins()
        {
            List<string> plugins = new List<string>();            
            try
            {
                RegistryKey reg = Registry.LocalMachine.OpenSubKey(OPT_KEY_FOLDER, false);
                if (reg != null)
                {
                    object objPlugins = reg.GetValue("Plugins");
                    // The key is closed as soon as the value is read, before parsing.
                    reg.Close();
                    if (objPlugins != null)
                    {
                        string[] strPlugins = objPlugins.ToString().Split(';');
                        foreach (var strPlugin in strPlugins)
                        {
                            if (!string.IsNullOrWhiteSpace(strPlugin) && !plugins.Contains(strPlugin.Trim()))
                                plugins.Add(strPlugin.Trim());                               
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
            return plugins;
        }

        /// <summary>
        /// The plugin name is taken relative to the plugin folder and loaded as active.
        /// </summary>
        private void LoadPlugin(string dllName, ApplicationController app)
        {
            string fileName = Path.Combine(GetPluginDirectory(), dllName);
            PluginDescription desc = new PluginDescription();
            desc.Active = true;
            desc.FileName = fileName;
            LoadPlugin(desc, app);
        }

        private static string GetPluginDirectory()
        {
            // A test host has no entry assembly; then the application's base folder is the program's.
            if (Assembly.GetEntryAssembly() == null)
                return AppDomain.CurrentDomain.BaseDirectory;
            // Otherwise plugins are looked up beside the program's main executable.
            return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        }

        /// <summary>
        /// Only the first type implementing IOptimistPlugin is used; it is built with the
        /// ApplicationController as constructor argument and recorded under its detailed name. On
        /// any failure the error goes to app.Logger and null is returned, so one bad plugin does
        /// not stop the others.
        /// </summary>
        private IOptimistPlugin LoadPlugin(PluginDescription desc, ApplicationController app)
        {
            try
            {
                Assembly pluginAssembly = Assembly.LoadFrom(desc.FileName);
                string version = pluginAssembly.GetName().Version.ToString();

                Type[] types = pluginAssembly.GetTypes();
                foreach (Type type in types)
                {
                    // GetInterface matches the interface by its name.
                    if (type.GetInterface(typeof(IOptimistPlugin).Name) != null)
                    {
                        IOptimistPlugin plugin = (IOptimistPlugin)Activator.CreateInstance(type, app);
                        _inMemoryDescriptions.Add(CreateDescription(plugin, true));
                        return plugin;
                    }
                }
            }
            catch (Exception ex)
            {
                app.Logger.Error(ex);
            }
            return null;
        }

        private static string ConfigFileName()
        {
            // The file name includes Application.ProductVersion, so each product version has its
            // own config under the user's roaming AppData folder.
            string xmlFile = "Optimist\\Optimist_" + Application.ProductVersion + "_config.xml";
            xmlFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), xmlFile);
            return xmlFile;
        }


        #endregion
        #endregion Methods
        #endregion Programmer code

        #region Properties
        /// <summary>
        /// Returns false, so GetConfiguredPluginDescriptions never reads the config file and
        /// LoadPlugins always takes the default branch.
        /// </summary>
        internal static bool PluginConfigAllowed
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// Exposes the live list, so it also shows plugins loaded after it was read.
        /// </summary>
        public IEnumerable<PluginDescription> LoadedPlugins
        {
            get { return _inMemoryDescriptions; }
        }
        #endregion Properties
        private Optimist.Class.Logging.ILogger _logger;
    }
}
