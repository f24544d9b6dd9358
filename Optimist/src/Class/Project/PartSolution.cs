/*
 * Wraps one optimizer solution. The pieces are copied into a PartCollection as IPart when it is
 * constructed, while quantity, lengths and waste are read from the solution on each access.
 */
using OptimistCore;

namespace Optimist.Class.Project
{
    public class PartSolution : IPartSolution
    {
        private ISolution _sol;

        public PartSolution(ISolution sol)
        {
            _sol = sol;
            this.Parts = new PartCollection();
            foreach (IOptimizable o in sol.Pieces)
            {
                this.Parts.Add((IPart)o);
            }
        }

        public IPartCollection Parts
        {
            get;
            private set;
        }

        public int Quantity
        {
            get { return _sol.Quantity; }
        }

        public bool IsFromReststock
        {
            get { return _sol.IsFromReststock; }
        }

        public double Length
        {
            get { return _sol.Length; }
        }

        public double UsedPerLength
        {
            get { return _sol.UsedPerLength; }
        }

        public double SawdustPerLength
        {
            get { return _sol.SawdustPerLength; }
        }

        /// <summary>
        /// Sawdust is not subtracted, so a length of 6000 with 5750 used gives 250.
        /// </summary>
        public double Waste
        {
            get { return this.Length - this.UsedPerLength; }
        }

        /// <summary>
        /// Formatted as the quantity, a colon, then the parts text.
        /// </summary>
        public override string ToString()
        {
            return this.Quantity.ToString() 
                + ": "+ this.Parts.ToString();
        }
    }
}
