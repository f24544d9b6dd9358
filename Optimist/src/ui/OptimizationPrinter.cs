/*
 * Lays out a project's optimization results page by page: for each job that has cut lists, each
 * cut list prints as a header line, then its solutions through a shared SolutionPrinter, then a
 * summary line. Print walks jobs, cut lists and solutions using three counters passed by
 * reference. PrintOptimizationPage hands it the instance fields, so each call resumes where the
 * previous page stopped. CalculatePrintHeight starts from zero with an unbounded area to get the
 * total height. Each block is measured against the remaining area before it is drawn, and
 * partCompleted reports whether everything has now been printed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Gettext.Cs;
using Optimist.ui.Printing;
using Optimist.Util;
using Optimist.Class.Project;
using Optimist.Class;
using Optimist.Util.Printing;

namespace Optimist.ui
{
    class OptimizationPrinter
    {
        #region Constructor

        internal OptimizationPrinter(IProject project, Font font, UnitFormatter formatter)
        {
            _project = project;
            _font = font;
            _formatter = formatter;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised for every summary, both when it is only measured and when it is printed; a
        /// handler may replace the text through the args' Samenvatting property, which also changes
        /// the measured height.
        /// </summary>
        internal event PrintSamenvattingDelegate BeforePrintSamenvatting;

        #endregion

        #region Fields

        private const float _regelafstand = 1.1F;

        /// <summary>
        /// Resume position for PrintOptimizationPage: the next cut list in the current job and the
        /// next solution in it. Together with _currentJob these change only through Print and are
        /// never reset, so a new print run needs a new instance to start again at zero.
        /// </summary>
        private int _currentCutList = 0;
        private int _currentSolution = 0;
        /// <summary>
        /// Created on the first Print call with that call's Graphics and area width, then reused
        /// for all later measuring and printing, including by CalculatePrintHeight.
        /// </summary>
        private SolutionPrinter _solutionPrinter = null;
        private IProject _project; 
        private Font _font;
        private UnitFormatter _formatter;

        #endregion

        #region Public methods

        internal float CalculatePrintHeight(Graphics graphics, float width, bool drawDebug = false)
        {
            bool partCompleted = false;
            // With unbounded height every fit check passes, so one pass runs through all jobs and
            // returns the summed height; local counters leave the page-resume fields untouched.
            RectangleF printGebied = new RectangleF(0, 0, width, float.MaxValue);
            int currentCutList = 0;
            int currentSolution = 0;
            int currentJob = 0;
            return Print(graphics, ref printGebied, ref partCompleted, true, ref currentCutList, ref currentSolution, ref currentJob);
        }

        internal void PrintOptimizationPage(Graphics graphics, ref RectangleF printArea, ref bool partCompleted)
        {
            // The instance counters are passed by reference, so the next call continues at the
            // job, cut list and solution that did not fit on this page.
            Print(graphics, ref printArea, ref partCompleted, false, ref _currentCutList, ref _currentSolution, ref _currentJob);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Job part of the resume position; it can equal Jobs.Count once no further job has cut
        /// lists.
        /// </summary>
        private int _currentJob = 0;
        /// <summary>
        /// Returns the height printed or measured in this call. partCompleted becomes true only
        /// when the counters run past the last cut list. It is false whenever a header together
        /// with its first solution, a single solution, or a summary does not fit in printArea.
        /// </summary>
        private float Print(Graphics graphics, ref RectangleF printArea, ref bool partCompleted, bool justMeasure, ref int currentCutList, ref int currentSolution, ref int currentJob)
        {
            float printHoogte = 0;
            currentJob = SkipJobsWithoutCutLists(currentJob);
            // Nothing is left: either no remaining job has cut lists, or the last job's cut lists
            // are all done.
            if (currentJob >= _project.Jobs.Count || (currentJob == _project.Jobs.Count - 1 && currentCutList >= _project.Jobs[currentJob].Optimized.CutLists.Count))
            {
                partCompleted = true;
                return 0;
            }

            float headerHoogte = 0;
            // The current job has a cut list at currentCutList: jobs with no cut lists (no pieces)
            // are passed over.
            IPartCutList activeCutList = _project.Jobs[currentJob].Optimized.CutLists[currentCutList];

            if (_solutionPrinter == null)
            {
                _solutionPrinter = new SolutionPrinter(graphics, _font, printArea.Width, _formatter);
            }

            while (currentJob < _project.Jobs.Count && currentCutList < _project.Jobs[currentJob].Optimized.CutLists.Count)
            {
                //Elke cutlist, Start met de header.
                activeCutList = _project.Jobs[currentJob].Optimized.CutLists[currentCutList];
                // A header is printed only at the start of a cut list; when resuming mid-list on a
                // new page, the solutions continue without repeating it.
                if (currentSolution == 0)
                {
                    headerHoogte = MeetHeaderHoogte(graphics, printArea, _project.Jobs[currentJob], activeCutList);
                    float eerstePrintHoogte = 0;
                    if (activeCutList.Solutions.Count > 0)
                    {
                        eerstePrintHoogte = _solutionPrinter.CalculatePrintHeight(graphics, printArea, activeCutList.Solutions[0]);
                    }
                    //Als de header + het eerste solution kunnen printen, print het.
                    if (headerHoogte + eerstePrintHoogte <= printArea.Height)
                    {
                        // The header is kept together with the first solution: with 20 free, a
                        // header of 6 and a solution of 18 give 24 > 20, so the whole cut list
                        // moves to the next page.
                        printHoogte += PrintHeader(graphics, ref printArea, _project.Jobs[currentJob], activeCutList, justMeasure);
                    }
                    else
                    {
                        partCompleted = false;
                        return printHoogte;
                    }
                }

                while (currentSolution < activeCutList.Solutions.Count)
                {
                    //Print of meet op basis van de argumenten.
                    if (_solutionPrinter.CalculatePrintHeight(graphics, printArea, activeCutList.Solutions[currentSolution]) <= printArea.Height)
                    {
                        // A solution is drawn whole or not at all. currentSolution advances only
                        // after a draw, so a solution that does not fit becomes the first one on
                        // the next page.
                        printHoogte += _solutionPrinter.PrintSolution(graphics, ref printArea, activeCutList.Solutions[currentSolution], justMeasure);
                        currentSolution += 1;
                    }
                    else
                    {
                        //Als we het solution niet meer kunnen tekenen, return.
                        partCompleted = false;
                        return printHoogte;
                    }
                }

                //Als we tot hier zijn gekomen, kan de solution samenvatting worden gemeten, anders returnen we al.
                headerHoogte = PrintSamenvatting(graphics, ref printArea, _project.Jobs[currentJob], activeCutList, true);

                // The measuring call returns twice the summary height when the area has room for
                // it (12 becomes 24), and this check tolerates an overshoot of under one unit.
                // With 30 free, 30 - 24 = 6, so it fits. With 10 free, the height of 12 is not
                // doubled and 10 - 12 = -2, so the summary waits for the next page.
                if (printArea.Height - headerHoogte > -1)
                {
                    //De solution samenvatting past, dus mag eea worden geprint.
                    printHoogte += PrintSamenvatting(graphics, ref printArea, _project.Jobs[currentJob], activeCutList, justMeasure);
                    // After the last cut list of a job, move to the next job with cut lists and
                    // restart at its first cut list.
                    if (currentCutList == _project.Jobs[currentJob].Optimized.CutLists.Count - 1)
                    {
                        // This may return Jobs.Count, which ends the outer loop and marks the part
                        // completed.
                        currentJob = SkipJobsWithoutCutLists(currentJob + 1);
                        currentCutList = 0;
                        currentSolution = 0;
                    }
                    else
                    {
                        //Zet de current cutlist op de volgende.
                        currentCutList += 1;
                        currentSolution = 0;
                    }
                }
                else
                {
                    //De samenvatting past niet meer, return
                    partCompleted = false;
                    return printHoogte;
                }
            }
            partCompleted = true;
            return printHoogte;
        }

        /// <summary>
        /// Returns the first index at or after job whose job has at least one cut list, or
        /// Jobs.Count if none has.
        /// </summary>
        private int SkipJobsWithoutCutLists(int job)
        {
            while (job < _project.Jobs.Count && _project.Jobs[job].Optimized.CutLists.Count == 0)
                job += 1;
            return job;
        }

        private RectangleF ShortenArea(RectangleF printArea, float printHoogte)
        {
            return new RectangleF(printArea.Left, printArea.Top + printHoogte, printArea.Width, printArea.Height - printHoogte);
        }

        /// <summary>
        /// Joins the profile name with the order code and the colour (each only when non-empty).
        /// Then comes either the reststock label or the formatted trade length, then the bundle
        /// size when bundling is on with more than one, then the connection savings when
        /// connections are used. Reststock is judged from the first solution only. Name and colour
        /// alone, not from reststock, give Name - Colour - Lengte:&lt;length&gt;.
        /// </summary>
        private Single PrintHeader(Graphics graphics, ref RectangleF printArea, IJob job, IPartCutList activeCutList, bool alleenMeten)
        {
            bool isFromReststock = (activeCutList.Solutions != null && activeCutList.Solutions.Count > 0 && activeCutList.Solutions[0].IsFromReststock);

            //Bereid alvast een string voor die eventueel geprint gaat worden.
            string print = job.Profile.Name;
            if (!string.IsNullOrEmpty(job.Profile.OrderCode))
            {
                print += " - " + job.Profile.OrderCode;
            }
            if (!string.IsNullOrEmpty(job.Profile.Color))
            {
                print += " - " + job.Profile.Color;
            }
            if (isFromReststock)
            {
                print += " - " + Strings.T("Restvoorraad.");
            }
            else
            {
                print += " - " + Strings.T("Lengte") + ":" + _formatter.LengthFormat(activeCutList.TradeLength);
            }
            if (job.Profile.OptimizeSettings.UseBundle && job.Profile.OptimizeSettings.Bundle > 1)
            {
                print += " - " + Strings.T("Bundel") + ":" + job.Profile.OptimizeSettings.Bundle.ToString();
            }
            if (job.Profile.OptimizeSettings.UseConnections)
            {
                print += " - " + Strings.T("Verstekbesparing") + ":" + job.Profile.OptimizeSettings.ConnectionSavings.ToString();
            }

            return PrintUtil.DrawHeaderString(graphics, print, _font, false, ref printArea, false, alleenMeten);
        }

        /// <summary>
        /// printArea is taken by value, so the header draws into a throwaway copy and the caller's
        /// area is not consumed by measuring.
        /// </summary>
        private Single MeetHeaderHoogte(Graphics graphics, RectangleF printArea, IJob job, IPartCutList activeCutList)
        {
            return PrintHeader(graphics, ref printArea, job, activeCutList, true);
        }

        /// <summary>
        /// Builds the total-lengths and waste line, with waste to one decimal (3.46 gives 3.5).
        /// BeforePrintSamenvatting may replace the text. The line is drawn or measured with line
        /// limiting, and only a real print trims printArea by the drawn height.
        /// </summary>
        private Single PrintSamenvatting(Graphics graphics, ref RectangleF printArea, IJob job, IPartCutList activeCutList, bool alleenMeten)
        {
            //Print nu de aantal, verlies enzo.
            Single samenvattingHoogte = 0;

            //Maak een samenvatting.
            string sText = activeCutList.TotalLengths.ToString() + " " + Strings.T("Lengtes") + ", " + Strings.T("Verlies") + ": " + activeCutList.WastePercentage.ToString("0.0") + "%";

            //Laat iedereen kijken of hij hem wilt veranderen.
            PrintSamenvattingEventArgs args;
            if (BeforePrintSamenvatting != null)
            {
                args = new PrintSamenvattingEventArgs(sText, job, activeCutList);
                BeforePrintSamenvatting(this, args);
                sText = args.Samenvatting;
            }

            //Print gewoon de summary zonder extra opmaak...
            using (var format = new StringFormat(StringFormatFlags.LineLimit))
                samenvattingHoogte = PrintUtil.DrawString(graphics, sText, _font, ref printArea, format, alleenMeten);

            if (!alleenMeten)
            {
                printArea = PrintUtil.TrimArea(printArea, samenvattingHoogte);
            }
            // When printing, this comparison runs after the trim, so the doubling depends on the
            // space left below the summary.
            if (printArea.Height >= samenvattingHoogte)
            {
                samenvattingHoogte *= 2;
            }

            return samenvattingHoogte;
        }

        #endregion
    }
}
