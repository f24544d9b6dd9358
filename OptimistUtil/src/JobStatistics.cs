using Optimist.Class;
using Optimist.Class.Printing;
using Optimist.Class.Project;

namespace Optimist.Util
{
    /// <summary>
    /// Figures of one job for the statistics print: its pieces, and the waste of its optimisation
    /// result with what that waste costs.
    /// </summary>
    public class JobStatistics
    {
        public JobStatistics(IJob job, IUnitSettings unitSettings)
        {
            foreach (IPart part in job.InputParts)
            {
                TotalPartCount += part.Quantity;
                TotalLength += part.Quantity * part.Length;
            }

            // A job that is not (or no longer) optimised has no waste.
            if (!job.IsOptimized)
                return;

            double barLength = 0;
            double waste = 0;
            foreach (IPartCutList cutList in job.Optimized.CutLists)
                foreach (IPartSolution solution in cutList.Solutions)
                {
                    barLength += solution.Quantity * solution.Length;
                    waste += solution.Quantity * solution.Waste;
                }

            // In percent, as the printer appends the "%" itself; 0 when no bars were used.
            if (barLength > 0)
                WastePercentage = waste / barLength * 100;

            // The profile's Price is per PriceQty PriceUnits, e.g. 2.50 per 1 m.
            double priceQuantities = UnitConverter.Convert(waste, unitSettings.Units, unitSettings.PriceUnits) / unitSettings.PriceQty;
            WasteCost = (decimal)priceQuantities * job.Profile.Price;
        }

        public long TotalPartCount { get; private set; }

        /// <summary>
        /// Sum of quantity × length of the pieces, in the job's length units.
        /// </summary>
        public double TotalLength { get; private set; }

        public double WastePercentage { get; private set; }

        public decimal WasteCost { get; private set; }
    }
}
