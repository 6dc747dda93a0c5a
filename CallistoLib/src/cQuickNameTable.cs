/*
 * Forwards a table of text entries, addressed by two coordinates X and Y, to a
 * QuickNameTableWrapper that each instance creates and owns. Sizes, contents, Load, Save and Clear
 * are all handled by that wrapper.
 */
using System;
using System.Data;

using InstrumentViewInterface;

namespace CallistoLib
{
    public class cQuickNameTable : iQuickNameTable
    {
        private QuickNameTableWrapper _quickNameTable = new QuickNameTableWrapper();

        public uint MaxEntryLength
        {
            // Static wrapper limit, the same for all instances; SetValue does not check it here.
            get { return QuickNameTableWrapper.GetMaxEntryLength(); }
        }
        public void SetValue(UInt32 X, UInt32 Y, string Value)
        {
            // Coordinates and text are passed on unchecked, so range and length handling lie with
            // the wrapper.
            _quickNameTable.SetValue(X, Y, Value);
        }
        public string GetValue(UInt32 X, UInt32 Y)
        {
            return _quickNameTable.GetValue(X, Y);
        }
        public uint NrOfRows
        {
            get { return _quickNameTable.GetNrOfRows(); }
        }
        public uint NrOfColumns
        {
            get { return _quickNameTable.GetNrOfColumns(); }
        }
        public void Load(string FileName)
        {
            _quickNameTable.Load(FileName);
        }
        public void Save(string FileName)
        {
            _quickNameTable.Save(FileName);
        }
        public void Clear()
        {
            _quickNameTable.Clear();
        }
    }
}
