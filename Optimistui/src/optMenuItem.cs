/*
 * A menu item that can take its image from a standard icon and mirror itself on a toolbar button.
 * LinkToolButton copies the image, text and tooltip once and routes the button's clicks to the
 * item's own Click event. After that, visibility and enabled changes are pushed to the button. Set
 * the icon and text before linking, since later changes to them are not copied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Optimist.ui
{
    [System.Windows.Forms.Design.ToolStripItemDesignerAvailability(System.Windows.Forms.Design.ToolStripItemDesignerAvailability.ContextMenuStrip)]
    public class optMenuItem : System.Windows.Forms.ToolStripMenuItem
    {

        private optStdIcon m_optIcon;

        private optToolButton m_btnTool;

        /// <summary>
        /// This hides the base Click event.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Raises only the new Click event, with the menu item as sender; base.OnClick is not
        /// called.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        [System.ComponentModel.Browsable(true)]
        public optStdIcon StandardIcon
        {
            get { return m_optIcon; }

            set
            {
                m_optIcon = value;
                // None leaves the current Image as it is rather than clearing it.
                if (value != optStdIcon.None)
                {
                    Image = optIcon.Create(value);
                }

            }
        }

        public void LinkToolButton(optToolButton btnTool)
        {
            // Passing null unlinks the button, so later visibility and enabled changes stop being
            // forwarded.
            m_btnTool = btnTool;
            if (btnTool != null)
            {
                btnTool.Image = Image;
                btnTool.Text = Text;
                btnTool.ToolTipText = ToolTipText;
                btnTool.Click += btnTool_Click;
            }

        }

        /// <summary>
        /// Forwards with the tool button as sender, so handlers can tell which control was clicked.
        /// </summary>
        void btnTool_Click(object sender, EventArgs e)
        {
            if (Click != null)
            {
                Click(sender, e);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            // The base runs first so that Visible already holds the new value when it is copied.
            base.OnVisibleChanged(e);
            if (m_btnTool != null)
            {
                m_btnTool.Visible = Visible;
            }
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (m_btnTool != null)
            {
                m_btnTool.Enabled = Enabled;
            }
        }

        /// <summary>
        /// Sets the button directly as well, not only through OnVisibleChanged.
        /// </summary>
        public void Hide()
        {
            Visible = false;
            if (m_btnTool != null)
            {
                m_btnTool.Visible = false;
            }
        }

        public void Show()
        {
            Visible = true;
            if (m_btnTool != null)
            {
                m_btnTool.Visible = true;
            }
        }

    }
}
