/*
 * RemoteFileNode is the view model for one remote file or folder and gets all its data through
 * RemoteFileManager. The folder children are cached in _dirList until InvalidateCache clears them.
 * The file list is fetched again on every read of ChildrenFilesOnly, and the result is remembered
 * for CurrentFilesOnlyDataset. Renaming through Name, creating a folder and removing a folder call
 * the manager and then raise property changes, so bound tree and list views read the children
 * again. Parents are set only on nodes handed out by ChildrenDirOnly.
 */
namespace InstrumentView.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Caliburn.Micro;
    using InstrumentView.Controls;
    using InstrumentView.Properties;
    /// <summary>
    /// Class representing single File or Folder in the Remote File system.
    /// Dual role: implements IFileNode to drive TreeView and ListView navigation, 
    /// and calls RemoteFileManager to get and support underlying data.
    /// </summary>
    public class RemoteFileNode : PropertyChangedBase, IFileNode, IComparable
    {
        RemoteFileManager _remoteFileManager;
        IEnumerable<IFileNode> _currentChildrenFilesOnlyDataset;
        IEnumerable<IFileNode> _dirList;
        IFileNode _parent;
        string _fullPath;
        bool _selected;
        bool _expanded;

        /// <summary>
        /// Static method returning generic list of objects implementing IFileNode. 
        /// </summary>
        /// <param name="remoteFileManager">Remote file system manager (contains communication functions) for children objects.</param>
        /// <param name="scpi">Source/native SCPI file system data.</param>
        /// <returns>List of objects implementing IFileNode.</returns>
        public static List<IFileNode> TranslateSCPItoRemoteCollection(RemoteFileManager remoteFileManager, IEnumerable<IFileNode> scpi)
        {
            List<IFileNode> retVal = new List<IFileNode>();
            // The foreach casts each item to SCPIFileNode, so any other IFileNode in the sequence
            // throws InvalidCastException.
            foreach (SCPIFileNode item in scpi)
            {
                RemoteFileNode remoteFileNode = new RemoteFileNode(remoteFileManager, item);
                retVal.Add(remoteFileNode);
            }
            return retVal;
        }
        /// <summary>
        /// An empty name means no name has been set yet; the first assignment through Name only
        /// stores it.
        /// </summary>
        string _name = string.Empty;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="remoteFileManager"></param>
        public RemoteFileNode(RemoteFileManager remoteFileManager)
        {
            _remoteFileManager = remoteFileManager;
        }

        /// <summary>
        /// Constructor duplicating content of source node.
        /// </summary>
        /// <param name="remoteFileManager"></param>
        /// <param name="srcNode"></param>
        public RemoteFileNode(RemoteFileManager remoteFileManager, SCPIFileNode srcNode)
        {
            _remoteFileManager = remoteFileManager;
            _name = srcNode.Name;
            Size = srcNode.Size;
            IsDirectory = srcNode.IsDirectory;
            _fullPath = srcNode.FullPath;
            Date = srcNode.Date;
            Time = srcNode.Time;
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name == string.Empty)
                    _name = value;
                else if (_name.ToLower() != value.ToLower())
                {
                    // The new path keeps the old directory, so a node at \DATA\a.txt renamed to
                    // b.txt moves to \DATA\b.txt.
                    string newPath = string.Format(@"{0}\{1}", Path.GetDirectoryName(_fullPath), value);
                    if (_remoteFileManager.MoveFile(_fullPath, newPath))
                    {
                        _name = value;
                        _fullPath = newPath;
                        InvalidateCache();
                        RaiseUpdateEvent();
                    }
                    // Raised even when the move fails, so a bound editor re-reads the name that
                    // has not changed.
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }
        public uint Size
        {
            get;
            set;
        }
        public bool IsDirectory
        {
            get;
            set;
        }
        public string Date
        {
            get;
            set;
        }
        public string Time
        {
            get;
            set;
        }

        // This is the FilesOnly dataset that has been requested once. 
        public IEnumerable<IFileNode> CurrentFilesOnlyDataset
        {
            get
            {
                if (_currentChildrenFilesOnlyDataset != null)
                    return _currentChildrenFilesOnlyDataset;
                else
                    return ChildrenFilesOnly;
            }
            // The setter is empty, so assignments are ignored.
            private set { }
        }

        public IEnumerable<IFileNode> ChildrenFilesOnly
        {
            get
            {
                // Every read queries the instrument; a failed listing becomes an empty list, and
                // the list is sorted by name through CompareTo.
                List<IFileNode> filesList = _remoteFileManager.GetFiles(FullPath);
                if (filesList == null)
                    filesList = new List<IFileNode>();
                filesList.Sort();
                _currentChildrenFilesOnlyDataset = filesList;
                return filesList;
            }
        }

        public IEnumerable<IFileNode> ChildrenDirOnly
        {
            get
            {
                // Queried once and cached; each child gets this node as parent, which RemoveFolder
                // later uses to refresh the listing.
                if (_dirList == null)
                {
                    List<IFileNode> list = _remoteFileManager.GetDirectories(FullPath);
                    foreach (var item in list)
                    {
                        IFileNode t = this;
                        item.SetParent(ref t);
                    }
                    _dirList = list;
                }
                return _dirList;
            }
        }

        public IEnumerable<IFileNode> Children
        {
            get
            {
                // Uses the same caches as the two child properties, and the result lists folders
                // first, then files.
                if (_dirList == null)
                    _dirList = _remoteFileManager.GetDirectories(FullPath);
                IEnumerable<IFileNode> fileOnlyIE = _dirList;

                if (_currentChildrenFilesOnlyDataset == null)
                    _currentChildrenFilesOnlyDataset = _remoteFileManager.GetFiles(FullPath) ?? new List<IFileNode>();
                IEnumerable<IFileNode> dirOnlyIE = _currentChildrenFilesOnlyDataset;

                fileOnlyIE = fileOnlyIE.Concat(dirOnlyIE);
                return fileOnlyIE;
            }
        }
        public bool Locked
        {
            // Each read of the property queries the instrument.
            get { return _remoteFileManager.GetLockStatus(_fullPath); }
            set
            {
                _remoteFileManager.SetLockStatus(Name, value);
                // The change is raised whatever status the set returned.
                NotifyOfPropertyChange(() => Locked);
            }
        }


        public IFileNode GetParent()
        {
            return _parent;
        }

        public void SetParent(ref IFileNode parent)
        {
            _parent = parent;
        }

        public string FullPath
        {
            get
            {
                return _fullPath;
            }
            set
            {
                _fullPath = value;
            }
        }
        public bool IsSelected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }
        public bool IsExpanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                _expanded = value;
                NotifyOfPropertyChange(() => IsExpanded);
            }
        }
        public void RaiseUpdateEvent()
        {
            // Both child properties are raised so bindings re-read them; the files list is fetched
            // again, and the folder list is fetched again only if the cache was cleared.
            NotifyOfPropertyChange(() => ChildrenFilesOnly);
            NotifyOfPropertyChange(() => ChildrenDirOnly);
        }
        public void NewFolder()
        {
            // The folder is made current first because NewFolder creates NewFolder relative to it;
            // the cache is then cleared and the view notified so OpenFolder can find and select
            // the new child.
            _remoteFileManager.SetCurrentWorkingFolder(_fullPath);
            _remoteFileManager.NewFolder("NewFolder");
            InvalidateCache();
            NotifyOfPropertyChange(() => ChildrenDirOnly);
            IsExpanded = true;
            IFileNode newNode = RemoteFileManager.OpenFolder(this, "NewFolder");
            if (newNode != null)
                newNode.IsSelected = true;
        }

        public void RemoveFolder()
        {
            string folderPath = FullPath;
            // The folder is removed only when the user answers Yes.
            FullMessageBoxResult dialogResult = FullMessageBox.Show(string.Format(Resources.QuestionFolderDelete, folderPath), Resources.Generic_Delete, FullMessageBoxButton.YesNo);
            if (dialogResult == FullMessageBoxResult.Yes)
            {
                _remoteFileManager.RemoveFolder(_fullPath);
                if (_parent != null)
                {
                    var parent = _parent as RemoteFileNode;
                    // The parent's folder cache is cleared so its next read of ChildrenDirOnly no
                    // longer lists the removed folder.
                    parent.InvalidateCache();
                    parent.RaiseUpdateEvent();
                }
            }
        }

        public void InvalidateCache()
        {
            // Clears only the folder cache; the file list is refreshed on the next
            // ChildrenFilesOnly read anyway.
            _dirList = null;
        }

        public int CompareTo(Object obj)
        {
            RemoteFileNode fileNode = obj as RemoteFileNode;
            if (fileNode != null)
                return Name.CompareTo(fileNode.Name);
            // Anything that is not a RemoteFileNode, including null, makes this node compare as
            // greater.
            return 1;
        }
    }
}
