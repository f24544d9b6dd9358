/*
 * Paints a button entirely by hand. It fills a vertical two-colour gradient, picked from the six
 * colour properties by enabled, selected and hover state, then draws the text, the image and a
 * dark gray frame. The mouse enter and leave overrides keep the hover flag, and the Selected
 * setter repaints only when its value changes. Background painting is switched off, so OnPaint
 * alone must cover the whole client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Optimist.ui
{
    public class GradientButton : Button
    {

        /// <summary>
        /// Set and cleared by the mouse enter and leave overrides; read only in OnPaint.
        /// </summary>
        private bool _isHovering = false;
        private bool _selected = false;

        [Category("GradientButton")]
        [Description("Selected dark color")]
        public Color GradientButtonSelectedDark { get; set; }

        [Category("GradientButton"), Description("Selected light color")]
        public Color GradientButtonSelectedLight { get; set; }

        [Category("GradientButton"), Description("Hover light color")]
        public Color GradientButtonHoverLight { get; set; }

        [Category("GradientButton"), Description("Normal light color")]
        public Color GradientButtonNormalLight { get; set; }

        [Category("GradientButton"), Description("Hover dark color")]
        public Color GradientButtonHoverDark { get; set; }

        [Category("GradientButton"), Description("Normal dark color")]
        public Color GradientButtonNormalDark { get; set; }

        protected override void OnMouseEnter(EventArgs e)
        {
            _isHovering = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _isHovering = false;
            base.OnMouseLeave(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The gradient rectangle spans the full current size, so a resize must repaint to
            // stretch it.
            Invalidate();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Brush backBrush;
            Rectangle rectGrad = new Rectangle(0, 0, Width, Height);

            // At 90 degrees the first colour is at the top and the second at the bottom.
            // Selected-and-hovering swaps the selected pair, and a disabled button falls back to
            // the normal pair.
            if (Enabled) {
                if (Selected) {
                    if(_isHovering) {
                        backBrush = new LinearGradientBrush(rectGrad, GradientButtonSelectedDark, GradientButtonSelectedLight, 90);
                    } else {
                        backBrush = new LinearGradientBrush(rectGrad, GradientButtonSelectedLight, GradientButtonSelectedDark, 90);
                    }
                } else if (_isHovering) {
                    backBrush = new LinearGradientBrush(rectGrad, GradientButtonHoverLight, GradientButtonHoverDark, 90);
                } else {
                    backBrush = new LinearGradientBrush(rectGrad, GradientButtonNormalLight, GradientButtonNormalDark, 90);
                }
            } else {
                backBrush = new LinearGradientBrush(rectGrad, GradientButtonNormalLight, GradientButtonNormalDark, 90);
            }

            pevent.Graphics.FillRectangle(backBrush, 0, 0, Width, Height);
            // Disposed here because each paint creates a new brush.
            backBrush.Dispose();

            Brush fontBrush = Brushes.Black;
            if (Enabled == false)
            {
                fontBrush = Brushes.Gray;
            }

            if (Text.Length > 0) {
                pevent.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                // Text starts at x 36, leaving a left column for the image, and y centres the font
                // line; for example Height 30 and Font.Height 14 give 15 - 7 = 8.
                pevent.Graphics.DrawString(Text, Font, fontBrush, 36, Height / 2 - Font.Height / 2);
            }

            if (Image != null) {
                // The image is centred on x 18, inside that left column; a 16 by 16 image in a
                // 30-high button lands at (10, 7).
                pevent.Graphics.DrawImage(Image, 18 - Image.Width / 2, Height / 2 - Image.Height / 2, Image.Width, Image.Height);
            }

            Pen pen = new Pen(Color.DarkGray);
            pevent.Graphics.DrawRectangle(pen, 0, 0, Width, Height);
            pen.Dispose();

        }

        /// <summary>
        /// Left empty so nothing is drawn under the gradient; OnPaint fills every pixel itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Repaints only on a real change, not on every assignment.
                if(_selected != value) {
                    _selected = value;
                    Invalidate();
                }
            }
        }

    }
}
