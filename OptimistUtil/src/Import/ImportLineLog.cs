/*
 * Holds the messages logged for one import row, keyed by its row number; Comments starts empty.
 */
using System.Collections.Generic;

namespace Optimist.Util.Import
{
    public class ImportLineLog
    {
        public int RowNumber { get; set; }
        public List<string> Comments { get; set; }

        public ImportLineLog()
        {
            this.Comments = new List<string>();
        }


    }
}
