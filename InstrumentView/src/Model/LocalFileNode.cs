/*
 * Represents one entry in a lazily built tree of the local file system for a bindable view. A node
 * with an empty FullPath is the root and lists logical drives; drives and folders list their
 * subfolders, and files are leaves. Subfolder lists are cached until InvalidateCache clears them,
 * while file lists are re-read on every access. Assigning Name after the first time moves the item
 * on disk. Changes are reported through property-change notifications so bound views refresh.
 */
namespace InstrumentView.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Caliburn.Micro;
    using InstrumentView.Controls;
    using InstrumentView.Helpers;
    using InstrumentView.Properties;

    public class LocalFileNode : PropertyChangedBase, IFileNode
    {
        /// <summary>
        /// Starts empty so that the first Name assignment counts as initialisation rather than a
        /// rename; the default constructor assigns string.Empty, which leaves it in that state.
        /// </summary>
        private string _name = string.Empty;
        public string Name
        {
            get 
            {
                return _name; 
            }
            // Later assignments on a non-drive move the item within its folder. For example,
            // FullPath "C:\Logs\a.txt" with value "b.txt" becomes "C:\Logs\b.txt". If the move
            // throws, the name and path stay unchanged and a message box is shown. Name is
            // notified in every case, so a bound view re-reads the unchanged name after a failed
            // or refused rename.
            set
            {
                /* First assignment only sets the name */
                if (_name == string.Empty)
                {
                    _name = value;
                    return;
                }

                /* Dont allow rename of drives */
                if (!IsDrive)
                {
                    string newPath = string.Format("{0}\\{1}", Path.GetDirectoryName(FullPath), value);
                    try
                    {
                        if (IsDirectory)
                        {
                            Directory.Move(FullPath, newPath);
                        }
                        else
                        {
                            File.Move(FullPath, newPath);
                        }
                        _name = value;
                        FullPath = newPath;
                        // Cached subfolders still carry paths under the old location, so they are
                        // dropped and ChildrenDirOnly is re-read.
                        InvalidateCache();
                        NotifyOfPropertyChange(() => ChildrenDirOnly);
                    }
                    catch (System.Exception)
                    {
                        FullMessageBox.Show(Resources.Generic_Delete_InUse);
                    }
                }
                NotifyOfPropertyChange(() => Name);
            }
        }

        private bool _isDrive = false;

        /// <summary>
        /// An empty FullPath makes this node the root, whose ChildrenDirOnly lists the logical
        /// drives.
        /// </summary>
        public LocalFileNode()
        {
            FullPath = string.Empty;
            Name = string.Empty;
        }

        /// <summary>
        /// Name is left empty here. Callers set it afterwards, and that first assignment only
        /// stores it.
        /// </summary>
        public LocalFileNode(string fullpath)
        {
            FullPath = fullpath;
        }

        /// <summary>
        /// Becomes false when listing subfolders fails, which also makes CanEdit false.
        /// </summary>
        private bool _isAccessible = true;

        /// <summary>
        /// Only the subfolder list is cached. ChildrenFilesOnly is rebuilt on every read, so it
        /// needs no invalidation.
        /// </summary>
        public void InvalidateCache()
        {
            _dirList = null;
        }

        public string Date
        {
            get
            {
                // Read from disk on each access. The empty setters on Date, Time and Size let
                // bindings write without effect.
                return File.GetLastWriteTime(FullPath).ToShortDateString();
            }
            set { }
        }

        public string Time
        {
            get
            {
                return File.GetLastWriteTime(FullPath).ToShortTimeString();
            }
            set { }
        }

        public uint Size
        {
            get
            {
                // Directories report 0. For files, the byte length comes from a fresh FileInfo on
                // each read.
                if (!IsDirectory)
                {
                    FileInfo myFile = new FileInfo(FullPath);
                    return (uint)myFile.Length;
                }
                else
                {
                    return 0;
                }
            }
            set { }
        }

        public bool IsDirectory
        {
            get;
            set;
        }

        public bool IsDrive
        {
            get
            {
                return _isDrive;
            }
            // CanEdit depends on this flag, so it is notified too.
            set
            {
                _isDrive = value;
                NotifyOfPropertyChange(() => IsDrive);
                NotifyOfPropertyChange(() => CanEdit);
            }
        }

        public bool CanEdit
        {
            get
            {
                // Drives and folders whose listing failed cannot be edited.
                return (!_isDrive && IsAccessible);
            }
            private set { }
        }

        public bool IsAccessible
        {
            get
            {
                return _isAccessible;
            }
            set
            {
                _isAccessible = value;
                NotifyOfPropertyChange(() => IsAccessible);
                NotifyOfPropertyChange(() => CanEdit);
            }
        }

        public IEnumerable<IFileNode> Children
        {
            get
            {
                // Folders come first, then files. The folder part may come from the cache, while
                // the files are always read fresh.
                IEnumerable<IFileNode> all = ChildrenDirOnly;
                all = all.Concat(ChildrenFilesOnly);
                return all;
            }
        }

        public bool Locked
        {
            get
            {
                try
                {
                    // True when the ReadOnly attribute is set. A missing file reads as not locked.
                    return (File.GetAttributes(FullPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
            }

            set
            {
                // Only the ReadOnly bit is toggled; all other attributes are written back
                // unchanged.
                if (value)
                    File.SetAttributes(FullPath, File.GetAttributes(FullPath) | FileAttributes.ReadOnly);
                else
                    File.SetAttributes(FullPath, File.GetAttributes(FullPath) & ~FileAttributes.ReadOnly);

                NotifyOfPropertyChange(() => Locked);
            }
        }

        /// <summary>
        /// Keeps the last list built by ChildrenFilesOnly, so it can be read again without touching
        /// the disk.
        /// </summary>
        private IEnumerable<IFileNode> _currentChildrenFilesOnlyDataset;
        public IEnumerable<IFileNode> CurrentFilesOnlyDataset
        {
            get
            {
                return this._currentChildrenFilesOnlyDataset;
            }

            private set
            {
            }
        }

        public IEnumerable<IFileNode> ChildrenFilesOnly
        {
            get
            {
                List<IFileNode> fileList = new List<IFileNode>();
                // The root, with its empty FullPath, has no files.
                if (!string.IsNullOrWhiteSpace(FullPath))
                {
                    // Any error while listing leaves the list empty or partial instead of
                    // throwing.
                    try
                    {
                        foreach (string file in Directory.GetFiles(FullPath))
                        {
                            LocalFileNode currentFile = new LocalFileNode(file);
                            IFileNode currentNode = this;
                            // Each child gets this node as its parent so that RemoveFolder can
                            // refresh the parent later.
                            currentFile.SetParent(ref currentNode);
                            // Name is set after FullPath. As the first assignment it only stores
                            // the value and does not move the file.
                            currentFile.Name = Path.GetFileName(file);
                            fileList.Add(currentFile);
                        }
                    }
                    catch
                    {
                    }
                }
                this._currentChildrenFilesOnlyDataset = fileList;
                return fileList;
            }
        }

        private List<IFileNode> _dirList;
        public IEnumerable<IFileNode> ChildrenDirOnly
        {
            get
            {
                // Built once and reused until InvalidateCache, a rename or a folder operation
                // resets _dirList to null.
                if (_dirList == null)
                {
                    List<IFileNode> dirList = new List<IFileNode>();
                    if (!string.IsNullOrWhiteSpace(FullPath))
                    {
                        try
                        {
                            BusyIndicator.SetBusyState();
                            DriveInfo driveInfo = new DriveInfo(FullPath);
                            // When the drive is not ready, the list stays empty without marking
                            // the node inaccessible.
                            if (driveInfo.IsReady)
                            {
                                DirectoryInfo dir = new DirectoryInfo(FullPath);
                                FileAttributes attr = dir.Attributes;

                                /* Check if folder contains a reparse point*/
                                if ((attr & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
                                {
                                    // A reparse point on this node itself is only logged; its
                                    // subfolders are still listed.
                                    Log.Info(GetType(), "Dont go there");
                                }


                                foreach (string folder in Directory.GetDirectories(FullPath))
                                {
                                    try
                                    {
                                        DirectoryInfo dinfo = new DirectoryInfo(folder);
                                        // Subfolders that are reparse points, such as junctions or
                                        // symbolic links, are skipped. A subfolder whose
                                        // attributes cannot be read is dropped by the inner catch
                                        // without affecting the others.
                                        if ((dinfo.Attributes & FileAttributes.ReparsePoint) != FileAttributes.ReparsePoint)
                                        {
                                            LocalFileNode currentFile = new LocalFileNode(folder);
                                            IFileNode currentNode = this;
                                            currentFile.SetParent(ref currentNode);
                                            // IsDirectory makes later renames use Directory.Move
                                            // and makes Size report 0.
                                            currentFile.IsDirectory = true;
                                            currentFile.Name = Path.GetFileName(folder);
                                            dirList.Add(currentFile);
                                        }
                                    }
                                    catch { }
                                }

                            }
                        }
                        catch 
                        {
                            // A failure in the drive check or the listing marks this node
                            // inaccessible. The list keeps whatever was added before the failure.
                            this.IsAccessible = false;
                        }
                    }
                    else
                    {
                        // Each drive, e.g. "C:\", gets a Name equal to its path, which is what
                        // OpenFolder matches after appending a backslash to "C:".
                        foreach (string drive in Directory.GetLogicalDrives())
                        {
                            LocalFileNode currentFile = new LocalFileNode(drive);
                            IFileNode currentNode = this;
                            currentFile.SetParent(ref currentNode);
                            currentFile.Name = drive;
                            currentFile.IsDrive = true;
                            dirList.Add(currentFile);
                        }
                    }
                    // The result is cached even when it is empty or follows a failure, so the
                    // folder is not retried until the cache is invalidated.
                    _dirList = dirList;
                }
                return _dirList;
            }
        }

        private IFileNode _parent;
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
            get;
            set; 
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set 
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        private bool expanded;
        public bool IsExpanded
        {
            get
            {
                return expanded;
            }
            set
            {
                expanded = value;
                NotifyOfPropertyChange(() => IsExpanded); 
            }
        }

        public void NewFolder()
        {

            // This changes the process-wide working directory, and the new folder is then created
            // relative to it.
            Directory.SetCurrentDirectory(FullPath);
            string newfolderName = Resources.Generic_NewFolder;
            // Rejects a new folder whose full path would reach 248 characters. Its length is the
            // current directory plus one separator plus the name: a 240-character directory with
            // an 8-character name gives 249, which is refused.
            if (Directory.GetCurrentDirectory().Length + 1 + newfolderName.Length >= 248)
            {
                FullMessageBox.Show(Resources.Error_FolderCreation);
                return;
            }
            // CreateDirectory does nothing if the folder already exists, so calling this again
            // selects the existing folder.
            Directory.CreateDirectory(newfolderName);
            // The cache is dropped and the change notified so that the new folder shows up in
            // ChildrenDirOnly before OpenFolder searches it.
            _dirList = null;
            NotifyOfPropertyChange(() => ChildrenDirOnly);
            IsExpanded = true;
            // The relative name is matched among this node's subfolders. OpenFolder also expands
            // the found node and clears its cache.
            IFileNode addedFolder = LocalFileManager.OpenFolder(this, newfolderName);
            if (addedFolder != null)
            {
                addedFolder.IsSelected = true;
            }
        }

        public void RemoveFolder()
        {
            string path = FullPath;
            FullMessageBoxResult fResult = FullMessageBox.Show(string.Format(Resources.QuestionFolderDelete, path), Resources.Generic_Delete, FullMessageBoxButton.YesNo);
            if (fResult == FullMessageBoxResult.Yes)
            {
                // Deletes the folder recursively, only after the user confirms.
                Directory.Delete(path, true);
                LocalFileNode parentDir = _parent as LocalFileNode;
                // The parent's subfolder cache is cleared and both its child lists are re-notified
                // so the removed folder disappears. A node without a parent is only deleted on
                // disk.
                if (_parent != null)
                {
                    parentDir.InvalidateCache();
                    parentDir.RaiseUpdateEvent();
                }
            }
        }

        /// <summary>
        /// Makes views re-read both child lists. Callers clear the subfolder cache first; otherwise
        /// ChildrenDirOnly returns the old list.
        /// </summary>
        public void RaiseUpdateEvent()
        {
            NotifyOfPropertyChange(() => ChildrenFilesOnly);
            NotifyOfPropertyChange(() => ChildrenDirOnly);
        }     
    }
}
