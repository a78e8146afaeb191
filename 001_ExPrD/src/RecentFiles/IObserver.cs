/*
 * Contract for a recent-file view: it receives the shared list by reference to add, remove, load,
 * save or clear entries, and decides whether a path may be removed.
 */
using System;
using System.Collections.Generic;

namespace ExPrD.RecentFiles
{
    abstract class IObserver
    {
        internal abstract void AddFile(ref List<String> recentFiles);
        internal abstract bool CanRemoveFile(String path);
        internal abstract void RemoveFile(ref List<String> recentFiles);
        internal abstract void LoadRecentFiles(ref List<String> recentFiles);
        internal abstract void SaveRecentFiles();
        internal abstract void ClearRecentFiles();
    }
}
