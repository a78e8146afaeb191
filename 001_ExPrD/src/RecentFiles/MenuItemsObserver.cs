/*
 * Shows the recent-file list in a fixed set of menu items under a root menu item. Items are
 * registered with AddMenuItem, and adding or removing a file redraws the whole list through
 * LoadRecentFiles. Saving stores nothing here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ExPrD.RecentFiles
{
    class MenuItemsObserver : IObserver
    {
        private List<ToolStripMenuItem> _items;
        private ToolStripMenuItem _rootMenuItem;

        internal MenuItemsObserver(ref ToolStripMenuItem menuItem) : base()
        {
            this._rootMenuItem = menuItem;
            this._items = new List<ToolStripMenuItem>(); 
        }
        internal void HideAll()
        {
            foreach (ToolStripMenuItem item in this._items)
            {
                item.Visible = false;
            }
            this._rootMenuItem.Enabled = false;
        }
        internal void AddMenuItem(ref ToolStripMenuItem menuItem)
        {
            _items.Add(menuItem);
        }
        internal override void AddFile(ref List<string> recentFiles)
        {
            LoadRecentFiles(ref recentFiles);
        }

        internal override bool CanRemoveFile(string path)
        {
            // Removal is allowed only while recent files are being saved and the user answers Yes;
            // No and Cancel both refuse.
            if (ExprdViewControl.SaveRecentFiles &&
                Procedures.ShowQuestion(Questions.deleteRecentFile, MessageBoxButtons.YesNoCancel) == DialogResult.Yes)
                return true;
            return false;
        }

        internal override void RemoveFile(ref List<String> recentFiles)
        {
            LoadRecentFiles(ref recentFiles);
        }

        internal override void LoadRecentFiles(ref List<String> recentFiles)
        {
            int i = 0;
            // The first min(files, items) slots show numbered paths and the rest are hidden and
            // blanked. For example, 3 files and 5 items show "1." to "3." and hide two; the root
            // is enabled only when the list is not empty.
            for (; i < Math.Min(recentFiles.Count, this._items.Count); i++)
            {
                this._items[i].Visible = true;
                this._items[i].Text = (i + 1).ToString() + ". " + recentFiles[i];
            }
            for (; i < this._items.Count; i++)
            {
                this._items[i].Visible = false;
                this._items[i].Text = String.Empty;
            }
            this._rootMenuItem.Enabled = recentFiles.Count != 0;
        }

        internal override void SaveRecentFiles()
        {
        }

        /// <summary>
        /// Unlike HideAll, this leaves the root item's enabled state unchanged.
        /// </summary>
        internal override void ClearRecentFiles()
        {
            foreach (ToolStripMenuItem item in this._items)
            {
                item.Visible = false;
                item.Text = String.Empty;
            }
        }
    }
}
