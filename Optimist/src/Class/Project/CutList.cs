/*
 * Groups optimizer solutions cut from one trade length, or from rest stock, wrapping each in a
 * PartSolution and deriving totals from them. The constructor takes the first solution and fixes
 * the kind of list. For rest stock TradeLength stays 0; otherwise it is that solution's length.
 * Later solutions added through Add or the Solutions list are not checked against it.
 */
using System;
using System.Collections.Generic;
using Optimist.Class.Project;

namespace Optimist.Class.Project
{
    public class CutList : IPartCutList
    {
        private bool _fromRest;
        private List<IPartSolution> _solutions;
        private double _tradeLength;
        public CutList(OptimistCore.ISolution firstSolution)
        {
            _solutions = new List<IPartSolution>();
            if (firstSolution.IsFromReststock)
            {
                _fromRest = true;
            }
            else
            {
                _tradeLength = firstSolution.Length;
            }
            _solutions.Add(new PartSolution(firstSolution));
        }

        public void Add(OptimistCore.ISolution sol)
        {
            _solutions.Add(new PartSolution(sol));
        }

        public List<IPartSolution> Solutions
        {
            get { return _solutions; }
        }

        public double TradeLength
        {
            get { return _tradeLength; }
        }

        public int TotalLengths
        {
            get
            {
                return CountLengths(this.Solutions);
            }
        }

        /// <summary>
        /// Sums Quantity, so two solutions of 3 and 2 lengths give 5.
        /// </summary>
        private int CountLengths(List<IPartSolution> solutions)
        {
            int result = 0;
            foreach(IPartSolution ps in solutions)
            {
                result = result + ps.Quantity;
            }
            return result;
        }

        /// <summary>
        /// Waste is stock length minus used length over stock length, weighted by quantity. For
        /// example, 2 lengths of 6000 using 5500 each give (12000 - 11000) / 12000 * 100, about
        /// 8.33. The result is 0 when nothing is used, which also covers an empty list.
        /// </summary>
        public double WastePercentage
        {
            get
            {
                double totalUsed = 0;
                double totalLengths = 0;
                foreach (var sol in this.Solutions)
                {
                    totalLengths += (sol.Length * sol.Quantity);
                    totalUsed += (sol.UsedPerLength * sol.Quantity);

                }
                if (totalUsed > 0)
                    return ((totalLengths - totalUsed) / totalLengths) * 100;
                else
                    return 0;
            }
        }

        public override string ToString()
        {
            string s = "";
            foreach (IPartSolution p in _solutions)
            {
                s += p.ToString() + Environment.NewLine;
            }
            return s;
        }

        /// <summary>
        /// Sums Length times Quantity, the full stock length taken, not UsedPerLength.
        /// </summary>
        public double TotalUsed
        {
            get 
            {
                double total = 0.0d;
                foreach (IPartSolution s in _solutions)
                {
                    total += s.Quantity * s.Length;
                }
                return total;
            }
        }
    }
}
