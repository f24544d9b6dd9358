/*
 * A WinForms control that edits a parts list as a column of ucPieceLine rows under four header
 * buttons, kept in step with an IPartCollection. SetInputPieces rebuilds the rows from the
 * collection and adds one trailing blank row. When a row raises EmptyChanged while the last row is
 * not empty, the sender's piece joins the collection and a new blank row is added. EndEdit writes
 * the rows back into the collection, and StartEdit reloads the rows when the collection's StateId
 * has moved past the grid's. A header click first commits edits, then sorts the collection and
 * rebuilds the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Optimist.Class;
using Optimist.Class.Project;
using Optimist.Class.Factory;
using Optimist;
using Gettext.Cs;

namespace Optimist.ui
{
    public class ucPieceGrid : UserControl
    {
        /// <summary>
        /// Lets DoGeneratedTranslation run once, although both the constructor and OnLoad call it.
        /// </summary>
        private bool _isTranslated;

        /// <summary>
        /// Rows in display order; each row's Index equals its position here, which oLine_Changeline
        /// and PiecesChanged rely on.
        /// </summary>
        private List<ucPieceLine> m_lstLines = new List<ucPieceLine>();
        /// <summary>
        /// Null until SetInputPieces runs; EndEdit returns early on null, but StartEdit, Sort and
        /// oLine_EmptyChanged need it set.
        /// </summary>
        private IPartCollection m_colInputPieces;
        private int _precision;
        private IPartFactory _partFactory;
        /// <summary>
        /// _sortCol, _sortDescending and _isSorted together decide whether the next header click
        /// flips the direction or starts again descending.
        /// </summary>
        private ucPieceGrid.sortColumn _sortCol;
        private bool _sortDescending = true;
        private bool _isSorted;
        /// <summary>
        /// StateId of the collection as of the grid's last sync; StartEdit compares it with the
        /// collection's current value.
        /// </summary>
        private int _stateId;
        private System.ComponentModel.IContainer components;
        private Button btnAantal;
        private Panel pnlLines;
        private Button btnLength;
        private Button btnCut;
        private Button btnLabel;
        private Panel pnlScroll;
        private Label lblState;
        protected override void OnLoad(EventArgs e)
	    {
            base.OnLoad(e);
            // Second call is a no-op when the constructor has already translated.
            DoGeneratedTranslation();
	    }
        
        void DoGeneratedTranslation()
        {
            if (_isTranslated)
            {
                return;
            }
				
				btnAantal.Text = Strings.T("Aantal");
			btnLength.Text = Strings.T("Lengte");
			btnCut.Text = Strings.T("Zaagsnedes");
			btnLabel.Text = Strings.T("Kenmerk");
			lblState.Text = Strings.T("StateId");
            _isTranslated = true;
        }

        
        /// <summary>
        /// InitializeComponent must come first so the buttons exist; SizeButtons runs before
        /// AddLine, so it measures a throwaway row because the list is still empty.
        /// </summary>
        public ucPieceGrid()
        {
            InitializeComponent();
            DoGeneratedTranslation();
            SizeButtons();
            AddLine();
        }

        /// <summary>
        /// Lays the header buttons edge to edge, each as wide as the matching column of a row, so
        /// headers line up with row columns; with no rows it measures a temporary row set to this
        /// control's client width.
        /// </summary>
        private void SizeButtons()
        {
            ucPieceLine line = null;
            if (m_lstLines.Count == 0)
            {
                line = new ucPieceLine();
                line.Width = this.ClientSize.Width;
            }
            else
            {
                line = m_lstLines[0];
            }
            btnAantal.Width = line.GetQtyWidth();
            btnLength.Left = btnAantal.Right;
            btnLength.Width = line.GetLengthWidth();
            btnCut.Left = btnLength.Right;
            btnCut.Width = line.GetCutWidth();
            btnLabel.Left = btnCut.Right;
            btnLabel.Width = line.GetLabelWidth();

        }

        /// <summary>
        /// Gives every row the scroll panel's client width, touching only rows whose width differs,
        /// and returns that width.
        /// </summary>
        private int ResizeLines()
        {
            int linewidth = LineWidth();
            if (linewidth != -1)
            {
                foreach (ucPieceLine row in m_lstLines)
                {
                    if (row.Width != linewidth)
                    {
                        row.Width = linewidth;
                    }
                }
            }
            return linewidth;
        }

        private int LineWidth()
        {
            return pnlScroll.ClientSize.Width;
        }

        private void AddLine()
        {
            ucPieceLine oLine = new ucPieceLine();
            AddLine(oLine);

        }

        /// <summary>
        /// Index is set before the row is added, so it equals its list position; each row sits at
        /// the previous row's Bottom and pnlLines grows to the new Bottom so pnlScroll can scroll
        /// it. If rows were 20 pixels high, the third row gets Index 2, Top 40, and the panel
        /// becomes 60 high.
        /// </summary>
        private void AddLine(ucPieceLine oLine)
        {
            // Factory and precision are copied here so rows added after those setters ran still
            // match.
            oLine.PartFactory = PartFactory;
            oLine.Index = m_lstLines.Count;
            m_lstLines.Add(oLine);
            this.pnlLines.Controls.Add(oLine);
            oLine.Precision = Precision;
            oLine.Left = 0;
            if (oLine.Index == 0)
            {
                oLine.Top = 0;
            }
            else
            {
                
                oLine.Top = m_lstLines[oLine.Index - 1].Bottom;
            }
            oLine.Changeline += new Optimist.ui.Changeline(oLine_Changeline);
            oLine.Changed += new EventHandler(oLine_Changed);
            oLine.Width = LineWidth();
            pnlLines.Height = oLine.Bottom;
            oLine.EmptyChanged += new EventHandler(oLine_EmptyChanged);

        }

        /// <summary>
        /// Any edit means the rows may no longer be in sorted order, so the next header click
        /// starts again descending.
        /// </summary>
        void oLine_Changed(object sender, EventArgs e)
        {
            _isSorted = false;
        }
        
        private void AddLine(IPart piece)
        {
            ucPieceLine oLine = new ucPieceLine(piece);
            AddLine(oLine);
        }

        private int StateId 
        {
            get 
            { 
                return _stateId;
            }
            set
            {
                _stateId = value;
                this.lblState.Text = "StateId = " + _stateId.ToString();
            }
        }
        
        /// <summary>
        /// The sender's piece is added to the collection and a fresh blank row is appended, so
        /// there is always an empty row to type into.
        /// </summary>
        void oLine_EmptyChanged(object sender, EventArgs e)
        {
            if (m_lstLines.Count>0 && !m_lstLines[m_lstLines.Count-1].IsEmpty)
            {
                ucPieceLine line = (ucPieceLine)sender;
                m_colInputPieces.Add(line.Piece);
                AddLine();
            }
        }

        /// <summary>
        /// Moves focus to the same column on the adjacent row; moves past the first or last row are
        /// ignored.
        /// </summary>
        private void oLine_Changeline(ucPieceLine sender, bool down, int column)
        {
            if (down && sender.Index < m_lstLines.Count - 1)
            {
                m_lstLines[sender.Index + 1].Focus(column);
            }

            if (!down && sender.Index > 0)
            {
                m_lstLines[sender.Index - 1].Focus(column);
            }
        }

        /// <summary>
        /// Refits rows and headers to the new width; pnlLines is kept one pixel narrower than the
        /// client area, and when a horizontal scroll bar shows, pnlScroll is made taller by the
        /// bar's height. Suspend/ResumeLayout batches these changes.
        /// </summary>
        private void pnlScroll_ClientSizeChanged(object sender, EventArgs e)
        {
            pnlScroll.SuspendLayout();
            ResizeLines();
            SizeButtons();
            pnlLines.Width = pnlScroll.ClientRectangle.Width-1;
            if (pnlScroll.HorizontalScroll.Visible)
            {
                pnlScroll.Height = this.ClientRectangle.Height - pnlScroll.Top + SystemInformation.HorizontalScrollBarHeight;
            }
            else
            {
                pnlScroll.Height = this.ClientRectangle.Height - pnlScroll.Top;
            }
            pnlScroll.ResumeLayout();
        }

        /// <summary>
        /// The setter pushes the factory to every existing row.
        /// </summary>
        public IPartFactory PartFactory
        {
            get
            {
                return _partFactory;
            }
            set
            {
                _partFactory = value;
                foreach (ucPieceLine line in m_lstLines)
                {
                    line.PartFactory = value;
                }
            }
        }
        
        /// <summary>
        /// Pieces whose quantity and length are both zero or below and whose tag is blank get no
        /// row but stay in the collection; each item is cast to Part. A blank row is always added
        /// last.
        /// </summary>
        public void SetInputPieces(IPartCollection pieces)
        {
            m_colInputPieces = pieces;
            this.Clear();
            foreach (Part piece in pieces)
            {
                if (piece.Quantity > 0 || piece.Length > 0 || !String.IsNullOrWhiteSpace(piece.Tag))
                {
                    AddLine(piece);
                }
            }
            AddLine();
            StateId = m_colInputPieces.StateId;
        }

        /// <summary>
        /// Rows are removed from the panel before they are disposed, then the list is emptied.
        /// </summary>
        public void Clear()
        {
            pnlLines.Controls.Clear();
            m_lstLines.ForEach(line => line.Dispose());
            m_lstLines.Clear();
        }

        internal void EndEdit()
        {
            if (m_colInputPieces == null)
            {
                return;
            }
            // The collection is rebuilt from the lines only when something differs or a line was
            // emptied, so an unchanged grid keeps its StateId. Lines with zero quantity or zero
            // length are dropped. PiecesChanged writes the lines into the pieces they hold first.
            if (PiecesChanged() || m_colInputPieces.Any(p => p.Quantity == 0 || p.Length == 0))
            {
                // The collection is refilled in display order.
                m_colInputPieces.Clear();
                IPart piece;
                foreach (ucPieceLine line in m_lstLines)
                {
                    piece = line.Piece;
                    if (piece != null && piece.Quantity != 0 && piece.Length != 0)
                    {
                        m_colInputPieces.Add(piece);
                    }
                }
            }
            // Read after any rebuild so the grid records the collection's current state and
            // StartEdit does not reload needlessly.
            StateId = m_colInputPieces.StateId;
        }

        /// <summary>
        /// Reloads only when the collection's StateId is greater than the grid's. For example, with
        /// the grid at 4 and the collection at 6, the rows are rebuilt and the grid becomes 6.
        /// </summary>
        internal void StartEdit()
        {
            if (_stateId < m_colInputPieces.StateId)
            {
                SetInputPieces(m_colInputPieces);
                StateId = m_colInputPieces.StateId;
            }
        }
        
        /// <summary>
        /// When counts differ, the grid still counts as unchanged only if it has exactly one extra
        /// row whose piece is null or has zero quantity or length. With 3 pieces and 4 rows ending
        /// in a blank one, it goes on to compare pairs.
        /// </summary>
        private bool PiecesChanged()
        {
            if (m_lstLines.Count != m_colInputPieces.Count)
            {
                if (m_lstLines.Count != m_colInputPieces.Count + 1 || (
                    m_lstLines[m_lstLines.Count - 1].Piece != null && m_lstLines[m_lstLines.Count - 1].Piece.Quantity != 0 && m_lstLines[m_lstLines.Count - 1].Piece.Length != 0
                    ))
                {
                    return true;
                }
            }
            // Reached only when rows are at least as many as pieces, so m_lstLines[i] is in range;
            // pairs with a null side are skipped.
            for (int i = 0; i < m_colInputPieces.Count; i++)
            {
                IPart piece1 = m_lstLines[i].Piece;
                IPart piece2 = m_colInputPieces[i];
                if(piece1 != null && piece2 != null)
                {
                    // Quantity, length, both cut types and tag are compared; the first difference
                    // reports a change.
                    if (piece1.Quantity != piece2.Quantity || piece1.Length != piece2.Length
                        || piece1.CutLeft.Type != piece2.CutLeft.Type || piece1.CutRight.Type != piece2.CutRight.Type || piece1.Tag != piece2.Tag)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the row whose piece Equals the problem's part. Length problems focus column 1,
        /// negative quantity focuses column 0, and the rest use the row's default. Returns false
        /// when no row matches or the problem has no part.
        /// </summary>
        internal bool Focus(ValidationProblem validationProblem)
        {
            if (validationProblem.Part != null)
            {
                foreach (ucPieceLine line in m_lstLines)
                {
                    if (validationProblem.Part.Equals(line.Piece))
                    {
                        switch (validationProblem.ProbleemType)
                        {
                            case ValidationProblem.Problem_Type.PieceLongerThanTradelength:
                                line.Focus(1);
                                break;
                            case ValidationProblem.Problem_Type.PieceToLong:
                                line.Focus(1);
                                break;
                            case ValidationProblem.Problem_Type.PieceQtyNegative:
                                line.Focus(0);
                                break;
                            default:
                                line.Focus();
                                break;
                        }
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// The setter pushes the precision to every existing row; AddLine applies it to later rows.
        /// </summary>
        public int Precision
        {
            get
            {
                return _precision;
            }
            set
            {
                _precision = value;
                foreach (ucPieceLine line in m_lstLines)
                {
                    line.Precision = _precision;
                }
            }

        }


        #region Event Handlers
        /// <summary>
        /// EndEdit runs first so the sort uses the values now typed into the rows; any exception is
        /// passed to OptimFout.Afhandelen.
        /// </summary>
        private void btnAantal_Click(object sender, EventArgs e)
        {
            try
            {
                EndEdit();
                Sort(ucPieceGrid.sortColumn.Qty);
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        private void btnLength_Click(object sender, EventArgs e)
        {
            try
            {
                EndEdit();
                Sort(ucPieceGrid.sortColumn.Length);
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        private void btnCut_Click(object sender, EventArgs e)
        {
            try
            {
                EndEdit();
                Sort(ucPieceGrid.sortColumn.Cut);
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }

        private void btnLabel_Click(object sender, EventArgs e)
        {
            try
            {
                EndEdit();
                Sort(ucPieceGrid.sortColumn.Tag);
            }
            catch (Exception ex)
            {
                OptimFout.Afhandelen(ex);
            }
        }
        #endregion

        
        private enum sortColumn { Qty, Length, Cut, Tag }

        /// <summary>
        /// Clicking the sorted column again flips the direction; any other click sorts descending.
        /// The collection is sorted in place and the rows are rebuilt; _isSorted is set after the
        /// rebuild so it survives any Changed raised while rows are built.
        /// </summary>
        private void Sort(ucPieceGrid.sortColumn col)
        {
            if (_isSorted && col == _sortCol)
            {
                _sortDescending = !_sortDescending;
            }
            else
            {
                _sortDescending = true;
            }
            _sortCol = col;
            m_colInputPieces.Sort(SorteerFunc);
            SetInputPieces(m_colInputPieces);
            _isSorted = true;
        }

        /// <summary>
        /// Compares five keys in order: the chosen column first, then fixed tiebreakers, and
        /// negates the result for descending. With a Length sort, lengths 500 and 500 and
        /// quantities 2 and 3 give values 0 and -1, so -1; descending turns it into 1, putting
        /// quantity 3 first.
        /// </summary>
        private int SorteerFunc(IPart p1, IPart p2)
        {
            int[] values = new int[5];

            switch (_sortCol)
            {
                case ucPieceGrid.sortColumn.Qty:
                    values[0] = p1.Quantity.CompareTo(p2.Quantity);
                    values[1] = p1.Length.CompareTo(p2.Length);
                    values[2] = p1.Tag.CompareTo(p2.Tag);
                    values[3] = p1.CutLeft.Type.CompareTo(p2.CutLeft.Type);
                    values[4] = p1.CutRight.Type.CompareTo(p2.CutRight.Type);
                    break;
                case ucPieceGrid.sortColumn.Length:
                    values[0] = p1.Length.CompareTo(p2.Length);
                    values[1] = p1.Quantity.CompareTo(p2.Quantity);
                    values[2] = p1.Tag.CompareTo(p2.Tag);
                    values[3] = p1.CutLeft.Type.CompareTo(p2.CutLeft.Type);
                    values[4] = p1.CutRight.Type.CompareTo(p2.CutRight.Type);
                    break;
                case ucPieceGrid.sortColumn.Cut:
                    values[0] = p1.CutLeft.Type.CompareTo(p2.CutLeft.Type);
                    values[1] = p1.CutRight.Type.CompareTo(p2.CutRight.Type);
                    values[2] = p1.Quantity.CompareTo(p2.Quantity);
                    values[3] = p1.Length.CompareTo(p2.Length);
                    values[4] = p1.Tag.CompareTo(p2.Tag);
                    break;
                case ucPieceGrid.sortColumn.Tag:
                    values[0] = p1.Tag.CompareTo(p2.Tag);
                    values[1] = p1.Quantity.CompareTo(p2.Quantity);
                    values[2] = p1.Length.CompareTo(p2.Length);
                    values[3] = p1.CutLeft.Type.CompareTo(p2.CutLeft.Type);
                    values[4] = p1.CutRight.Type.CompareTo(p2.CutRight.Type);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // Takes the first nonzero key, so later keys only break ties.
            int returnvalue = values[0];
            if (returnvalue == 0)
            {
                returnvalue = values[1];
                if (returnvalue == 0)
                {
                    returnvalue = values[2];
                    if (returnvalue == 0)
                    {
                        returnvalue = values[3];
                        if (returnvalue == 0)
                        {
                            returnvalue = values[4];
                        }
                    }
                }
            }
            if (_sortDescending)
            {
                returnvalue = -returnvalue;
            }
            return returnvalue;
            
        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the four headers at x 0, 75, 150 and 225, each 23 high, and puts pnlLines inside
        /// pnlScroll, which starts at y 23 and is anchored on all sides. lblState starts hidden,
        /// and the button texts are later replaced by the translation.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAantal = new System.Windows.Forms.Button();
            this.pnlLines = new System.Windows.Forms.Panel();
            this.btnLength = new System.Windows.Forms.Button();
            this.btnCut = new System.Windows.Forms.Button();
            this.btnLabel = new System.Windows.Forms.Button();
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.lblState = new System.Windows.Forms.Label();
            this.pnlScroll.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAantal
            // 
            this.btnAantal.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnAantal.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnAantal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAantal.Location = new System.Drawing.Point(0, 0);
            this.btnAantal.Margin = new System.Windows.Forms.Padding(0);
            this.btnAantal.Name = "btnAantal";
            this.btnAantal.Size = new System.Drawing.Size(75, 23);
            this.btnAantal.TabIndex = 0;
            this.btnAantal.TabStop = false;
            this.btnAantal.Text = "Aantal";
            this.btnAantal.UseVisualStyleBackColor = true;
            this.btnAantal.Click += new System.EventHandler(this.btnAantal_Click);
            // 
            // pnlLines
            // 
            this.pnlLines.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlLines.BackColor = System.Drawing.SystemColors.Control;
            this.pnlLines.Location = new System.Drawing.Point(0, 0);
            this.pnlLines.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLines.Name = "pnlLines";
            this.pnlLines.Size = new System.Drawing.Size(522, 0);
            this.pnlLines.TabIndex = 1;
            // 
            // btnLength
            // 
            this.btnLength.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnLength.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnLength.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLength.Location = new System.Drawing.Point(75, 0);
            this.btnLength.Margin = new System.Windows.Forms.Padding(0);
            this.btnLength.Name = "btnLength";
            this.btnLength.Size = new System.Drawing.Size(75, 23);
            this.btnLength.TabIndex = 2;
            this.btnLength.TabStop = false;
            this.btnLength.Text = "Lengte";
            this.btnLength.UseVisualStyleBackColor = true;
            this.btnLength.Click += new System.EventHandler(this.btnLength_Click);
            // 
            // btnCut
            // 
            this.btnCut.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnCut.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnCut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCut.Location = new System.Drawing.Point(150, 0);
            this.btnCut.Margin = new System.Windows.Forms.Padding(0);
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(75, 23);
            this.btnCut.TabIndex = 3;
            this.btnCut.TabStop = false;
            this.btnCut.Text = "Zaagsnedes";
            this.btnCut.UseVisualStyleBackColor = true;
            this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
            // 
            // btnLabel
            // 
            this.btnLabel.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnLabel.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLabel.Location = new System.Drawing.Point(225, 0);
            this.btnLabel.Margin = new System.Windows.Forms.Padding(0);
            this.btnLabel.Name = "btnLabel";
            this.btnLabel.Size = new System.Drawing.Size(297, 23);
            this.btnLabel.TabIndex = 4;
            this.btnLabel.TabStop = false;
            this.btnLabel.Text = "Kenmerk";
            this.btnLabel.UseVisualStyleBackColor = true;
            this.btnLabel.Click += new System.EventHandler(this.btnLabel_Click);
            // 
            // pnlScroll
            // 
            this.pnlScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlScroll.AutoScroll = true;
            this.pnlScroll.BackColor = System.Drawing.SystemColors.Control;
            this.pnlScroll.Controls.Add(this.pnlLines);
            this.pnlScroll.Location = new System.Drawing.Point(0, 23);
            this.pnlScroll.Margin = new System.Windows.Forms.Padding(0);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Size = new System.Drawing.Size(522, 207);
            this.pnlScroll.TabIndex = 5;
            this.pnlScroll.ClientSizeChanged += new System.EventHandler(this.pnlScroll_ClientSizeChanged);
            // 
            // lblState
            // 
            this.lblState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblState.AutoSize = true;
            this.lblState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblState.ForeColor = System.Drawing.Color.Red;
            this.lblState.Location = new System.Drawing.Point(424, 5);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(63, 13);
            this.lblState.TabIndex = 6;
            this.lblState.Text = "StateId = ";
            this.lblState.Visible = false;
            // 
            // ucPieceGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.btnLabel);
            this.Controls.Add(this.btnCut);
            this.Controls.Add(this.btnLength);
            this.Controls.Add(this.btnAantal);
            this.MinimumSize = new System.Drawing.Size(522, 0);
            this.Name = "ucPieceGrid";
            this.Size = new System.Drawing.Size(522, 230);
            this.pnlScroll.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
