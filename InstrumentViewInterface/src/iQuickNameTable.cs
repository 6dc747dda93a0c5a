namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the quick name table area of responsibility
    /// </summary>
    public interface iQuickNameTable
    {
        /// <summary>
        /// Strings passed to SetValue are limited to this length.
        /// </summary>
        uint MaxEntryLength { get; }

        /// <summary>
        /// X is the column, below NrOfColumns, and Y is the row, below NrOfRows.
        /// </summary>
        void SetValue(uint X, uint Y, string Value);

        string GetValue(uint X, uint Y);

        uint NrOfRows { get; }

        uint NrOfColumns { get; }

        void Load(string FileName);

        void Save(string FileName);

        void Clear();
    }
}
