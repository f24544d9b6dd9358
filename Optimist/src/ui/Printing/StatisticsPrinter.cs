/*
 * Builds and prints a project statistics table with one row per job: profile name, order code,
 * colour, part count with total length, and waste percentage with optional cost. A bold totals row
 * follows the jobs. The table is built on the first Print call, with column widths sized to that
 * call's print area width, and it is reused on later calls. CalculatePrintHeight runs the same
 * Print path in measure-only mode, while PrintPage draws. Both hand _nextLine by reference to the
 * column printer, and it is kept between calls.
 */
using System.Drawing;

using Gettext.Cs;

using Optimist.Class;
using Optimist.Class.Printing;
using Optimist.Util;
using Optimist.Util.Printing;

namespace Optimist.ui.Printing
{
	/// <summary>
	/// Staat pagina's af die de statistieken voor het project laten zien
	/// </summary>
	internal class StatisticsPrinter : IPagePrinter
	{
		private IProject _project;
		private ColumnPrinter _colPrinter;

		private UnitFormatter _formatter;
		private IUnitSettings _unitSettings;

		/// <summary>
		/// Row position shared with the column printer across Print calls, so it must not be reset
		/// between pages.
		/// </summary>
		private int _nextLine = 0;
		private bool _metPrijs = false;
		private int _dataRowCount =0; // aantal rijen met data (exclusief header)

		internal StatisticsPrinter(IProject project, IUnitSettings unitSettings, bool metPrijs)
		{
			_project = project;
			_unitSettings = unitSettings;
			_metPrijs = metPrijs;
		}

		#region IPagePrinter Members

		public bool OnSeperatePage { get { return true; } }

		public void PrintPage(Graphics graphics, ref RectangleF printArea, ref bool partCompleted)
		{
			Print(graphics, ref printArea, ref partCompleted, false);
		}

		public float CalculatePrintHeight(Graphics graphics, float width)
		{
			bool partCompleted = false;
			// An unbounded height lets the whole table fit in one pass, so the returned value is
			// the full table height.
			RectangleF calculateArea = new RectangleF(0, 0, width, float.MaxValue );
			return Print(graphics, ref calculateArea, ref partCompleted, true);
		}

		/// <summary>
		/// Het lettertype
		/// </summary>
		public Font BaseFont { get; set; }

		#endregion

		private float Print(Graphics graphics, ref RectangleF printArea, ref bool partCompleted, bool alleenmeten)
		{
			// Returns 0 here without setting partCompleted, unlike the empty-table case below.
			if (_project == null || _project.Jobs == null) { return 0; }
			if (_formatter == null) { _formatter = new UnitFormatter(_unitSettings); }

			// Built only once: later calls reuse these rows and the widths sized for the first
			// width passed, even if a different width arrives later.
			if (_colPrinter == null)
			{
				_colPrinter = CreateColPrinter();
				_dataRowCount = AddRows(_colPrinter);
				_colPrinter.AlwaysPrintFirstRow = true;
				_colPrinter.BaseFont = BaseFont;

				_colPrinter.SizeColumns(graphics, printArea.Width);
			}
			float height = 0;

			if (_dataRowCount > 0)
			{
				height += PrintUtil.DrawHeaderString(graphics, Strings.T("Statistieken"), BaseFont, true, ref printArea, true, alleenmeten);
				height += _colPrinter.Print(graphics, ref printArea, ref partCompleted, alleenmeten, ref _nextLine);
				// Adds one text line of blank space after the table, but only when that much room
				// is left in the print area.
				float lineHeight;
				using (var format = new StringFormat(StringFormatFlags.LineLimit))
					lineHeight = graphics.MeasureString("X", BaseFont, (int)printArea.Width, format).Height;
				if (printArea.Height >= lineHeight)
				{
					height += lineHeight;
					printArea = PrintUtil.TrimArea(printArea, lineHeight);
				}
			}
			else
			{
				// Only the header row exists when the project has no jobs, so the part is marked
				// completed and nothing is drawn.
				partCompleted = true;
				return 0;
			}
			return height;
		}

		/// <summary>
		/// Rijen met statistieken per job en het totaal toevoegen
		/// </summary>
		private int AddRows(ColumnPrinter colPrinter)
		{
			int rowCount = 0;

			AddRow(colPrinter, true, Strings.T("Profiel"), Strings.T("Bestelnr."), Strings.T("Kleur"), Strings.T("Stukken"), Strings.T("Afval"));
			// Row 0 is always the header, added just above.
			colPrinter.Rows[0].IsUnderlined = true;

			double totalLength = 0;
			decimal totalWasteCost = 0;
			long totalPartCount = 0;

			for (int i = 0; i < _project.Jobs.Count; i++)
			{
				var job = _project.Jobs[i];
				var profile = job.Profile;

				var jobStatistics = new JobStatistics(job, _unitSettings);


				string nummer = profile.OrderCode;
				string color = profile.Color;
				string naam = profile.Name;

				AddRow(colPrinter, false, naam, nummer, color, PartsString(jobStatistics.TotalPartCount, jobStatistics.TotalLength), WasteString(jobStatistics.WastePercentage, jobStatistics.WasteCost) );
				// The last job row is underlined over range 3 to 5, starting at the parts column,
				// to set off the totals row below.
				if (i == _project.Jobs.Count - 1)
				{
					colPrinter.Rows[colPrinter.Rows.Count - 1].IsUnderlined = true;
					colPrinter.Rows[colPrinter.Rows.Count - 1].UnderlineStart = 3;
					colPrinter.Rows[colPrinter.Rows.Count - 1].UnderlineEnd = 5;
				}

				totalWasteCost += jobStatistics.WasteCost;
				totalLength += jobStatistics.TotalLength;
				totalPartCount += jobStatistics.TotalPartCount;

				rowCount++;
			}
			// More than one row means at least one job. The totals pass percentage 0, so only the
			// cost shows, or nothing when prices are off.
			if (colPrinter.Rows.Count > 1)
			{
				AddRow(colPrinter, true, "", "", "", PartsString(totalPartCount, totalLength), WasteString(0, totalWasteCost));
			}
			return rowCount;
		}

		private string WasteString(double percentage, decimal cost)
		{
			string afval = "";
			// For example, 12.5 gives "12.5%" and 3.0 gives "3%". Zero or negative values are left
			// out.
			if (percentage > 0)
			{
				afval = percentage.ToString("0.##") + "%";
			}

			if (_metPrijs)
			{
				// When the percentage was omitted, the result starts with a space, such as "
				// (price)".
				afval += " (" + _formatter.PriceFormat(cost) + ")";
			}
			return afval;
		}

		private string PartsString(long count, double length)
		{
			// For example, 8 parts give "8 (" plus the formatted total length plus ")".
			return count.ToString() + " (" + _formatter.TotalLengthFormat( length) + ")";
		}

		private void AddRow(ColumnPrinter colPrinter, bool bold, string naam, string nummer, string color, string parts, string waste)
		{
			// Values must stay in the same order as the five columns from CreateColPrinter.
			colPrinter.AddRow(bold, new[] { naam, nummer, color, parts, waste });
		}

		private ColumnPrinter CreateColPrinter()
		{
			// Three flexible, left-aligned text columns with a minimum width of 100, followed by
			// two right-aligned columns for parts and waste.
			return new ColumnPrinter
			{
				Columns = 
				{
					new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true },
					new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true },
					new PrintColumn { Alignment = StringAlignment.Near, MinWidth = 100, FlexibleSize = true },
					new PrintColumn { Alignment = StringAlignment.Far },
					new PrintColumn { Alignment = StringAlignment.Far }
				}
			};
		}
	}
}
