/*
 * Holds page layout choices for printing: orientation, paper size and source by name, and four
 * margins in millimetres. The printer constructor reads them from a named printer's default page
 * settings. ApplySettings writes them onto a PrintDocument by matching names against its printer's
 * lists. Margins are converted through hundredths of a millimetre to the unit GetUnits reports.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace Optimist.ui.Printing
{
	class OptimistPageSettings
	{
        [DllImport("gdi32.dll")]
        private static extern int GetMapMode(IntPtr hdc);

        internal bool Landscape { get; set; }
        internal string PaperSourceName { get; set; }
        internal string PaperSizeName { get; set; }

		internal OptimistPageSettings()
		{
		}

        /// <summary>
        /// If the printer is not valid or reading its settings throws, the properties keep their
        /// defaults: zero margins, null names and portrait.
        /// </summary>
        internal OptimistPageSettings(string printer)
        {
            try
            {
                PageSettings oldSettings = new PageSettings();
                oldSettings.PrinterSettings.PrinterName = printer;
                if (oldSettings.PrinterSettings.IsValid)
                {
                    PrinterUnit defaultUnits = GetUnits(null);
                    MarginTop = FromPrinterUnits(oldSettings.Margins.Top, defaultUnits);
                    MarginLeft = FromPrinterUnits(oldSettings.Margins.Left, defaultUnits);
                    MarginBottom = FromPrinterUnits(oldSettings.Margins.Bottom, defaultUnits);
                    MarginRight = FromPrinterUnits(oldSettings.Margins.Right, defaultUnits);
                    PaperSizeName = oldSettings.PaperSize.PaperName;
                    PaperSourceName = oldSettings.PaperSource.SourceName;
                    Landscape = oldSettings.Landscape;
                }
            }
            catch (Exception)
            {
            }
        }

		internal void ApplySettings(PrintDocument doc)
		{
			PageSettings defaultSettings = doc.DefaultPageSettings;

			// Paper size and source are matched by exact name; when nothing matches, the document
			// keeps its current one.
			foreach (PaperSize paperSize in doc.PrinterSettings.PaperSizes)
			{
				if (paperSize.PaperName == PaperSizeName)
				{
					defaultSettings.PaperSize = paperSize;
					break;
				}
			}

			foreach (PaperSource paperSource in doc.PrinterSettings.PaperSources)
			{
				if (paperSource.SourceName == PaperSourceName)
				{
					defaultSettings.PaperSource = paperSource;
					break;
				}
			}

			defaultSettings.Landscape = Landscape;

			PrinterUnit defaultUnits = GetUnits(doc);
			defaultSettings.Margins.Top = ToPrinterUnits(MarginTop, defaultUnits);
			defaultSettings.Margins.Bottom = ToPrinterUnits(MarginBottom, defaultUnits);
			defaultSettings.Margins.Left = ToPrinterUnits(MarginLeft, defaultUnits);
			defaultSettings.Margins.Right = ToPrinterUnits(MarginRight, defaultUnits);
		}

		private int ToPrinterUnits(double margin, PrinterUnit targetPrinterUnits)
		{
			// Margins are in millimetres: 10 becomes 1000 hundredths of a millimetre, about 39.37
			// Display units, which the cast truncates to 39.
			int targetMargin = (int)PrinterUnitConvert.Convert(margin * 100, PrinterUnit.HundredthsOfAMillimeter, targetPrinterUnits);
			return targetMargin;
		}

		private double FromPrinterUnits(int margin, PrinterUnit sourcePrinterUnits)
		{
			// Reverses ToPrinterUnits: 100 Display units (one inch) become 2540 hundredths of a
			// millimetre, divided down to 25.4 mm. A round trip can lose a fraction through the
			// truncation there.
			double newMargin = PrinterUnitConvert.Convert((double)margin, sourcePrinterUnits, PrinterUnit.HundredthsOfAMillimeter)/100;
			return newMargin;
		}

		/// <summary>
		/// Ignores doc and returns PrinterUnit.Display, hundredths of an inch, the unit of
		/// PageSettings.Margins.
		/// </summary>
		private PrinterUnit GetUnits(PrintDocument doc)
		{
			// Determine PrinterUnit
            return PrinterUnit.Display;
		}

        /// <summary>
        /// Margins in millimetres, filled by FromPrinterUnits and turned back into printer units by
        /// ToPrinterUnits.
        /// </summary>
        internal double MarginTop { get; set; }
        internal double MarginBottom { get; set; }
        internal double MarginLeft { get; set; }
        internal double MarginRight { get; set; }
    }
}
