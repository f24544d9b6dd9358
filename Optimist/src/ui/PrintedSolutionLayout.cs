/*
 * Computes the horizontal layout of a printed sawing solution from font measurements: where the
 * quantity ends, where the "maal" label starts, how many pieces fit on a line and the x position
 * of each piece column. It also sets the vertical spacing between lines and between solutions.
 */
using System.Drawing;

namespace Optimist.ui
{
    internal class PrintedSolutionLayout
    {
        internal readonly float QtyCol;
        internal readonly float MaalCol;
        internal readonly int NrOfPiecesPerLine;
        internal readonly float[] PieceCols;
        internal readonly float LineSpacing;
        internal readonly float SolutionSpacing;

        internal PrintedSolutionLayout(Graphics g, Font font, float width, PiecePainter piecePainter, string maalstring)
        {
            QtyCol = g.MeasureString("000", font).Width;
            MaalCol = QtyCol + g.MeasureString("0", font).Width;
            float dashWidth = g.MeasureString("---", font).Width;
            LineSpacing = g.MeasureString("X", font).Height * 0.2f;
            SolutionSpacing = 2 * LineSpacing;
            float offsetCols = MaalCol + g.MeasureString(maalstring + ":-", font).Width;

            // n pieces need n piece widths and n - 1 dashes. With width 500, offset 100, dash 10
            // and piece 90, (500 - 100 + 10) / 100 = 4.1, which gives 4.
            NrOfPiecesPerLine = (int)((width - offsetCols + dashWidth) / (piecePainter.PieceWidth + dashWidth));
            // At least one piece column must fit; a narrower page is reported as too small.
            if (NrOfPiecesPerLine < 1)
                throw new Printing.PageToSmallException(Gettext.Cs.Strings.T("Pagina is te smal voor de zaaglijst."));
            PieceCols = new float[NrOfPiecesPerLine];

            PieceCols[0] = offsetCols;
            for (int i = 1; i < NrOfPiecesPerLine; i++)
            {
                PieceCols[i] = PieceCols[i - 1] + piecePainter.PieceWidth + dashWidth;
            }
        }
    }
}
