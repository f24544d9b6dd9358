/*
 * Tests UnitConverter and UnitFormatter against a settings stub; CultureScope switches formatting
 * to the invariant culture, so the group separator is "," and the decimal separator is "."
 * whatever the machine's culture. The formatter reads Units, Precision and the currency settings
 * at each call, so a test can change a setting between asserts. The conversions use an inch of
 * exactly 25.4 mm, which makes a yard 914.4 mm.
 */
using System;
using System.Globalization;
using System.Threading;
using Optimist.Class;
using Optimist.Class.Configuration;
using Optimist.Class.Printing;
using Optimist.Util;
using Xunit;

namespace Optimist.Tests.Util
{
    /// <summary>
    /// Settings stub with millimeters, price per one meter, the euro symbol and precision 0 unless
    /// set; Save and Load do nothing and UnitsChanged is never raised.
    /// </summary>
    internal class UnitSettings : IUnitSettings
    {
        public event UnitChangedHandler UnitsChanged;
        public Units Units { get; set; } = Units.Millimeter;
        public double PriceQty { get; set; } = 1;
        public Units PriceUnits { get; set; } = Units.Meter;
        public bool UseSystemCurrency { get; set; }
        public string CurrencySymbol { get; set; } = "€";
        public int Precision { get; set; }
        public void Save() { }
        public void Load() { }
    }

    /// <summary>
    /// Sets the thread's UI culture, and the invariant culture for formatting, until disposed.
    /// </summary>
    internal class CultureScope : IDisposable
    {
        /// <summary>
        /// These field initializers run before the constructor body replaces the cultures, so
        /// Dispose can put the previous ones back.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

        public CultureScope(string uiCulture = "nl-NL")
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(uiCulture);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }
    }

    public class UnitTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test and calls Dispose afterwards, so every test
        /// runs inside its own scope.
        /// </summary>
        private readonly CultureScope _scope = new CultureScope();

        public void Dispose() { _scope.Dispose(); }

        [Fact]
        public void ConverterUsesTheExactInch()
        {
            // 914.4 mm is 36 inches of 25.4 mm, exactly one yard, compared to 12 decimal places.
            Assert.Equal(1, UnitConverter.Convert(914.4, Units.Millimeter, Units.Yard), 12);
            Assert.Equal(39.3700787, UnitConverter.Convert(1.0, Units.Meter, Units.Inch), 6);
            Assert.Equal(30.48, UnitConverter.Convert(1m, Units.Foot, Units.Centimeter), 12);
            // 18 inches is half of a 36-inch yard.
            Assert.Equal(0.5, UnitConverter.Convert(18.0, Units.Inch, Units.Yard), 12);
            Assert.Equal(1234.5678, UnitConverter.Convert(1234.5678, Units.Meter, Units.Meter));
            // Units.None has no factor, so converting from it or to it throws.
            Assert.Throws<InvalidOperationException>(() => UnitConverter.Convert(1.0, Units.None, Units.Meter));
            Assert.Throws<InvalidOperationException>(() => UnitConverter.Convert(1.0, Units.Meter, Units.None));
        }

        [Fact]
        public void FormatterFollowsUnitAndPrecision()
        {
            var settings = new UnitSettings { Precision = 2 };
            var formatter = new UnitFormatter(settings);
            // Precision 2 rounds 1234.567 to 1,234.57, adds a group separator and appends "mm.";
            // PieceFormat shows 1234.5 with one decimal, so it does not pad to the precision.
            Assert.Equal("1,234.57 mm.", formatter.LengthFormat(1234.567));
            Assert.Equal("1,234.5", formatter.PieceFormat(1234.5));
            settings.Precision = 0;
            // At precision 0, 1234.5 becomes 1,235.
            Assert.Equal("1,235 mm.", formatter.WasteFormat(1234.5));
            // The price keeps two decimals even at precision 0 and puts the currency symbol first.
            Assert.Equal("€1,234.50", formatter.PriceFormat(1234.5m));
            settings.Units = Units.Inch;
            // Inch values use two apostrophes as their unit mark.
            Assert.Equal("12 ''", formatter.LengthFormat(12));
            Assert.Equal("inch", formatter.DialogUnitString(Units.Inch));
            Assert.Equal("", formatter.ShortUnitString(Units.None));
        }

        [Fact]
        public void TotalLengthSwitchesToMetersAboveOneMeter()
        {
            var settings = new UnitSettings();
            var formatter = new UnitFormatter(settings);
            // 2500 mm is above 1000, so it is shown as 2.5 meters; exactly 1000 stays in
            // millimeters.
            Assert.Equal("2.5 mtr.", formatter.TotalLengthFormat(2500));
            Assert.Equal("1,000 mm.", formatter.TotalLengthFormat(1000));
            settings.Units = Units.Centimeter;
            // In centimeters, 123.456 becomes 1.23 meters, while 100 cm, which is not above one
            // meter, stays in centimeters.
            Assert.Equal("1.23 mtr.", formatter.TotalLengthFormat(123.456));
            Assert.Equal("100 cm.", formatter.TotalLengthFormat(100));
            settings.Units = Units.Foot;
            // Feet are never switched to meters, so 5000 ft stays in feet.
            Assert.Equal("5,000 ft.", formatter.TotalLengthFormat(5000));
        }
    }
}
