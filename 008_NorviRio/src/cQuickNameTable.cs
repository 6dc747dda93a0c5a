/*
 * Exposes a quick-name table as a thin pass-through. Each member calls the matching method of a
 * private wrapper created with the instance. MaxEntryLength is the exception: it is read from the
 * wrapper type statically. Cells are addressed by the X and Y indexes exactly as the wrapper takes
 * them.
 */
using InstrumentViewInterface;

namespace NorviRio
{
    public class cQuickNameTable : iQuickNameTable
    {
        #region iQuickNameTable Members
 
        public uint MaxEntryLength
        {
            get { return QuickNameTableWrapper.GetMaxEntryLength(); }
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

        #endregion

        /// <summary>
        /// One wrapper per instance, created at construction, so Load, Save and Clear act on that
        /// wrapper's table.
        /// </summary>
        private QuickNameTableWrapper _quickNameTable = new QuickNameTableWrapper();
    }
}
