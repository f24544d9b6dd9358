/*
 * Collects the optimizer's solutions for a job into cut lists keyed by stock length, with key 0
 * shared by all rest-stock solutions. AddSolution creates a CutList for the first solution of each
 * key and appends later ones to it. CutLists, UsedTradeLengths and TotalUsed read the result, and
 * Clear empties it.
 */
using System;
using System.Collections.Generic;
using OptimistCore;

namespace Optimist.Class.Project
{
    public class JobOptimization : IJobOptimization, IOptimizationResultStore
    {
        /// <summary>
        /// Maps stock length to its cut list; rest stock uses key 0.0.
        /// </summary>
        private Dictionary<double, IPartCutList> _keyedCutlists = new Dictionary<double,IPartCutList>();
        private List<IPartCutList> _cutlists;
        public JobOptimization ()
	    {
            
	    }


       private List<IPartCutList> CreateCutLists(Dictionary<double, IPartCutList> keyedCutlists)
        {
            List<IPartCutList> list = new List<IPartCutList>();
            foreach (IPartCutList cutList in keyedCutlists.Values)
            {
                list.Add(cutList);
            }
            return list;
        }        

        /// <summary>
        /// Keeps the keys whose first solution is not rest stock, so key 0 is left out, and returns
        /// them in ascending order.
        /// </summary>
        public IEnumerable<double> UsedTradeLengths
        {
            get
            {
                List<double> tl = new List<double>();
                foreach (double key in _keyedCutlists.Keys)
                {
                    if (_keyedCutlists[key].Solutions.Count > 0 && _keyedCutlists[key].Solutions[0].IsFromReststock == false)
                    {
                        tl.Add(key);
                    }
                }
                tl.Sort();
                return tl;
            }
        }

        public string Log
        {
            get;
            set;
        }

        /// <summary>
        /// Built once from the dictionary and cached; a cut list added for a new key after the
        /// first read is missing from the cached list until Clear resets it.
        /// </summary>
        public List<IPartCutList> CutLists
        {
            get 
            {
                if (_cutlists == null)
                {
                    _cutlists = CreateCutLists(_keyedCutlists);
                }
                return _cutlists;
            }
        }

        public void Clear()
        {
            this._keyedCutlists.Clear();
            _cutlists = null;
        }

        public void AddSolution(ISolution sol)
        {
            IPartCutList cutList = null;
            // A key is new when the solution is rest stock and key 0 is absent, or when it is not
            // rest stock and its length is absent; a first solution of length 6000 creates the
            // 6000 list, and a second one of 6000 joins it.
            if ((sol.IsFromReststock && !this._keyedCutlists.ContainsKey(0.0d)) || (!sol.IsFromReststock && !this._keyedCutlists.ContainsKey(sol.Length)))
            {
                double key = 0;
                if(!sol.IsFromReststock)
                    key = sol.Length;
                // CutList wraps the first solution itself, so only the else branch creates a
                // PartSolution here.
                cutList = new CutList(sol);
                this._keyedCutlists.Add(key, cutList);
            }
            else
            {
                if (sol.IsFromReststock)
                    cutList = this._keyedCutlists[0.0d];
                else
                    cutList = this._keyedCutlists[sol.Length];
                cutList.Solutions.Add(new PartSolution(sol));
            }
        }

        /// <summary>
        /// Sums each cut list's TotalUsed through the cached CutLists.
        /// </summary>
        public double TotalUsed
        {
            get 
            {
                double total = 0.0d;
                foreach (IPartCutList pcl in this.CutLists)
                    total += pcl.TotalUsed;
                return total;
            }
        }
    }
}
