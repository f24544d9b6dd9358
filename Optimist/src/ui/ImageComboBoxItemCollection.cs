/*
 * Presents an ImageComboBox's items as an IList without storing any items itself. Every read and
 * write is forwarded to a ComboBox method on the owner given to the constructor, so Count,
 * indexing and enumeration follow the owner's current state. Adding means inserting at the current
 * Count. Searching and removing by value throw NotSupportedException, while removal by index
 * works.
 */
namespace Optimist.ui
{
    using System.Collections;
    using System.ComponentModel;

    internal sealed class ImageComboBoxItemCollection : IList
    {
        private ImageComboBox owner;

        internal ImageComboBoxItemCollection(ImageComboBox owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Copies items in enumeration order, starting at index. Array.SetValue throws partway
        /// through if the array runs out of room.
        /// </summary>
        void ICollection.CopyTo(System.Array array, int index)
        {
            IEnumerator e = this.GetEnumerator();
            while (e.MoveNext())
            {
                array.SetValue(e.Current, index++);
            }
        }

        #region IList Members

        bool ICollection.IsSynchronized
        {
            get
            {
                return false;
            }
        }

        object ICollection.SyncRoot
        {
            get
            {
                // The collection itself serves as the lock object. IsSynchronized is false, so
                // callers must lock on it themselves.
                return this;
            }
        }

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }

            set
            {
                // The cast throws InvalidCastException for a value that is not an
                // ImageComboBoxItem.
                this[index] = (ImageComboBoxItem)value;
            }
        }

        bool IList.Contains(object item)
        {
            throw new System.NotSupportedException();
        }

        int IList.Add(object item)
        {
            return this.Add((ImageComboBoxItem)item);
        }

        bool IList.IsFixedSize
        {
            get
            {
                return false;
            }
        }

        int IList.IndexOf(object item)
        {
            throw new System.NotSupportedException();
        }

        void IList.Insert(int index, object item)
        {
            this.Insert(index, (ImageComboBoxItem)item);
        }

        void IList.Remove(object item)
        {
            throw new System.NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        #endregion

        #region ICollection Members

        [Browsable(false)]
        internal ImageComboBoxItem this[int index]
        {
            get
            {
                return owner.ComboBoxGetElement(index);
            }

            set
            {
                owner.ComboBoxSetElement(index, value);
            }
        }

        public int Count
        {
            get
            {
                return owner.ComboBoxGetItemCount();
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return owner.ComboBoxGetEnumerator();
        }

        #endregion

        public bool Contains(object item)
        {
            throw new System.NotSupportedException();
        }

        public int IndexOf(object item)
        {
            throw new System.NotSupportedException();
        }

        public void Remove(ImageComboBoxItem item)
        {
            throw new System.NotSupportedException();
        }

        internal void Insert(int index, ImageComboBoxItem item)
        {
            owner.ComboBoxInsertItem(index, item);
        }

        internal int Add(ImageComboBoxItem item)
        {
            // Appends by inserting at the position equal to Count. The return value is whatever
            // the owner's insert reports.
            return owner.ComboBoxInsertItem(Count, item);
        }

        internal void AddRange(ImageComboBoxItem[] items)
        {
            IEnumerator e = items.GetEnumerator();
            while (e.MoveNext())
            {
                // Count is read again on every pass, so each item goes after the one just added
                // and the array's order is kept. A null array makes GetEnumerator throw before
                // anything is added.
                owner.ComboBoxInsertItem(Count, (ImageComboBoxItem)e.Current);
            }
        }

        public void Clear()
        {
            owner.ComboBoxClear();
        }

        public void RemoveAt(int index)
        {
            owner.ComboBoxRemoveItemAt(index);
        }
    }
}
