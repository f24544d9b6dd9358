using System;

namespace Optimist.TimeTrial
{
    /// <summary>
    /// Checks the time trial that OptimLicense records.
    /// </summary>
    internal class TrialChecker
    {
        internal const int TRIAL_DAYS = 30;

        /// <summary>
        /// The days of the trial that are left, as found by the last CheckTrial.
        /// </summary>
        internal int DaysLeft { get; private set; }

        /// <summary>
        /// True while the trial has days left; without a readable trial record, or with a first
        /// day after today, there are none.
        /// </summary>
        internal bool CheckTrial()
        {
            DateTime? start = OptimLicense.TrialStart;
            DaysLeft = start == null || start.Value > DateTime.Today ? 0 : Math.Max(0, TRIAL_DAYS - (DateTime.Today - start.Value).Days);
            return DaysLeft > 0;
        }
    }
}
