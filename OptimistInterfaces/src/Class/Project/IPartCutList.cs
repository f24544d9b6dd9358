/*
 * Cut list tied to one trade length, listing its part solutions along with totals for lengths,
 * material used and waste percentage.
 */
using System.Collections.Generic;

namespace Optimist.Class.Project
{
    public interface IPartCutList
    {
        List<IPartSolution> Solutions { get;  }

        double TradeLength { get; }

        int TotalLengths { get; }

        /// <summary>
        /// Percentage of wasted material.
        /// </summary>
        double WastePercentage { get;  }

        double TotalUsed { get; }
    }
}
