/*
 * Describes one node of a file tree, either a file or a directory, with its size, date and time as
 * strings, a full path, and lock, selection and expansion flags. Each node links up to a parent
 * and down to children. The children can be read as one sequence or split into file-only and
 * directory-only sequences.
 */
using System.Collections.Generic;

namespace InstrumentView.Model
{
    public interface IFileNode
    {
        string Name
        {
            get;
            set;
        }

        uint Size
        {
            get;
            set;
        }

        bool IsDirectory
        {
            get;
            set;
        }

        string Date
        {
            get;
            set;
        }

        string Time
        {
            get;
            set;
        }

        IEnumerable<IFileNode> CurrentFilesOnlyDataset
        {
            get;
        }

        IEnumerable<IFileNode> ChildrenFilesOnly
        {
            get;
        }

        IEnumerable<IFileNode> ChildrenDirOnly
        {
            get;
        }

        IEnumerable<IFileNode> Children
        {
            get;
        }

        IFileNode GetParent();
        /// <summary>
        /// The parent is passed by ref, so an implementation may also reassign the caller's
        /// variable.
        /// </summary>
        void SetParent(ref IFileNode parent);

        string FullPath
        {
            get;
            set;
        }
        bool Locked
        {
            get;
            set;
        }

        bool IsSelected
        {
            get;
            set;
        }
        bool IsExpanded
        {
            get;
            set;
        }



        void RaiseUpdateEvent();
    }
}
