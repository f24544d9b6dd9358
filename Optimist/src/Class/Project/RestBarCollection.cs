using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using OptimistCore;

namespace Optimist.Class.Project
{
    /// <summary>
    /// Change-tracked list of leftover bars, like PartCollection: PropertyChanged is raised on
    /// every Add and Clear and on every property change of a contained bar.
    /// </summary>
    [Serializable]
    public class RestBarCollection : IOptimizeTargetCollection
    {
        private readonly List<IOptimizeTarget> _bars = new List<IOptimizeTarget>();

        public event PropertyChangedEventHandler PropertyChanged;

        public void Add(IOptimizeTarget item)
        {
            _bars.Add(item);
            if (item is INotifyPropertyChanged)
            {
                ((INotifyPropertyChanged)item).PropertyChanged += Bar_PropertyChanged;
            }

            NotifyChanged("List");
        }

        /// <summary>
        /// The rest grid clears the list and adds the same bars again, so the bars are
        /// unsubscribed here to keep one notice per change.
        /// </summary>
        public void Clear()
        {
            foreach (IOptimizeTarget bar in _bars)
            {
                if (bar is INotifyPropertyChanged)
                {
                    ((INotifyPropertyChanged)bar).PropertyChanged -= Bar_PropertyChanged;
                }
            }

            _bars.Clear();
            NotifyChanged("List");
        }

        public int Count
        {
            get { return _bars.Count; }
        }

        public void Sort(Comparison<IOptimizeTarget> comparison)
        {
            _bars.Sort(comparison);
        }

        public IEnumerator<IOptimizeTarget> GetEnumerator()
        {
            return _bars.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _bars.GetEnumerator();
        }

        private void Bar_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyChanged("RestBars");
        }

        private void NotifyChanged(string p)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p));
        }
    }
}
