/*
 * Keeps a most-recent-first list of full file paths, held by a single shared instance, and mirrors
 * every change to attached observers. AddFile and RemoveFile normalize the path, update the list
 * and then pass the list field by reference to each observer. LoadRecentFiles fills the list from
 * an XML file in the temp directory, and SaveRecentFiles writes it back in the same root and file
 * element layout. Observers must be attached before these calls to hear about them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace ExPrD.RecentFiles
{
    class RecentFilesClass
    {
        #region singlton props

        /// <summary>
        /// Upper bound on list length, enforced only in AddFile by dropping the tail.
        /// </summary>
        internal static int MAX_RECENT_FILES = 10;
        private static RecentFilesClass _instance = null;

        #endregion

        const string XML_ROOT_NODE = "files";
        const string XML_FILE_NODE = "file";

        private System.Collections.Generic.List<IObserver> _observers;
        private System.Collections.Generic.List<string> _fileList;

        private RecentFilesClass()
        {
            _fileList = new List<string>();
            _observers = new List<IObserver>();
        }

        /// <summary>
        /// Creates the instance lazily on first call; later calls return that same object, so all
        /// callers share one list and one observer set.
        /// </summary>
        internal static RecentFilesClass GetInstance()
        {
            if (_instance == null)
            {
                _instance = new RecentFilesClass();
            }
            return _instance;
        }

        /// <summary>
        /// Normalize path.
        /// </summary>
        private string normalizePath(string path)
        {
            return System.IO.Path.GetFullPath(path);
        }

        internal void Attach(IObserver observer)
        {
            _observers.Add(observer);
        }

        internal void Detach(IObserver observer)
        {
            _observers.Remove(observer);
        }

        // add file to recent files list
        internal void AddFile(string path)
        {
            // Index 0 means the file is already newest, so neither the list nor the observers
            // change.
            path = normalizePath(path);

            int fileIndex = _fileList.IndexOf(path);
            if (fileIndex == 0)
            {
                // do not change list
                return;
            }
            else if (fileIndex > 0)
            {
                _fileList.Remove(path);
            }
            // insert file (move to first)
            _fileList.Add(path);
            // Bubbles the appended path from the end to index 0 by adjacent swaps. Example:
            // [a,b,c] plus d gives [a,b,c,d], then [a,b,d,c], [a,d,b,c], [d,a,b,c].
            if (_fileList.Count > 1)
            {
                int i = _fileList.Count - 1;
                while (i-- > 0)
                {
                    string t = _fileList[i + 1];
                    _fileList[i + 1] = _fileList[i];
                    _fileList[i] = t;
                }

            }
            // The list grows by at most one per call, so dropping a single tail entry, the oldest,
            // keeps it at the limit.
            if (_fileList.Count > MAX_RECENT_FILES)
            {
                // Keep maximum items - remove last
                _fileList.RemoveAt(_fileList.Count - 1);
            }

            if (_observers != null)
            {
                foreach (IObserver o in _observers)
                {
                    o.AddFile(ref _fileList);
                }
            }
        }

        // remove file from recent files list
        internal void RemoveFile(string path)
        {
            path = normalizePath(path);

            bool canRemove = true;

            // A path not in the list produces no observer calls at all.
            if (_fileList.Contains(path))
            {
                // query observers
                if (_observers != null)
                {
                    foreach (IObserver o in _observers)
                    {
                        // Every observer must agree. Because && short-circuits, observers after
                        // the first refusal are not asked.
                        canRemove = canRemove && o.CanRemoveFile(path);
                    }
                }
                // remove file
                if (canRemove)
                {
                    _fileList.Remove(path);
                }
                // notification observers
                if (_observers != null)
                {
                    // Observers are notified even when a veto kept the file, so they still get the
                    // current list.
                    foreach (IObserver o in _observers)
                    {
                        o.RemoveFile(ref _fileList);
                    }
                }
            }
        }

        internal string getRecentFilePath()
        {
            // The file name comes from application settings and is placed directly in the system
            // temp directory.
            string filename = ExPrD.Properties.Settings.Default.RecentFilesSource;
            string path = System.IO.Path.GetTempPath();
            char sep = System.IO.Path.DirectorySeparatorChar;

            filename = path + sep.ToString() + filename;

            return filename;
        }

        internal void LoadRecentFiles()
        {
            string filename = getRecentFilePath();
            if (File.Exists(filename))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // Clearing the resolver stops the loader from fetching external entities or
                    // DTDs.
                    doc.XmlResolver = null;
                    doc.Load(System.IO.Path.GetFullPath(filename));

                    if (doc.ChildNodes != null)
                    {
                        // Entries are read only when the document's first child node is the files
                        // element, and only from its direct file children.
                        XmlNode root = doc.FirstChild;
                        if (root != null &&
                            root.NodeType == XmlNodeType.Element &&
                            root.LocalName == XML_ROOT_NODE &&
                            root.ChildNodes != null)
                        {
                            foreach (XmlNode node in root.ChildNodes)
                            {
                                if (node.NodeType == XmlNodeType.Element &&
                                    node.LocalName == XML_FILE_NODE)
                                {
                                    // Entries are appended as stored, after anything already in
                                    // the list, with no normalization or length limit.
                                    _fileList.Add(node.InnerText);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    DebugClass.debugError("LoadRecentFiles 'XML'", e);
                }
            }
            // Observers are told about the load even if the file is missing or parsing failed.
            if (_observers != null)
            {
                foreach (IObserver o in _observers)
                {
                    o.LoadRecentFiles(ref _fileList);
                }
            }
        }

        internal void SaveRecentFiles()
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                XmlNode root = doc.CreateElement(XML_ROOT_NODE);

                foreach (string file in _fileList)
                {
                    XmlNode node = doc.CreateElement(XML_FILE_NODE);
                    node.InnerText= file;
                    root.AppendChild(node);
                }

                doc.AppendChild(root);

                // Observers are notified only after a successful save; any failure is logged and
                // skips them.
                doc.Save(getRecentFilePath());

                if (_observers != null)
                {
                    foreach (IObserver o in _observers)
                    {
                        o.SaveRecentFiles();
                    }
                }
            }
            catch (Exception e)
            {
                DebugClass.debugError("SaveRecentFiles 'XML'", e);
            }
        }

        /// <summary>
        /// Only notifies observers and leaves the stored list itself unchanged.
        /// </summary>
        internal void ClearRecentFiles()
        {
            if (_observers != null)
            {
                foreach (IObserver o in _observers)
                {
                    o.ClearRecentFiles();
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers' edits change the shared state directly.
        /// </summary>
        internal List<string> GetRecentFilesList()
        {
            return _fileList;
        }
    }
}
