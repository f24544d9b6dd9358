/*
 * Draws one sawing solution: its repeat count with a singular or plural "maal" label, its pieces
 * wrapped across lines at the columns from PrintedSolutionLayout, and a closing waste text, with
 * the stock length added for rest-stock solutions. The same routine measures without drawing and
 * returns the height used, which is how CalculatePrintHeight works.
 */
using System;
using System.Linq;
using System.Drawing;
using Gettext.Cs;
using Optimist.Util.Printing;
using Optimist.Util;

namespace Optimist.ui
{
    internal class SolutionPrinter
    {
        PrintedSolutionLayout _solLayout;
        PiecePainter _piecePainter;
        Font _font;
        UnitFormatter _formatter;

        public SolutionPrinter(Graphics graphics, Font font, float width, UnitFormatter formatter)
        {
            _font = font;
            _formatter = formatter;
            _piecePainter = new PiecePainter(graphics, _font, formatter);
            // The layout reserves room for the plural label, the form used for any quantity above
            // 1.
            _solLayout = new PrintedSolutionLayout(graphics, _font, width, _piecePainter, MaalString(true));
        }

        static string MaalString(bool meervoud)
        {
            return meervoud? Gettext.Cs.Strings.mpT("Maal (meervoud)", "Maal") : Gettext.Cs.Strings.mpT("Maal (enkelvoud)", "Maal");
        }

        public float PrintSolution(Graphics graphics, ref RectangleF printArea, Class.Project.IPartSolution sol, bool alleenMeten = false)
        {
            StringFormat format = new StringFormat { Alignment = StringAlignment.Near };

            // schrijf aantal dat in maaleenheden van een keer wordt gezaagd
            if (!alleenMeten)
            {
                // Quantities up to three digits are right-aligned to end at QtyCol, the width of
                // "000"; larger ones are drawn from x 0.
                if (sol.Quantity > 999)
                    graphics.DrawString(sol.Quantity.ToString(), _font, Brushes.Black, 0, printArea.Y, format);
                else
                    graphics.DrawString(sol.Quantity.ToString() // qty
                                    , _font, Brushes.Black, printArea.X + _solLayout.QtyCol, printArea.Y
                                    , new StringFormat { Alignment = StringAlignment.Far });
                // schrijf "maal"
                graphics.DrawString(
                    MaalString(sol.Quantity > 1) + ":"
                                  , _font, Brushes.Black, printArea.X + _solLayout.MaalCol, printArea.Y, format);
            }
            int col = 0;
            float totalHeight = 0;
            // Each line's height starts at the label's text height and grows to the tallest piece
            // drawn on that line.
            float lineHeight = graphics.MeasureString(MaalString(sol.Quantity > 1) + ":", _font).Height;
            // Schrijf onderdelen
            foreach (var part in sol.Parts)
            {
                // When a line is full, the next piece goes to column 0, one line height plus
                // LineSpacing lower.
                if (col >= _solLayout.NrOfPiecesPerLine)
                {
                    col = 0;
                    totalHeight += lineHeight + _solLayout.LineSpacing;
                    lineHeight = 0;
                }

                lineHeight = Math.Max(lineHeight, _piecePainter.DrawPiece(graphics, part, printArea.X + _solLayout.PieceCols[col], printArea.Y + totalHeight, alleenMeten));
                col++;
            }

            // Schrijf de restlengte/het verlies achteraan
            string verliesString =Strings.T("Verlies") + ": "+ _formatter.WasteFormat(sol.Waste);
            if (sol.IsFromReststock)
                verliesString = Strings.T("Lengte") + ": " + _formatter.LengthFormat(sol.Length) + " " + verliesString;

            SizeF totalSize = graphics.MeasureString(verliesString, _font);
            // The column check comes first, so PieceCols is not read past its end when the last
            // line is full.
            if (col >= _solLayout.NrOfPiecesPerLine
                || totalSize.Width > printArea.Width - _solLayout.PieceCols[col])
            {
                // past het verlies niet meer op deze lijn: nieuwe lijn
                col = 0;
                totalHeight += lineHeight + _solLayout.LineSpacing;
                lineHeight = 0;
            }
            if (!alleenMeten)
                graphics.DrawString(verliesString, _font, Brushes.Black, printArea.X + _solLayout.PieceCols[col], printArea.Y + totalHeight);
            lineHeight = Math.Max(lineHeight, totalSize.Height);

            // SolutionSpacing separates this solution from the next. The area is trimmed only when
            // drawing, while the height is returned in both modes.
            totalHeight += lineHeight + _solLayout.SolutionSpacing;
            if (!alleenMeten)
                printArea = PrintUtil.TrimArea(printArea, totalHeight);
            return totalHeight;
        }

        /// <summary>
        /// RectangleF is a struct, so the caller's area is copied and left unchanged.
        /// </summary>
        public float CalculatePrintHeight(Graphics graphics, RectangleF area, Class.Project.IPartSolution sol)
        {
            return PrintSolution(graphics, ref area, sol, true);
        }
    }
}
