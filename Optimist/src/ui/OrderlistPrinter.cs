/*
 * Builds and prints a two-part order list for a project: a table of trade lengths to order and a
 * table of leftover stock used, each with optional price columns and a total row. The first call
 * to CalculatePrintHeight or PrintOrderPage creates both column printers and fills them from every
 * job's cut lists. Later calls reuse those rows and carry on from the saved row positions and
 * completion flags, so the tables can run across several pages. The leftover table only starts
 * once the order table is complete. Both completion flags are cleared once the whole part is done.
 */
using System;
using System.Text;
using System.Drawing;
using Gettext.Cs;
using Optimist.Util.Printing;
using Optimist.Class;
using Optimist.Class.Project;
using Optimist.Util;

namespace Optimist.ui
{
    internal class OrderlistPrinter
    {
        /// <summary>
        /// Prints the trade-length order table; it stays null until the first Print call builds it.
        /// </summary>
        ColumnPrinter _colPrinter;
        ColumnPrinter _colPrinterReststock;
        IProject _project;
        Font _font;
        Font _kopFont;
        /// <summary>
        /// Row positions kept across calls and passed by ref to ColumnPrinter.Print, so the point
        /// one page reaches carries into the call for the next page.
        /// </summary>
        int _currentOrderline;
        int _currentRestline;
        /// <summary>
        /// Set once the order table has printed its last row, or at once when it has no data rows;
        /// the leftover table waits on it.
        /// </summary>
        bool _orderCompleted;
        bool _restCompleted;
        UnitFormatter _formatter;
        /// <summary>
        /// Running cost totals, summed in AddRows and shown in each table's total row.
        /// </summary>
        decimal _totalPrice;
        decimal _totalPriceRest;
        /// <summary>
        /// Data-row counts from AddRows, without header or total rows; when both are zero, a
        /// no-profiles message is printed instead of tables.
        /// </summary>
        int _tlRowCount;
        int _reststockRowCount;

        internal OrderlistPrinter(IProject project, Font myFont, UnitFormatter formatter)
        {
            this._project = project;
            this._font = myFont;
            _kopFont = new System.Drawing.Font(myFont, FontStyle.Bold | FontStyle.Underline);
            this._formatter = formatter;
        }

        /// <summary>
        /// Column indices used to place the price underline. In the priced leftover table the price
        /// column is index 5; the order table has an extra colour column, so its price column is
        /// kolom.prijs + 1 = 6.
        /// </summary>
        enum kolom
        {
            aantal,
            naam,
            code,
            lengte,
            prijsEenheid,
            prijs
        }

        /// <summary>
        /// Measures the full height by running Print in measuring mode on an area of the given
        /// width and unlimited height, so all rows fit in one pass. If this is the first call, it
        /// also builds the tables, so MetPrijs and BaseFont must be set beforehand.
        /// </summary>
        internal float CalculatePrintHeight(Graphics graphics, float width)
        {
            RectangleF printarea = new RectangleF(0, 0, width, float.MaxValue);

            bool partCompleted = false;
            return Print(graphics, ref printarea, ref partCompleted, true);
        }

        /// <summary>
        /// Adds the price-per-unit and price columns and the total rows. It is read only when the
        /// tables are built, so changing it afterwards does not change them.
        /// </summary>
        internal bool MetPrijs
        { get; set; }

        /// <summary>
        /// Prints what fits in printArea, which the drawing calls take by ref. partCompleted comes
        /// back true once both tables, or the empty-project message, are done.
        /// </summary>
        internal void PrintOrderPage(Graphics graphics, ref RectangleF printArea, ref bool partCompleted)
        {
            Print(graphics, ref printArea, ref partCompleted, false);
        }

        /// <summary>
        /// Shared by measuring (alleenMeten true) and printing, and returns the height used. Rows
        /// are built only while both column printers are still null.
        /// </summary>
        float Print(Graphics graphics, ref RectangleF printArea, ref bool partCompleted, bool alleenMeten)
        {
            if (_colPrinter == null && _colPrinterReststock == null)
            {
                CreateColPrinters();
                AddRows(out _tlRowCount, out _reststockRowCount);
            }

            float height = 0;
            if (_tlRowCount > 0 || _reststockRowCount > 0)
            {
                // A table with no data rows, or one already finished on an earlier page, is marked
                // complete so the other table can follow; the leftover table waits until the order
                // table is complete.
                if (_colPrinter != null && _tlRowCount > 0 && !_orderCompleted)
                {
                    // Columns are sized to the current area width each time, since the page or
                    // measuring area may differ in width.
                    _colPrinter.SizeColumns(graphics, printArea.Width);
                    height += PrintUtil.DrawHeaderString(graphics, Strings.T("Bestellijst handelslengtes"), BaseFont, true, ref printArea, true, alleenMeten);
                    height += _colPrinter.Print(graphics, ref printArea, ref _orderCompleted, alleenMeten, ref _currentOrderline);

                    // The blank line between the tables is added only after the table's last row.
                    if (_orderCompleted)
                        height += PrintLegeRegel(graphics, ref printArea, alleenMeten);
                }
                else
                    _orderCompleted = true;

                if (_orderCompleted && _colPrinterReststock != null && _reststockRowCount > 0 && !_restCompleted)
                {
                    _colPrinterReststock.SizeColumns(graphics, printArea.Width);
                    height += PrintUtil.DrawHeaderString(graphics, Strings.T("Gebruikte restvoorraad"), BaseFont, true, ref printArea, true, alleenMeten);
                    height += _colPrinterReststock.Print(graphics, ref printArea, ref _restCompleted, alleenMeten, ref _currentRestline);

                    if (_restCompleted)
                        height += PrintLegeRegel(graphics, ref printArea, alleenMeten);
                }
                else if (_orderCompleted)
                    _restCompleted = true;
            }
            else
            {
                // With no data rows in either table, one message replaces both and the part counts
                // as done at once.
                using (var format = new StringFormat(StringFormatFlags.LineLimit))
                    height = PrintUtil.DrawString(graphics, Strings.T("Geen profielen..."), _font, ref printArea, format, alleenMeten);
                partCompleted = true;
            }

            // An incoming true also counts as done. Clearing both flags afterwards means a later
            // call starts again with the order table.
            partCompleted = partCompleted || (_restCompleted && _orderCompleted);
            if (partCompleted)
            {
                _restCompleted = false;
                _orderCompleted = false;
            }

            return height;
        }

        /// <summary>
        /// Reserves one blank line of BaseFont height. It counts as fitting when it overflows the
        /// remaining height by less than one unit: with 10.5 left and a line of 11, 10.5 - 11 =
        /// -0.5 passes; with 9 left, -2 fails, and 0 is returned without moving the area. In
        /// measuring mode the area is not trimmed, but the height is still reported.
        /// </summary>
        private float PrintLegeRegel(Graphics graphics, ref RectangleF printArea, bool alleenMeten)
        {
            float height;
            using (var format = new StringFormat(StringFormatFlags.LineLimit))
                height = graphics.MeasureString("X", BaseFont, (int)printArea.Width, format).Height;
            if (printArea.Height - height > -1)
            {
                if (!alleenMeten)
                    printArea = PrintUtil.TrimArea(printArea, height);

                return height;
            }
            return 0;
        }

        /// <summary>
        /// Builds both printers with columns that match the rows AddRows adds. The order table has
        /// quantity, three flexible text columns and length (5 columns); the leftover table drops
        /// quantity (4). MetPrijs adds price-per-unit and price to each, giving 7 and 6.
        /// </summary>
        void CreateColPrinters()
        {
            _colPrinter = new ColumnPrinter();
            _colPrinter.Columns.Add(new PrintColumn { Alignment = StringAlignment.Far });
            _colPrinter.Columns.Add(new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true });
            _colPrinter.Columns.Add(new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true });
            _colPrinter.Columns.Add(new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true });
            _colPrinter.Columns.Add(new PrintColumn { Alignment = StringAlignment.Far });
            if (MetPrijs)
            {
                _colPrinter.Columns.Add(new PrintColumn { Alignment = StringAlignment.Far });
                _colPrinter.Columns.Add(new PrintColumn { Alignment = StringAlignment.Far });
            }

            // Row 0 of each printer is the underlined header row added by AddRows.
            _colPrinter.AlwaysPrintFirstRow = true;
            // The font reference is taken once here; assigning BaseFont later does not reach the
            // column printers.
            _colPrinter.BaseFont = BaseFont;

            _colPrinterReststock = new ColumnPrinter();
            _colPrinterReststock.Columns.Add(new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true });
            _colPrinterReststock.Columns.Add(new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true });
            _colPrinterReststock.Columns.Add(new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true });
            _colPrinterReststock.Columns.Add(new PrintColumn { Alignment = StringAlignment.Far });
            if (MetPrijs)
            {
                _colPrinterReststock.Columns.Add(new PrintColumn { Alignment = StringAlignment.Far });
                _colPrinterReststock.Columns.Add(new PrintColumn { Alignment = StringAlignment.Far });
            }

            _colPrinterReststock.AlwaysPrintFirstRow = true;
            _colPrinterReststock.BaseFont = BaseFont;
        }

        /// <summary>
        /// Fills both tables from the project and returns their data-row counts. Each cut list with
        /// at least one solution becomes one row: in the leftover table when its first solution
        /// comes from rest stock, in the order table otherwise. Row costs are added to the two
        /// totals.
        /// </summary>
        void AddRows(out int tlRowCount, out int restRowCount)
        {
            tlRowCount = 0;
            restRowCount = 0;

            string aantal = Strings.T("Aantal");
            string naam = Strings.T("Naam");
            string bestelnr = Strings.T("Bestelnr.");
            string kleur = Strings.T("Kleur");
            string lengte = Strings.T("Lengte");
            // The price-per-unit header is not translated: it is the currency symbol, a slash and
            // the short name of the price unit.
            string prijsperEenheid = _formatter.UnitSettings.CurrencySymbol + "/" + _formatter.ShortUnitString(_formatter.UnitSettings.PriceUnits);
            string prijs = Strings.T("Prijs");

            // header-rij
            Addrow(_colPrinter, true, aantal, naam, bestelnr, kleur, lengte, prijsperEenheid, prijs);
            _colPrinter.Rows[0].IsUnderlined = true;

            // The leftover table has "Gebruikt" in place of the length header and no quantity
            // column, so the six-string overload is chosen.
            Addrow(_colPrinterReststock, true, naam, bestelnr, kleur, Strings.T("Gebruikt"), prijsperEenheid, prijs);
            _colPrinterReststock.Rows[0].IsUnderlined = true;

            _totalPrice = 0;
            _totalPriceRest = 0;
            foreach (IJob job in _project.Jobs)
                foreach(IPartCutList cutlist in job.Optimized.CutLists)
                    if (cutlist.Solutions.Count > 0) // zal niet voorkomen
                    {
                        aantal = cutlist.TotalLengths.ToString();
                        naam = job.Profile.Name;
                        bestelnr = job.Profile.OrderCode;
                        kleur = job.Profile.Color;
                        lengte = _formatter.LengthFormat(cutlist.TradeLength);
                        prijsperEenheid = _formatter.PriceFormat(job.Profile.Price);

                        // Only the first solution decides which table the whole cut list goes to.
                        if (cutlist.Solutions[0].IsFromReststock)
                        {
                            // Cost here uses the length actually taken, the sum of Quantity ×
                            // Length over all solutions, converted from length units to price
                            // units. For example, solutions of 3 × 1.5 and 2 × 2 give 8.5 before
                            // conversion.
                            double totalLength = GetTotalLength(cutlist);
                            double quantity = UnitConverter.Convert(totalLength, _formatter.UnitSettings.Units, _formatter.UnitSettings.PriceUnits);

                            decimal kost = (decimal)quantity * job.Profile.Price;
                            prijs = _formatter.PriceFormat(kost);
                            Addrow(_colPrinterReststock, false, naam, bestelnr, kleur, _formatter.LengthFormat(totalLength), prijsperEenheid, prijs);

                            _totalPriceRest += kost;
                            restRowCount++;
                        }
                        else
                        {
                            // Cost here counts every trade length bought. If the converted trade
                            // length is 6 and TotalLengths is 4, the quantity is 24; at a price of
                            // 2.50 the row costs 60.00. The double is cast to decimal before it is
                            // multiplied by the price.
                            double quantity = UnitConverter.Convert(cutlist.TradeLength, _formatter.UnitSettings.Units,
                                                          _formatter.UnitSettings.PriceUnits) * cutlist.TotalLengths;

                            decimal kost = (decimal)quantity * job.Profile.Price;
                            prijs = _formatter.PriceFormat(kost);
                            Addrow(_colPrinter, false, aantal, naam, bestelnr, kleur, lengte, prijsperEenheid, prijs);
                            
                            _totalPrice += kost;
                            tlRowCount++;
                        }
                    }

            // A total row is added only with prices and at least one data row; the test is Count >
            // 1 because row 0 is the header.
            if (_colPrinter.Rows.Count > 1 && MetPrijs)
            {
                Addrow(_colPrinter, true, "", "", "", "", "", "", _formatter.PriceFormat(_totalPrice));

                // After the total row is added, Count - 2 is the last data row. Underlining only
                // its price column (index 6 in the seven-column order table) draws a line just
                // above the total.
                int row = _colPrinter.Rows.Count - 2;
                _colPrinter.Rows[row].IsUnderlined = true;
                _colPrinter.Rows[row].UnderlineStart = (int)kolom.prijs + 1;
                _colPrinter.Rows[row].UnderlineEnd = (int)kolom.prijs + 1;
            }
        
            if (_colPrinterReststock.Rows.Count > 1 && MetPrijs)
            {
                Addrow(_colPrinterReststock, true, "", "", "", "", "", _formatter.PriceFormat(_totalPriceRest));

                int row = _colPrinterReststock.Rows.Count - 2;
                _colPrinterReststock.Rows[row].IsUnderlined = true;
                // The leftover table has no quantity column, so its price column is index 5,
                // kolom.prijs itself.
                _colPrinterReststock.Rows[row].UnderlineStart = (int)kolom.prijs;
                _colPrinterReststock.Rows[row].UnderlineEnd = (int)kolom.prijs;
            }
        }

        /// <summary>
        /// Sums Quantity × Length over all solutions; an empty list gives 0.
        /// </summary>
        double GetTotalLength(IPartCutList cutlist)
        {
            double result = 0;
            foreach (var solution in cutlist.Solutions)
            {
                result += solution.Quantity * solution.Length;
            }
            return result;
        }

        /// <summary>
        /// Adds an order-table row; without MetPrijs the price-per-unit and price values are
        /// dropped to match the five columns built in that case.
        /// </summary>
        void Addrow(ColumnPrinter colPrinter, bool isBold, string aantal, string naam, string bestelnr, string kleur, string lengte, string ppu, string prijs)
        {
            if(MetPrijs)
                colPrinter.AddRow(isBold, aantal, naam, bestelnr, kleur, lengte, ppu, prijs);
            else
                colPrinter.AddRow(isBold, aantal, naam, bestelnr, kleur, lengte);
        }

        /// <summary>
        /// Adds a leftover-table row by the same rule, leaving four columns when there are no
        /// prices.
        /// </summary>
        void Addrow(ColumnPrinter colPrinter, bool isBold, string naam, string bestelnr, string kleur, string lengte, string ppu, string prijs)
        {
            if (MetPrijs)
                colPrinter.AddRow(isBold, naam, bestelnr, kleur, lengte, ppu, prijs);
            else
                colPrinter.AddRow(isBold, naam, bestelnr, kleur, lengte);
        }

        /// <summary>
        /// Font for headers, blank lines and the column printers when they are built; the
        /// empty-project message reads the same field through _font.
        /// </summary>
        internal Font BaseFont
        {
            get { return _font; }
            set { _font = value; }
        }

    }
}
