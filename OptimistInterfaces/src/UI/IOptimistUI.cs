/*
 * Contract for working with the main window. It adds and removes menu items under a chosen menu,
 * registers preference pages, shows messages and the wait cursor, and tracks the active job. Init
 * receives the main form. Editing start and end and content refreshes each have a method and a
 * matching event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Optimist.Class;
using Optimist.Class.Project;
using Optimist.Class.Printing;
using Optimist.ui.Printing;
namespace Optimist.ui
{
    public interface IOptimistUI
    { 
        /// <summary>
        /// MenuTarget selects which menu receives the item.
        /// </summary>
        void AddMenuItem(MenuTarget target, ToolStripItem item);

        void RemoveMenuItem(ToolStripMenuItem item);


        void AddPreferencePage(IPreferencePage page);

        List<IPreferencePage> PreferencePages { get; }

        MenuStrip Menu { get; set; }

        void UpdateMainUIContent();

        event System.EventHandler MainUIContentUpdateRequested;

        event System.EventHandler EditingStarted;

        event System.EventHandler EditingEnded;

        void StartEdit();
        void EndEdit();

        IWin32Window MainWindow { get; set; }

        void ShowWaitCursor(Boolean show);

        void ShowErrorMessage(string msg);

        void ShowInfoMessage(string msg);

        bool ConfirmMessage(string msg);

        void Init(Form mainForm);

        IJob ActiveJob { get; set; }

    }

    /// <summary>
    /// A settings page with load, save and undo, a dirty flag, and a Changed event.
    /// </summary>
    public interface IPreferencePage
    {
        event EventHandler Changed;
        String PageName { get; }
        void SavePreferences();
        void LoadPreferences();
        void Init();
        Boolean IsDirty { get; }

        void Undo();
    }

    /// <summary>
    /// The menu to which an item is added.
    /// </summary>
    public enum MenuTarget
    {
        Project,
        Options,
        New,
        Test,
        Import
    }



}
