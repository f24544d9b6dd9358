using System;
using Optimist.Class;

namespace Optimist.ui.Printing
{
    /// <summary>
    /// Engine and PrintOptions are set only through the constructor.
    /// </summary>
    public class PrintingEventArgs:EventArgs
    {
        /// <summary>
        /// The printengine used to print.
        /// </summary>
        public IOptimistPrintEngine Engine
        {
            get;
            private set;
        }

        /// <summary>
        /// The Print options used to Print.
        /// </summary>
        public IOptimistPrintOptions PrintOptions
        {
            get; 
            private set;
        }




        public PrintingEventArgs(IOptimistPrintEngine engine, IOptimistPrintOptions printOptions)
        {
            this.Engine = engine;
            this.PrintOptions = printOptions;
        }
    }
}
