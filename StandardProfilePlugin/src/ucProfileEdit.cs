using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class;
using Optimist.ui;

namespace Optimist.StandardProfilePlugin
{
    /// <summary>
    /// Edits a profile on the Stukken page: name, order code, colour, price, trade lengths (the
    /// first one and the extra ones as a list separated by ';'), saw width and unusable end. The
    /// fields are written back to the profile by EndEdit. When a name and order code are typed
    /// that a stored profile has, the other fields are filled from it and AutoCompleted is raised.
    /// </summary>
    public class ucProfileEdit : UserControl, IProfileEditControl
    {
        private const char LENGTH_SEPARATOR = ';';

        private IProfile _profile;
        private bool _loading;
        private bool _nameTyped;

        private readonly optTextBox txtName = new optTextBox();
        private readonly optTextBox txtOrderCode = new optTextBox();
        private readonly optTextBox txtColor = new optTextBox();
        private readonly optNumericTextBox txtTradeLength = new optNumericTextBox();
        private readonly optTextBox txtExtraTradeLengths = new optTextBox();
        private readonly optNumericTextBox txtCutWidth = new optNumericTextBox();
        private readonly optNumericTextBox txtUnusable = new optNumericTextBox();
        private readonly optNumericTextBox txtPrice = new optNumericTextBox();

        public ucProfileEdit()
        {
            // Two columns of a label and a field, 317 by 130, as high as the sub dialogs beside it.
            SuspendLayout();
            AddField(Strings.T("Naam"), txtName, nameof(txtName), 0, 0, 223);
            AddField(Strings.T("Bestelcode"), txtOrderCode, nameof(txtOrderCode), 1, 0, 65);
            AddField(Strings.T("Kleur"), txtColor, nameof(txtColor), 1, 1, 65);
            AddField(Strings.T("Handelslengte"), txtTradeLength, nameof(txtTradeLength), 2, 0, 65);
            AddField(Strings.T("Extra lengtes"), txtExtraTradeLengths, nameof(txtExtraTradeLengths), 2, 1, 65);
            AddField(Strings.T("Zaagsnede"), txtCutWidth, nameof(txtCutWidth), 3, 0, 65);
            AddField(Strings.T("Onbruikbaar"), txtUnusable, nameof(txtUnusable), 3, 1, 65);
            AddField(Strings.T("Prijs"), txtPrice, nameof(txtPrice), 4, 0, 65);
            txtTradeLength.AllowNegative = false;
            txtCutWidth.AllowNegative = false;
            txtUnusable.AllowNegative = false;
            txtPrice.AllowNegative = false;
            Size = new Size(317, 130);
            ResumeLayout(false);

            txtName.TextChanged += NameOrCode_TextChanged;
            txtOrderCode.TextChanged += NameOrCode_TextChanged;
            txtName.Leave += NameOrCode_Leave;
            txtOrderCode.Leave += NameOrCode_Leave;
        }

        private void AddField(string label, TextBox box, string name, int row, int column, int width)
        {
            int y = 6 + row * 26;
            int x = 3 + column * 158;
            Controls.Add(new Label { Text = label, Location = new Point(x, y + 3), AutoSize = true });
            box.Name = name;
            box.Location = new Point(x + 88, y);
            box.Size = new Size(width, 20);
            box.TabIndex = Controls.Count;
            Controls.Add(box);
        }

        public IProfileFactory ProfileFactory { get; set; }

        public event ProfileEventHandler AutoCompleted;

        public void SetProfile(IProfile profile)
        {
            _profile = profile;
            _loading = true;
            txtName.Text = profile.Name;
            txtOrderCode.Text = profile.OrderCode;
            _loading = false;
            _nameTyped = false;
            ShowDetails(profile);
        }

        /// <summary>
        /// Writes the fields into the profile (nothing without a profile) and keeps the profile in
        /// the store of the profile factory.
        /// </summary>
        public void EndEdit()
        {
            if (_profile == null)
            {
                return;
            }

            _profile.Name = txtName.Text;
            _profile.OrderCode = txtOrderCode.Text;
            _profile.Color = txtColor.Text;
            _profile.Price = (decimal)txtPrice.Value;
            _profile.Tradelengths = ReadTradelengths();
            _profile.OptimizeSettings.CutWidth = txtCutWidth.Value;
            _profile.OptimizeSettings.UnusableEnd = txtUnusable.Value;

            StandardProfileFactory factory = ProfileFactory as StandardProfileFactory;
            if (factory != null)
            {
                factory.StoreProfile(_profile);
            }
        }

        public void Clear()
        {
            _profile = null;
            _loading = true;
            foreach (TextBox box in Controls.OfType<TextBox>())
            {
                box.Text = "";
            }
            _loading = false;
            _nameTyped = false;
        }

        /// <summary>
        /// Focuses the field that the target names and tells whether it got the focus; none names
        /// no field. The longest trade length is in the first field unless an extra one is longer.
        /// </summary>
        public bool Focus(ProfileFocusTarget target)
        {
            switch (target)
            {
                case ProfileFocusTarget.Unusable:
                    return txtUnusable.Focus();
                case ProfileFocusTarget.FirstTradeLength:
                    return txtTradeLength.Focus();
                case ProfileFocusTarget.longestTradeLength:
                    bool extraIsLongest = ReadExtraTradelengths().Any(l => l > txtTradeLength.Value);
                    return (extraIsLongest ? (Control)txtExtraTradeLengths : txtTradeLength).Focus();
                case ProfileFocusTarget.ExtraTradeLengths:
                    return txtExtraTradeLengths.Focus();
                default:
                    return false;
            }
        }

        private void ShowDetails(IProfile profile)
        {
            txtColor.Text = profile.Color;
            txtPrice.Value = (double)profile.Price;
            txtTradeLength.Value = profile.Tradelengths.Count > 0 ? profile.Tradelengths[0] : 0;
            txtExtraTradeLengths.Text = string.Join(LENGTH_SEPARATOR + " ",
                profile.Tradelengths.Skip(1).Select(l => l.ToString(CultureInfo.CurrentCulture)));
            txtCutWidth.Value = profile.OptimizeSettings.CutWidth;
            txtUnusable.Value = profile.OptimizeSettings.UnusableEnd;
        }

        /// <summary>
        /// The first trade length, when filled in, then the extra ones.
        /// </summary>
        private Collection<double> ReadTradelengths()
        {
            List<double> lengths = ReadExtraTradelengths();
            if (txtTradeLength.Value != 0)
            {
                lengths.Insert(0, txtTradeLength.Value);
            }
            return new Collection<double>(lengths);
        }

        /// <summary>
        /// The extra trade lengths; entries that are no number are left out.
        /// </summary>
        private List<double> ReadExtraTradelengths()
        {
            List<double> lengths = new List<double>();
            foreach (string entry in txtExtraTradeLengths.Text.Split(LENGTH_SEPARATOR))
            {
                double length;
                if (double.TryParse(entry, NumberStyles.Float, CultureInfo.CurrentCulture, out length))
                {
                    lengths.Add(length);
                }
            }
            return lengths;
        }

        private void NameOrCode_TextChanged(object sender, EventArgs e)
        {
            if (!_loading)
            {
                _nameTyped = true;
            }
        }

        /// <summary>
        /// Only a typed name or code completes, so leaving an unchanged field keeps what the user
        /// entered in the other fields.
        /// </summary>
        private void NameOrCode_Leave(object sender, EventArgs e)
        {
            StandardProfileFactory factory = ProfileFactory as StandardProfileFactory;
            if (!_nameTyped || factory == null)
            {
                return;
            }
            IProfile stored = factory.FindStoredProfile(txtName.Text, txtOrderCode.Text);
            if (stored != null)
            {
                _nameTyped = false;
                stored = stored.Clone();
                ShowDetails(stored);
                AutoCompleted?.Invoke(this, stored);
            }
        }
    }
}
