/*
 * Tests optNumericTextBox and optMultipleNumericTextBox: how Value appears as Text under
 * Precision, ShowTrailingZeros and AllowNegative, how typed text is parsed and reformatted when
 * focus leaves, which key presses pass or are swallowed, and how Enter moves focus. The Box
 * subclasses call the protected handlers directly, so key filtering can be read from the returned
 * KeyChar without real input. Expected texts are written with a point and passed through N, so
 * they match the current culture's decimal separator.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Optimist.ui;
using Xunit;

namespace Optimist.Tests.Ui
{
    public class NumericTextBoxTests
    {
        /// <summary>
        /// Read once for the whole class; the tests assume the culture does not change while they
        /// run.
        /// </summary>
        private static readonly string Sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

        // Opens the protected key and focus handlers to the tests.
        private class Box : optNumericTextBox
        {
            public char Press(char c)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                // A blocked key comes back as '\0', and a replaced key, such as a decimal
                // separator, comes back as its replacement.
                return e.KeyChar;
            }

            public void Leave()
            {
                OnLostFocus(EventArgs.Empty);
            }

            public void Enter()
            {
                // Only a KeyUp with Return is raised, so any focus move has to come from that
                // handler.
                OnKeyUp(new KeyEventArgs(Keys.Return));
            }
        }

        private class MultiBox : optMultipleNumericTextBox
        {
            public char Press(char c)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                OnKeyPress(e);
                return e.KeyChar;
            }
        }

        private static string N(string s)
        {
            return s.Replace(".", Sep);
        }

        [Fact]
        public void ValueIsShownInPrecision()
        {
            Box box = new Box();
            box.Value = 3.456;
            // With the default precision 3.456 is rounded to two places, giving 3.46.
            Assert.Equal(N("3.46"), box.Text);
            box.Precision = 0;
            Assert.Equal("3", box.Text);
            box.Precision = -1;
            // A negative precision is stored as 0.
            Assert.Equal(0, box.Precision);
            box.Precision = 2;
            box.ShowTrailingZeros = true;
            box.Value = 3.5;
            Assert.Equal(N("3.50"), box.Text);
            box.Value = 0;
            // A zero value shows an empty box even with ShowTrailingZeros on.
            Assert.Equal("", box.Text);
        }

        [Fact]
        public void NegativeValuesFollowAllowNegative()
        {
            Box box = new Box();
            box.Value = -4.25;
            Assert.Equal(N("-4.25"), box.Text);
            Assert.Equal('-', box.Press('-'));
            box.AllowNegative = false;
            box.Value = -4.25;
            // With AllowNegative off, a negative value is shown without its sign and the '-' key
            // is swallowed.
            Assert.Equal(N("4.25"), box.Text);
            Assert.Equal('\0', box.Press('-'));
        }

        [Fact]
        public void TypedTextIsParsedAndFormattedOnLeave()
        {
            Box box = new Box();
            box.Text = N("12.5");
            Assert.Equal(12.5, box.Value);
            box.Text = N("1.239");
            box.Leave();
            Assert.Equal(N("1.24"), box.Text);
            box.Text = "abc";
            // Unparsable text gives Value 0, and leaving the box then clears the text.
            Assert.Equal(0, box.Value);
            box.Leave();
            Assert.Equal("", box.Text);
        }

        [Fact]
        public void KeysAreFiltered()
        {
            Box box = new Box();
            Assert.Equal('7', box.Press('7'));
            Assert.Equal('\0', box.Press('a'));
            Assert.Equal('\b', box.Press('\b'));
            // Both ',' and '.' are turned into the culture's own separator.
            Assert.Equal(Sep[0], box.Press(','));
            Assert.Equal(Sep[0], box.Press('.'));
            box.Text = N("1.5");
            box.SelectionStart = 3;
            // With the caret after "1.5" a second separator is refused, and so is '+'.
            Assert.Equal('\0', box.Press('.'));
            Assert.Equal('\0', box.Press('+'));
            box.Integer = true;
            box.Text = "1";
            // In Integer mode no separator is accepted at all.
            Assert.Equal('\0', box.Press('.'));
        }

        [Fact]
        public void EachValueOfTheMultipleBoxMayTakeASign()
        {
            MultiBox box = new MultiBox();
            box.Text = "6000 ";
            box.SelectionStart = 5;
            // Right after the space that starts a new value a minus is allowed; in the middle of
            // "6000" it is refused.
            Assert.Equal('-', box.Press('-'));
            box.SelectionStart = 2;
            Assert.Equal('\0', box.Press('-'));
        }

        [Fact]
        public void FocusedBoxKeepsTextForSameValue()
        {
            using (Form form = new Form())
            {
                Box box = new Box();
                form.Controls.Add(box);
                form.Show();
                // The form has to be shown and its messages pumped before the box reports Focused.
                box.Focus();
                Application.DoEvents();
                Assert.True(box.Focused);
                box.Text = N("1.50");
                box.Value = 1.5;
                // While the box has focus, setting the value the text already shows leaves "1.50"
                // as typed; a different value rewrites the text.
                Assert.Equal(N("1.50"), box.Text);
                box.Value = 2;
                Assert.Equal("2", box.Text);
            }
        }

        [Fact]
        public void EnterMovesFocusPastALineIntoTheNextGroupBox()
        {
            using (Form form = new Form())
            {
                UserControl line = new UserControl();
                Box box = new Box();
                line.Controls.Add(box);
                GroupBox group = new GroupBox();
                TextBox next = new TextBox();
                group.Controls.Add(next);
                form.Controls.Add(line);
                form.Controls.Add(group);
                form.Show();
                box.Focus();
                // Enter in a box inside a UserControl has to leave that control and land on the
                // TextBox inside the GroupBox that follows it.
                box.Enter();
                Application.DoEvents();
                Assert.True(next.Focused);
            }
        }
    }
}
