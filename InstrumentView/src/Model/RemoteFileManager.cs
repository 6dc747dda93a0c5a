/*
 * RemoteFileManager runs SCPI commands against the instrument's file system over the data
 * transport of an InstrumentConnection. Nearly every operation takes the connection's exclusive
 * access, sends a command, and then queries the instrument status, where zero means success. It
 * releases access in a finally block, so early returns and exceptions still free it. Listing and
 * folder operations rely on the instrument's current working folder, so they change to a folder
 * and read the folder back before decoding the catalog reply. Results become RemoteFileNode
 * objects for the views. OpenFolder walks an already built node tree by path segments and expands
 * each match.
 */
namespace InstrumentView.Model
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using InstrumentView.Helpers;

    /// <summary>
    /// Manager responsible for handling all communication 
    /// with remote file system of the instrument.
    /// </summary>
    public class RemoteFileManager
    {
        private IDataTransport _dataTransport;
        private InstrumentConnection _instrumentConnection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">InstrumentConnection object of the connection to be handled.</param>
        public RemoteFileManager(InstrumentConnection connection)
        {
            _instrumentConnection = connection;
            // The transport is taken once here; every command shares it with the instrument
            // connection, which is why operations take its exclusive access.
            _dataTransport = _instrumentConnection.GetDataTransport();
        }

        /// <summary>
        /// Get Files catalog located in the current working folder.
        /// </summary>
        /// <returns>Catalog object containing Files and Folders.</returns>
        public Catalog GetFilesCatalog()
        {
            // GetFilesCatalog works on whatever folder is current and holds exclusive access while
            // it queries.
            _instrumentConnection.GetExclusiveAccess();
            Catalog filesCatalog;
            try
            {
                BusyIndicator.SetBusyState();

                string strScpi_ret = SCPI.ExecuteAndReadAscii(_dataTransport, SCPI.Command.FileCatalog);
                // The status is queried after reading the reply; on failure null is returned and
                // the finally block still releases access.
                if (!ReturnedStatusOK())
                    return null;

                // The current folder is read back and passed to the decoder together with the raw
                // catalog reply.
                string cwFolder = GetCurrentWorkingFolder();
                filesCatalog = SCPI.DecodeFileCatalog(strScpi_ret, cwFolder);
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }

            return filesCatalog;
        }
        /// <summary>
        /// Get Files of the remote file system for a given path.
        /// </summary>
        /// <param name="path">An absolute path to the desired folder</param>
        /// <returns>List of IFileNode objects (actually of type RemoteFileNode) containing Files (not folders).</returns>
        public List<IFileNode> GetFiles(string path)
        {
            _instrumentConnection.GetExclusiveAccess();
            IEnumerable<IFileNode> seq;
            try
            {
                BusyIndicator.SetBusyState();
                // Changes the instrument's current folder to path as a side effect, and it stays
                // there after the call returns.
                SetCurrentWorkingFolder(path);
                string strScpi_ret = SCPI.ExecuteAndReadAscii(_dataTransport, SCPI.Command.FileCatalog);
                if (!ReturnedStatusOK())
                    return null;

                string cwFolder = GetCurrentWorkingFolder();
                SCPI.DecodeFileCatalog(strScpi_ret, cwFolder);
                seq = SCPI.DecodeFileCatalog(strScpi_ret, cwFolder).NodeList;
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            // Translation happens after access is released because it only wraps the decoded nodes
            // and sends no commands.
            return RemoteFileNode.TranslateSCPItoRemoteCollection(this, seq);
        }

        /// <summary>
        /// Get Lock status of certain file located in the current working folder.
        /// </summary>
        /// <param name="file">File name.</param>
        /// <returns></returns>
        public bool GetLockStatus(string file)
        {
            string strScpi_ret = SCPI.ExecuteAndReadAscii(_dataTransport, SCPI.Command.FileQueryLock, file);
            // A reply that is not an integer makes int.Parse throw FormatException; any value
            // above zero counts as locked.
            return int.Parse(strScpi_ret) > 0;
        }
        /// <summary>
        /// Set Lock status of certain file located in the current working folder.
        /// </summary>
        /// <param name="file">File name.</param>
        /// <param name="lockfile">Lock status for file.</param>
        /// <returns></returns>
        public bool SetLockStatus(string file, bool lockfile)
        {
            _instrumentConnection.GetExclusiveAccess();
            try
            {
                if (lockfile)
                    SCPI.Execute(_dataTransport, SCPI.Command.FileLock, file);
                else
                    SCPI.Execute(_dataTransport, SCPI.Command.FileUnlock, file);

                // The result is the status after the lock or unlock command, so false means the
                // instrument reported an error.
                return ReturnedStatusOK();
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
        }

        /// <summary>
        /// Get Directory catalog located in the current working folder.
        /// </summary>
        /// <returns>Catalog object containing Folders.</returns>
        public Catalog GetDirectoriesCatalog()
        {
            _instrumentConnection.GetExclusiveAccess();
            Catalog directoryCatalog;
            try
            {
                BusyIndicator.SetBusyState();

                string strScpi_ret = SCPI.ExecuteAndReadAscii(_dataTransport, SCPI.Command.FileCatalogDirectories);
                if (!ReturnedStatusOK())
                    return null;

                string cwFolder = GetCurrentWorkingFolder();
                directoryCatalog = SCPI.DecodeDirectoryCatalog(strScpi_ret, cwFolder);
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return directoryCatalog;
        }


        /// <summary>
        /// Get Directories for a given path.
        /// </summary>
        /// <param name="path">An absolute path to the desired folder</param>
        /// <returns>List of IFileNode objects (actually of type RemoteFileNode) containing Folders (not files).</returns>
        public List<IFileNode> GetDirectories(string path)
        {
            _instrumentConnection.GetExclusiveAccess();
            IEnumerable<IFileNode> seq;
            try
            {
                BusyIndicator.SetBusyState();
                SetCurrentWorkingFolder(path);
                string strScpi_ret = SCPI.ExecuteAndReadAscii(_dataTransport, SCPI.Command.FileCatalogDirectories);
                // As with files, a failed status returns null; callers that iterate the result
                // must handle that.
                if (!ReturnedStatusOK())
                    return null;
                string cwFolder = GetCurrentWorkingFolder();
                seq = SCPI.DecodeDirectoryCatalog(strScpi_ret, cwFolder).NodeList;
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return RemoteFileNode.TranslateSCPItoRemoteCollection(this, seq);
        }


        /// <summary>
        /// Get Current working folder.
        /// </summary>
        /// <returns>Absolute path to the Current working folder.</returns>
        public string GetCurrentWorkingFolder()
        {
            _instrumentConnection.GetExclusiveAccess();
            string cwFolder;
            try
            {
                string strScpi_ret = SCPI.ExecuteAndReadAscii(_dataTransport, SCPI.Command.FileCWD);
                // On a failed status an empty string is returned instead of a path.
                if (!ReturnedStatusOK())
                    return string.Empty;
                // Drops the first character and the last two of the reply, so a 9-character reply
                // yields characters 1 to 6; a reply shorter than 3 characters makes Substring
                // throw.
                cwFolder = strScpi_ret.Substring(1, strScpi_ret.Length - 3);
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return cwFolder;
        }
        /// <summary>
        /// Set current working folder.
        /// </summary>
        /// <param name="folder">New current working folder.</param>
        /// <returns>True if success.</returns>
        public bool SetCurrentWorkingFolder(string folder)
        {
            _instrumentConnection.GetExclusiveAccess();
            try
            {
                SCPI.Execute(_dataTransport, SCPI.Command.FileCD, folder);
                return ReturnedStatusOK();
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
        }

        public bool FileExists(IFileNode node, string filename)
        {
            // Searches the node's files dataset, which queries the instrument on first use, and
            // matches names exactly, including case.
            var foundFile = from x in node.CurrentFilesOnlyDataset where x.Name == filename select x;
            return foundFile.Count() > 0;
        }

        public byte[] ReadRemoteFile(string filename)
        {
            _instrumentConnection.GetExclusiveAccess();
            byte[] retVal;
            try
            {
                retVal = SCPI.ExecuteAndReadBinary(_dataTransport, SCPI.Command.FileReadData, filename);
                // A failed status yields an empty array rather than null, so callers cannot tell
                // an error from an empty file by length alone.
                if (!ReturnedStatusOK())
                    retVal = new byte[0];
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return retVal;
        }
        public bool CopyRemoteToLocalFile(string remoteFile, string remoteFolder, string localFolder, bool overwrite = false)
        {
            _instrumentConnection.GetExclusiveAccess();
            bool success;
            try
            {
                string remoteFilePath = string.Format(@"{0}\{1}", remoteFolder, remoteFile);
                string localFilePath = string.Format(@"{0}\{1}", localFolder, remoteFile);
                SCPI.ReadRemoteFileToLocal(_dataTransport, remoteFilePath, localFilePath, overwrite);

                success = ReturnedStatusOK();
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return success;
        }
        public bool CopyLocalToRemoteFile(string filename, string localFolder, string remoteFolder, bool overwrite = false)
        {
            _instrumentConnection.GetExclusiveAccess();
            try
            {
                // Changes the instrument's current folder to remoteFolder; the file is then sent
                // under its bare name into that folder, and the folder stays current afterwards.
                SCPI.Execute(_dataTransport, SCPI.Command.FileCD, remoteFolder);

                if (!ReturnedStatusOK())
                    return false;

                string srcFilename = string.Format(@"{0}\{1}", localFolder, filename);
                SCPI.SendLocalFileToRemote(_dataTransport, srcFilename, filename);
                if (!ReturnedStatusOK())
                    return false;

            }
            catch
            {
                // Any exception is turned into false, and the finally block still releases
                // exclusive access.
                return false;
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }

            return true;
        }
        public bool DeleteFile(string filename)
        {
            bool retVal = false;
            _instrumentConnection.GetExclusiveAccess();
            try
            {
                // Delete, move, make-folder and remove-folder all follow the same pattern: one
                // command, then the status check as the result.
                SCPI.Execute(_dataTransport, SCPI.Command.FileDelete, filename);
                retVal = ReturnedStatusOK();
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return retVal;
        }
        public bool MoveFile(string oldName, string newName)
        {
            bool retVal = false;
            _instrumentConnection.GetExclusiveAccess();
            try
            {
                SCPI.Execute(_dataTransport, SCPI.Command.FileMove, oldName, newName);
                retVal = ReturnedStatusOK();
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return retVal;
        }
        public bool NewFolder(string Name)
        {
            bool retVal = false;
            _instrumentConnection.GetExclusiveAccess();
            try
            {
                // The folder is created relative to the instrument's current working folder unless
                // Name is absolute.
                SCPI.Execute(_dataTransport, SCPI.Command.FileMkDir, Name);
                retVal = ReturnedStatusOK();
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return retVal;
        }
        public bool RemoveFolder(string Name)
        {
            bool retVal = false;
            _instrumentConnection.GetExclusiveAccess();
            try
            {
                SCPI.Execute(_dataTransport, SCPI.Command.FileRmDir, Name);
                retVal = ReturnedStatusOK();
            }
            finally
            {
                _instrumentConnection.ReleaseExclusiveAccess();
            }
            return retVal;
        }
        /// <summary>
        /// Only resets the instrument folder to the root and sets the node's path; the node
        /// reference itself is not replaced.
        /// </summary>
        public void GetFullTree(ref IFileNode node)
        {
            // set working folder to root
            SetCurrentWorkingFolder("\\");
            node.FullPath = "\\";
        }
        public static IFileNode OpenFolder(IFileNode node, string path)
        {
            IFileNode tmpNode = node;

            // Leading backslashes are stripped, so \A\B and A\B both walk the segments A then B.
            while (path.StartsWith(@"\"))
                path = path.Substring(1);
            // expand the tree on the given path, so new folder is visible in Treeview
            foreach (string folder in path.Split('\\'))
            {
                // Reading ChildrenDirOnly may query the instrument the first time for each node
                // along the path.
                var found = from x in tmpNode.ChildrenDirOnly where x.Name == folder select x;
                if (found.Count() > 0)
                {
                    IFileNode firstNode = found.First();
                    tmpNode = firstNode;
                    // Each matched node is expanded as the walk goes, so nodes before a missing
                    // segment stay expanded even though null is returned.
                    firstNode.IsExpanded = true;
                }
                else
                    return null;
            }
            return tmpNode;
        }
        public void LockTransport()
        {
            _dataTransport.LockTransport();
        }
        public void ReleaseTransport()
        {
            _dataTransport.ReleaseTransport();
        }


        #region helper methods
        private bool ReturnedStatusOK()
        {
            // Only status zero counts as success; any other value is treated as failure.
            int iStatus = SCPI.GetStatus(_dataTransport);
            return iStatus == 0;
        }
        #endregion

    }
}
