/*
 * Lays out rows of strings in columns and draws them into a print area on a Graphics, splitting
 * the rows across pages. SizeColumns must run before printing. It measures every cell to set each
 * column's MaxWidth and shrinks flexible columns, or scales all columns, to fit the width. It then
 * fixes each column's X offset. Print draws rows from nextRow on while each one fits the remaining
 * height, moves printArea down and returns the height used. With alleenmeten it only measures all
 * rows in an unbounded area. AlwaysPrintFirstRow repeats Rows[0] at the top of later pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using System.Drawing;

namespace Optimist.Util.Printing
{
    public class ColumnPrinter
    {
        private Font _baseFont;
        private Font _boldFont;

        public List<PrintColumn> Columns { get; set; }
        public List<PrintRow> Rows { get; set; }
        public bool AlwaysPrintFirstRow { get; set; }

        /// <summary>
        /// Setting the base font also builds its bold variant; measuring and drawing both read
        /// these fonts, so this must be set first.
        /// </summary>
        public Font BaseFont
        {
            get { return _baseFont; }
            set {
                this._baseFont = value;
                _boldFont = new Font(_baseFont, FontStyle.Bold);
            }
        }
        public Font BoldFont
        {
            get { return _boldFont; }
        }

        public float LineSpacing { get; set; }

        public ColumnPrinter() : base()
        {
            this.Columns = new List<PrintColumn>();
            this.Rows = new List<PrintRow>();
        }

        /// <summary>
        /// Copies the font instances and column settings only; rows, LineSpacing,
        /// AlwaysPrintFirstRow and column X positions start fresh.
        /// </summary>
        public ColumnPrinter(ColumnPrinter colPrinter) : this()
        {
            this._baseFont = colPrinter.BaseFont;
            this._boldFont = colPrinter.BoldFont;

            foreach (var kolom in colPrinter.Columns)
                this.Columns.Add(new PrintColumn(kolom));

        }

        public float DrawHorizontalRule(Graphics graphics, ref RectangleF printArea, bool alleenMeten)
        {
            return DrawHorizontalRule(graphics, ref printArea, alleenMeten, 0, this.Columns.Count() - 1);
        }

        public float DrawHorizontalRule(Graphics graphics, ref RectangleF printArea, bool alleenMeten, int from, int to)
        {
            // from and to are clamped into the column range, so a row's underline range cannot
            // index past the columns.
            from = Math.Max(0, from);
            to = Math.Min(this.Columns.Count - 1, to);

            if (!alleenMeten)
            {
                graphics.DrawLine(System.Drawing.Pens.Black,
                                   printArea.X + Columns[from].X, printArea.Y,
                                   printArea.X + Columns[to].X + Columns[to].MaxWidth, printArea.Y);
                // The rule uses one unit of height and moves the area down by it; in measure-only
                // mode nothing moves, but 1 is still returned.
                printArea = PrintUtil.TrimArea(printArea, 1f);
            }
            return 1f;
        }

        public void AddRow(bool isBold, params string[] text)
        {
            Rows.Add(new PrintRow(isBold, text));
        }

        public void AddRow(bool isBold, int underlineStart, int underlineEnd, params string[] text)
        {
            Rows.Add(new PrintRow(isBold, text) { UnderlineStart = underlineStart, UnderlineEnd = underlineEnd });
        }
        
        /// <summary>
        /// In measure mode nextRow and printArea stay unchanged, and the float.MaxValue height lets
        /// every row fit, so the result is the full table height without a repeated first row.
        /// </summary>
        public float Print(Graphics graphics, ref RectangleF printArea, ref bool partCompleted, bool alleenmeten, ref int nextRow)
        {
            if (alleenmeten)
            {
                var firstRow = 0;
                var tempPrintArea = new RectangleF(0, 0, printArea.Width, float.MaxValue);
                return this.PrintPrivate(graphics, ref tempPrintArea, ref partCompleted, alleenmeten, ref firstRow);
            }
            else
                return this.PrintPrivate(graphics, ref printArea, ref partCompleted, alleenmeten, ref nextRow);
        }

        public bool SizeColumns(Graphics graphics, float width)
        {
            // The gap between columns is the width of a "0" in the base font.
            this.ColumnSpacing = graphics.MeasureString("0", this.BaseFont).Width;
            this.SetMaxColSizes(graphics, width);

            var colWidth = this.CalculateTotalWidth();

            // Scaling all columns is only the fallback, used when the table is too wide and
            // shrinking the flexible columns alone cannot reach the width.
            if (width < colWidth && !ResizeFlexColumns(width))
            {
                this.ResizeAllColumns(width);
            }

            this.SetColumnPositions();
            return true;
        }

        private float ColumnSpacing { get; set; }

        #region Private methods

        /// <summary>
        /// Text[i] is drawn in Columns[i], and the row height is the tallest wrapped cell, ignoring
        /// empty cells; the area moves down before the underline, so the rule sits under the text.
        /// </summary>
        private float PrintRow(Graphics graphics, ref RectangleF printArea, PrintRow row, bool alleenMeten)
        {
            PrintColumn maxHeightCol = null;
            var font = row.IsBold ? BoldFont : BaseFont;
            float maxHeight = 0;
            for (int i = 0; i < row.Text.Length; i++)
            {
                var rijTekst = row.Text[i];
                var col = Columns[i];

                if (!string.IsNullOrEmpty(rijTekst))
                {
                    if (!alleenMeten)
                        this.DrawCol(graphics, rijTekst, font, col, printArea, new StringFormat() { Alignment = col.Alignment });

                    maxHeight = this.CalcMaxH(graphics, rijTekst, font, maxHeight, col, ref maxHeightCol);
                }
            }
            if (!alleenMeten)
                printArea = PrintUtil.TrimArea(printArea, maxHeight);

            if (row.IsUnderlined)
                maxHeight += this.DrawHorizontalRule(graphics, ref printArea, alleenMeten, row.UnderlineStart, row.UnderlineEnd);
            return maxHeight;
        }

        private float PrintPrivate(Graphics graphics, ref RectangleF printArea, ref bool partCompleted, bool alleenmeten, ref int nextRow)
        {
            var printHoogte = 0f;

            // On a later page (nextRow above 0), Rows[0] is drawn first when AlwaysPrintFirstRow
            // is set, without checking that it fits.
            if (nextRow != 0 && AlwaysPrintFirstRow)
            {
                printHoogte += this.PrintRow(graphics, ref printArea, Rows[0], alleenmeten);
            }
            // Each row is measured, which does not move the area, then drawn only if it fits. For
            // example, an area 100 high with rows of 40 prints two rows, leaves nextRow at 2 and
            // sets partCompleted to false.
            for (int i = nextRow; i != Rows.Count; i++)
            {
                // do a measure run
                float measureHeight = this.PrintRow(graphics, ref printArea, Rows[i], true);

                if (printArea.Height >= measureHeight)
                {
                    if (!alleenmeten)
                        this.PrintRow(graphics, ref printArea, Rows[i], alleenmeten);

                    printHoogte += measureHeight;

                    nextRow++;
                    continue;
                }
                else
                {
                    break;
                }
            }

            partCompleted = nextRow == Rows.Count;

            return printHoogte;
        }

        private void DrawCol(Graphics graphics, string s, Font font, PrintColumn kolom, RectangleF printArea, StringFormat format)
        {
            graphics.DrawString(s, font, System.Drawing.Brushes.Black,
                        new RectangleF(kolom.X + printArea.X, printArea.Y, kolom.MaxWidth, printArea.Height),
                        format);
        }

        private float CalcMaxH(Graphics graphics, string s, Font font, float maxH, PrintColumn col, ref PrintColumn maxCol)
        {
            // Text wraps to the column width it is drawn in, and LineSpacing is added to each
            // measured height.
            var hoogte = graphics.MeasureString(s, font, col.MaxWidth, new StringFormat(System.Drawing.StringFormatFlags.LineLimit)).Height + LineSpacing;
            if (hoogte > maxH)
            {
                maxH = hoogte;
                maxCol = col;
            }
            return maxH;
        }

        /// <summary>
        /// X positions add up widths plus the gap; a column of width 0 gets the current position
        /// but adds nothing, so it shares X with the next column.
        /// </summary>
        private void SetColumnPositions()
        {
            int pos = 0;
            foreach (var col in Columns)
            {
                col.X = pos;
                if (col.MaxWidth > 0)
                {
                    pos += col.MaxWidth + (int)ColumnSpacing;
                }
            }
        }

        /// <summary>
        /// Returns false and changes nothing when there are no flexible columns or when all of them
        /// at MinWidth would still be wider than width.
        /// </summary>
        private bool ResizeFlexColumns(float width)
        {
            int totalWidth;
            int maxFlexWidth;
            int colFlexCount;

            GetFlexValues(out totalWidth, out maxFlexWidth, out colFlexCount);

            // totalWidth - maxFlexWidth is the table width with every flexible column at its
            // minimum; for example, 500 total with 120 slack fits a width of 400, since 380 ≤ 400.
            if (colFlexCount > 0 && totalWidth - maxFlexWidth <= width)
            {
                while (colFlexCount > 0 && totalWidth > width)
                {
                    // The excess is spread evenly, rounded up so that every pass cuts. For example,
                    // 30 too wide over 3 flexible columns cuts 10 from each, and never below
                    // MinWidth. The loop stops once all flexible columns reach their minimum.
                    int cutPerColumn = (totalWidth - (int)width + colFlexCount - 1) / colFlexCount;
                    foreach (var col in Columns)
                    {
                        if (col.FlexibleSize && col.MaxWidth > col.MinWidth)
                        {
                            col.MaxWidth = Math.Max(col.MinWidth, col.MaxWidth - cutPerColumn);
                        }
                    }
                    GetFlexValues(out totalWidth, out maxFlexWidth, out colFlexCount);
                }
                return true;
            }

            return false;
        }

        private void ResizeAllColumns(float width)
        {
            foreach (var col in Columns)
                if (col.FlexibleSize && col.MaxWidth > col.MinWidth)
                {
                    col.MaxWidth = col.MinWidth;
                }
            int totalWidth;
            int maxFlexWidth;
            int flexColCount;
            GetFlexValues(out totalWidth, out maxFlexWidth, out flexColCount);
            // After flexible columns are set to their minimum, every column is scaled by the room
            // left for widths after the gaps, divided by the total of the widths.
            int gaps = Columns.Count(col => col.MaxWidth > 0) * (int)ColumnSpacing;
            // For example, width 400, gaps 40 and total 520 give 360 / 480 = 0.75; each width is
            // multiplied by it and cut to a whole number.
            double factor = (width - gaps) / (totalWidth - gaps);
            foreach (var col in Columns)
            {
                col.MaxWidth = (int)(col.MaxWidth * factor);
            }
        }

        /// <summary>
        /// Only columns with MaxWidth above 0 count, each adding its width plus one gap; slack and
        /// the count cover only flexible columns still above their minimum.
        /// </summary>
        private void GetFlexValues(out int totalwidth, out int maxFlexWidth, out int flexColCount)
        {
            totalwidth = 0;
            maxFlexWidth = 0;
            flexColCount = 0;
            foreach (var col in Columns)
            {
                if (col.MaxWidth > 0)
                {
                    totalwidth += col.MaxWidth + (int)ColumnSpacing;
                    if (col.FlexibleSize && col.MaxWidth > col.MinWidth)
                    {
                        maxFlexWidth += col.MaxWidth - col.MinWidth;
                        flexColCount++;
                    }
                }
            }
        }

        private int CalculateTotalWidth()
        {
            int colWidth = 0;
            int maxFlexWidth;
            int colFlexCount;
            GetFlexValues(out colWidth, out maxFlexWidth, out colFlexCount);
            return colWidth;
        }

        /// <summary>
        /// Widths only grow here, since each cell's measured width plus 1 is compared with the
        /// current MaxWidth; every row's Text needs an entry for each column.
        /// </summary>
        private void SetMaxColSizes(Graphics graphics, float width)
        {
            foreach (var rij in Rows)
            {
                var font = rij.IsBold ? BoldFont : BaseFont;
                for (int i = 0; i < Columns.Count; i++)
                {
                    Columns[i].MaxWidth = Math.Max(Columns[i].MaxWidth, (int)(graphics.MeasureString(rij.Text[i], font).Width + 1));
                }
            }
        }
        
        #endregion
    }
}
