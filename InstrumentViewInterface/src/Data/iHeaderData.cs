using System;
namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Defines the Header area of responsibility
    /// </summary>
    public interface iHeaderData
    {
        /// <summary>
        /// Gets the header name
        /// </summary>
        string Header { get; }

        /// <summary>
        /// Gets the measurement setup name and values.
        /// [0..n][0..1] = [name, value 1, ... , value n].
        /// </summary>
        iDataContainer[][] Content { get; }

        /// <summary>
        /// Gets the maximum column count = ( value 1, ... , value n) + (name)
        /// </summary>
        int ColumnCount { get; }

        /// <summary>
        /// Called when the content data has been updated
        /// </summary>
        event Action DataChanged;
    }
}
