using System;
using Optimist.Class.Printing;

namespace Optimist.Class.Configuration
{
    /// <summary>
    /// Application-wide settings; listeners are told through LanguageChanged and UnitsChanged.
    /// </summary>
    public interface IApplicationConfiguration
    {
        IUnitSettings UnitSettings { get; set; }

        /// <summary>
        /// The current language.
        /// </summary>
        String Language { get;set; }


        /// <summary>
        /// Event Fired when the language has changed. 
        /// </summary>
        event System.EventHandler LanguageChanged;


        /// <summary>
        /// Triggered when the unit is changed. 
        /// </summary>
        event UnitChangedHandler UnitsChanged;

        /// <summary>
        /// The folder where per-user configuration is kept.
        /// </summary>
        String UserConfigFolder { get; }

    }

    public delegate void UnitChangedHandler(object sender, UnitsChangedEventArgs e);
}
