namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Defines the Footer area of responsibility
    /// </summary>
    public interface iFooterData
    {
        /// <summary>
        /// Gets the measurement setup name and values.
        /// [0..n][0..1] = [name, value 1, ... , value n].
        /// </summary>
        iDataContainer[,] Content { get; }

        /// <summary>
        /// Gets the maximum column count = ( value 1, ... , value n) + (name)
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Gets the maximum row count
        /// </summary>
        int RowCount { get; }
    }
}
