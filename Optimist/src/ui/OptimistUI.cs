/*
 * Holds the main window's parts that are set from outside: the form given to Init, plus the Menu,
 * MainWindow and ActiveJob properties. It keeps the preference pages in a list and places plug-in
 * menu items by looking up named menus anywhere in Menu. It also raises three events on request
 * and shows message boxes owned by MainWindow. Init must run before ShowWaitCursor, and Menu must
 * be set before any menu call, since both are used without null checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gettext.Cs;
using Optimist.Class.Project;

namespace Optimist.ui
{
    /// <summary>
    /// The main window as the plug-ins and pages see it: its menus, preference pages, messages and
    /// the start and end of editing.
    /// </summary>
    internal class OptimistUI : IOptimistUI
    {
        /// <summary>
        /// PreferencePages hands out this same list, so callers can change it directly;
        /// AddPreferencePage does not reject duplicates.
        /// </summary>
        private readonly List<IPreferencePage> _preferencePages = new List<IPreferencePage>();
        /// <summary>
        /// Set only by Init; ShowWaitCursor changes this form's cursor.
        /// </summary>
        private Form _mainForm;

        /// <summary>
        /// Each event is raised with this as sender and EventArgs.Empty; each is null when no
        /// handler is attached, hence the checks before raising.
        /// </summary>
        public event EventHandler MainUIContentUpdateRequested;
        public event EventHandler EditingStarted;
        public event EventHandler EditingEnded;

        public void Init(Form mainForm)
        {
            _mainForm = mainForm;
        }

        public MenuStrip Menu { get; set; }

        public IWin32Window MainWindow { get; set; }

        public IJob ActiveJob { get; set; }

        public List<IPreferencePage> PreferencePages
        {
            get { return _preferencePages; }
        }

        public void AddPreferencePage(IPreferencePage page)
        {
            _preferencePages.Add(page);
        }

        /// <summary>
        /// Project items go above the separator before "Afsluiten"; Import shows the hidden import
        /// menu; Test gets a menu of its own on first use.
        /// </summary>
        public void AddMenuItem(MenuTarget target, ToolStripItem item)
        {
            ToolStripMenuItem parent;
            switch (target)
            {
                case MenuTarget.Project:
                    parent = FindMenu("bestandToolStripMenuItem");
                    // Walks back from the end to just past the last separator. With [Open, Save,
                    // Sep, Afsluiten], index stops at 3 and the item is inserted at 2, before Sep.
                    // With no separator, index reaches 0 and the item is appended.
                    int index = parent.DropDownItems.Count;
                    while (index > 0 && !(parent.DropDownItems[index - 1] is ToolStripSeparator))
                        index--;
                    parent.DropDownItems.Insert(index > 0 ? index - 1 : parent.DropDownItems.Count, item);
                    // Returns early, so Project items never change the menu's Visible flag.
                    return;
                case MenuTarget.Options:
                    // These names must exist somewhere in Menu; a missing one leaves parent null
                    // for the Add below.
                    parent = FindMenu("optiesToolStripMenuItem");
                    break;
                case MenuTarget.New:
                    parent = FindMenu("mnuNew");
                    break;
                case MenuTarget.Import:
                    parent = FindMenu("mnuImport");
                    break;
                default:
                    // Covers MenuTarget.Test and any other value. The menu is created on the first
                    // call; later calls find it by its name.
                    parent = FindMenu("mnuTest");
                    if (parent == null)
                    {
                        parent = new ToolStripMenuItem(Strings.T("Test")) { Name = "mnuTest" };
                        Menu.Items.Add(parent);
                    }
                    break;
            }
            parent.DropDownItems.Add(item);
            // Shows menus that are hidden until they hold an item.
            parent.Visible = true;
        }

        public void RemoveMenuItem(ToolStripMenuItem item)
        {
            // An item on no strip has no Owner and is left alone; otherwise it is removed from
            // whichever strip holds it, top level or drop-down.
            if (item.Owner != null)
                item.Owner.Items.Remove(item);
        }

        private ToolStripMenuItem FindMenu(string name)
        {
            return FindMenu(Menu.Items, name);
        }

        /// <summary>
        /// Searches the drop-down menus too, which Mono's Items.Find(name, true) does not.
        /// </summary>
        private static ToolStripMenuItem FindMenu(ToolStripItemCollection items, string name)
        {
            // Depth-first in menu order, returning the first match; non-menu items such as
            // separators are skipped and not searched.
            foreach (ToolStripItem item in items)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu == null)
                    continue;
                if (menu.Name == name)
                    return menu;
                menu = FindMenu(menu.DropDownItems, name);
                if (menu != null)
                    return menu;
            }
            return null;
        }

        public void UpdateMainUIContent()
        {
            if (MainUIContentUpdateRequested != null)
                MainUIContentUpdateRequested(this, EventArgs.Empty);
        }

        public void StartEdit()
        {
            if (EditingStarted != null)
                EditingStarted(this, EventArgs.Empty);
        }

        public void EndEdit()
        {
            if (EditingEnded != null)
                EditingEnded(this, EventArgs.Empty);
        }

        public void ShowWaitCursor(bool show)
        {
            // Requires Init first; passing false restores the default cursor.
            _mainForm.Cursor = show ? Cursors.WaitCursor : Cursors.Default;
        }

        public void ShowErrorMessage(string msg)
        {
            MessageBox.Show(MainWindow, msg, "Optimist", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowInfoMessage(string msg)
        {
            MessageBox.Show(MainWindow, msg, "Optimist", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public bool ConfirmMessage(string msg)
        {
            // Returns true only for Yes; any other result counts as no.
            return MessageBox.Show(MainWindow, msg, "Optimist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
    }
}
