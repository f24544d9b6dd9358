using System;
using Optimist.Class.Project;

namespace Optimist.ui.Printing
{
    public class PrintSamenvattingEventArgs:EventArgs
    {
        /// <summary>
        /// The summary may be replaced by a subscriber before it is printed.
        /// </summary>
        public PrintSamenvattingEventArgs(String samenvatting, Optimist.Class.Project.IJob job, IPartCutList CutList)
        {
            this.Samenvatting = samenvatting;
            this.CutList = CutList;
            this.Job = job;
        }


        /// <summary>
        /// The summary, can be set by the subscriber, or by a certain format.
        /// </summary>

        public String Samenvatting
        {
            get; set;
        }

        /// <summary>
        /// The current cutting list
        /// </summary>
        public IPartCutList CutList { get; set; }

        /// <summary>
        /// The current job.
        /// </summary>
        public IJob Job { get; set; }
    }

    /// <summary>
    /// Raised per job so that handlers can supply or change the summary text.
    /// </summary>
    public delegate void PrintSamenvattingDelegate(object sender, PrintSamenvattingEventArgs e);
}
