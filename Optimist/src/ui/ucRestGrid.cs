using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Optimist.Class.Factory;
using Optimist.Class.Project;
using OptimistCore;

namespace Optimist.ui {
    public partial class ucRestGrid : UserControl {
        enum sortColumn { Qty, Length };
        private sortColumn _sortCol;
        private bool _isSorted = false;

		private List<ucRestLine> m_lstLines = new List<ucRestLine>();
        private IOptimizeTargetCollection m_colInputPieces;
        private bool _sortDescending = true;

        public ucRestGrid() {
            InitializeComponent();
            DoGeneratedTranslation();
            SizeButtons();
            AddLine();
        }

        private void SizeButtons() {
            // De buttons verticaal op dezelfde plek laten staan als de textboxen.
            // Daarom begin ik bij de textbox, en bepaal ik daar de breedtes van de buttons.

            ucRestLine oLine = null;
            if (m_lstLines.Count == 0) {
                oLine = new ucRestLine();
            } else {
                oLine = m_lstLines[0];
            }
            btnAantal.Width = oLine.GetQtyWidth();
            btnLength.Left = btnAantal.Right;
            btnLength.Width = oLine.GetLengthWidth();
            pnlScroll.Width = oLine.Width + SystemInformation.VerticalScrollBarWidth;
        }

        public IPartFactory PartFactory { get; set; }

        private void AddLine() {
            ucRestLine oLine = new ucRestLine();
            AddLine(oLine);
        }

        private void AddLine(ucRestLine oLine) {
            oLine.Index = m_lstLines.Count;
            m_lstLines.Add(oLine);

            pnlLines.Controls.Add(oLine);

            oLine.Left = 0;

            if (oLine.Index == 0) {
                oLine.Top = 0;
            } else {
                oLine.Top = m_lstLines[oLine.Index - 1].Bottom;
            }

            oLine.ChangeRestline += new ChangeRestline(oLine_Changeline);
            oLine.Changed += new EventHandler(oLine_Changed);

			pnlLines.Height = oLine.Bottom; 
            oLine.EmptyChanged += new EventHandler(oLine_EmptyChanged);
        }

        void oLine_Changed(object sender, EventArgs e) {
            _isSorted = false;
        }

        /// <summary>
        /// Nieuwe, lege lijn toevoegen mits 
        /// - Laatste lijn niet leeg was; Dan wordt het stuk toegevoegd aan de collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void oLine_EmptyChanged(object sender, EventArgs e) {
            
            if (m_lstLines.Count > 0) {
                if (!m_lstLines[m_lstLines.Count - 1].IsEmpty) {
                    ucRestLine oLine = (ucRestLine)sender;
                    m_colInputPieces.Add(oLine.Part);

                    AddLine();
                }
            }
		}

        private ucRestLine AddLine(IOptimizeTarget piece) {
            ucRestLine oLine = new ucRestLine(piece);
            AddLine(oLine);
            return oLine;
        }

        void oLine_Changeline(ucRestLine sender, bool down, int column) {
            if (down && sender.Index < m_lstLines.Count - 1) {
                m_lstLines[sender.Index + 1].Focus(column);
            }
            if (!down && sender.Index > 0) {
                m_lstLines[sender.Index - 1].Focus(column);
            }
        }

        private void pnlScroll_ClientSizeChanged(object sender, EventArgs e) {
            pnlScroll.SuspendLayout();
            SizeButtons();

            if (pnlScroll.HorizontalScroll.Visible) {
                pnlScroll.Height = this.ClientRectangle.Height - pnlScroll.Top + SystemInformation.HorizontalScrollBarHeight;

            } else {
                pnlScroll.Height = this.ClientRectangle.Height - pnlScroll.Top;
            }
            pnlScroll.ResumeLayout();
        }

        public void SetInputPieces(IOptimizeTargetCollection pieces) {

            if (pieces == null) { 
                return; 
            }

            m_colInputPieces = pieces;

            try {
                pnlLines.Visible = false;

                // Onderstaande refererende controls valideren nog niet bij pnlLines.ResumeLayout()
                // waardoor de laatste controls niet goed geplaatst worden.
                // Daarom ook de pnlScroll.SuspendLayout() / pnlScroll.ResumeLayout()
                pnlLines.SuspendLayout();   
                pnlScroll.SuspendLayout();

                Clear();

                foreach (IOptimizeTarget piece in pieces) {
                    AddLine(piece);
                }
            } finally {
                pnlLines.ResumeLayout();
                pnlScroll.ResumeLayout();
                pnlLines.Visible = true;
            }
            AddLine();
        }

        public void Clear() {
            pnlLines.Controls.Clear();
            m_lstLines.ForEach(line => line.Dispose());
            m_lstLines.Clear();
        }

        /// <summary>
        /// De edits in alledere tekstvakken overnemen in de collection.
        /// </summary>
        internal void EndEdit() {
            if (m_colInputPieces == null) { return; }

            // The lines edit the bars they hold, so PiecesChanged sees no change in an emptied
            // line; it is dropped all the same.
            if (PiecesChanged() || m_colInputPieces.Any(p => p.Quantity == 0 || p.Length == 0)) {
                m_colInputPieces.Clear();
                foreach (ucRestLine oLine in m_lstLines) {
                    if (oLine.Quantity != 0 && oLine.Length != 0) {
                        m_colInputPieces.Add(oLine.Part);
                    }
                }
            }
        }

        private bool PiecesChanged() {
            if (m_lstLines.Count != m_colInputPieces.Count) {
                if (m_lstLines.Count != m_colInputPieces.Count + 1) {
                    return true;
                } else {
                    ucRestLine oLastLine = m_lstLines[m_lstLines.Count - 1];
                    if (oLastLine.Part != null && 
                        oLastLine.Part.Quantity != 0 && oLastLine.Part.Length != 0) {

                        return true;
                    }
                }
            }

            int i = 0;
            IOptimizeTarget oLinePart;
            foreach (IOptimizeTarget oPart in m_colInputPieces) {
                oLinePart = m_lstLines[i++].Part;
                if (oLinePart.Quantity != oPart.Quantity || oLinePart.Length != oPart.Length) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Selecteer de regel waarvan aantal en lengte overeenkomt met het opgegeven stuk
        /// </summary>
        /// <param name="restBar"></param>
        /// <returns>True als het focus is kunnen zetten naar de regel van het opgegeven stuk</returns>
        internal bool Focus(IOptimizeTarget restBar) {

            if (restBar != null) {
                foreach (ucRestLine line in m_lstLines) {
                    if (line.Part.Quantity == restBar.Quantity && line.Part.Length == restBar.Length) {
                        line.Focus(1);
                        return true;
					}
				}
            } else {
                if (m_lstLines != null && m_lstLines.Count > 0 && m_lstLines[0].CanFocus) {
                    m_lstLines[0].Focus();
                } else if (CanFocus) {
                    Focus();
                }
            }
            return false;
        }

        #region Click, Sort
        private void btnAantal_Click(object sender, System.EventArgs e) {
            try {
                this.EndEdit();
                Sort(sortColumn.Qty);

            } catch (Exception exp) {
                OptimFout.Afhandelen(exp);
            }
        }

        private void btnLength_Click(object sender, System.EventArgs e) {
            try {
                this.EndEdit();
                Sort(sortColumn.Length);

            } catch (Exception exp) {
                OptimFout.Afhandelen(exp);
            }
        }

        /// <summary>
        /// Sorteer op de opgegeven kolom, bij gelijke waarde op de andere kolom.
        /// Nogmaals sorteren op dezelfde kolom keert de richting om.
        /// 
        /// Lengte -> lengte, aantal
        /// aantal -> aantal, lengte
        /// </summary>
        /// <param name="col">Kolom waarop gesorteerd wordt</param>
        private void Sort(sortColumn col) {
            if (_isSorted && col == _sortCol) {
                // Als de kolom hetzelfde blijft: van richting switchen
                _sortDescending = !_sortDescending;

            } else {
                _sortDescending = true;

            }
            _sortCol = col;

            m_colInputPieces.Sort(this.SorteerFunc);
            
            // Herschrijven van de lijst
            SetInputPieces(m_colInputPieces);

            _isSorted = true;

        }

        private int SorteerFunc(IOptimizeTarget p1, IOptimizeTarget p2) {

            int[] compare = new int[2];

            switch (_sortCol) {
                case sortColumn.Qty:
                    compare[0] = p1.Quantity.CompareTo(p2.Quantity);
                    compare[1] = p1.Length.CompareTo(p2.Length);
                    break;
                case sortColumn.Length:
                    compare[0] = p1.Length.CompareTo(p2.Length);
                    compare[1] = p1.Quantity.CompareTo(p2.Quantity);

                    break;
                default:
                    throw new InvalidOperationException();
            }

            int result = compare[0];

            if (result == 0) {
                result = compare[1];
            }

            if (_sortDescending) {
                result = -result;
            }
            return result;
        }
        #endregion

        protected override void OnLoad(System.EventArgs e) {
            base.OnLoad(e);
            DoGeneratedTranslation();
        }

        /// <summary>
        /// Zet de rest tekst.
        /// </summary>
        /// <remarks>
        /// Is bij elke load nodig om achter de oorspronkelijke designer key 
        /// onze vertaling in te vullen</remarks>
        private void DoGeneratedTranslation() {//DO NOT EDIT (Translate wizard will overwrite it)
            if (_isTranslated) {
                return;
            }
            //
            // Set all available translations 
            //
            btnAantal.Text = Gettext.Cs.Strings.T("Aantal");
            btnLength.Text = Gettext.Cs.Strings.T("Lengte");
            //
            _isTranslated = true;
        }

        private bool _isTranslated = false;
	}
}
