/*
 * Shows a picture for a pair of left and right cut types and lets the user change them through one
 * ucCut editor that every box shares. On focus the editor moves onto the box, covers it and takes
 * the box's values. Edits flow back through CutComboControl_CutChanged, which stores them and
 * raises Changed. While the editor is hidden or sits on another box, WM_PAINT draws the cut image
 * centred over the normal painting; disposal detaches the editor so other boxes can still use it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OptimistCore;
using System.Diagnostics;

namespace Optimist.ui
{
    class CutTextBox : UserControl
    {
        /// <summary>
        /// Static, so one editor serves all boxes; CutComboControl creates it on first use.
        /// </summary>
        private static ucCut _ucCut;

        /// <summary>
        /// Owned by the box: SetCutValue and CutComboControl_CutChanged dispose the old image
        /// before replacing it.
        /// </summary>
        Image m_imgCut;
        cut_type m_cutLeft;
        cut_type m_cutRight;

        public event EventHandler Changed;

        private static ucCut CutComboControl
        {
            get
            {
                if ( _ucCut == null )
                {
                    _ucCut = CreateCutComboControl();
                }
                return _ucCut;
            }
        }

        /// <summary>
        /// Position and size here matter only until OnEnter places the editor at the box's origin
        /// with the box's size.
        /// </summary>
        private static ucCut CreateCutComboControl()
        {
            return new ucCut()
            {
                Location = new Point(381, 236),
                Name = "comboBox1",
                Size = new System.Drawing.Size(121, 21),
                TabIndex = 4,
                Visible = false
            };
        }

        /// <summary>
        /// The shared editor outlives the box it sits on, so it is taken off before the box goes.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposing a control also disposes its children, so without this the shared editor
            // would be destroyed along with whichever box hosts it.
            if ( disposing && _ucCut != null && _ucCut.Parent == this )
            {
                _ucCut.Parent = null;
            }
            base.Dispose( disposing );
        }

        [DebuggerHidden()]
        protected override void WndProc( ref Message m )
        {
            try
            {
                //Call the original WndProc winow procedure...
                base.WndProc( ref m );

                //Draw the composite image of the text box...
                const int WM_PAINT = 15;
                switch ( m.Msg )
                {
                    case WM_PAINT:
                        // Skipped while the editor covers this box and shows the values itself;
                        // base painting has already run, so the image lands on top.
                        if ( ( CutComboControl == null ||
                               CutComboControl.Parent != this ||
                               !CutComboControl.Visible ) &&
                             m_imgCut != null )
                        {
                            DrawCut();
                        }
                        break;
                }
            }
            catch
            {
                //Avoid propagating winows messages back up to the application...
            }
        }

        private void DrawCut()
        {
            Graphics gr = CreateGraphics();
            gr.DrawImage( m_imgCut, GetImagePoint() );
            gr.Dispose();
        }

        private Point GetImagePoint()
        {
            // Integer centring: a 121 by 21 box with a 40 by 16 image draws at (40, 2); an image
            // larger than the box gives negative offsets and is clipped.
            int imgLeft = ( Width - m_imgCut.Width ) / 2;
            int imgTop = ( Height - m_imgCut.Height ) / 2;

            return new Point( imgLeft, imgTop );
        }

        internal void SetCutValue( cut_type cutLeft, cut_type cutRight )
        {
            m_cutLeft = cutLeft;
            m_cutRight = cutRight;
            m_imgCut?.Dispose();
            m_imgCut = CutImages.GetImage( cutLeft, cutRight );
            // The repaint this triggers draws the new image; no Changed event is raised here.
            Invalidate();
        }

        internal cut_type GetLeftCutValue()
        {
            return m_cutLeft;
        }

        internal cut_type GetRightCutValue()
        {
            return m_cutRight;
        }

        protected override void OnEnter( EventArgs e )
        {
            try
            {
                // Focus coming back from the editor on this same box needs no new setup.
                if ( CutComboControl != null && CutComboControl.Focused && CutComboControl.Parent == this )
                {
                    return;
                }

                CutComboControl.Visible = false;
                if ( Parent != this )
                {
                    CutComboControl.Parent = this;
                    CutComboControl.Left = 0;
                    CutComboControl.Top = 0;
                    CutComboControl.Width = this.Width;
                    CutComboControl.Height = this.Height;
                    CutComboControl.Visible = true;
                    CutComboControl.BringToFront();
                    // A box holding non-default cuts pushes them into the editor; a box still at
                    // the defaults takes whatever the shared editor last held and reports that as
                    // a change.
                    if ( GetLeftCutValue() != default( cut_type ) || GetRightCutValue() != default( cut_type ) )
                    {
                        CutComboControl.CutLeft = GetLeftCutValue();
                        CutComboControl.CutRight = GetRightCutValue();
                    }
                    else
                    {
                        SetCutValue( CutComboControl.CutLeft, CutComboControl.CutRight );
                        if ( Changed != null )
                        {
                            Changed( this, e );
                        }
                    }
                }

                // Clearing first leaves only this box subscribed to the shared editor and stops a
                // second subscription when the same box is entered again.
                CutComboControl.ClearCutChangedHandlers();
                CutComboControl.CutChanged += CutComboControl_CutChanged;
                CutComboControl.Focus();
            }
            catch ( Exception ex )
            {
                OptimFout.Afhandelen( ex );
            }
        }

        protected override void OnLeave( EventArgs e )
        {
            try
            {
                // Hidden only if this box hosts it, so leaving one box does not hide an editor
                // that another box is showing.
                if ( CutComboControl != null && CutComboControl.Parent == this )
                {
                    CutComboControl.Visible = false;
                }
            }
            catch ( Exception ex )
            {
                OptimFout.Afhandelen( ex );
            }
        }

        private void CutComboControl_CutChanged( object sender, EventArgs e )
        {
            try
            {
                // Nothing is stored unless the editor is on this box and Changed has a subscriber;
                // unchanged values raise no event.
                if ( CutComboControl.Parent == this && Changed != null )
                {
                    if ( CutComboControl.CutLeft != m_cutLeft || CutComboControl.CutRight != m_cutRight )
                    {
                        m_cutLeft = CutComboControl.CutLeft;
                        m_cutRight = CutComboControl.CutRight;
                        m_imgCut?.Dispose();
                        m_imgCut = CutImages.GetImage( m_cutLeft, m_cutRight );
                        Changed( this, null );
                    }
                }
            }
            catch ( Exception ex )
            {
                OptimFout.Afhandelen( ex );
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            //The background color of the composite control when inactive...
            this.BackColor = System.Drawing.SystemColors.Window;

            //User control overall style properties...
            this.Name = "CutTextBox";

            this.ResumeLayout( false );
        }

        #endregion
    }
}
