/*
 * A solution entry made of its parts, quantity and length, with per-length used and sawdust
 * figures, waste, and whether it came from rest stock.
 */
namespace Optimist.Class.Project
{
    public interface IPartSolution
    {
        IPartCollection Parts { get; }
        int Quantity { get; }
        double Length { get; }

        double UsedPerLength { get; }
        double SawdustPerLength { get; }

        bool IsFromReststock { get; }

        double Waste { get;  }
    }
}
