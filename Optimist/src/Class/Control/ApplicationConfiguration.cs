/*
 * Provides application-wide settings: unit preferences, created and loaded on the first read, and
 * a UI language that is saved to user settings and applied to the current thread. Unit changes
 * from the lazily created preferences are passed on with this object as sender, and language
 * changes raise their own event.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;

using Optimist.Class.Preferences;
using Optimist.Class.Printing;
using Optimist.Class.Configuration;


namespace Optimist.Class.Control
{
    public class ApplicationConfiguration : IApplicationConfiguration
    {
        private IUnitSettings _units;

        #region Properties
        public IUnitSettings UnitSettings
        {
            get 
            {
                // allow settings control to override unit control
                if (_units == null)
                {
                    _units = new UnitPreferences();
                    _units.Load();
                    // Only this lazily created instance is hooked to UnitsChanged; a value
                    // assigned through the setter is not.
                    _units.UnitsChanged += new UnitChangedHandler(_units_UnitsChanged);
                }
                return _units; 
            }
            set { _units = value; }
        }
        #endregion

        #region Language
        public string Language
        {
            get { return Properties.Settings.Default.Language; }
            set
            {
                // Setting the current value again skips the save, the culture switch and the
                // event.
                if (value != Properties.Settings.Default.Language)
                {
                    Properties.Settings.Default.Language = value;
                    Properties.Settings.Default.Save();

                    // change language
                    CultureInfo culture = CultureInfo.GetCultureInfo(value);
                    // Only the calling thread's UI culture changes; other threads keep theirs.
                    Thread.CurrentThread.CurrentUICulture = culture;

                    // announce change
                    if (this.LanguageChanged != null)
                        this.LanguageChanged(this, null);
                }
            }
        }
        public event EventHandler LanguageChanged;
        #endregion

        public event UnitChangedHandler UnitsChanged;
       
        /// <summary>
        /// Subscribers receive this configuration as sender rather than the preferences object.
        /// </summary>
        void _units_UnitsChanged(object sender, UnitsChangedEventArgs e)
        {
            if (this.UnitsChanged != null)
                this.UnitsChanged(this, e);
        }

        public string UserConfigFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Optimist"); }
        }
    }
}
