using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Optimist.Class.Project;
using OptimistCore;

namespace Optimist.ui {
    public delegate void ChangeRestline(ucRestLine sender, bool down, int column);

    public partial class ucRestLine : UserControl {
        private const int _leftMargin = 4;
        private ChangeRestline ChangeRestlineHandler;
        private EventHandler EmptyChangedHandler;
        private EventHandler ChangedHandler;
        private IOptimizeTarget _restBar;
        private bool _clearing;

        public event ChangeRestline ChangeRestline {
            add {
                ChangeRestlineHandler += value;
            }
            remove {
                ChangeRestlineHandler -= value;
            }
        }

        public event EventHandler EmptyChanged {
            add {
                EmptyChangedHandler += value;
            }
            remove {
                EmptyChangedHandler -= value;
            }
        }

        public event EventHandler Changed {
            add {
                ChangedHandler += value;
            }
            remove {
                ChangedHandler -= value;
            }
        }

        /// <summary>
        /// Set by the grid to the line's position in its list, and used to find the neighbour for
        /// up and down moves.
        /// </summary>
        public int Index { get; set; }
        
        public ucRestLine() {
            InitializeComponent();
        }

        public ucRestLine(IOptimizeTarget piece):this() {
            Part = piece;
        }

        #region InitialSize

        internal int GetQtyWidth() {
            // With the designer sizes this gives 46 - 4 = 42, the width of the quantity header
            // button.
            return txtLength1.Left - _leftMargin;
        }

        internal int GetLengthWidth() {
            // With the designer sizes this gives 115 - 46 + 4 - 3 = 70, the width of the length
            // header button.
            return this.Width - txtLength1.Left + _leftMargin - 3; // 3 = de koppeltjes vanaf het einde
        }

        /// <summary>
        /// A box showing "0" is not empty; only blank text counts.
        /// </summary>
        internal bool IsEmpty {
            get {
                return (String.IsNullOrEmpty(txtQty1.Text) && String.IsNullOrEmpty(txtLength1.Text));
            }
        }
        #endregion

        /// <summary>
        /// Boven aan koppeltjes en lijn
        /// </summary>
        /// <remarks>Componenten ondersteunen geen achtergrondlijnen. Alternatief zou zijn om een tweede panel te gebruiken maar practischer om de toggeltjes gewoon te tekenen</remarks>
        /// <param name="m"></param>
        [DebuggerHidden]
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);

            switch (m.Msg) {
                // 0x0F is WM_PAINT. The lines are drawn after base.WndProc so they land on top of
                // the control's own painting: bottom border, left edge, the column divider at the
                // edge of the quantity column, and the right edge.
                case 0x0F:
                    Graphics oGraphics = this.CreateGraphics();
                    Pen oPen = Pens.Gray;
                    oGraphics.DrawLine(oPen, 0, this.Height - 1, this.Width - 1, this.Height - 1);
                    oGraphics.DrawLine(oPen, 0, 0, 0, this.Height - 1);
                    oGraphics.DrawLine(oPen, txtLength1.Left - _leftMargin, 0, txtLength1.Left - _leftMargin, this.Height - 1);
                    oGraphics.DrawLine(oPen, this.ClientSize.Width - _leftMargin, 0, this.ClientSize.Width - _leftMargin, this.Height - 1);
                    oGraphics.Dispose();
                    break;
            }
        }

        /// <summary>
        /// Wanneer het aantal verandert -> nieuwe default regel toevoegen indien dit de laatste
        /// regel is.
        /// Aantal = 0 -> Stuk verwijderen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQty_TextChanged(object sender, EventArgs e) {
            if (_clearing) {
                return;
            }
            // Zijn de Part en RestBar opeens een andere waarden
            bool bIsValueChanged = (_restBar == null || _restBar.Quantity != (int)txtQty1.Value);

            // Wordt het object aangemaakt
            bool bIsCreated = false;
            // The first edit in either box creates the bar. Only that creating edit raises
            // EmptyChanged; later edits raise only Changed.
            if (_restBar == null) {
                _restBar = new RestBar();
                bIsCreated = true;
            }

            // Changed fires only on a real difference. The grid uses it to forget its sort state,
            // so the next header click sorts descending again.
            if (bIsValueChanged) {
                // The cast truncates any fraction of the box value.
                _restBar.Quantity = (int)txtQty1.Value;

                if (ChangedHandler != null) {
                    ChangedHandler(this, e);
                }
            }

            // EmptyChanged comes after the value is stored, so the grid reads a filled Part when
            // it adds the piece and appends a new blank line.
            if (bIsCreated) {
                // Pas op het einde de nieuwe methode aanroepen. 
                // Daarom alleen als aangemaakt is.

                if (EmptyChangedHandler != null) {
                    EmptyChangedHandler(this, e);
                }
            }
        }

        /// <summary>
        /// Wanneer de lengte verandert -> nieuwe default regel toevoegen indien dit de laatste
        /// regel is.
        /// Lengte = 0 -> Stuk verwijderen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLength_TextChanged(object sender, EventArgs e) {
            if (_clearing) {
                return;
            }
            // Zijn de Part en RestBar opeens een andere waarden
            bool bIsValueChanged = (_restBar == null || _restBar.Length != txtLength1.Value);

            // Wordt het object aangemaakt
            bool bIsCreated = false;
            if (_restBar == null) {
                _restBar = new RestBar();
                bIsCreated = true;
            }

            if (bIsValueChanged) {
                _restBar.Length = txtLength1.Value;

                if (ChangedHandler != null) {
                    ChangedHandler(this, e);
                }
            }

            if (bIsCreated) {
                // Pas op het einde de nieuwe methode aanroepen. 
                // Daarom alleen als aangemaakt is.

                if (EmptyChangedHandler != null) {
                    EmptyChangedHandler(this, e);
                }
            }

        }

        private void txtTag_TextChanged(object sender, EventArgs e) {
            if (EmptyChangedHandler != null) {
                EmptyChangedHandler(this, e);
            }
        }
        
        private void txtQty_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) {
                if (ChangeRestlineHandler != null) {
                    // Column 0 is quantity and 1 is length, matching Focus(int). Any other value
                    // focuses quantity.
                    ChangeRestlineHandler(this, e.KeyCode == Keys.Down, 0);
                    e.Handled = true;
                }
            }
        }

        private void txtLength_KeyUp(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up) {
                if (ChangeRestlineHandler != null) {
                    ChangeRestlineHandler(this, e.KeyCode == Keys.Down, 1);
                    e.Handled = true;
                }
            }
        }

        public IOptimizeTarget Part {
            get {
                // Every read copies the current box values into the bar, so Part always reflects
                // what is typed.
                if (_restBar != null) {
                    _restBar.Quantity = (int)txtQty1.Value;
                    _restBar.Length = txtLength1.Value;
                }
                return _restBar;
            }
            set {
                // De Part mag niet aangepast worden bij BeginEdit en de stukken-edit-mode
                // Daarom een eigen restbar aanmaken en gescheiden tussenhouden
                _restBar = value;

                // _restBar is assigned before the boxes. Any TextChanged raised by these
                // assignments then finds a bar and raises no EmptyChanged. While a null bar clears
                // the boxes they are kept out, so they create no new bar.
                if (value != null) {
                    this.txtQty1.Value = value.Quantity;
                    this.txtLength1.Value = value.Length;

                } else {
                    _clearing = true;
                    this.txtQty1.Value = 0;
                    this.txtLength1.Value = 0;
                    _clearing = false;
                }
            }
        }
        
        internal void Focus(int column) {
            switch (column) {
                case 1: txtLength1.Focus();	break;
                default: txtQty1.Focus(); break;
            }
        }

        /// <summary>
        /// A line nobody has typed in reports 0, which EndEdit skips.
        /// </summary>
        public int Quantity {
            get {
                if (Part == null) {
                    return 0;
                }
                return Part.Quantity;
            }
        }
        public double Length {
            get {
                if (Part == null) {
                    return 0;
                }
                return Part.Length;
            }
        }
    }
}
