/*
 * A text box holding one number: keystrokes are filtered as they are typed, and the text is
 * rewritten in a format built from Precision and ShowTrailingZeros. Value is never stored; it is
 * parsed from Text on each read, and setting it writes Text and then reformats through SetFormat
 * and FormatText. The text is reformatted again when focus is lost and after the key of a
 * clipboard shortcut is released. KeyDown sets the clipboard flag that KeyPress and KeyUp then
 * read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optimist.ui
{
    /// <summary>
    /// Holds a single number, formatted according to Precision and ShowTrailingZeros.
    /// </summary>
    public class optNumericTextBox : optTextBox
    {

        /// <summary>
        /// Read once, when the type is first used, so a later change of CurrentCulture is not seen.
        /// </summary>
        private static string DECIMAL_SEPARATOR = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        private bool m_Integer;

        private int m_Precision = 2;
        /// <summary>
        /// Used until Precision or ShowTrailingZeros is first set; SetFormat then rebuilds it.
        /// </summary>
        private string m_sFormat = "#.##";
        private bool m_bAllowNegative = true;
        private bool m_bShowTrailingZeros;
        private bool m_bCutCopyPasting;

        public optNumericTextBox()
        {
            // int.MaxValue has 10 digits, so MaxLength is 9.
            MaxLength = int.MaxValue.ToString().Length - 1;
        }

        /// <summary>
        /// Builds the format and reformats the current text at once. With Precision 2 it gives
        /// "0.00" when ShowTrailingZeros is set and "0.##" when it is not. Precision 0 gives "#".
        /// </summary>
        private void SetFormat()
        {
            if (ShowTrailingZeros && Precision > 0)
            {
                m_sFormat = "0." + new string('0', Precision);
            }
            else if (Precision > 0)
            {
                m_sFormat = "0." + new string('#', Precision);
            }
            else
            {
                m_sFormat = "#";
            }
            FormatText();
        }

        /// <summary>
        /// Zero, or text that does not parse, is shown as an empty box. Assigning Value here goes
        /// back through the Value setter.
        /// </summary>
        private void FormatText()
        {
            if (Text != "")
            {
                // Making the value positive goes through the Value setter, which calls SetFormat
                // and so re-enters this method once with the positive value.
                if (Value < 0 && AllowNegative == false)
                {
                    Value = Math.Abs(Value);
                }
                if (Value == 0)
                {
                    Text = "";
                }
                else
                {
                    // With "0.##", 3.456 becomes "3.46" and 3.5 becomes "3.5".
                    Text = Value.ToString(m_sFormat);
                }
            }
        }

        /// <summary>
        /// Setting this reformats the current text immediately.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool ShowTrailingZeros
        {
            get { return m_bShowTrailingZeros; }

            set
            {
                m_bShowTrailingZeros = value;
                SetFormat();
            }
        }

        /// <summary>
        /// Setting this does not reformat. It affects typing at once and the text at the next
        /// FormatText.
        /// </summary>
        [Browsable(true)]
        public bool AllowNegative
        {
            get { return m_bAllowNegative; }

            set { m_bAllowNegative = value; }
        }

        [Browsable(true)]
        public int Precision
        {
            get { return m_Precision; }

            set
            {
                // A negative precision is ignored, but the text is still reformatted.
                if (value >= 0)
                {
                    m_Precision = value;
                }
                SetFormat();
            }
        }

        private void Beep()
        {
            // Plays 400 Hz for 50 ms to signal a rejected key.
            Console.Beep(400, 50);
        }

        [Browsable(true)]
        public double Value
        {
            // Parsed from Text on every read, so text that does not parse reads as 0.
            get { return ToDouble(Text); }

            set
            {
                // While the box has focus, setting the value it already holds does nothing, so the
                // user's text is not rewritten.
                if (Focused == false || value != Value)
                {
                    // Zero is shown as an empty box rather than "0".
                    if (value == 0)
                    {
                        Text = "";
                    }
                    else
                    {
                        // Written with the default ToString, then rebuilt in the current format
                        // through SetFormat.
                        Text = value.ToString();
                        SetFormat();
                    }
                }
            }
        }

        private static double ToDouble(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return 0;
                }
                else
                {
                    return Convert.ToDouble(value);
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Normalises whatever the user typed when leaving the box. Exceptions are swallowed.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            try
            {
                base.OnLostFocus(e);
                FormatText();
            }
            catch
            {
            }
        }
        /// <summary>
        /// When true, ',' and '.' take the non-digit branch of OnKeyPress and are rejected.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public bool Integer
        {
            get { return m_Integer; }
            set { m_Integer = value; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                // && binds tighter than ||, so the flag is true for Ctrl+C, Ctrl+X, Ctrl+V or
                // Shift+Insert.
                m_bCutCopyPasting = e.Control == true && (e.KeyCode == Keys.C || e.KeyCode == Keys.X || e.KeyCode == Keys.V) || e.Shift == true && e.KeyCode == Keys.Insert;
                base.OnKeyDown(e);
            }
            catch
            {
            }

        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            try
            {
                // Enter is marked handled and the base handler is not called; focus moves in the
                // base class's OnKeyUp.
                if (e.KeyChar == (char)13)
                {
                    e.Handled = true;
                }
                else if (AllowNegative == false && e.KeyChar == '-')
                {
                    // The rejected minus is replaced by char 0 before the base handler runs.
                    e.KeyChar = (char)0;
                    Beep();
                    base.OnKeyPress(e);
                }
                else
                {
                    // Both ',' and '.' are typed as the culture's decimal separator.
                    if ((e.KeyChar == ',' || e.KeyChar == '.') && Integer == false)
                    {
                        // A second decimal separator is rejected.
                        if (this.Text.IndexOf(char.Parse(DECIMAL_SEPARATOR)) > -1)
                        {
                            e.KeyChar = (char)0;
                            Beep();
                        }
                        else
                        {
                            e.KeyChar = char.Parse(DECIMAL_SEPARATOR);
                        }
                        base.OnKeyPress(e);
                    }
                    else
                    {
                        // While a clipboard shortcut is held, its control character passes
                        // unchanged so cut, copy and paste still work.
                        if (m_bCutCopyPasting == false && Char.IsNumber(e.KeyChar) == false)
                        {
                            //minus or plus at the beginning of the cell?
                            if (!((e.KeyChar == '+' || e.KeyChar == '-') && this.SelectionStart == 0))
                            {
                                // Backspace (char 8) is let through untouched, so editing keeps
                                // working.
                                if (e.KeyChar != (char)8)
                                {
                                    e.KeyChar = (char)0;
                                    Beep();
                                }
                            }
                        }
                        base.OnKeyPress(e);
                    }
                }
            }
            catch
            {
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {

            try
            {
                // Pasted text is reformatted only once it is in Text. The flag is cleared on every
                // key release.
                if (m_bCutCopyPasting == true)
                {
                    FormatText();
                }
                m_bCutCopyPasting = false;

                base.OnKeyUp(e);
            }
            catch
            {
            }
        }

    }
}
