/*
 * Shows the order list as a scrollable image, reusing the cut list's picture box, scroll bar and
 * extra-printer list. Each redraw prints the orders with prices and then a statistics section. The
 * statistics printer is rebuilt from the current project on every redraw and is kept last in the
 * extra-printer list.
 */
using Optimist.Class;
using Optimist.ui.Printing;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Optimist.ui
{
    internal class ucOrderlist : ucCutList, IOptimistPrintEngine
    {
        internal ucOrderlist()
        {
            // Replaces the base options with two enabled sections: "OrderList" and "Statistiek".
            PrintOptions = new OptimistPrintOptions();
            PrintOptions.Sections.Add(new OptimistPrintOption("OrderList", "", true));
            PrintOptions.Sections.Add(new OptimistPrintOption("Statistiek", "", true));

            PageType = EnumPageType.Bestellijst;
        }

        internal override void Recalculate()
        {
            if (Project == null)
                return;

            var projectValidator = new Class.Validation.ProjectValidator();
            if (!projectValidator.Validate(Project))
                return;
            // Unlike the base class, it also stops when there are no jobs, and it clears the
            // status before optimising.
            if (Project.Jobs == null)
                return;
            if (Project.Jobs.Count == 0)
                return;
            SendStatus("", false);
            OptimistCalculator.OptimizeJobs(Project.Jobs);
            RefreshOutput();
        }

        /// <summary>
        /// This override has no re-entry guard and does not catch bitmap allocation failures, and
        /// it uses 32 bits per pixel, as Mono's GDI+ does not show 24-bit bitmaps.
        /// </summary>
        protected override void RefreshOutput()
        {
            // The height cap matches the cut list: 32768 plus the client height.
            var maxy = 32768 + ClientSize.Height;
            if (Project == null)
                return;

            SendPrintStart();
            Font myFont = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular);
            var printer = new OrderlistPrinter(Project, myFont, _lengthFormatter) { MetPrijs = true };
            // The statistics printer must be in the list before heights are measured, so that its
            // height is counted.
            AddStatisticsPrinter(myFont);

            var bmp = new Bitmap(pictureBox1.ClientRectangle.Width, pictureBox1.ClientRectangle.Height, PixelFormat.Format32bppRgb);
            Graphics g = Graphics.FromImage(bmp);

            // First calculate the height of the output
            float needed_height = printer.CalculatePrintHeight(g, pictureBox1.ClientRectangle.Width);
            foreach (var extraPrinter in _extraPrinters)
            {
                extraPrinter.BaseFont = myFont;
                needed_height += extraPrinter.CalculatePrintHeight(g, pictureBox1.ClientRectangle.Width);
            }
            // Adds 5 pixels below the content. For example, a need of 812.6 with a client height
            // of 400 gives 817.
            var height = Math.Max(ClientSize.Height, (int)needed_height+5);
            height = Math.Min(maxy, height);
            if (pictureBox1.Height != height)
                pictureBox1.Height = height;
            g.Dispose();
            bmp.Dispose();
            bmp = new Bitmap(pictureBox1.ClientRectangle.Width, pictureBox1.ClientRectangle.Height, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmp);


            g.FillRectangle(Brushes.White, 0, 0, pictureBox1.ClientRectangle.Width, pictureBox1.ClientRectangle.Height);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            var area = new RectangleF(pictureBox1.ClientRectangle.X, pictureBox1.ClientRectangle.Y, pictureBox1.ClientRectangle.Width, pictureBox1.ClientRectangle.Height);

            var no_overflow = false;
            // No overflow notice is drawn here. The extra printers continue in the area left below
            // the orders.
            printer.PrintOrderPage(g, ref area, ref no_overflow);
            foreach (var extraPrinter in _extraPrinters)
                extraPrinter.PrintPage(g, ref area, ref no_overflow);

            g.Dispose();
            myFont.Dispose();
            // The new image is assigned before the old one is disposed, so the picture box never
            // shows a disposed image.
            Image oldImage = pictureBox1.Image;
            pictureBox1.Image = bmp;
            oldImage?.Dispose();
            SetScrollBar();
            SendPrintEnd();
        }

        private Printing.StatisticsPrinter _statPrinter;

        private void AddStatisticsPrinter(Font myFont)
        {
            // Removes the previous statistics printer, if any. The new one is added at the end, so
            // statistics always print last and show the current project.
            if (_extraPrinters.Contains(_statPrinter))
                _extraPrinters.Remove(_statPrinter);
            _statPrinter = new Printing.StatisticsPrinter(Project, _lengthFormatter.UnitSettings, true);
            _statPrinter.BaseFont = myFont;
            _extraPrinters.Add(_statPrinter);
        }
    }
}
