/*
 * A bar with a length and quantity that sorts by length, can be copied, and raises a
 * property-change notification only when a setter gets a value different from the stored one.
 */
using System;
using System.ComponentModel;

namespace Optimist.Class.Project
{
    public class RestBar : OptimistCore.IOptimizeTarget, IComparable<OptimistCore.IOptimizeTarget>, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        #region IComparable<IOptimizeTarget> メンバ

        public int CompareTo(OptimistCore.IOptimizeTarget other)
        {
            // Compares by Length alone, so two bars of equal length compare as 0 whatever their
            // quantities.
            return this.Length.CompareTo(other.Length);
        }

        #endregion

        #region IOptimizeTarget メンバ
        private int m_iQuantity;
        public System.Int32 Quantity
        {
            get
            {
                return this.m_iQuantity;
            }
            set
            {
                // Skipping equal values means assigning the same quantity raises no event.
                if (this.m_iQuantity != value)
                {
                    this.m_iQuantity = value;
                    this.NotifyChanged("Quantity");
                }
            }
        }
        #endregion

        #region IOptimizeTarget メンバ
        private double m_dLength;
        public System.Double Length
        {
            get
            {
                return this.m_dLength;
            }
            set
            {
                if (this.m_dLength != value)
                {
                    this.m_dLength = value;
                    this.NotifyChanged("Length");
                }
            }
        }
        #endregion

        /// <summary>
        /// Does nothing when no listener is attached.
        /// </summary>
        private void NotifyChanged(string p)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(p));
        }

        /// <summary>
        /// Copies only Length and Quantity, so the copy starts with UnlimitedStock false and no
        /// event subscribers.
        /// </summary>
        public OptimistCore.IOptimizeTarget CreateCopy()
        {
            return new RestBar()
            {
                Length = this.Length,
                Quantity = this.Quantity,
            };
        }

        /// <summary>
        /// Unlike Length and Quantity, setting this raises no change notification.
        /// </summary>
        public bool UnlimitedStock { get; set; }
    }
}
