/*
 * Builds the computer's folder tree once, when the screen is made, and builds the instrument's
 * tree, rooted at "\", only if the shared connection is open at that moment. The view hands over
 * the chosen folders through LocalFolder and RemoteFolder, and the chosen files through LocalFile
 * and RemoteFile. Single files are then copied or deleted through the RemoteFileManager. Each
 * action writes its outcome to Status. After a successful change it raises the update event on the
 * folder node it changed, and after a successful copy it records the target folder through
 * SettingsHelper.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using InstrumentView.Helpers;
using InstrumentView.Model;

namespace InstrumentView.ViewModels
{
    /// <summary>
    /// The computer's folders and the instrument's side by side, with the files of the folder
    /// chosen on each side, and copying between them. Renaming and locking are done on the files,
    /// new and remove folder on the folders.
    /// </summary>
    public class FileManagerViewModel : Screen
    {
        /// <summary>
        /// Set only when the connection is open at construction; otherwise it stays null and
        /// RemoteFolders stays empty.
        /// </summary>
        private readonly RemoteFileManager _remoteFileManager;
        private IFileNode _localFolder;
        private IFileNode _remoteFolder;
        private string _status = string.Empty;

        public FileManagerViewModel(InstrumentConnection connection)
        {
            DisplayName = "File manager";
            IFileNode localRoot = new LocalFileNode();
            // GetFullTree fills the root node through ref, and the root itself is not listed: only
            // its folder children become the top entries.
            LocalFileManager.GetFullTree(ref localRoot);
            LocalFolders = localRoot.ChildrenDirOnly;
            RemoteFolders = Enumerable.Empty<IFileNode>();
            if (connection.IsConnected)
            {
                _remoteFileManager = new RemoteFileManager(connection);
                // Unlike the local side, the instrument's root node is itself the one top entry,
                // named with the backslash its paths use.
                IFileNode remoteRoot = new RemoteFileNode(_remoteFileManager) { Name = "\\" };
                _remoteFileManager.GetFullTree(ref remoteRoot);
                RemoteFolders = new[] { remoteRoot };
            }
        }

        public IEnumerable<IFileNode> LocalFolders { get; private set; }
        public IEnumerable<IFileNode> RemoteFolders { get; private set; }
        public IFileNode LocalFile { get; set; }
        public IFileNode RemoteFile { get; set; }

        public IFileNode LocalFolder
        {
            get { return _localFolder; }
            set
            {
                _localFolder = value;
                NotifyOfPropertyChange(() => LocalFolder);
            }
        }

        public IFileNode RemoteFolder
        {
            get { return _remoteFolder; }
            set
            {
                _remoteFolder = value;
                NotifyOfPropertyChange(() => RemoteFolder);
            }
        }

        public string Status
        {
            get { return _status; }
            private set
            {
                _status = value;
                NotifyOfPropertyChange(() => Status);
            }
        }

        public void CopyToInstrument()
        {
            if (LocalFile == null || RemoteFolder == null)
                return;
            // The source path comes from LocalFolder, not from LocalFile, so the file is expected
            // to lie in the folder chosen on the computer's side.
            bool copied = _remoteFileManager.CopyLocalToRemoteFile(LocalFile.Name, LocalFolder.FullPath, RemoteFolder.FullPath);
            Status = (copied ? "Copied " : "Could not copy ") + LocalFile.Name;
            if (copied)
            {
                SettingsHelper.SetLastTransferDirectory(RemoteFolder.FullPath, false);
                RemoteFolder.RaiseUpdateEvent();
            }
        }

        public void CopyFromInstrument()
        {
            if (RemoteFile == null || LocalFolder == null)
                return;
            // A file of the same name already listed in the local folder stops the copy before
            // anything is read from the instrument; copying to the instrument does no such check
            // here.
            if (LocalFolder.ChildrenFilesOnly.Any(f => f.Name == RemoteFile.Name))
            {
                Status = RemoteFile.Name + " is already in " + LocalFolder.FullPath;
                return;
            }
            bool copied = _remoteFileManager.CopyRemoteToLocalFile(RemoteFile.Name, RemoteFolder.FullPath, LocalFolder.FullPath);
            Status = (copied ? "Copied " : "Could not copy ") + RemoteFile.Name;
            if (copied)
            {
                // The bool tells which side the folder belongs to: true here for the computer,
                // false in CopyToInstrument for the instrument.
                SettingsHelper.SetLastTransferDirectory(LocalFolder.FullPath, true);
                LocalFolder.RaiseUpdateEvent();
            }
        }

        public void DeleteFromInstrument()
        {
            if (RemoteFile == null)
                return;
            // The file is deleted by its full path and reported by its short name; the folder's
            // update event is raised whether or not the delete worked.
            Status = (_remoteFileManager.DeleteFile(RemoteFile.FullPath) ? "Deleted " : "Could not delete ") + RemoteFile.Name;
            RemoteFolder.RaiseUpdateEvent();
        }
    }
}
