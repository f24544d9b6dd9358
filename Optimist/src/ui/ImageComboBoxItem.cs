/*
 * Wraps one cut_type value as a combo box entry. ToString returns an empty string, so any text
 * display of an item shows nothing. Clone makes a new item with the same cut type.
 */
namespace Optimist.ui
{
    using System;
    using System.ComponentModel;
    using OptimistCore;

    [Serializable()]
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    internal sealed class ImageComboBoxItem
    {
        private cut_type m_iCutType;

        internal ImageComboBoxItem()
        {
        }

        internal ImageComboBoxItem(cut_type iCutType)
        {
            this.CutType = iCutType;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal cut_type CutType { get => m_iCutType; set => m_iCutType = value; }

        public override string ToString()
        {
            return string.Empty;
        }

        internal object Clone()
        {
            return new ImageComboBoxItem(this.CutType);
        }
    }
}
