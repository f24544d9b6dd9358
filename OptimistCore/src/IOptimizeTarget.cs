using System;
using System.Collections.Generic;

namespace OptimistCore
{
    /// <summary>
    /// Bars to cut from: Quantity bars of Length.
    /// </summary>
    public interface IOptimizeTarget
    {
        int Quantity { get; set; }
        double Length { get; set; }
        bool UnlimitedStock { get; set; }
        IOptimizeTarget CreateCopy();
    }

    public interface IOptimizeTargetCollection : IEnumerable<IOptimizeTarget>
    {
        void Add(IOptimizeTarget item);
        void Clear();
        int Count { get; }
        void Sort(Comparison<IOptimizeTarget> comparison);
    }
}
