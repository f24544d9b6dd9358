using System;
using System.Collections.ObjectModel;

namespace Optimist.Class.Project
{
    /// <summary>
    /// The jobs of a project. Collection&lt;T&gt; is also a non-generic IList, so the list can be
    /// bound as a ListBox DataSource. Every change of the list bumps StateId and raises Changed.
    /// </summary>
    [Serializable]
    public class JobCollection : Collection<IJob>, IJobCollection
    {
        public event EventHandler Changed;

        public int StateId { get; private set; }

        protected override void InsertItem(int index, IJob item)
        {
            base.InsertItem(index, item);
            NotifyChanged();
        }

        protected override void SetItem(int index, IJob item)
        {
            base.SetItem(index, item);
            NotifyChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            NotifyChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            NotifyChanged();
        }

        private void NotifyChanged()
        {
            StateId++;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
