using System.Collections.Generic;

namespace OptimistCore
{
    /// <summary>
    /// A piece to cut: Quantity pieces of Length, with a cut at each end.
    /// </summary>
    public interface IOptimizable
    {
        double Length { get; set; }
        int Quantity { get; set; }
        ICut CutLeft { get; }
        ICut CutRight { get; }
        IOptimizable CreateCopy();
    }

    /// <summary>
    /// The pieces of a job. Compressed merges equal pieces into one with their quantities added.
    /// </summary>
    public interface IOptimizableCollection : ICollection<IOptimizable>
    {
        IOptimizable this[int index] { get; set; }
        IOptimizableCollection Compressed();
    }
}
