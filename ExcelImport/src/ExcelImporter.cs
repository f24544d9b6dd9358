using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;
using Gettext.Cs;
using Optimist.Class;
using Optimist.Class.Factory;
using Optimist.Class.Import;
using Optimist.Util.Import;

namespace Optimist.ExcelImport
{
    /// <summary>
    /// Reads the first sheet of a spreadsheet and files its rows as pieces under the jobs of the
    /// application's project, without any dialog.
    /// </summary>
    public class ExcelImporter
    {
        private readonly IApplication _app;

        public ExcelImporter(IApplication app)
        {
            _app = app;
        }

        /// <summary>
        /// The rows of the first sheet, the column headers first; a .csv file is read as text.
        /// </summary>
        public static List<object[]> ReadFirstSheet(string fileName)
        {
            List<object[]> rows = new List<object[]>();
            using (FileStream stream = File.OpenRead(fileName))
            using (IExcelDataReader reader = string.Equals(Path.GetExtension(fileName), ".csv", StringComparison.OrdinalIgnoreCase)
                ? ExcelReaderFactory.CreateCsvReader(stream)
                : ExcelReaderFactory.CreateReader(stream))
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                        row[i] = reader.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// One target per field, in the order of TargetFields, so None comes first.
        /// </summary>
        public static List<MappingTarget> CreateTargets()
        {
            List<MappingTarget> targets = new List<MappingTarget>();
            foreach (TargetFields field in Enum.GetValues(typeof(TargetFields)))
            {
                targets.Add(new MappingTarget { Field = field, Description = Describe(field) });
            }
            return targets;
        }

        private static string Describe(TargetFields field)
        {
            switch (field)
            {
                case TargetFields.CutLeft: return Strings.T("Snede links");
                case TargetFields.CutRight: return Strings.T("Snede rechts");
                case TargetFields.Length: return Strings.T("Lengte");
                case TargetFields.Quantity: return Strings.T("Aantal");
                case TargetFields.Tag: return Strings.T("Kenmerk");
                case TargetFields.ProfileName: return Strings.T("Profielnaam");
                case TargetFields.ProfileNumber: return Strings.T("Bestelcode");
                case TargetFields.Color: return Strings.T("Kleur");
                default: return Strings.T("Niet importeren");
            }
        }

        /// <summary>
        /// Imports every row after the first (the headers); mapping[i] is the field of column i.
        /// Without a profile column the pieces go to the active job; without a colour column a
        /// profile is matched on name and order code only. Row numbers in the log are those of the
        /// sheet.
        /// </summary>
        public ImportLog Import(IList<object[]> rows, TargetFields[] mapping)
        {
            IJobFactory jobFactory = _app.ProjectFactory.JobFactory;
            PartInserter inserter = new PartInserter(_app.Project, jobFactory);
            inserter.SkipZeroLengthParts = true;
            inserter.SkipZeroQuantityParts = true;
            if (!Mapped(mapping, TargetFields.ProfileName) && !Mapped(mapping, TargetFields.ProfileNumber))
                inserter.TargetJob = _app.Interface.ActiveJob;
            bool byColor = Mapped(mapping, TargetFields.Color);

            ImportLog log = new ImportLog();
            for (int i = 1; i < rows.Count; i++)
            {
                object[] row = rows[i];
                if (Array.TrueForAll(row, cell => Text(cell).Length == 0))
                    continue;

                IPart part = jobFactory.PartFactory.CreatePart(
                    CutParser.ParseLeft(Cell(row, mapping, TargetFields.CutLeft)),
                    CutParser.ParseRight(Cell(row, mapping, TargetFields.CutRight)));
                part.Tag = Text(Cell(row, mapping, TargetFields.Tag));
                try
                {
                    part.Length = Number(Cell(row, mapping, TargetFields.Length));
                    // A sheet without a quantity column lists one piece per row.
                    part.Quantity = Mapped(mapping, TargetFields.Quantity) ? Convert.ToInt32(Number(Cell(row, mapping, TargetFields.Quantity))) : 1;
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                    log.UnImportedRows++;
                    log.LogError(i + 1, Strings.T("Lengte of aantal is geen getal."), true);
                    continue;
                }

                string name = Text(Cell(row, mapping, TargetFields.ProfileName));
                string code = Text(Cell(row, mapping, TargetFields.ProfileNumber));
                int skipped = inserter.SkippedParts;
                bool inserted = byColor
                    ? inserter.InsertPart(part, name, code, Text(Cell(row, mapping, TargetFields.Color)))
                    : inserter.InsertPart(name, code, part);
                if (inserted)
                {
                    log.ImportedRows++;
                    log.ImportedParts += part.Quantity;
                }
                else
                {
                    log.UnImportedRows++;
                    log.UnImportedParts += part.Quantity;
                    // PartInserter counts a skip only for a zero length or quantity; otherwise the
                    // row named no profile.
                    log.LogError(i + 1, inserter.SkippedParts > skipped
                        ? Strings.T("Lengte of aantal is 0.")
                        : Strings.T("Geen profiel."));
                }
            }
            return log;
        }

        private static bool Mapped(TargetFields[] mapping, TargetFields field)
        {
            return Array.IndexOf(mapping, field) >= 0;
        }

        /// <summary>
        /// The cell of the first column mapped to field, or null.
        /// </summary>
        private static object Cell(object[] row, TargetFields[] mapping, TargetFields field)
        {
            int column = Array.IndexOf(mapping, field);
            return column >= 0 && column < row.Length ? row[column] : null;
        }

        private static string Text(object cell)
        {
            return Convert.ToString(cell).Trim();
        }

        /// <summary>
        /// An empty cell is 0; text (as from a .csv) is read in the current culture.
        /// </summary>
        private static double Number(object cell)
        {
            return Text(cell).Length == 0 ? 0 : Convert.ToDouble(cell);
        }
    }
}
