/*
 * Collects per-row import messages and row and part counts, and renders them as one translated
 * summary text. LogError adds a message to the last entry when the row matches it, or else starts
 * a new ImportLineLog. report reads the four counters, which callers set, and every entry. Any
 * logged message makes HasWarnings true, while HasErrors needs IsError on at least one call.
 */
using System;
using System.Collections.Generic;
using Gettext.Cs;

namespace Optimist.Util.Import
{
    public class ImportLog
    {
        private  List<ImportLineLog> _lineLogs = new List<ImportLineLog>();
        private bool _hasError = false;

        public string report
        {
            get
            {
                var returnValue = "";

                // The counts come from the four public properties; nothing in this class updates
                // them.
                returnValue += Strings.T("{0} regels geimporteerd. ({1} stukken){2}", ImportedRows, ImportedParts, Environment.NewLine);
                if (UnImportedRows > 0)
                    returnValue += Strings.T("{0} regels niet geimporteerd. ({1} stukken){2}",
                        UnImportedRows, UnImportedParts, Environment.NewLine);

                if (_lineLogs.Count > 0)
                {
                    returnValue += Strings.T("Fouten:" + Environment.NewLine);
                    foreach (var lineLog in _lineLogs)
                    {
                        // The row number is written with no line break, so its first comment lands
                        // on the same line and each comment ends with a newline.
                        returnValue += lineLog.RowNumber.ToString();
                        foreach (var comment in lineLog.Comments)
                            returnValue += string.Format("\t {0}{1}", comment, Environment.NewLine);
                    }
                }

                return returnValue;
            }
        }

        public void LogError(int row, string message, bool IsError = false)
        {
            if (IsError) this._hasError = true;

            // Only the most recent entry is checked, so messages for a row merge only when logged
            // one after another; logging rows 3, 4 and then 3 again gives three entries.
            if (this._lineLogs.Count > 0 && this._lineLogs[this._lineLogs.Count - 1].RowNumber == row)
            {
                this._lineLogs[this._lineLogs.Count - 1].Comments.Add(message);
                return;
            }
            var newlog = new ImportLineLog();
            newlog.RowNumber = row;
            newlog.Comments.Add(message);
            this._lineLogs.Add(newlog);

        }

        public List<ImportLineLog> LineLogs
        {
            get { return _lineLogs; }
        }

        public int ImportedRows { get; set; }
        public int ImportedParts { get; set; }
        public int UnImportedRows { get; set; }
        public int UnImportedParts { get; set; }

        public bool HasErrors { get { return _hasError; } }

        /// <summary>
        /// This is true for any logged message, including those marked IsError.
        /// </summary>
        public bool HasWarnings { get { return _lineLogs != null && _lineLogs.Count > 0; } }

    }
}
