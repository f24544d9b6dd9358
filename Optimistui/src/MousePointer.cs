/*
 * Swaps a control's cursor for another one, the wait cursor by default, for the lifetime of an
 * instance, and puts the previous cursor back on Dispose. If the control already shows the
 * requested cursor, nothing is stored and Dispose leaves the cursor alone.
 */
using System;
using System.Windows.Forms;

namespace Optimist.ui
{
    /// <summary>
    /// To use this class you can write: 
    /// using (new MousePointer(this))
    /// {
    ///     //do something that takes a while
    /// }
    /// </summary>
    public class MousePointer : IDisposable
    {
        private Control m_control;
        /// <summary>
        /// Stays null when no swap was made; Dispose uses that as its signal to do nothing.
        /// </summary>
        private Cursor m_RestoreCursor;

        public MousePointer(Control control) : this(control, Cursors.WaitCursor)
        {
        }

        public MousePointer(Control control, Cursor c)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            else
            {
                m_control = control;
                if (control.Cursor != c)
                {
                    m_RestoreCursor = control.Cursor;
                    control.Cursor = c;
                }
            }
        }

        public void Dispose()
        {
            if (m_RestoreCursor != null)
            {
                m_control.Cursor = m_RestoreCursor;
            }
        }

    }
}
