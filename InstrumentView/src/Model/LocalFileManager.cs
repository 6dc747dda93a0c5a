/*
 * Static helpers over the local file system. OpenFolder walks an IFileNode tree along a
 * backslash-separated path, and LocalFileNode.NewFolder uses it to find and select a folder it
 * just created. The other helpers wrap the process working directory and folder creation.
 */
namespace InstrumentView.Model
{
    using System.IO;
    using System.Linq;

    public class LocalFileManager
    {
        public static void GetFullTree(ref IFileNode node)
        {
            node.FullPath = "";
        }

        public static IFileNode OpenFolder(IFileNode node, string path)
        {  
            IFileNode currentNode = node;
            // Each segment must equal a subfolder's Name exactly. "C:\Data" splits into "C:" and
            // "Data", which are looked up as "C:\" (the drive name from GetLogicalDrives) and then
            // "Data".
            string[] folderSplit = path.Split('\\');
            foreach (string folder in folderSplit)
            {
                string folderName = folder;
                if (folderName.Contains(":"))
                {
                    folderName += "\\";
                }
                var matches = currentNode.ChildrenDirOnly.Where(x=>x.Name == folderName);
                if (matches.Count() > 0)
                {
                    var folderNode = matches.First() as LocalFileNode;
                    // Clearing the cache makes each folder on the path re-read its subfolders, so
                    // a folder created just before the call is found. Each matched folder is also
                    // expanded.
                    folderNode.InvalidateCache();
                    currentNode = folderNode;
                    folderNode.IsExpanded = true;
                }
                else
                {
                    // A single unmatched segment ends the walk with null.
                    return null;
                }
            }
            return currentNode;
        }       

        public static void SetCurrentWorkingFolder(string path)
        {
            Directory.SetCurrentDirectory(path);
        }

        public static string GetCurrentWorkingFolder()
        {
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// Exceptions from CreateDirectory propagate, so the result is true whenever the method
        /// returns.
        /// </summary>
        public static bool CreateFolder(string path)
        {
            Directory.CreateDirectory(path);
            return true;
        }
    }
}
