using System;
using Optimist.Class;
using System.Windows.Forms;
using System.Drawing;

namespace Optimist.ui
{
    /// <summary>
    ///  This delegate describes the event when the profile is auto-completed.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="profile"></param>
    public delegate void ProfileEventHandler(object sender, IProfile profile);
    

    /// <summary>
    /// Defines the controls which are used so select certain profile action.
    /// </summary>
    public interface IProfileEditControl
    {
        void SetProfile(IProfile profile);

        Boolean Enabled { get;set; }

        Boolean CanFocus { get;  }

        bool Focus();

        int Right { get; }

      

       
        void EndEdit();

        /// <summary>
        /// Moves focus to the given field; returns whether focus was set.
        /// </summary>
        bool Focus(ProfileFocusTarget target);

        IProfileFactory ProfileFactory { get; set; }

        /// <summary>
        /// Raised with the profile when the control fills in the rest of a profile from what was
        /// typed.
        /// </summary>
        event ProfileEventHandler AutoCompleted;

         
        /// <summary>
        /// Empties the fields of the control.
        /// </summary>
        void Clear();
    }

    /// <summary>
    /// The target for the focus change.
    /// </summary>
    public enum ProfileFocusTarget
    {
        none,
        Unusable,
        FirstTradeLength,
        longestTradeLength,
        ExtraTradeLengths
    }

    /// <summary>
    /// Describes the controls which are used as tabs in the ProfileEdit control.
    /// </summary>
    public interface IProfileEditSubControl:IProfileEditControl
    {
        /// <summary>
        /// The name of the control, wich should appear on the tab.
        /// </summary>
        String TabName { get; }

        /// <summary>
        /// Fills the tab's fields from the given profile.
        /// </summary>
        void AutoComplete(IProfile profile);
        /// <summary>
        /// The image to show on the tab.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// The keyboard shortcut used to select the tab.
        /// </summary>
        Keys ShortcutKeys { get; set; }

        /// <summary>
        /// The tooltip to appear. Only text, no hyperlink, since there is no hyperlink-capable
        /// tooltip.
        /// </summary>
        String ToolTipText { get; set; }
    }

    
}
