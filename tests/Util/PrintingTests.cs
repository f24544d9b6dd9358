/*
 * Tests ColumnPrinter's column sizing and paging, and PrintUtil's header drawing, against the
 * Graphics of a small bitmap so that text is measured as it would be for a page. SizeColumns gives
 * each column its widest text plus one pixel and places the columns side by side with a gap the
 * width of "0". When the page is narrower, flexible columns shrink toward MinWidth first and all
 * columns are scaled only after that. Print measures or draws rows into a rectangle passed by ref,
 * moves its top down by the height used, and reports through next and done where it stopped.
 */
using System.Drawing;
using System.Threading.Tasks;
using Optimist.Util.Printing;
using Xunit;

namespace Optimist.Tests.Util
{
    public class PrintingTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own bitmap and
        /// font.
        /// </summary>
        private readonly Graphics _graphics = Graphics.FromImage(new Bitmap(10, 10));
        private readonly Font _font = new Font(FontFamily.GenericSansSerif, 10);

        private ColumnPrinter Printer(int rows)
        {
            var printer = new ColumnPrinter { BaseFont = _font };
            // Only the first column may shrink before all columns are scaled, and 20 is its floor.
            printer.Columns.Add(new PrintColumn { FlexibleSize = true, MinWidth = 20 });
            printer.Columns.Add(new PrintColumn());
            printer.Columns.Add(new PrintColumn());
            for (int i = 0; i < rows; i++)
                printer.AddRow(false, "Een lange profielnaam " + i, "12345", "wit");
            return printer;
        }

        private static int Total(ColumnPrinter printer, int gap)
        {
            int total = 0;
            foreach (var col in printer.Columns)
                total += col.MaxWidth + gap;
            return total;
        }

        [Fact]
        public void ColumnsFitTheirWidestTextSideBySide()
        {
            var printer = Printer(1);
            // A header row is bold, so column 1's width comes from the bold "Bestelnummer" rather
            // than from "12345".
            printer.AddRow(true, "P", "Bestelnummer", "K");
            printer.SizeColumns(_graphics, 10000);
            int gap = (int)_graphics.MeasureString("0", _font).Width;
            // The expected width is the measured text plus one, truncated to int.
            Assert.Equal((int)(_graphics.MeasureString("Bestelnummer", printer.BoldFont).Width + 1), printer.Columns[1].MaxWidth);
            Assert.Equal(printer.Columns[0].MaxWidth + gap, printer.Columns[1].X);
            Assert.Equal(printer.Columns[1].X + printer.Columns[1].MaxWidth + gap, printer.Columns[2].X);
        }

        [Fact]
        public void FlexibleColumnsGiveWayFirst()
        {
            var printer = Printer(1);
            printer.SizeColumns(_graphics, 10000);
            int gap = (int)_graphics.MeasureString("0", _font).Width;
            int flex = printer.Columns[0].MaxWidth, fixed1 = printer.Columns[1].MaxWidth;
            // Removes half of what the flexible column can lose above its floor of 20, so
            // shrinking it alone is enough and the fixed columns keep their widths.
            int width = Total(printer, gap) - (flex - 20) / 2;

            printer.SizeColumns(_graphics, width);
            Assert.Equal(fixed1, printer.Columns[1].MaxWidth);
            Assert.InRange(printer.Columns[0].MaxWidth, 20, flex - 1);
            Assert.True(Total(printer, gap) <= width);
        }

        [Fact]
        public void FlexibleColumnsGiveWayWhenThePageIsAPixelTooNarrow()
        {
            var printer = Printer(1);
            printer.Columns[1].FlexibleSize = printer.Columns[2].FlexibleSize = true;
            printer.SizeColumns(_graphics, 10000);
            int gap = (int)_graphics.MeasureString("0", _font).Width;
            // One pixel too narrow with every column flexible; sizing runs on a task with a
            // timeout so a loop that never ends fails the test instead of hanging the run.
            int width = Total(printer, gap) - 1;

            Task sizing = Task.Run(() => printer.SizeColumns(_graphics, width));
            Assert.True(sizing.Wait(5000), "SizeColumns hangs");
            Assert.True(Total(printer, gap) <= width);
        }

        [Fact]
        public void RowHeightFitsTextWrappedInANarrowedColumn()
        {
            var printer = Printer(1);
            printer.SizeColumns(_graphics, 10000);
            int gap = (int)_graphics.MeasureString("0", _font).Width;
            bool done = false;
            int next = 0;
            var area = new RectangleF(0, 0, 1000, 1000);
            float oneLine = printer.Print(_graphics, ref area, ref done, true, ref next);

            // Three pixels short forces the long name to wrap, so the row needs more than one and
            // a half times the height of a single line.
            printer.SizeColumns(_graphics, Total(printer, gap) - 3);
            Assert.True(printer.Print(_graphics, ref area, ref done, true, ref next) > 1.5f * oneLine);
        }

        [Fact]
        public void AllColumnsScaleWhenFlexibleOnesAreNotEnough()
        {
            var printer = Printer(1);
            printer.SizeColumns(_graphics, 10000);
            int gap = (int)_graphics.MeasureString("0", _font).Width;
            int fixed1 = printer.Columns[1].MaxWidth, fixed2 = printer.Columns[2].MaxWidth;
            // Half of the sum of the flexible floor and the fixed widths cannot be reached by
            // shrinking column 0 alone.
            float width = (20 + fixed1 + fixed2) / 2f;

            printer.SizeColumns(_graphics, width);
            // Column 0 stays at 20, and the other columns are scaled by the room left after three
            // gaps divided by the total at the floor; for example, fixed widths 100 and 40 with a
            // gap of 8 give width 80, factor (80 - 24) / 160 = 0.35, and widths 35 and 14.
            double factor = (width - 3 * gap) / (20 + fixed1 + fixed2);
            Assert.Equal(20, printer.Columns[0].MaxWidth); // never below MinWidth
            Assert.Equal((int)(fixed1 * factor), printer.Columns[1].MaxWidth);
            Assert.Equal((int)(fixed2 * factor), printer.Columns[2].MaxWidth);
        }

        [Fact]
        public void RowsGoOnTheNextPageUnderTheRepeatedHeader()
        {
            var printer = Printer(5);
            printer.SizeColumns(_graphics, 10000);
            bool done = false;
            int next = 3;
            var area = new RectangleF(0, 0, 1000, 1);
            // In measure mode Print returns the height all the rows need, even though the area is
            // one unit tall, and it leaves next untouched.
            float all = printer.Print(_graphics, ref area, ref done, true, ref next);
            float row = all / 5;
            Assert.Equal(3, next); // measuring prints nothing

            next = 0;
            // The area holds two and a half rows, so two whole rows are printed, next points at
            // the third, done stays false and the area's top moves down by the height used.
            area = new RectangleF(0, 10, 1000, 2.5f * row);
            Assert.Equal(2 * row, printer.Print(_graphics, ref area, ref done, false, ref next), 3);
            Assert.Equal(2, next);
            Assert.False(done);
            Assert.Equal(10 + 2 * row, area.Y, 3);

            printer.AlwaysPrintFirstRow = true;
            area = new RectangleF(0, 0, 1000, 1000);
            // With AlwaysPrintFirstRow set, row 0 is printed again above rows 2 to 4, so four row
            // heights are used; next ends at 5 and done is set.
            Assert.Equal(4 * row, printer.Print(_graphics, ref area, ref done, false, ref next), 3);
            Assert.Equal(5, next);
            Assert.True(done);
        }

        [Fact]
        public void UnderlineCoversTheRowUnlessAnEndWasSetFirst()
        {
            var printer = Printer(2);
            printer.SizeColumns(_graphics, 10000);
            var row = printer.Rows[1];
            // Setting the end before the start keeps both values once the underline is turned on;
            // Rows[0], with no end set, gets the last column index, 2.
            row.UnderlineEnd = 2;
            row.UnderlineStart = 1;
            row.IsUnderlined = true;
            Assert.Equal(1, row.UnderlineStart);
            printer.Rows[0].IsUnderlined = true;
            Assert.Equal(2, printer.Rows[0].UnderlineEnd);

            bool done = false;
            int next = 0;
            var area = new RectangleF(0, 0, 1000, 1000);
            var plainPrinter = Printer(2);
            plainPrinter.SizeColumns(_graphics, 10000);
            float plain = plainPrinter.Print(_graphics, ref area, ref done, true, ref next);
            // The two underlined rows add two to the height of the same rows without underlines.
            Assert.Equal(plain + 2, printer.Print(_graphics, ref area, ref done, false, ref next), 3);
        }

        [Fact]
        public void HeaderTakesHalfItsHeightAsSpacing()
        {
            var area = new RectangleF(5, 10, 500, 500);
            float header = PrintUtil.DrawHeaderString(_graphics, "Bestellijst", _font, true, ref area, true, true);
            // With the last argument true, the height is returned but the area is not moved.
            Assert.Equal(10, area.Y);

            float height = PrintUtil.DrawHeaderString(_graphics, "Bestellijst", _font, true, ref area, true, false);
            Assert.Equal(header, height);
            Assert.Equal(10 + height, area.Y, 3);
            Assert.Equal(500 - height, area.Height, 3);
            float text = PrintUtil.DrawString(_graphics, "Bestellijst", new Font(_font.FontFamily.Name, 11f, FontStyle.Bold), ref area, new StringFormat(StringFormatFlags.LineLimit), true);
            // The header height is one line of the same text in bold at 11 points plus half of
            // that line as spacing.
            Assert.Equal(1.5f * text, height, 3);
        }
    }
}
