using System.Collections.ObjectModel;

namespace OptimistCore
{
    /// <summary>
    /// The bar that a job cuts from, as the optimiser sees it: the trade lengths that can be
    /// ordered.
    /// </summary>
    public interface IOptimizableProfile
    {
        Collection<double> Tradelengths { get; set; }
    }

    /// <summary>
    /// How a profile is sawn: the saw width of each cut, the unusable end of each bar, sawing
    /// Bundle bars at once and the length saved where two mitred ends meet.
    /// </summary>
    public interface IOptimizeSettings
    {
        bool UseBundle { get; set; }
        int Bundle { get; set; }
        bool UseConnections { get; set; }
        double ConnectionSavings { get; set; }
        double CutWidth { get; set; }
        double UnusableEnd { get; set; }
    }

    /// <summary>
    /// Receives the result of an optimisation.
    /// </summary>
    public interface IOptimizationResultStore
    {
        void AddSolution(ISolution sol);
        void Clear();
        string Log { get; set; }
    }

    /// <summary>
    /// One job of the optimiser: the pieces to cut from one profile, the leftover bars to use
    /// first, and the place where the plan goes.
    /// </summary>
    public interface IOptimizableJob
    {
        IOptimizableCollection InputPieces { get; set; }
        IOptimizableProfile Profile { get; set; }
        IOptimizeSettings Settings { get; }
        IOptimizeTargetCollection RestBars { get; set; }
        bool IsOptimized { get; set; }
        void AddOptimizedSolution(ISolution sol);
        void ClearOptimization();
        void SetLog(string log);
    }
}
