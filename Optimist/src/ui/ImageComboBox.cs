namespace Optimist.ui
{
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Owner-drawn ComboBox (its user sets DrawMode) that shows the picture of each item's cut. A
    /// right-to-left box holds the left end of a piece and draws the left picture against its
    /// right edge; otherwise the right picture is drawn against the left edge.
    /// </summary>
    internal class ImageComboBox : ComboBox
    {
        private ImageComboBoxItemCollection items;

        internal ImageComboBox()
        {
            items = new ImageComboBoxItemCollection(this);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal new ImageComboBoxItemCollection Items
        {
            get { return items; }
        }

        internal ImageComboBoxItem ComboBoxGetElement(int index)
        {
            return (ImageComboBoxItem)base.Items[index];
        }

        internal void ComboBoxSetElement(int index, ImageComboBoxItem value)
        {
            base.Items[index] = value;
        }

        internal int ComboBoxGetItemCount()
        {
            return base.Items.Count;
        }

        internal IEnumerator ComboBoxGetEnumerator()
        {
            return base.Items.GetEnumerator();
        }

        internal int ComboBoxInsertItem(int index, ImageComboBoxItem item)
        {
            base.Items.Insert(index, item);
            return index;
        }

        internal void ComboBoxClear()
        {
            base.Items.Clear();
        }

        internal void ComboBoxRemoveItemAt(int index)
        {
            base.Items.RemoveAt(index);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index -1 is the box itself while nothing is selected.
            if (e.Index >= 0)
            {
                bool leftEnd = RightToLeft == RightToLeft.Yes;
                OptimistCore.cut_type cut = ComboBoxGetElement(e.Index).CutType;
                using (Image image = leftEnd ? CutImages.GetLeftImage(cut) : CutImages.GetRightImage(cut))
                {
                    if (image != null)
                    {
                        int x = leftEnd ? e.Bounds.Right - image.Width : e.Bounds.Left;
                        e.Graphics.DrawImage(image, x, e.Bounds.Top + (e.Bounds.Height - image.Height) / 2, image.Width, image.Height);
                    }
                }
            }

            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
