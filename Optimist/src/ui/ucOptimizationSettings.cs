/*
 * A WinForms UserControl that serves as the options tab of the profile editor, taking its tab name
 * and tooltip from Gettext lookups. Focus(target) returns false for every target, while the
 * explicitly implemented IProfileEditControl focus and enable members pass straight through to the
 * control's own Control members. The designer part only creates the components container and sets
 * font-based scaling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Optimist.Class.Project;

namespace Optimist.ui
{
    public class ucOptimizationSettings : UserControl, IProfileEditSubControl
    {

        		public string TabName {
			// The literal is the Gettext lookup key, and the lookup runs on every read of TabName.
			get { return Gettext.Cs.Strings.T ("Opties"); }
		}

		public void AutoComplete (Optimist.Class.IProfile profile)
		{
			throw new NotImplementedException ();
		}

		public Image Image {
			get { throw new NotImplementedException (); }
		}

		public Keys ShortcutKeys {
			get { throw new NotImplementedException (); }
			set { throw new NotImplementedException (); }
		}

		public string ToolTipText {
			// Same per-read Gettext lookup as TabName; the shortcut named in the text has to be
			// kept in step with the key by hand.
			get { return Gettext.Cs.Strings.T ("Opties voor optimalisatie. (Ctrl+Shift+O)"); }
			set { throw new NotImplementedException (); }
		}

		public void SetProfile (Optimist.Class.IProfile profile)
		{
			throw new NotImplementedException ();
		}

		public void EndEdit ()
		{
			throw new NotImplementedException ();
		}

		/// <summary>
		/// Declines every requested focus target, so callers always get false.
		/// </summary>
		public bool Focus (ProfileFocusTarget target)
		{
			return false;
		}

		public Optimist.Class.IProfileFactory ProfileFactory  {
			get; set;
		}

		#pragma warning disable 0067
		public event ProfileEventHandler AutoCompleted;
		#pragma warning restore 0067

		public void Clear ()
		{
			throw new NotImplementedException ();
		}

        #region Designer
        public ucOptimizationSettings()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container together with the control; components stays null
            // only if InitializeComponent never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Implemented explicitly so the interface's parameterless Focus reaches Control.Focus,
        /// separate from the Focus(target) overload.
        /// </summary>
        bool IProfileEditControl.Focus()
        {
            return base.Focus();
        }
        
        /// <summary>
        /// Reads and writes the control's own Enabled, so disabling through the interface also
        /// disables any child controls.
        /// </summary>
        bool IProfileEditControl.Enabled
        {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }
        
        bool IProfileEditControl.CanFocus
        {
            get { return this.CanFocus; }
        }
        #endregion

        #region Windows Form Designer generated code
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
