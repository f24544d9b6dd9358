using System.Windows.Forms;
using System.Drawing.Printing;
namespace Optimist.ui.Printing
{
    /// <summary>
    /// Simulates a print engine which can print an Optimist job.
    /// </summary>
    public interface IOptimistPrintEngine
    {
        /// <summary>
        /// The sections chosen for printing.
        /// </summary>
        IOptimistPrintOptions PrintOptions
        {
            get; set;
        }


      

        /// <summary>
        /// Raised to let subscribers supply or change the summary text.
        /// </summary>
        event PrintSamenvattingDelegate PrintSamenvatting;


        event Optimist.Class.PrintStartDelegate PrintStart;


        event Optimist.Class.PrintStartDelegate PrintCompleted;



        /// <summary>
        /// Adds a page printer to the engine.
        /// </summary>
        void AddPagePrinter(IPagePrinter p);
    }
}
