using System;

// Contains some constants to save memory strings for different ui's.
namespace Optimist.ui.Printing
{
    /// <summary>
    /// Names of the standard print sections, so every UI uses the same strings.
    /// </summary>
    public class PrintConstants
    {
        public const String StandardOption_CutList = "CutList";
        public const String StandardOption_Orderlist = "OrderList";
        /// <summary>
        /// The values are keys for print sections, not display texts, so changing one makes options
        /// stored under the old name no longer match.
        /// </summary>
        public const String StandardOption_Prijzen = "Prijzen";
        public const String StandardOption_Statistics = "Statistiek";
    }
}
