/*
 * Holds unit, price and currency preferences. The constructor fills in defaults, Load copies the
 * stored Units, PriceUnits, Precision and CurrencySymbol from application settings, and Save
 * writes them back and raises UnitsChanged. Notation, PriceQty and UseSystemCurrency are set only
 * by the defaults and are neither read nor written by Load and Save.
 */
using System;
using Optimist.Class.Printing;
using System.Globalization;
using System.Windows.Forms;
using Optimist.Class.Configuration;

namespace Optimist.Class.Preferences
{
    public class UnitPreferences : IUnitSettings
    {
        public event UnitChangedHandler UnitsChanged;

        public UnitPreferences()
        {
            LoadDefaults();
        }

        /// <summary>
        /// Precision is not set here and stays 0 until Load; any exception is swallowed, leaving
        /// the remaining properties at their type defaults.
        /// </summary>
        private void LoadDefaults()
        {
            try
            {
                this.UseSystemCurrency = true;
                this.Units = Optimist.Class.Units.Centimeter;
                this.Notation = UnitNotation.Decimal;
                this.PriceQty = 1.0f;
                this.PriceUnits = Optimist.Class.Units.Meter;
                this.CurrencySymbol = GetSystemCurrencySymbol();                
            }
            catch { }
        }

        /// <summary>
        /// If a RegionInfo cannot be built for the current culture, the euro sign is used instead.
        /// </summary>
        private string GetSystemCurrencySymbol()
        {
            try
            {
                RegionInfo ri = new RegionInfo(CultureInfo.CurrentCulture.LCID);
                return ri.CurrencySymbol;
            }
            catch { return "€"; }
        }

        public Optimist.Class.Units Units
        {
            get;
            set;
        }

        public UnitNotation Notation
        {
            get;
            set;
        }

        public double PriceQty
        {
            get;
            set;
        }

        public Optimist.Class.Units PriceUnits
        {
            get;
            set;
        }

        public bool UseSystemCurrency
        {
            get;
            set;
        }

        public string CurrencySymbol
        {
            get;
            set;
        }

        public int Precision
        {
            get;
            set;
        }

        public void Load()
        {
            this.Units = Optimist.Properties.Settings.Default.Units;
            this.PriceUnits = Optimist.Properties.Settings.Default.PriceUnits;
            this.Precision = Optimist.Properties.Settings.Default.Precision;
            this.CurrencySymbol = Optimist.Properties.Settings.Default.CurrencySymbol;
            // An empty stored symbol means none was chosen, so the system symbol is used.
            if (string.IsNullOrEmpty(this.CurrencySymbol))
            {
                this.CurrencySymbol = GetSystemCurrencySymbol();
            }
        }

        public void Save()
        {
            // Changes are measured before the settings are overwritten, since after the
            // assignments the values would always compare equal. CurrencySymbol is not compared,
            // so changing only the currency does not raise UnitsChanged.
            bool changes = (Optimist.Properties.Settings.Default.Units != this.Units
                || Optimist.Properties.Settings.Default.PriceUnits != this.PriceUnits
                || Optimist.Properties.Settings.Default.Precision != this.Precision);

            Optimist.Properties.Settings.Default.Units = this.Units;
            Optimist.Properties.Settings.Default.PriceUnits = this.PriceUnits;

            Optimist.Properties.Settings.Default.Precision = this.Precision;
            Optimist.Properties.Settings.Default.CurrencySymbol = this.CurrencySymbol;
            Optimist.Properties.Settings.Default.Save();
            // The event fires only when it has subscribers and at least one of Units, PriceUnits
            // or Precision differed from the stored value.
            if (UnitsChanged != null)
            {
                if (changes == true)
                {
                    UnitsChanged(this, new UnitsChangedEventArgs(this));
                }
            }

        }
    }
}
