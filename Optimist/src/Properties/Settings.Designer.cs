namespace Optimist.Properties
{
    /// <summary>
    /// The user's settings (Settings.settings). Language has no default value, so it stays null
    /// until the user chooses one.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        public string Language
        {
            get { return ((string)(this["Language"])); }
            set { this["Language"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Centimeter")]
        public global::Optimist.Class.Units Units
        {
            get { return ((global::Optimist.Class.Units)(this["Units"])); }
            set { this["Units"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Meter")]
        public global::Optimist.Class.Units PriceUnits
        {
            get { return ((global::Optimist.Class.Units)(this["PriceUnits"])); }
            set { this["PriceUnits"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Precision
        {
            get { return ((int)(this["Precision"])); }
            set { this["Precision"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CurrencySymbol
        {
            get { return ((string)(this["CurrencySymbol"])); }
            set { this["CurrencySymbol"] = value; }
        }
    }
}
