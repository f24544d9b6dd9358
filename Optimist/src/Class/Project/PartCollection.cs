/*
 * Keeps an ordered, editable list of parts that can be used both as IPart and as IOptimizable,
 * casting each stored item between the two. Each insert or replacement subscribes the collection
 * to the item's PropertyChanged event, and each removal unsubscribes it. Edits made inside a part
 * surface as a "Parts" change, while edits to the list raise "List". Both paths increment StateId,
 * so callers can detect any change by comparing that counter. CreateCompressed builds a separate
 * collection that merges equal-comparing parts by summing their quantities.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using OptimistCore;

namespace Optimist.Class.Project
{
    [Serializable]
    public class PartCollection : IPartCollection, IOptimizableCollection
    {
        /// <summary>
        /// Backing store for both interface views; every item must also implement
        /// INotifyPropertyChanged, and IPart for IPart access, or the casts throw
        /// InvalidCastException.
        /// </summary>
        List<IOptimizable> _parts;
        /// <summary>
        /// Set by Sort just before sorting and read by IOptComparer; it stays null until Sort is
        /// first called.
        /// </summary>
        Comparison<IPart> _comparison;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Incremented on every list edit and on every property change of a stored part and never
        /// reset, so only the difference between two readings is meaningful.
        /// </summary>
        public int StateId { get; private set; }

        public PartCollection()
        {
            _parts = new List<IOptimizable>();
        }

        /// <summary>
        /// Adds the result of CreateCopy for each source part rather than the part itself; each
        /// goes through Add, so it is subscribed and StateId grows once per part.
        /// </summary>
        public PartCollection(IPartCollection source) : this()
        {
            foreach (IPart sourcePart in source)
            {
                Add(sourcePart.CreateCopy());
            }
        }

        /// <summary>
        /// Adopts the given list without copying it and subscribes to each item, but raises no
        /// notification and leaves StateId at zero.
        /// </summary>
        PartCollection(List<IOptimizable> dest)                     //Gebruikt bij CreateCompressed
        {
            _parts = dest;
            foreach (var part in _parts)
            {
                ((INotifyPropertyChanged)part).PropertyChanged +=
                    Part_PropertyChanged;
            }
        }

        /// <summary>
        /// The comparison is order-sensitive: collections match only when counts agree and the
        /// parts at each index are equal, so [A,B] and [B,A] differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is IPartCollection))
            {
                return false;
            }

            IPartCollection partToCompare;
            try
            {
                partToCompare = (IPartCollection)obj;
            }
            catch
            {
                return false;
            }

            if (partToCompare.Count != Count)
            {
                return false;
            }

            for (int idx = 0; idx < partToCompare.Count; idx++)
            {
                // The other collection's part decides equality, because its Equals is the one
                // called, with this collection's element as the argument.
                if (!partToCompare[idx].Equals(_parts[idx]))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region IPartCollection Members

        /// <summary>
        /// The part is appended before the cast, so an item lacking INotifyPropertyChanged throws
        /// only after it is already in the list.
        /// </summary>
        public void Add(IPart item)
        {
            _parts.Add(item);
            ((INotifyPropertyChanged)item).PropertyChanged += Part_PropertyChanged;

            NotifyChanged("List");
        }

        /// <summary>
        /// Unsubscribes from every part before emptying the list, so parts that are no longer held
        /// stop incrementing StateId or raising events here.
        /// </summary>
        public void Clear()
        {
            foreach (IOptimizable part in _parts)
            {
                ((INotifyPropertyChanged)part).PropertyChanged -= Part_PropertyChanged;
            }

            _parts.Clear();

            NotifyChanged("List");
        }

        public bool Contains(IPart item)
        {
            return _parts.Contains(item);
        }

        public void CopyTo(IPart[] array, int arrayIndex)
        {
            _parts.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _parts.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Unsubscribes first and notifies whether or not the item was found, so StateId increases
        /// even when this returns false.
        /// </summary>
        public bool Remove(IPart item)
        {
            ((INotifyPropertyChanged)item).PropertyChanged -= Part_PropertyChanged;
            bool result = _parts.Remove(item);

            NotifyChanged("List");

            return result;
        }
        #endregion

        #region IOptimizableCollection Members

        public void Add(IOptimizable item)
        {
            _parts.Add(item);
            ((INotifyPropertyChanged)item).PropertyChanged += Part_PropertyChanged;

            NotifyChanged("List");
        }

        public bool Contains(IOptimizable item)
        {
            return _parts.Contains(item);
        }

        public void CopyTo(IOptimizable[] array, int arrayIndex)
        {
            _parts.CopyTo(array, arrayIndex);
        }

        public bool Remove(IOptimizable item)
        {
            ((INotifyPropertyChanged)item).PropertyChanged -= Part_PropertyChanged;
            bool result = _parts.Remove(item);

            NotifyChanged("List");

            return result;
        }
        #endregion

        #region IEnumerable<IPart> Members

        public IEnumerator<IPart> GetEnumerator()
        {
            return new PartEnumerator(_parts);
        }

        #endregion

        #region IEnumerable<IOptimizable> Members

        IEnumerator<IOptimizable> IEnumerable<IOptimizable>.GetEnumerator()
        {
            return _parts.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _parts.GetEnumerator();
        }

        #endregion

        #region IPartCollection Members

        public IPart this[int index]
        {
            get
            {
                // Throws InvalidCastException if the stored IOptimizable is not also an IPart.
                return (IPart)_parts[index];
            }
            // Moves the subscription from the replaced part to the new one, so each stored slot
            // keeps exactly one handler.
            set
            {
                ((INotifyPropertyChanged)_parts[index]).PropertyChanged -= Part_PropertyChanged;
                _parts[index] = value;
                ((INotifyPropertyChanged)value).PropertyChanged += Part_PropertyChanged;

                NotifyChanged("List");
            }
        }

        #endregion

        #region IPartCollection Members

        public bool Equals(IPartCollection other)
        {
            return this.Equals((object)other);
        }

        #endregion

        #region IOptimizableCollection Members

        IOptimizable IOptimizableCollection.this[int index]
        {
            get
            {
                return _parts[index];
            }
            // Same subscription hand-over as the IPart indexer, without the IPart cast.
            set
            {
                ((INotifyPropertyChanged)_parts[index]).PropertyChanged -= Part_PropertyChanged;
                _parts[index] = value;
                ((INotifyPropertyChanged)value).PropertyChanged += Part_PropertyChanged;

                NotifyChanged("List");
            }
        }

        private bool Equals(IOptimizableCollection other)
        {
            return this.Equals((object)other);
        }

        #endregion

        public IPartCollection Compressed()
        {
            return CreateCompressed();
        }

        /// <summary>
        /// Sorts a copy of the list with each item's IComparable&lt;IOptimizable&gt;, leaving this
        /// collection's order untouched. It then walks that copy from the last element, so the
        /// result comes out in descending order.
        /// </summary>
        public PartCollection CreateCompressed()
        {
            List<IOptimizable> sorted = new List<IOptimizable>(_parts);
            List<IOptimizable> compressed = new List<IOptimizable>();

            sorted.Sort((a, b) => ((IComparable<IOptimizable>)a).CompareTo(b));

            for (int idx = sorted.Count - 1; idx > -1; idx--)
            {
                IOptimizable p = sorted[idx];
                // Entries that are null, or that have zero quantity or zero length, are left out
                // of the result.
                if (p == null || p.Quantity == 0 || p.Length == 0)
                {
                    continue;
                }

                // Sorting makes equal-comparing parts adjacent, so checking only the last output
                // entry is enough. Example: sorted [X qty 2, Y qty 3] that compare equal are
                // visited Y then X, yielding one entry with quantity 5.
                if (compressed.Count > 0 && ((IComparable<IOptimizable>)p).CompareTo(compressed[compressed.Count - 1]) == 0)
                {
                    // Quantity is added to the object returned by CreateCopy, not to the entry
                    // added earlier, which may still be a part of this collection.
                    compressed[compressed.Count - 1] = compressed[compressed.Count - 1].CreateCopy();
                    compressed[compressed.Count - 1].Quantity += p.Quantity;
                }
                else
                {
                    compressed.Add(p);
                }
            }

            // The private constructor subscribes the new collection to every kept part, including
            // unmerged parts still held by this collection.
            return new PartCollection(compressed);
        }

        IOptimizableCollection IOptimizableCollection.Compressed()
        {
            return CreateCompressed();
        }

        /// <summary>
        /// Sorts in place through IOptComparer, which casts each item to IPart; sorting raises no
        /// notification and leaves StateId unchanged.
        /// </summary>
        public void Sort(Comparison<IPart> comparison)
        {
            _comparison = comparison;
            _parts.Sort(IOptComparer);
        }

        private int IOptComparer(IOptimizable o1, IOptimizable o2)
        {
            return _comparison((IPart)o1, (IPart)o2);
        }

        /// <summary>
        /// Forwards any property change of a stored part as a collection-level "Parts" change,
        /// whichever property changed.
        /// </summary>
        private void Part_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            StateId++;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("Parts"));
        }

        private void NotifyChanged(string p)
        {
            StateId++;

            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(p));
        }

        public override string ToString()
        {
            // Each part's text is followed by a space: two parts give "a b " with a trailing
            // space, and an empty collection gives "".
            string result = "";

            foreach (IOptimizable part in _parts)
            {
                result += part + " ";
            }

            return result;
        }
    }
}
