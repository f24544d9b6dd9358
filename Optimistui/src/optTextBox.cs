/*
 * Two text boxes. optTextBox swallows Enter in single-line mode and moves focus to the next
 * control on key-up instead; it can also show a cue banner through a Win32 message.
 * optMultipleNumericTextBox builds on it to hold a space-separated list of numbers. Values parses
 * the text, the formatting properties rewrite it, and keystrokes are filtered as they are typed.
 * The text is normalised again when focus leaves the box and after clipboard shortcuts. The key
 * handlers of both classes swallow any exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Optimist.ui
{
    public class optTextBox : TextBox
    {

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private extern static int SendMessage(IntPtr hWnd, int msg, int wParam, [MarshalAs(UnmanagedType.LPWStr)] string lParam);
        /// <summary>
        /// Win32 edit control messages for the grey placeholder text shown while the box is empty.
        /// </summary>
        private const int EM_SETCUEBANNER = 0x1501;
        private const int EM_GETCUEBANNER = 0x1502;

        public void SetCueText(string text)
        {

            // Reading Handle creates the window if needed; wParam 0 means the cue is hidden once
            // the box has focus.
            SendMessage(Handle, EM_SETCUEBANNER, 0, text);
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            try
            {
                // In the designer the base handler is skipped too, so no KeyPress subscribers run
                // there.
                if (DesignMode)
                {
                    return;
                }
                // In single-line mode Enter is marked handled and kept from the base, so it
                // inserts nothing and no KeyPress subscribers see it.
                if (e.KeyChar == (char)13 && Multiline == false)
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    base.OnKeyPress(e);
                }
            }
            catch
            {
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                if (DesignMode)
                {
                    return;
                }
                if (e.KeyCode == Keys.Return && Multiline == false)
                {
                    e.Handled = true;
                    return;
                }
                else
                {
                    base.OnKeyDown(e);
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
                if (DesignMode)
                {
                    return;
                }
                if (e.KeyCode == Keys.Return && Multiline == false)
                {
                    // Focus moves on key-up, after key-down and key-press for the same Enter have
                    // already been swallowed.
                    Util.FocusNextControl(this);
                    e.Handled = true;
                    return;
                }
                else
                {
                    base.OnKeyUp(e);
                }
            }
            catch
            {
            }
        }

    }

    public class optMultipleNumericTextBox : optTextBox
    {

        /// <summary>
        /// Read once, from the culture current when the type is initialised.
        /// </summary>
        private static string DECIMAL_SEPARATOR = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        private bool m_Integer;

        private int m_Precision = 2;
        private bool m_bAllowNegative = true;
        private bool m_bShowTrailingZeros;
        /// <summary>
        /// True from a clipboard key-down until the next key-up. It lets the control characters
        /// those shortcuts produce through OnKeyPress and triggers reformatting in OnKeyUp.
        /// </summary>
        private bool m_bCutCopyPasting;

        public optMultipleNumericTextBox()
        {
        }

        /// <summary>
        /// Builds a custom format string from Precision. With 2 it is "0.##", so 3.5 gives "3.5";
        /// with trailing zeros it is "0.00", giving "3.50". With 0 it is "#", so 3.6 rounds to "4".
        /// Formatting uses the current culture, matching DECIMAL_SEPARATOR.
        /// </summary>
        private string FormattedValue(double val)
        {
            string sFormat;
            if (ShowTrailingZeros && Precision > 0)
            {
                sFormat = "0." + new string('0',Precision);
            }
            else if (Precision > 0)
            {
                sFormat = "0." + new string('#',Precision);
            }
            else
            {
                sFormat = "#";
            }

            if (val < 0 && AllowNegative == false)
            {
                // With negatives disallowed, the sign is dropped rather than the value rejected,
                // so -2 shows as "2".
                val = Math.Abs(val);
            }

            return val.ToString(sFormat);
        }

        private void FormatText(List<double> value)
        {
            if (value == null || value.Count == 0)
            {
                this.Text = "";
                return;
            }

            this.Text = "";
            // Zeros are dropped, so [1, 0, 2.5] becomes "1 2.5". Text is rebuilt one value at a
            // time, and Trim removes the final space.
            foreach (double val in value)
            {
                if (val != 0)
                {
                    this.Text = this.Text + FormattedValue(val) + " ";
                }
            }
            this.Text = this.Text.Trim();
        }

        [System.ComponentModel.Browsable(true)]
        public bool ShowTrailingZeros
        {
            get { return m_bShowTrailingZeros; }

            set
            {
                m_bShowTrailingZeros = value;
                FormatText(Values);
            }
        }

        [System.ComponentModel.Browsable(true)]
        public bool AllowNegative
        {
            get { return m_bAllowNegative; }

            set { m_bAllowNegative = value; }
        }

        [System.ComponentModel.Browsable(true)]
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
                FormatText(Values);
           }
        }

        private void Beep()
        {
            // A 400 Hz tone for 50 ms; the call returns only after the tone ends.
            Console.Beep(400, 50);
        }

        [System.ComponentModel.Browsable(true)]
        public List<double> Values
        {
            get
            {
                List<double> lst = new List<double>();
                string[] arr = this.Text.Split(new char[] {' '});
                // Runs of spaces give empty parts, which are skipped. A part that does not parse
                // becomes 0, so "1  x 2" yields [1, 0, 2], and the next FormatText drops that 0.
                foreach (string sz in arr)
                {
                    if (!(string.IsNullOrEmpty(sz)) && sz.Trim() != "")
                    {
                        lst.Add( optMultipleNumericTextBox.ToDouble(sz) );
                    }
                }
                return lst;
            }

            // The null test comes before SequenceEqual, which would throw on null; a null list and
            // an empty list both clear the text.
            set
            {
                // While the box has focus, setting the values it already holds leaves the text.
                if (Focused == false || value == null || !value.SequenceEqual(this.Values))
                {
                    FormatText(value);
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

        protected override void OnLostFocus(EventArgs e)
        {
            try
            {
                base.OnLostFocus(e);
                // Rewrites whatever was typed into the canonical format once the user leaves the
                // box.
                FormatText(Values);
            }
            catch
            {
            }
        }

        [Browsable(true)]
        public bool Integer
        {
            get { return m_Integer; }
            // Only affects ',' and '.': with Integer set they are no longer mapped, so they fall
            // through to IsAllowedKeyChar, which rejects them.
            set { m_Integer = value; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                // && binds tighter than ||, so this means Ctrl with C, X or V, or Shift with
                // Insert.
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
                // Enter is swallowed here without calling the base, so optTextBox.OnKeyPress never
                // sees it; key-down and key-up still pass through optTextBox.
                if (e.KeyChar == (char)13)
                {
                    e.Handled = true;
                }
                else if (AllowNegative == false && e.KeyChar == '-')
                {
                    e.KeyChar = (char)0;
                    Beep();
                    base.OnKeyPress(e);
                }
                else
                {
                    // Both ',' and '.' become the culture's separator, so typing '.' inserts ','
                    // in a culture that uses a comma.
                    if ((e.KeyChar == ',' || e.KeyChar == '.') && Integer == false)
                    {
                        e.KeyChar = char.Parse(DECIMAL_SEPARATOR);
                        base.OnKeyPress(e);
                    }
                    else
                    {
                        // Ctrl+C, Ctrl+X and Ctrl+V arrive as control characters 3, 24 and 22,
                        // which IsAllowedKeyChar would reject, so they are passed through
                        // untouched.
                        if ((m_bCutCopyPasting == true))
                        {
                            base.OnKeyPress(e);
                        }
                        else if (IsAllowedKeyChar(e.KeyChar) == false)
                        {
                            // A rejected character is replaced by char 0 and the base still runs,
                            // with a short beep.
                            e.KeyChar = (char)0;
                            Beep();
                            base.OnKeyPress(e);
                        }
                        else
                        {
                            base.OnKeyPress(e);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Allowed keys are digits, a sign at the start of a value, space as the value separator,
        /// and backspace (char 8).
        /// </summary>
        private bool IsAllowedKeyChar(Char c)
        {
            // Char.IsNumber also accepts non-ASCII numeric characters, not only 0 to 9.
            if (Char.IsNumber(c))
            {
                return true;
            }

            //minus or plus at the beginning of a value?
            if (c == '+' || c == '-')
            {
                // A sign counts only at the start of the text or right after a space. For example,
                // with text "12 " and the caret at 3, Text[2] is ' ', so the sign is allowed.
                if (this.SelectionStart == 0 || this.Text[this.SelectionStart - 1] == ' ')
                {
                    return true;
                }
            }

            if (c == ' ' || c == (char)8)
            {
                return true;
            }
            return false;

        }

        protected override void OnKeyUp(KeyEventArgs e)
        {

            try
            {
                if (m_bCutCopyPasting == true)
                {
                    // Pasted or cut text is normalised through Values and FormatText; the flag is
                    // then cleared whichever key came up.
                    FormatText(Values);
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
