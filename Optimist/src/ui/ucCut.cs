/*
 * A WinForms user control that shows two owner-drawn image combo boxes side by side, each listing
 * the same nine cut types, and turns the pair of selections into one image through
 * CutImages.GetImage. The constructor builds the child controls, then fills both lists and selects
 * an entry in each. A selection change in either box is re-raised as CutChanged with this control
 * as sender, so subscribers see one source. Resizing splits the width between the boxes, and the
 * Leave handlers decide whether focus stays inside the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optimist.Properties;

namespace Optimist.ui
{
    /// <summary>
    /// Control for editing cuts.
    /// </summary>
    internal class ucCut: UserControl
    {
        // Required designer variable
        private IContainer components;
        /// <summary>
        /// ImageComboBoxes.
        /// </summary>
        private ImageComboBox imageComboBox1;
        private ImageComboBox imageComboBox2;
        /// <summary>
        /// Event for other classes to handle cut changed event.
        /// </summary>
        internal event EventHandler CutChanged;

            /// <summary>
        /// Constructor.
        /// </summary>
        internal ucCut()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the combo boxes it fills are created
            // there.
            VulCombos(0);
        }

        /// <summary>
        /// Fills the combos with data.
        /// </summary>
        private void VulCombos(int p)
        {
            // Each box gets its own ImageComboBoxItem instances in the same order, so a given
            // index means the same cut type in both lists.
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Meten));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.DubbeleMeten));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Misoogd));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.DubbeleMisoogd));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.GeheleMisoogd));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.WarenHeerenBentheuvel));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Bentheuvel));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Terminsleuten));
            imageComboBox1.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Laagwaterbaas));

            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Meten));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.DubbeleMeten));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Misoogd));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.DubbeleMisoogd));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.GeheleMisoogd));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.WarenHeerenBentheuvel));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Bentheuvel));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Terminsleuten));
            imageComboBox2.Items.Add(new ImageComboBoxItem(OptimistCore.cut_type.Laagwaterbaas));
            // Index 2 is the third item added, Misoogd, in both boxes. Setting SelectedIndex
            // raises SelectedIndexChanged, but during construction no CutChanged subscriber can be
            // attached yet.
            imageComboBox1.SelectedIndex = 2;
            imageComboBox2.SelectedIndex = 2;
        }

        /// <summary>
        /// Event handler for ucCut.
        /// </summary>
        private void ucCut_Resize(object sender, EventArgs e)
        {
            // Integer division gives the left box the smaller half on odd widths. For a client
            // width of 241, the left box gets 120, and the right box starts at x=120 with width
            // 121, so together they fill the width exactly.
            imageComboBox1.Width = this.ClientRectangle.Width / 2;
            imageComboBox2.Left = imageComboBox1.Width;
            imageComboBox2.Width = this.ClientRectangle.Width - imageComboBox1.Width;
        }

        /// <summary>
        /// Event handler for ImageComboBox2 lost focus.
        /// </summary>
        private void imageComboBox2_Leave(object sender, EventArgs e)
        {
            // If the parent's active control is no longer this control, focus has left the whole
            // control, and the base leave handling runs. The parent must implement
            // IContainerControl, or the cast throws.
            if (((IContainerControl)this.Parent).ActiveControl != this)
            {
                base.OnLeave(e);
                return;
            }
            // Focus is still inside this control. Moving to the sibling box is allowed; otherwise
            // focus is pulled back to imageComboBox2.
            if (this.ActiveControl != null && this.ActiveControl != imageComboBox1)
            {
                imageComboBox2.Focus();
            }
        }

        /// <summary>
        /// Event handler for ImageComboBox1 lost focus.
        /// </summary>
        private void imageComboBox1_Leave(object sender, EventArgs e)
        {
            // Mirror of imageComboBox2_Leave, with the two boxes swapped.
            if (((IContainerControl)this.Parent).ActiveControl != this)
            {
                base.OnLeave(e);
                return;
            }
            if (this.ActiveControl != null && this.ActiveControl != imageComboBox2)
            {
                imageComboBox1.Focus();
            }
        }

        /// <summary>
        /// Event handler that reacts on gotfocus.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        /// <summary>
        /// Event handler that reacts on lostfocus.
        /// </summary>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
        }

        /// <summary>
        /// Get the image displayed for this user control.
        /// </summary>
        internal Image GetImage()
        {
            // The left box supplies the first cut type and the right box the second. Both boxes
            // need a selected item, or the cast result is null and the CutType access throws.
            return CutImages.GetImage(
                ((ImageComboBoxItem)imageComboBox1.SelectedItem).CutType,
                ((ImageComboBoxItem)imageComboBox2.SelectedItem).CutType);
        }

        /// <summary>
        /// CutChanged Handler for ImageComboBox1
        /// </summary>
        private void imageComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "cascade" the event to our subscribers
            if (CutChanged != null)
                CutChanged(this, e);
        }

        /// <summary>
        /// CutChanged Handler for ImageComboBox2
        /// </summary>
        private void imageComboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "cascade" the event to our subscribers
            if (CutChanged != null)
                CutChanged(this, e);
        }

        /// <summary>
        /// Property used to set and get left comboboxs's value.
        /// </summary>
        internal OptimistCore.cut_type CutLeft
        {
            get
            {
                return ((ImageComboBoxItem)imageComboBox1.SelectedItem).CutType;
            }
            set
            {
                // Selects the first item whose cut type matches. If none matches, the current
                // selection is kept. An actual change of selection raises SelectedIndexChanged and
                // therefore CutChanged.
                foreach (ImageComboBoxItem item in imageComboBox1.Items)
                {
                    if (item.CutType == value)
                    {
                        imageComboBox1.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Property used to set and get right comboboxs's value.
        /// </summary>
        internal OptimistCore.cut_type CutRight
        {
            get
            {
                return ((ImageComboBoxItem)imageComboBox2.SelectedItem).CutType;
            }
            set
            {
                // Same search as CutLeft, applied to the right-hand box.
                foreach (ImageComboBoxItem item in imageComboBox2.Items)
                {
                    if (item.CutType == value)
                    {
                        imageComboBox2.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears the eventhandlers.
        /// </summary>
        internal void ClearCutChangedHandlers()
        {
            // Unsubscribes every delegate currently attached, one at a time, leaving CutChanged
            // null. GetInvocationList returns a new array, so removing handlers inside the loop
            // does not disturb the iteration.
            if (CutChanged != null)
            {
                if (CutChanged.GetInvocationList() != null)
                {
                    foreach (var d in CutChanged.GetInvocationList())
                    {
                        this.CutChanged -= (EventHandler)d;
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose call (disposing true), not
            // when called from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates both boxes as owner-drawn drop-down lists with 20-pixel items, places them at
        /// x=0 and x=120 in a 240-wide control, and wires their selection and leave handlers. Only
        /// the left box is right-to-left. Layout is suspended while the boxes are added.
        /// ucCut_Resize later recomputes their positions from the actual width.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageComboBox2 = new ImageComboBox();
            this.imageComboBox1 = new ImageComboBox();
            this.SuspendLayout();
            // 
            // imageComboBox2
            // 
            this.imageComboBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.imageComboBox2.DropDownHeight = 200;
            this.imageComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageComboBox2.FormattingEnabled = true;
            this.imageComboBox2.IntegralHeight = false;
            this.imageComboBox2.ItemHeight = 20;
            this.imageComboBox2.Location = new System.Drawing.Point(120, 0);
            this.imageComboBox2.Name = "imageComboBox2";
            this.imageComboBox2.Size = new System.Drawing.Size(120, 26);
            this.imageComboBox2.TabIndex = 1;
            this.imageComboBox2.SelectedIndexChanged += new System.EventHandler(this.imageComboBox2_SelectedIndexChanged);
            this.imageComboBox2.Leave += new System.EventHandler(this.imageComboBox2_Leave);
            // 
            // imageComboBox1
            // 
            this.imageComboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.imageComboBox1.DropDownHeight = 200;
            this.imageComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageComboBox1.FormattingEnabled = true;
            this.imageComboBox1.IntegralHeight = false;
            this.imageComboBox1.ItemHeight = 20;
            this.imageComboBox1.Location = new System.Drawing.Point(0, 0);
            this.imageComboBox1.Name = "imageComboBox1";
            this.imageComboBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.imageComboBox1.Size = new System.Drawing.Size(120, 26);
            this.imageComboBox1.TabIndex = 0;
            this.imageComboBox1.SelectedIndexChanged += new System.EventHandler(this.imageComboBox1_SelectedIndexChanged);
            this.imageComboBox1.Leave += new System.EventHandler(this.imageComboBox1_Leave);
            // 
            // ucCut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.Controls.Add(this.imageComboBox2);
            this.Controls.Add(this.imageComboBox1);
            this.Name = "ucCut";
            this.Size = new System.Drawing.Size(240, 21);
            this.Resize += new System.EventHandler(this.ucCut_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
