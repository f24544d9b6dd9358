/*
 * A one-row WinForms editor for a single part: quantity, length, left and right cut types, and a
 * tag, each in its own child editor. The Piece property loads a part into the editors, or reads
 * the editor values back into it. Each editor's change handler writes its one value into the held
 * part. If the row was blank, the handler first creates a part through PartFactory, then raises
 * Changed and afterwards EmptyChanged. Up and Down keys raise Changeline with a column number that
 * Focus(column) accepts. WndProc draws grid lines at the same offsets the Get…Width methods
 * report.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optimist.Class;
using OptimistCore;
using Optimist.Class.Factory;

namespace Optimist.ui {
    /// <summary>
    /// down is true for the Down arrow and false for Up. column uses Focus's numbering: 0 is
    /// quantity, 1 is length and 3 is tag. The cut editor has no KeyUp handler here, so column 2 is
    /// never sent.
    /// </summary>
    public delegate void Changeline(
        ucPieceLine sender,
        bool down, 
        int column);

    public class ucPieceLine : UserControl {
        public int Index { get; set; }

        /// <summary>
        /// Pixel gap between a column's separator line and the editor to its right. The drawing
        /// code and the width methods both subtract it, so they stay aligned.
        /// </summary>
        private const int _leftMargin = 4;
        /// <summary>
        /// The part being edited. It is null while the row is blank, until an edit or the Piece
        /// setter supplies one.
        /// </summary>
        private IPart _piece;
        /// <summary>
        /// True only while the Piece setter blanks the editors. The text handlers then return at
        /// once.
        /// </summary>
        private bool _clearing;
        private optNumericTextBox txtQty;
        private optNumericTextBox txtLength;
        private optTextBox txtTag;
        private CutTextBox txtCut;
        private Changeline _changeline;
        public event Changeline Changeline {
            add { _changeline += value; }
            remove { _changeline -= value; }
        }
        private EventHandler _emptyChanged;
        public event EventHandler EmptyChanged {
            add { _emptyChanged += value; }
            remove { _emptyChanged -= value; }
        }
        private EventHandler _changed;
        public event EventHandler Changed {
            add { _changed += value; }
            remove { _changed -= value; }
        }

        public ucPieceLine() {
            InitializeComponent();
        }

        public ucPieceLine(IPart piece) {
            InitializeComponent();
            Piece = piece;
        }

        #region Draw lines

        /// <summary>
        /// The lines are drawn after the base class has handled WM_PAINT, so they sit on top of the
        /// painted background. The Graphics comes from CreateGraphics and is disposed at the end of
        /// each pass.
        /// </summary>
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);

            switch (m.Msg) {
                case 0xF: //WM_PAINT:
                    Graphics g = CreateGraphics();
                    g.DrawLine(
                        Pens.Gray, 
                        0, 
                        Height - 1, 
                        Width - 1, 
                        Height - 1);
                    g.DrawLine(
                        Pens.Gray,
                        0, 
                        0, 
                        0,
                        Height - 1);

                    // Column separators sit _leftMargin left of each editor. With the designer
                    // layout they fall at x = 47-4 = 43, 116-4 = 112 (cut) and 268-4 = 264 (tag).
                    g.DrawLine(
                        Pens.Gray,
                        txtLength.Left - _leftMargin,
                        0,
                        txtLength.Left - _leftMargin,
                        Height - 1);
                    g.DrawLine(
                        Pens.Gray,
                        txtCut.Left - _leftMargin,
                        0,
                        txtCut.Left - _leftMargin,
                        Height - 1);
                    g.DrawLine(
                        Pens.Gray,
                        txtTag.Left - _leftMargin,
                        0,
                        txtTag.Left - _leftMargin,
                        Height - 1);
                    // The right edge uses ClientSize.Width - 2, not Width - 1 as the bottom line
                    // does.
                    g.DrawLine(
                        Pens.Gray,
                        ClientSize.Width - 2,
                        0,
                        ClientSize.Width - 2,
                        Height - 1);                    
                    g.Dispose();
                    break;
            }
        }

        #endregion

        #region Properties

        internal IPart Piece {
            // Before returning, the getter copies every editor value into the part, with quantity
            // truncated to int. It returns null for a blank row and creates no part.
            get {
                if (_piece != null) {
                    _piece.Quantity = (int)txtQty.Value;
                    _piece.Length = txtLength.Value;
                    _piece.CutLeft.Type = txtCut.GetLeftCutValue();
                    _piece.CutRight.Type = txtCut.GetRightCutValue();
                    _piece.Tag = txtTag.Text;
                }
                return _piece;
            }
            set {
                // _piece is assigned before the editors are filled. When the TextChanged handlers
                // fire, they then compare against the new piece, find no difference and raise no
                // Changed. While a null piece clears the editors they are kept out, so they create
                // no new part.
                _piece = value;
                if (value != null) {
                    txtQty.Value = value.Quantity;
                    txtLength.Value = value.Length;
                    txtCut.SetCutValue(value.CutLeft.Type, value.CutRight.Type);
                    txtTag.Text = value.Tag;
                } else {
                    _clearing = true;
                    txtQty.Value = 0;
                    txtLength.Value = 0;
                    // Both cut sides are reset to ct90 because IsEmpty counts a row as blank only
                    // with ct90 on both sides.
                    txtCut.SetCutValue(cut_type.ct90, cut_type.ct90);
                    txtTag.Text = "";
                    _clearing = false;
                }
            }
        }

        /// <summary>
        /// Only the length editor follows this setting. The quantity editor keeps its own integer
        /// setup.
        /// </summary>
        public int Precision {
            get { return txtLength.Precision; }
            set { txtLength.Precision = value; }
        }

        /// <summary>
        /// Must be set before a user types into a blank row, because every change handler calls
        /// CreatePart when _piece is null.
        /// </summary>
        public IPartFactory PartFactory { get; set; }

        #endregion

        #region Get control width

        /// <summary>
        /// Example with the designer layout: the quantity column spans 0 to the first separator, so
        /// 47 - 4 = 43.
        /// </summary>
        internal int GetQtyWidth() {
            return txtLength.Left - _leftMargin;
        }

        /// <summary>
        /// Both ends are shifted by the same margin, so this equals the distance between two
        /// separators: 116 - 47 = 69.
        /// </summary>
        internal int GetLengthWidth() {
            return txtCut.Left - txtLength.Left;
        }

        internal int GetCutWidth() {
            return txtTag.Left - txtCut.Left;
        }

        internal int GetLabelWidth() {
            // The last column runs from the tag separator to the control's edge. At Width 400: 400
            // - 268 + 4 - 1 = 135.
            return Width - txtTag.Left + _leftMargin - 1;
        }

        #endregion

        internal bool IsEmpty {
            // This reads the editors' text, not _piece. A row that holds a part still counts as
            // empty while every box is blank and both cuts are ct90.
            get {
                return string.IsNullOrEmpty(txtQty.Text) &&
                    string.IsNullOrEmpty(txtLength.Text) &&
                    string.IsNullOrEmpty(txtTag.Text) &&
                    txtCut.GetRightCutValue() == cut_type.ct90 &&
                    txtCut.GetLeftCutValue() == cut_type.ct90;
            }
        }

        internal void Focus(int column) {
            // Any number other than 1, 2 or 3, including 0 and negatives, moves focus to the
            // quantity editor.
            switch (column) {
                case 1:
                    txtLength.Focus();
                    break;
                case 2:
                    txtCut.Focus();
                    break;
                case 3:
                    txtTag.Focus();
                    break;
                default:
                    txtQty.Focus();
                    break;
            }
        }

        #region Events 

        private void txtQty_TextChanged(object sender, EventArgs e) {
            if (_clearing) {
                return;
            }
            // updateParent is computed before the part is created, so the first edit on a blank
            // row always raises Changed. Example: typing "3" into a blank row creates the part,
            // sets Quantity to 3, raises Changed and then EmptyChanged.
            bool updateParent = (
                (_piece == null) || (_piece.Quantity != (int)txtQty.Value));
            bool emptyChanged = false;
            if (_piece == null) {
                // The factory part is kept in _piece, so later edits and the Piece getter act on
                // this same object.
                _piece = PartFactory.CreatePart();
                emptyChanged = true;
            }
            if (updateParent) {
                _piece.Quantity = (int)txtQty.Value;
                if (_changed != null) {
                    _changed(this, e);
                }
            }
            // EmptyChanged fires only on the edit that turns a blank row into one holding a part,
            // and always after Changed.
            if (emptyChanged && (_emptyChanged != null)) {
                _emptyChanged(this, e);
            }
        }

        private void txtLength_TextChanged(object sender, EventArgs e) {
            if (_clearing) {
                return;
            }
            // Same sequence as the quantity handler, but the editor's Value is compared and stored
            // without an int cast.
            bool updateParent = (
                (_piece == null) || (_piece.Length != txtLength.Value));
            bool emptyChanged = false;
            if (_piece == null) {
                _piece = PartFactory.CreatePart();
                emptyChanged = true;
            }
            if (updateParent) {
                _piece.Length = txtLength.Value;
                if (_changed != null) {
                    _changed(this, e);
                }
            }
            if (emptyChanged && (_emptyChanged != null)) {
                _emptyChanged(this, e);
            }
        }

        private void txtTag_TextChanged(object sender, EventArgs e) {
            if (_clearing) {
                return;
            }
            bool updateParent = (
                (_piece == null) || (_piece.Tag != txtTag.Text));
            bool emptyChanged = false;
            if (_piece == null) {
                _piece = PartFactory.CreatePart();
                emptyChanged = true;
            }
            if (updateParent) {
                _piece.Tag = txtTag.Text;
                if (_changed != null) {
                    _changed(this, e);
                }
            }
            if (emptyChanged && (_emptyChanged != null)) {
                _emptyChanged(this, e);
            }
        }

        private void txtCut_Changed(object sender, EventArgs e) {
            // A change on either side counts, and both sides are then rewritten together. The
            // part's left and right cut values therefore never lag the editor.
            bool updateParent = (
                (_piece == null) || 
                (_piece.CutLeft.Type != txtCut.GetLeftCutValue()) ||
                (_piece.CutRight.Type != txtCut.GetRightCutValue()));
            bool emptyChanged = false;
            if (_piece == null) {
                _piece = PartFactory.CreatePart();
                emptyChanged = true;
            }
            if (updateParent) {
                _piece.CutLeft.Type = txtCut.GetLeftCutValue();
                _piece.CutRight.Type = txtCut.GetRightCutValue();
                if (_changed != null) {
                    _changed(this, e);
                }
            }
            if (emptyChanged && (_emptyChanged != null)) {
                _emptyChanged(this, e);
            }
        }

        #endregion
        #region Keys events

        private void txtQty_KeyUp(object sender, KeyEventArgs e) {
            // The arrow key is marked handled only when a Changeline subscriber exists. With no
            // subscriber, the key is left to the text box.
            if (((e.KeyCode == Keys.Down) ||
                (e.KeyCode == Keys.Up)) &&
                (_changeline != null)) {
                _changeline(
                    this,
                    e.KeyCode == Keys.Down, 
                    0);
                e.Handled = true;
            }
        }

        private void txtLength_KeyUp(object sender, KeyEventArgs e) {
            if (((e.KeyCode == Keys.Down) ||
                (e.KeyCode == Keys.Up)) &&
                (_changeline != null)) {
                // Column 1 matches the length case in Focus, so a parent can land on the same
                // column in the neighbouring row.
                _changeline(
                    this,
                    e.KeyCode == Keys.Down, 
                    1);
                e.Handled = true;
            }
        }
        
        private void txtTag_KeyUp(object sender, KeyEventArgs e) {
            if (((e.KeyCode == Keys.Down) ||
                (e.KeyCode == Keys.Up)) &&
                (_changeline != null)) {
                // Tag sends column 3, not 2, because column 2 is the cut editor in Focus.
                _changeline(
                    this,
                    e.KeyCode == Keys.Down, 
                    3);
                e.Handled = true;
            }
        }
        #endregion Keys events

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components;

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.txtQty = new optNumericTextBox();
            this.txtLength = new optNumericTextBox();
            this.txtTag = new optTextBox();
            this.txtCut = new CutTextBox();
            this.SuspendLayout();
            // 
            // txtQty
            // 
            this.txtQty.AllowNegative = true;
            this.txtQty.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtQty.Integer = true;
            this.txtQty.Location = new System.Drawing.Point(5, 4);
            this.txtQty.Margin = new System.Windows.Forms.Padding(0);
            this.txtQty.MaxLength = 9;
            this.txtQty.Name = "txtQty";
            this.txtQty.Precision = 2;
            this.txtQty.ShowTrailingZeros = false;
            this.txtQty.Size = new System.Drawing.Size(37, 13);
            this.txtQty.TabIndex = 0;
            this.txtQty.Value = 0;
            this.txtQty.TextChanged += new System.EventHandler(this.txtQty_TextChanged);
            this.txtQty.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtQty_KeyUp);
            // 
            // txtLength
            // 
            this.txtLength.AllowNegative = true;
            this.txtLength.BackColor = System.Drawing.SystemColors.Window;
            this.txtLength.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLength.Integer = false;
            this.txtLength.Location = new System.Drawing.Point(47, 4);
            this.txtLength.Margin = new System.Windows.Forms.Padding(0);
            this.txtLength.MaxLength = 9;
            this.txtLength.Name = "txtLength";
            this.txtLength.Precision = 4;
            this.txtLength.ShowTrailingZeros = false;
            this.txtLength.Size = new System.Drawing.Size(63, 13);
            this.txtLength.TabIndex = 1;
            this.txtLength.Value = 0;
            this.txtLength.TextChanged += new System.EventHandler(this.txtLength_TextChanged);
            this.txtLength.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtLength_KeyUp);
            // 
            // txtTag
            // 
            this.txtTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTag.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtTag.Location = new System.Drawing.Point(268, 4);
            this.txtTag.Margin = new System.Windows.Forms.Padding(0);
            this.txtTag.Name = "txtTag";
            this.txtTag.Size = new System.Drawing.Size(126, 13);
            this.txtTag.TabIndex = 3;
            this.txtTag.TextChanged += new System.EventHandler(this.txtTag_TextChanged);
            this.txtTag.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtTag_KeyUp);
            // 
            // txtCut
            // 
            this.txtCut.Location = new System.Drawing.Point(116, 0);
            this.txtCut.Name = "txtCut";
            this.txtCut.Size = new System.Drawing.Size(147, 20);
            this.txtCut.TabIndex = 2;
            this.txtCut.Changed += new System.EventHandler(this.txtCut_Changed);
            // 
            // ucPieceLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.txtCut);
            this.Controls.Add(this.txtTag);
            this.Controls.Add(this.txtLength);
            this.Controls.Add(this.txtQty);
            this.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.MaximumSize = new System.Drawing.Size(2048, 21);
            this.MinimumSize = new System.Drawing.Size(379, 21);
            this.Name = "ucPieceLine";
            this.Size = new System.Drawing.Size(400, 21);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
