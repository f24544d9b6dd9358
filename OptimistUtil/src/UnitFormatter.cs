/*
 * Turns quantities and prices into display strings using the unit, precision and currency symbol
 * of the IUnitSettings passed in. Settings are read on every call, so changes show up on the next
 * format. The settings' UnitsChanged event is passed on as this formatter's own event.
 */
using Optimist.Class;
using Optimist.Class.Configuration;
using Optimist.Class.Printing;

namespace Optimist.Util
{
    public class UnitFormatter
    {
        #region Constructor

        public UnitFormatter(IUnitSettings iUnitSettings)
        {
            UnitSettings = iUnitSettings;
            // A null settings argument throws here.
            UnitSettings.UnitsChanged += UnitSettings_UnitsChanged;
        }

        #endregion

        #region Event Handlers

        public event UnitChangedHandler UnitsChanged;

        /// <summary>
        /// Keeps the original event arguments but sends this formatter as sender; with no listeners
        /// nothing is raised.
        /// </summary>
        void UnitSettings_UnitsChanged(object sender, UnitsChangedEventArgs e)
        {
            if (UnitsChanged != null)
            {
                UnitsChanged(this, e);
            }
        }

        #endregion

        #region Formatting

        public IUnitSettings UnitSettings{ get; private set; }

        /// <summary>
        /// The trailing point lets '#' fraction digits be added, and those drop trailing zeros;
        /// with Precision 2, 1234.5 shows as 1,234.5. Separators follow the current culture.
        /// </summary>
        private const string _thousandsFormat = "#,###,###,##0.";

        public string PieceFormat(double d)
        {
            // Precision 0 shows whole numbers, and a negative Precision makes the string
            // constructor throw.
            return d.ToString(_thousandsFormat + new string('#', UnitSettings.Precision));
        }

        public string WasteFormat(double d)
        {
            return d.ToString(_thousandsFormat + new string('#', UnitSettings.Precision))
                + " " + ShortUnitString(UnitSettings.Units);
        }

        public string LengthFormat(double d)
        {
            return d.ToString(_thousandsFormat + new string('#', UnitSettings.Precision))
                + " " + ShortUnitString(UnitSettings.Units);
        }

        public string TotalLengthFormat(double d)
        {
            switch ( UnitSettings.Units )
            {
                case Units.Millimeter:
                    // Above 1000 mm the total switches to meters with up to three decimals, e.g.
                    // 2500 becomes "2.5 mtr."; exactly 1000 stays in millimeters.
                    if ( d > 1000 )
                    {
                        return (d / 1000).ToString(_thousandsFormat + new string('#', 3))
                               + " " + ShortUnitString(Units.Meter);
                    }
                    else
                    {
                        return LengthFormat(d);
                    }
                case Units.Centimeter:
                    // 12345 cm becomes "123.45 mtr.".
                    if ( d > 100 )
                    {
                        return (d / 100).ToString(_thousandsFormat + new string('#', 2))
                               + " " + ShortUnitString(Units.Meter);
                    }
                    else
                    {
                        return LengthFormat(d);
                    }
                default:
                    return LengthFormat(d);
            }
        }

        public string ShortUnitString(Units units)
        {
            switch ( units )
            {
                case Units.Millimeter: return "mm.";
                case Units.Centimeter: return "cm.";
                case Units.Meter: return "mtr.";
                case Units.Inch: return "''";
                case Units.Foot: return "ft.";
                case Units.Yard: return "yrd.";
                default:
                    return ""; // Can only happen when Units == None
            }
        }

        public string FullUnitString(Units units)
        {
            switch ( units )
            {
                case Units.Millimeter: return "millimeter";
                case Units.Centimeter: return "centimeter";
                case Units.Meter: return "meter";
                case Units.Inch: return "inch";
                case Units.Foot: return "foot";
                case Units.Yard: return "yard";
                default:
                    return ""; // Can only happen when Units == None
            }
        }

        public string DialogUnitString(Units units)
        {
            // Only inch is spelled out, in place of its two-apostrophe mark.
            if ( units == Units.Inch )
            {
                return "inch";
            }
            return ShortUnitString(units);
        }

        public string PriceFormat(decimal p)
        {
            // Always uses two decimals, whatever Precision is, with the symbol placed directly
            // before the number; e.g. $ and 1234.5 give "$1,234.50".
            return UnitSettings.CurrencySymbol + p.ToString("#,###,###,##0.00");
        }
        #endregion
    }
}
