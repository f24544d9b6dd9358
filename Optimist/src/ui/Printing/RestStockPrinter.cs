/*
 * Declares an empty class with only a public parameterless constructor.
 */
using Optimist.Class.Project;
using Optimist.Util;

namespace Optimist.ui.Printing
{
    class RestStockPrinter
    {
        public RestStockPrinter() { }
    }
}
