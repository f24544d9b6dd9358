/*
 * Holds one row's cell texts, bold flag and underline range for ColumnPrinter. Setting
 * IsUnderlined to true while UnderlineEnd is 0 spans the rule over every cell, from 0 to
 * Text.Length - 1. A nonzero range set earlier, as AddRow does, is kept, but it only takes effect
 * once IsUnderlined is set.
 */
namespace Optimist.Util.Printing
{
    public class PrintRow
    {
        private bool _isUnderlined;

        public bool IsBold { get; private set; }
        public string[] Text { get; private set; }
        public PrintRow(bool isBold, string[] text)
        {
            this.IsBold = isBold;
            this.Text = text;
        }

        public bool IsUnderlined
        {
            get { return _isUnderlined; }
            set
            {
                _isUnderlined = value;
                if (_isUnderlined && this.UnderlineEnd == 0)
                {
                    this.UnderlineStart = 0;
                    this.UnderlineEnd = this.Text.Length - 1;
                }
            }
        }

        public int UnderlineStart { get; set; }
        public int UnderlineEnd { get; set; }
    }
}
