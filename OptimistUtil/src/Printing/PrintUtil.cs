/*
 * Static drawing helpers that place content in a print area, which moves down as each piece is
 * drawn. DrawString measures text wrapped to the area width, adds 10 percent to the height and,
 * when drawing, takes that height off the top of the area. DrawHeaderString measures a bold
 * header, fills its height with light gray and draws it over the fill. It can add half the
 * header's height as spacing and puts back the previous text contrast. TrimArea returns a new
 * rectangle moved down and shortened by the given height.
 */
using System.Drawing.Text;
using System.Drawing;
using System.Drawing.Printing;

namespace Optimist.Util.Printing
{
    public class PrintUtil
    {
        public static float DrawHeaderString(Graphics graphics, string header, Font baseFont, bool big, ref RectangleF printArea, bool addSpacing, bool justMeasure)
        {
            graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            var contrast = graphics.TextContrast;
            graphics.TextContrast = 12;

            Font headerFont;
            if (big)
                headerFont = new Font(baseFont.FontFamily.Name, (float)(1.1 * baseFont.SizeInPoints), FontStyle.Bold);
            else
                headerFont = new Font(baseFont, FontStyle.Bold);

            float hoogte = DrawString(graphics, header, headerFont, ref printArea, new StringFormat(StringFormatFlags.LineLimit), true);
            if (!justMeasure)
            {
                // The gray box is drawn before the text moves the area down, so it sits behind the
                // header; its coordinates are cut to whole numbers.
                graphics.FillRectangle(Brushes.LightGray, new Rectangle((int)printArea.X, (int)printArea.Y, (int)printArea.Width, (int)hoogte));
                DrawString(graphics, header, headerFont, ref printArea, new StringFormat(StringFormatFlags.LineLimit), false);
            }

            var additionalSpacing = 0f;
            if (addSpacing)
            {
                additionalSpacing = hoogte * .5f;
                // In measure mode the spacing is still counted in the returned height, though the
                // area is not moved.
                if (!justMeasure)
                    printArea = PrintUtil.TrimArea(printArea, additionalSpacing);
            }

            // Only the contrast is put back; the TextRenderingHint set above stays
            // ClearTypeGridFit on the Graphics.
            graphics.TextContrast = contrast;
            headerFont.Dispose();

            return hoogte + additionalSpacing;
        }

        public static float DrawString(Graphics graphics, string s, Font font, ref RectangleF printArea, StringFormat format, bool justMeasure = false)
        {
            var hoogte = graphics.MeasureString(s, font, (int)printArea.Width, format).Height * 1.1f;
            if (!justMeasure)
            {
                graphics.DrawString(s, font, System.Drawing.Brushes.Black,
                    printArea, format);
                printArea = TrimArea(printArea, hoogte);
            }
            return hoogte;
        }

        /// <summary>
        /// A height larger than the area gives a negative Height, which makes later fit checks in
        /// ColumnPrinter fail.
        /// </summary>
        public static RectangleF TrimArea(RectangleF printArea, float printHoogte)
        {
            return new RectangleF(printArea.Left, printArea.Top + printHoogte, printArea.Width, printArea.Height - printHoogte);
        }

    }
}
