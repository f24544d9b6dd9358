/*
 * Optimization result: solutions are added one at a time and Clear empties it. It exposes cut
 * lists, used trade lengths, total used and a log text.
 */
using System.Collections.Generic;
using OptimistCore;

namespace Optimist.Class.Project
{
    public interface IJobOptimization
    {
        List<IPartCutList> CutLists { get; }
        IEnumerable<double> UsedTradeLengths { get; }

        void AddSolution(ISolution sol);

        void Clear();

        string Log { get; set; }

        double TotalUsed { get;  }
    }

}
