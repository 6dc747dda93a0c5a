/*
 * Defines Catalog, a record with used and free space figures and a list of IFileNode entries, and
 * SCPIFileNode, a leaf implementation of IFileNode. In SCPIFileNode the name, size, date, time,
 * path and flag properties are plain settable storage, while every tree-navigation member returns
 * an empty sequence or null and RaiseUpdateEvent does nothing.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;


namespace InstrumentView.Model
{
    public class Catalog
    {
        public uint UsedDiskSpace;
        public uint FreeDiskSpace;
        public List<IFileNode> NodeList;
    }

    public class SCPIFileNode : IFileNode
    {
        public string Name { get; set; }
        public uint Size { get; set; }
        public bool IsDirectory { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }

        public IEnumerable<IFileNode> CurrentFilesOnlyDataset
        {
            get { return Enumerable.Empty<IFileNode>(); }
        }
        public IEnumerable<IFileNode> ChildrenFilesOnly
        {
            get { return Enumerable.Empty<IFileNode>(); }
        }

        public IEnumerable<IFileNode> Children
        {
            get { return Enumerable.Empty<IFileNode>(); }
        }

        public IEnumerable<IFileNode> ChildrenDirOnly
        {
            get { return Enumerable.Empty<IFileNode>(); }
        }

        /// <summary>
        /// SetParent below discards its argument, so this returns null even after a parent was
        /// passed in, and code climbing upward from an SCPIFileNode stops here.
        /// </summary>
        public IFileNode GetParent()
        {
            return null;
        }

        public void SetParent(ref IFileNode parent)
        {
        }

        public string FullPath{get; set; }

        public bool Locked { get; set; }

        public bool IsSelected { get; set; }

        public bool IsExpanded { get; set; }

        public void RaiseUpdateEvent()
        {
        }
    }
}
