using System.Collections.Generic;

namespace OptimistCore
{
    /// <summary>
    /// One cutting pattern of a plan: Quantity bars of Length, each cut into the same Pieces.
    /// </summary>
    public class Solution : ISolution
    {
        public Solution(double length, int quantity, bool isFromReststock, IList<IOptimizable> pieces,
            double usedPerLength, double sawdustPerLength)
        {
            Length = length;
            Quantity = quantity;
            IsFromReststock = isFromReststock;
            Pieces = pieces;
            UsedPerLength = usedPerLength;
            SawdustPerLength = sawdustPerLength;
        }

        public bool IsFromReststock { get; }
        public double Length { get; }
        public int Quantity { get; }

        /// <summary>
        /// The length that ends up in the pieces (mitre savings taken off); sawdust not included.
        /// </summary>
        public double UsedPerLength { get; }

        public double SawdustPerLength { get; }
        public IEnumerable<IOptimizable> Pieces { get; }
    }
}
