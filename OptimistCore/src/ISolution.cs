using System;
using System.Collections.Generic;

namespace OptimistCore
{
    /// <summary>
    /// One cutting pattern: Quantity bars of Length, each cut into Pieces.
    /// </summary>
    public interface ISolution
    {
        bool IsFromReststock { get; }
        double Length { get; }
        int Quantity { get; }
        double UsedPerLength { get; }
        double SawdustPerLength { get; }
        IEnumerable<IOptimizable> Pieces { get; }
    }

    /// <summary>
    /// Plans how to saw the pieces of each job from its bars.
    /// </summary>
    public interface IOptimistCalculator
    {
        void OptimizeJobs(System.Collections.IEnumerable jobs);
        TimeSpan UsedTime { get; }
    }
}
