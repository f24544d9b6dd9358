/*
 * Holds one column's position, width limits and text alignment. The MinWidth and MaxWidth setters
 * keep MaxWidth at least MinWidth. For example, setting MinWidth to 50 on a width of 30 raises
 * MaxWidth to 50, and setting MaxWidth to 20 with MinWidth 50 stores 50. The copy constructor
 * writes the fields directly, so it copies the pair as it is and leaves X at 0.
 */
namespace Optimist.Util.Printing
{
    public class PrintColumn
    {
        public int X { get; set; }

        public bool FlexibleSize { get; set; }

        private int _minWidth;
        public int MinWidth
        {
            get { return _minWidth; }
            set
            {
                _minWidth = value;
                if (_minWidth > _maxWidth)
                {
                    _maxWidth = _minWidth;
                }
            }
        }

        private int _maxWidth;
        public int MaxWidth
        {
            get { return _maxWidth; }
            set
            {
                _maxWidth = value;
                if (_minWidth > _maxWidth)
                {
                    _maxWidth = _minWidth;
                }
            }
        }

        public System.Drawing.StringAlignment Alignment { get; set; }

        public PrintColumn()
            : base()
        {
            this.X = 0;
            MinWidth = 0;
            MaxWidth = 0;
            Alignment = System.Drawing.StringAlignment.Near;
        }

        public PrintColumn(PrintColumn col) : this()
        {
            this._minWidth = col.MinWidth;
            this._maxWidth = col.MaxWidth;
            this.FlexibleSize = col.FlexibleSize;
            this.Alignment = col.Alignment;
        }
    }
}
