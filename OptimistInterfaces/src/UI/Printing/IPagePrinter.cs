/*
 * Prints one block of output into an area of a page, measures its height for a given width, and
 * states whether it needs its own page.
 */
using System.Drawing;
using System.Windows.Forms;
using Optimist.Class;
using System.Drawing.Printing;
using OptimistCore;

namespace Optimist.ui.Printing
{
    public interface IPagePrinter
    {
 
        bool OnSeperatePage { get;  }

        /// <summary>
        /// printArea and partCompleted are passed by reference, so the printer can change both for
        /// the caller.
        /// </summary>
        void PrintPage(Graphics graphics, ref RectangleF printArea, ref bool partCompleted);

        float CalculatePrintHeight(Graphics graphics, float width);

        Font BaseFont
        {
            get; set;
        }
    }


    public enum PrintSections
    {
        CutList,
        OrderList
    }
}
