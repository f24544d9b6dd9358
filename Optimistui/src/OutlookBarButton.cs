/*
 * Holds the data for one button in a PageNavigateButtons strip and paints it on request. The
 * Enabled, Image and Text setters call Invalidate on the parent so a change shows on the next
 * paint, while Name and Tag change nothing visible. Height and Width come from the parent, with
 * fixed fallbacks when there is none. PaintButton picks a gradient from the enabled, selected and
 * hovering flags, then draws text, image and a border at the given position.
 */
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Optimist.ui
{
	/// <summary>
	/// Not a control itself: the owning PageNavigateButtons draws it and repaints on every visual change.
	/// </summary>
	public class OutlookBarButton
	{
		protected Image image;
		protected object tag;
		protected PageNavigateButtons parent;
		protected string text;
		protected string name;
		protected int height;
		/// <summary>
		/// Starts true, so a new button paints with normal colours and black text.
		/// </summary>
		private bool enabled = true;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Indicates wether the button is enabled")]
		[Category("Behavior")]
		public bool Enabled	
		{
			get { return enabled; }
			set
			{
				enabled = value;
				// Requires parent to be non-null, which both constructors arrange.
				parent.Invalidate();
			}
		}

		public OutlookBarButton()
		{
			// Without a supplied owner a fresh PageNavigateButtons is created, so the setters and
			// PaintButton have a parent to call.
			parent = new PageNavigateButtons();
			text = "";
		}
		
		public OutlookBarButton(PageNavigateButtons parent)
		{
			this.parent = parent;
			text = "";
		}
		
		internal PageNavigateButtons Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		//Suitably named public methods and properties for the control
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("The image that will be displayed on the button")]
        [Category("Data")]
		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
				parent.Invalidate();
			}
		}
        
		[Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The text that will be displayed on the button")]
		public string Text
		{
			get { return text; }
			set
			{
				text = value;
				parent.Invalidate();
			}
		}
        
        [Description("The button name that can be used in code")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Data")]
        public string Name
        {
            get { return name; }
            // Unlike Text, a name change triggers no repaint because the name is not drawn.
            set { name = value; }
        }
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("User-defined data to be associated with the button")]
		[Category("Appearance")]
		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public int Height
		{
			get
			{
                if (parent != null)
                {
                    // The parent's ButtonHeight governs every button's height; 30 is used only
                    // when no parent is set.
                    return parent.ButtonHeight;
                }
				return 30;
			}
        }

		public int Width
		{
			get
            {
                if (parent != null)
                {
                    // Two pixels narrower than the parent: a parent 200 wide gives buttons 198
                    // wide.
                    return parent.Width - 2;
                }
				return 60;
			}
		}
		
        // Paints the button on given graphics and x, y coordinates.They are passed as
        // they differ as then buttons are scrolled.  Extra information about the
        // button being selected or hovering (being activated with the mouse is
        // passed so it can be rendered correctly.
		public void PaintButton(Graphics graphics, int x, int y, bool IsSelected, bool IsHovering)
		{
			// Work out gradient colours
			Brush backbrush;
			// Bounds for the gradient; the angle of 90 makes the colours run top to bottom across
			// this height.
			Rectangle rect = new Rectangle(0, y, Width, Height);
            if (enabled)
            {
                if (IsSelected)
                {
                    // Selected and hovered reverses the selected gradient's order, so the dark
                    // colour is at the top.
                    if (IsHovering)
                    {
                        backbrush = new LinearGradientBrush(rect, parent.GradientButtonSelectedDark, parent.GradientButtonSelectedLight, 90);
                    }
                    else
                    {
                        backbrush = new LinearGradientBrush(rect, parent.GradientButtonSelectedLight, parent.GradientButtonSelectedDark, 90);
                    }
                }
                else if (IsHovering)
                {
                    backbrush = new LinearGradientBrush(rect, parent.GradientButtonHoverLight, parent.GradientButtonHoverDark, 90);
                }
                else
                {
                    backbrush = new LinearGradientBrush(rect, parent.GradientButtonNormalLight, parent.GradientButtonNormalDark, 90);
                }
            }
            else
            {
                // Disabled button
                backbrush = new LinearGradientBrush(rect, parent.GradientButtonNormalLight, parent.GradientButtonNormalDark, 90);
            }
			graphics.FillRectangle(backbrush, x, y, Width, Height);
			// The gradient brush is created per call and disposed here; the stock Brushes used for
			// text are not.
			backbrush.Dispose();

			Brush textbrush = Brushes.Black;
			// A disabled button reuses the normal gradient, so grey text is what marks it as
			// disabled.
			if (!enabled)
			{
				textbrush = Brushes.Gray;
			}
			
            // Draws the header text
            if (text.Length > 0)
            {
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
                // Text starts at x=36, right of the image column, and is centred vertically: y=60,
                // Height 30, font height 14 gives 60+15-7=68.
                graphics.DrawString(Text, parent.Font, textbrush, 36, y + Height / 2 - parent.Font.Height / 2);
            }

			// Draws the image
			if (image != null)
			{
				// Centres the image on x=18: a 16-pixel-wide image is drawn from x=10 to 26, left
				// of the text.
				graphics.DrawImage(image, 18 - image.Width / 2, y + Height / 2 - image.Height / 2, image.Width, image.Height);
			}
			// Border around the button
			Pen pen = new Pen(Color.DarkGray);
			graphics.DrawRectangle(pen, x, y, Width, Height);
			pen.Dispose();
        }
	}
}
