/*
 * Gives the interface access to a quick name table by forwarding each call unchanged to a wrapper
 * that each instance creates for itself. MaxEntryLength instead calls a static method of the
 * wrapper type, so it is the same for every instance.
 */
using InstrumentViewInterface;

namespace NorviRio
{
    public class cQuickNameTable: iQuickNameTable
    {
        QuickNameTableWrapper _quickNameTable = new QuickNameTableWrapper();

        public uint MaxEntryLength
        {
            get
            {
                return QuickNameTableWrapper.GetMaxEntryLength();
            }
        }

        public void SetValue(uint X, uint Y, string Value)
        {
            _quickNameTable.SetValue(X, Y, Value);
        }

        public string GetValue(uint X, uint Y)
        {
            return _quickNameTable.GetValue(X, Y);
        }

        public uint NrOfRows
        {
            get
            {
                return _quickNameTable.GetNrOfRows();
            }
        }

        public uint NrOfColumns
        {
            get
            {
                return _quickNameTable.GetNrOfColumns();
            }
        }

        /// <summary>
        /// The file name goes straight to the wrapper; nothing here catches a failed load or save.
        /// </summary>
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
