/*
 * Keeps a list of navigation buttons and lays their GradientButton controls out as a fixed-height
 * vertical stack inside a user control. PageNavigateButtonCollection raises Changed after every
 * insert, remove, set or clear. PageNavigateButtons listens to that event and to its own resizes,
 * and each time calls ArrangeButtons, which drops child controls no longer in the list, positions
 * the rest and pins the control's height. A click on a button, or SelectButton by name, marks the
 * matching entries selected, clears the others, records SelectedButton and raises
 * SelectedButtonChanged only when the selection moved. Setting any of the six color properties
 * copies all of them to the buttons present at that moment.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Optimist.ui
{
	/// <summary>
	/// Collection of the buttons shown by a PageNavigateButtons control.
	/// </summary>
	public class PageNavigateButtonCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Backing delegate for Changed. It is null while nobody is subscribed, which is why each
		/// On...Complete override checks it before invoking; handlers receive null event args.
		/// </summary>
		private EventHandler _changed = null;
		public event EventHandler Changed
		{
			add
			{
				_changed += value;
			}
			remove
			{
				_changed -= value;
			}
		}
		
		/// <summary>
		/// Read-only indexer; the cast expects the list to hold only PageNavigateButton items,
		/// which the typed Add overloads keep.
		/// </summary>
		public PageNavigateButton this[int index]
		{
			get
			{ 
				return (PageNavigateButton)List[index];
			}
		}

		public void Add(PageNavigateButton item)
		{
			List.Add (item);
		}

		/// <summary>
		/// Creates a button with the given text and image, then adds it through Add so Changed
		/// fires and an owning PageNavigateButtons re-arranges before the new button is returned.
		/// </summary>
		public PageNavigateButton Add(string text,Image image)
		{
			PageNavigateButton nb=new PageNavigateButton();
			nb.Text=text;	
			nb.Image=image;	
			Add(nb);

			return nb;
		}

		public PageNavigateButton Add(string text)
		{
			return Add(text,null);
		}


		public void Remove(PageNavigateButton button)
		{
			List.Remove(button);
		}

		public int IndexOf(object value)
		{
			return List.IndexOf(value);		
		}

		/// <summary>
		/// Raised after the item is in the list, so a handler such as ArrangeButtons already sees
		/// the new entry.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if(_changed!=null)
			{
				_changed(this,null);
			}
			base.OnInsertComplete (index, value);
		}

		/// <summary>
		/// Runs after removal, so the removed button is no longer enumerated; ArrangeButtons relies
		/// on this to detect and detach its control.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			if(_changed!=null)
			{
				_changed(this,null);
			}
			base.OnRemoveComplete (index, value);
		}
	
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			PageNavigateButton nbutton = (PageNavigateButton) newValue;

			if(_changed!=null)
			{
				_changed(this,null);
			}
			base.OnSetComplete (index, oldValue, newValue);
		}

		/// <summary>
		/// After Clear the list is empty, so a listening ArrangeButtons removes every button
		/// control and shrinks the height to the border alone.
		/// </summary>
		protected override void OnClearComplete()
		{
			if(_changed!=null)
			{
				_changed(this,null);
			}
			base.OnClearComplete ();
		}
	}


	/// <summary>
	/// Vertical stack of navigation buttons of which one can be selected.
	/// </summary>
	public class PageNavigateButtons : System.Windows.Forms.UserControl
	{
		#region SelectChangedButtonHandler
		/// <summary>
		/// Null until a handler is added; both selection paths test it before raising.
		/// </summary>
		private SelectedButtonChangedHandler _selectedButtonChanged=null;
		public event SelectedButtonChangedHandler SelectedButtonChanged
		{
			add
			{
				_selectedButtonChanged+=value;
			}
			remove
			{
				_selectedButtonChanged-=value;
			}
		}
		#endregion SelectChangedButtonHandler

		#region SelectedButton
		/// <summary>
		/// Last entry chosen by a click or SelectButton; null until then, and a SelectButton name
		/// that matches nothing leaves it unchanged.
		/// </summary>
		public PageNavigateButton SelectedButton
		{
			get;
			set;
		}
		#endregion SelectedButton

		#region ButtonHeight
		/// <summary>
		/// Get or set height of each button
		/// </summary>
		public int ButtonHeight
		{
			// Setting this does not re-arrange; the new height takes effect on the next collection
			// change or resize.
			get;
			set;
		}
		#endregion ButtonHeight

		#region Gradient Parameters

		/// <summary>
		/// Defaults for SetButtonColors; they reach the buttons only once one of the color
		/// properties is set.
		/// </summary>
		private Color _gradientButtonSelectedDark=SystemColors.GradientActiveCaption;
		private Color _gradientButtonSelectedLight=SystemColors.GradientActiveCaption;
		private Color _gradientButtonHoverLight=Color.White;
		private Color _gradientButtonNormalLight=Color.White;
		private Color _gradientButtonHoverDark=SystemColors.GradientActiveCaption;
		private Color _gradientButtonNormalDark=SystemColors.GradientInactiveCaption;
		#endregion Gradient Parameters
		protected PageNavigateButtonCollection _buttons;

		private System.ComponentModel.IContainer components;


		/// <summary>
		/// The collection must exist before ArrangeButtons enumerates it. The first ArrangeButtons
		/// runs with no buttons and ButtonHeight still 0, so the control is pinned to its border
		/// height; setting ButtonHeight to 30 afterwards does not re-run the layout.
		/// </summary>
		public PageNavigateButtons()
		{
		
			_buttons=new PageNavigateButtonCollection();
			InitializeComponent();

			ArrangeButtons();
			Buttons.Changed+=new EventHandler(Buttons_Changed);

			ButtonHeight=30;
		}

		#region Buttons
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public PageNavigateButtonCollection Buttons
		{
			get
			{
				return _buttons;
			}
		}

		private void Buttons_Changed(object sender, EventArgs e)
		{
			ArrangeButtons();
		}

		private void ArrangeButtons()
		{

			//clear controls
			for(int i=Controls.Count-1;i>-1;i--)
			{
				// The loop runs backwards because Controls.Remove shifts later indexes. Any child
				// that is not a listed button's Button is treated as a GradientButton, its Click
				// handler unhooked and the control removed.
				Control cnt=Controls[i];
				bool isButton=false;
				foreach(PageNavigateButton pb in Buttons)
				{
					if(pb.Button.Equals(cnt))
					{
						isButton=true;
						break;
					}
				}

				if(!isButton)
				{
					((GradientButton)cnt).Click-=new EventHandler(btn_Click);
					Controls.Remove(cnt);
				}
			}

			//add controls
			int top=0;
			foreach(PageNavigateButton pbtn in Buttons)
			{
				// The position in the list sets both tab order and Top: for example the third
				// button (top 2) with ButtonHeight 30 sits at y 60.
				GradientButton gbtn=pbtn.Button;
				gbtn.TabIndex=top;
				gbtn.Top=top*ButtonHeight;
				gbtn.Left=0;
				gbtn.Width=ClientSize.Width;
				gbtn.Height=ButtonHeight;
				gbtn.Visible=true;

				// Click is hooked only when the control is first added, so repeated arranging
				// never subscribes btn_Click twice.
				if(!this.Controls.Contains(gbtn))
				{
					Controls.Add(gbtn);
					gbtn.Click+=new EventHandler(btn_Click);
				}
				top++;
			}

			//adjust height of control
			int dif=this.Height-this.ClientSize.Height;
			// dif starts as the border/non-client height and adds one ButtonHeight per button:
			// with a 2-pixel difference, three buttons of 30 give 92.
			dif+=top*ButtonHeight;
			// Equal minimum and maximum heights keep the control from being resized vertically;
			// the width may range up to 1024.
			this.MaximumSize=new System.Drawing.Size(1024,dif);
			this.MinimumSize=new System.Drawing.Size(0,dif);
		}
		#endregion Buttons

		/// <summary>
		/// Compares each entry's Button with sender; only the clicked one is selected and all
		/// others are cleared.
		/// </summary>
		private void btn_Click(object sender,EventArgs e)
		{	
			bool fire=false;

			foreach(PageNavigateButton nb in Buttons)
			{
				if(nb.Button.Equals(sender))
				{
					//fire event if selected is changed
					fire=fire|| !nb.Button.Selected;
					//select button
					nb.Button.Selected=true;

					//set selected button
					SelectedButton=nb;
				}
				else
				{
					//only one can be selected
					nb.Button.Selected=false;
				}
			}

			// fire is true only if the clicked button was not already selected, so clicking the
			// current selection raises nothing.
			if(fire && _selectedButtonChanged!=null)
			{
				_selectedButtonChanged(this,SelectedButton);
			}

		}

		
		
		#region The following has been added to be able to change color of buttons.

		[Category("GradientButton"),Description("Selected dark color")]
		public Color GradientButtonSelectedDark
		{
			get
			{
				return _gradientButtonSelectedDark;
			}
			set
			{
				_gradientButtonSelectedDark=value;
				SetButtonColors();
			}
		}

		[Category("GradientButton"),Description("Selected light color")]
		public Color GradientButtonSelectedLight
		{
			get
			{
				return _gradientButtonSelectedLight;
			}
			set
			{
				_gradientButtonSelectedLight=value;
				SetButtonColors();
			}
		}

		[Category("GradientButton"),Description("Hover light color")]
		public Color GradientButtonHoverLight
		{
			get
			{
				return _gradientButtonHoverLight;
			}
			set
			{
				_gradientButtonHoverLight=value;
				SetButtonColors();
			}
		}

		[Category("GradientButton"),Description("Normal light color")] 
		public Color GradientButtonNormalLight
		{
			get
			{
				return _gradientButtonNormalLight;
			}
			set
			{
				_gradientButtonNormalLight=value;
				SetButtonColors();
			}
		}

		[Category("GradientButton"),Description("Hover dark color")]
		public Color GradientButtonHoverDark
		{
			get
			{
				return _gradientButtonHoverDark;
			}
			set
			{
				_gradientButtonHoverDark=value;
				SetButtonColors();
			}
		}

		[Category("GradientButton"),Description("Normal dark color")]
		public Color GradientButtonNormalDark
		{
			get
			{
				return _gradientButtonNormalDark;
			}
			set
			{
				_gradientButtonNormalDark=value;
				SetButtonColors();
			}
		}

		/// <summary>
		/// Copies all six colors onto each current button and invalidates it to repaint; buttons
		/// added later keep their own colors. BackColor is only set when at least one button
		/// exists.
		/// </summary>
		private void SetButtonColors()
		{
			foreach(PageNavigateButton pnb in Buttons)
			{
				pnb.Button.GradientButtonHoverDark=_gradientButtonHoverDark;
				pnb.Button.GradientButtonHoverLight=_gradientButtonHoverLight;
				pnb.Button.GradientButtonNormalDark=_gradientButtonNormalDark;
				pnb.Button.GradientButtonNormalLight=_gradientButtonNormalLight;
				pnb.Button.GradientButtonSelectedDark=_gradientButtonSelectedDark;
				pnb.Button.GradientButtonSelectedLight=_gradientButtonSelectedLight;
				
				BackColor=_gradientButtonNormalDark;
				
				pnb.Button.Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Re-arranging here keeps every button as wide as the new client width.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			ArrangeButtons();
		}

		/// <summary>
		/// Matches by PageNavigateButton.Name. If no entry matches, every button is cleared,
		/// SelectedButton keeps its old value and no event fires; if several match, all are
		/// selected and the last one becomes SelectedButton.
		/// </summary>
		public void SelectButton(string btnName)
		{
			bool fire=false;

			foreach(PageNavigateButton nb in Buttons)
			{
				if(nb.Name==btnName)
				{
					//fire event if selected is changed
					fire=fire|| !nb.Button.Selected;
					//select button
					nb.Button.Selected=true;

					//set selected button
					SelectedButton=nb;
				}
				else
				{
					//only one can be selected
					nb.Button.Selected=false;
				}
			}

			// Raised at most once per call, with SelectedButton as the argument.
			if(fire && _selectedButtonChanged!=null)
			{
				_selectedButtonChanged(this,SelectedButton);
			}
		}


		// Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			// components stays null here because InitializeComponent creates no container; the
			// null check covers that.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// PageNavigateButtons
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Name = "PageNavigateButtons";
			this.Size = new System.Drawing.Size(148, 148);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
