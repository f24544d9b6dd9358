using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace Optimist.ui
{
    /// <summary>
    /// Only offered by the designer inside a ToolStrip.
    /// </summary>
    [System.Windows.Forms.Design.ToolStripItemDesignerAvailabilityAttribute(System.Windows.Forms.Design.ToolStripItemDesignerAvailability.ToolStrip)]
    public class optToolButton : ToolStripButton
    {
        optMenuItem m_mnuItem;
        optStdIcon m_iIcon = optStdIcon.None;

        [Browsable(true)]
        public optStdIcon StandardIcon
        {
            get { return m_iIcon; }
            set 
            { 
                m_iIcon = value;
                // Choosing None keeps whatever Image was set before; only real icons replace it.
                if (value != optStdIcon.None)
                {
                    this.Image = optIcon.Create(value);
                }
            }
        }
    
        [Browsable(true)]
        public optMenuItem LinkedMenuItem
        {
            get
            {
                return m_mnuItem;
            }
            set
            {
                m_mnuItem = value;
                if (value != null)
                {
                    // Lets the menu entry reach this button so enabled state can flow both ways.
                    m_mnuItem.LinkToolButton(this);
                }
            }
        }
        
        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged (e);
            // The inequality check stops endless recursion when the menu item sets Enabled back.
            // A change that comes from a disabled parent (Mono disables the owner form while a
            // modal dialog shows) is not the button's own and is not passed on.
            if (m_mnuItem != null && m_mnuItem.Enabled != this.Enabled && (Parent == null || Parent.Enabled))
            {
                m_mnuItem.Enabled = this.Enabled;
            }
        }

    }
}
