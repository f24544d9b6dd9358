using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Optimist.ui
{
    /// <summary>
    /// Opens the file that the user chose from the recent-file list.
    /// </summary>
    internal interface IMRUClient
    {
        void OpenMRUFile(string fileName);
    }

    /// <summary>
    /// The recently opened files, newest first, kept in the user's registry under the given path
    /// and shown as the drop-down items of a menu item.
    /// </summary>
    internal class MRUManager
    {
        private const int MAX_FILES = 10;
        private const string VALUE_PREFIX = "File";

        private readonly List<string> _files = new List<string>();
        private IMRUClient _owner;
        private ToolStripMenuItem _mruItem;
        private string _registryPath;

        internal void Initialize(IMRUClient owner, ToolStripMenuItem mruItem, string registryPath)
        {
            _owner = owner;
            _mruItem = mruItem;
            _registryPath = registryPath + "\\MRU";

            _files.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_registryPath, false))
            {
                for (int i = 1; key != null && i <= MAX_FILES; i++)
                {
                    string file = key.GetValue(VALUE_PREFIX + i) as string;
                    if (!string.IsNullOrEmpty(file))
                        _files.Add(file);
                }
            }
            FillMenu();
        }

        /// <summary>
        /// Puts the file on top; an earlier entry of the same file is dropped.
        /// </summary>
        internal void Add(string file)
        {
            _files.RemoveAll(f => string.Equals(f, file, StringComparison.OrdinalIgnoreCase));
            _files.Insert(0, file);
            if (_files.Count > MAX_FILES)
                _files.RemoveRange(MAX_FILES, _files.Count - MAX_FILES);

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_registryPath))
            {
                for (int i = 1; i <= MAX_FILES; i++)
                {
                    if (i <= _files.Count)
                        key.SetValue(VALUE_PREFIX + i, _files[i - 1]);
                    else
                        key.DeleteValue(VALUE_PREFIX + i, false);
                }
            }
            FillMenu();
        }

        private void FillMenu()
        {
            _mruItem.DropDownItems.Clear();
            for (int i = 0; i < _files.Count; i++)
            {
                ToolStripMenuItem item = new ToolStripMenuItem("&" + (i + 1) + " " + _files[i]);
                item.Tag = _files[i];
                item.Click += new EventHandler(item_Click);
                _mruItem.DropDownItems.Add(item);
            }
            _mruItem.Enabled = _files.Count > 0;
        }

        private void item_Click(object sender, EventArgs e)
        {
            _owner.OpenMRUFile((string)((ToolStripItem)sender).Tag);
        }
    }
}
