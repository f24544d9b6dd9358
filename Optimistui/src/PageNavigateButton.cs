/*
 * Wraps a GradientButton created in the constructor and exposes its Text, Name and Image as
 * pass-through properties, so reading or setting them acts directly on the wrapped button.
 */
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;

namespace Optimist.ui
{
    public delegate void SelectedButtonChangedHandler(object sender, PageNavigateButton button);

    public class PageNavigateButton
    {
        private GradientButton _button;

        public PageNavigateButton()
        {
            // The wrapped button exists from construction and has no setter, so the forwarding
            // properties never see a null Button.
            _button = new GradientButton();
        }
        
        [Browsable(false)]
        public GradientButton Button
        {
            get { return _button; }
        }

        public string Text
        {
            get { return Button.Text; }
            set { Button.Text = value; }
        }

        public string Name
        {
            get { return Button.Name; }
            set { Button.Name = value; }
        }

        public Image Image
        {
            get { return Button.Image; }
            set { Button.Image = value; }
        }
    }
}
