/*
 * Fills both unit lists from one array in Init. LoadPreferences then selects items by their
 * position in that array, and SavePreferences maps the selected positions back through it, so the
 * array order ties list positions to Units values. Init must run before LoadPreferences, because
 * the selections refer to items that Init adds. A _loading flag mutes Edited while code sets the
 * controls, so only user edits mark the page dirty and raise Changed.
 */
using System;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class;
using Optimist.Class.Configuration;
using Optimist.Class.Printing;

namespace Optimist.ui.Preferences
{
    /// <summary>
    /// Options page for the configuration's UnitSettings: length unit, price unit, precision and
    /// currency symbol. The edits stay in the controls until SavePreferences; UnitSettings.Save
    /// then raises UnitsChanged, which redraws the pages.
    /// </summary>
    public partial class ucUnitsPreferences : UserControl, IPreferencePage
    {
        // The order of the items in both unit lists.
        private static readonly Units[] _units = { Units.Millimeter, Units.Centimeter, Units.Meter, Units.Inch, Units.Foot, Units.Yard };

        private readonly IApplicationConfiguration _configuration;
        private bool _dirty;
        private bool _loading;

        public event EventHandler Changed;

        public ucUnitsPreferences(IApplicationConfiguration configuration)
        {
            InitializeComponent();
            _configuration = configuration;
        }

        public string PageName
        {
            get { return Strings.T("Eenheden"); }
        }

        public bool IsDirty
        {
            get { return _dirty; }
        }

        public void Init()
        {
            // Clearing and refilling the lists can change their selection; the flag keeps that
            // from counting as an edit. Clearing also lets Init run again without duplicating
            // items.
            _loading = true;
            lblUnits.Text = Strings.T("Lengte-eenheid:");
            lblPriceUnits.Text = Strings.T("Prijs per:");
            lblPrecision.Text = Strings.T("Decimalen:");
            lblCurrency.Text = Strings.T("Valutasymbool:");
            cmbUnits.Items.Clear();
            cmbPriceUnits.Items.Clear();
            foreach (Units unit in _units)
            {
                // Both lists get the same names in the same order, so position i means _units[i]
                // in either list.
                cmbUnits.Items.Add(UnitName(unit));
                cmbPriceUnits.Items.Add(UnitName(unit));
            }
            _loading = false;
        }

        public void LoadPreferences()
        {
            IUnitSettings settings = _configuration.UnitSettings;
            _loading = true;
            // A stored unit missing from _units gives -1, which leaves the list with no selection.
            cmbUnits.SelectedIndex = Array.IndexOf(_units, settings.Units);
            cmbPriceUnits.SelectedIndex = Array.IndexOf(_units, settings.PriceUnits);
            // The stored precision must lie within the control's range of 0 to 6; NumericUpDown
            // throws ArgumentOutOfRangeException outside it.
            numPrecision.Value = settings.Precision;
            txtCurrency.Text = settings.CurrencySymbol;
            _loading = false;
            _dirty = false;
        }

        public void SavePreferences()
        {
            IUnitSettings settings = _configuration.UnitSettings;
            // Writes all four fields and calls Save on every call, even when nothing changed. Each
            // list needs a selection between 0 and 5 here.
            settings.Units = _units[cmbUnits.SelectedIndex];
            settings.PriceUnits = _units[cmbPriceUnits.SelectedIndex];
            settings.Precision = (int)numPrecision.Value;
            settings.CurrencySymbol = txtCurrency.Text;
            settings.Save();
            _dirty = false;
        }

        /// <summary>
        /// Shows the stored settings again.
        /// </summary>
        public void Undo()
        {
            LoadPreferences();
        }

        private static string UnitName(Units unit)
        {
            switch (unit)
            {
                case Units.Millimeter: return Strings.T("Millimeter");
                case Units.Centimeter: return Strings.T("Centimeter");
                case Units.Meter: return Strings.T("Meter");
                case Units.Inch: return Strings.T("Inch");
                case Units.Foot: return Strings.T("Voet");
                // Covers Yard and any value not listed above.
                default: return Strings.T("Yard");
            }
        }

        private void Edited(object sender, EventArgs e)
        {
            // Skips changes made by Init or LoadPreferences, which set _loading.
            if (_loading)
                return;
            _dirty = true;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
