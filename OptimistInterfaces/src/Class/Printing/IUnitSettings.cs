/*
 * Holds unit, price-unit, currency and precision settings that can be saved and loaded, and
 * announces changes through UnitsChanged using the same handler type as the application
 * configuration.
 */
using System;
using Optimist.Class.Configuration;

namespace Optimist.Class.Printing
{
    public interface IUnitSettings
    {
        event UnitChangedHandler UnitsChanged;
        Units Units { get; set; }
        double PriceQty { get; set; }
        Units PriceUnits { get; set; }
        bool UseSystemCurrency { get; set; }
        String CurrencySymbol { get; set; }
   
        void Save();
        void Load();
   
        int Precision { get; set; }
    }
}
