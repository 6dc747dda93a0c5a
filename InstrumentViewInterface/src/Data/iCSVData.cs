namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Represents data from a CSV file.
    /// </summary>
    public interface iCSVData
    {
        /// <summary>
        /// Gets the measurement data
        /// </summary>
        iDataContainer[] MeasurementData { get; }

        /// <summary>
        /// Gets the trace values header
        /// </summary>
        iDataContainer[] TraceValuesHeader { get; }

        /// <summary>
        /// Gets the trace values
        /// </summary>
        iTrace TraceValues { get; }
    }
}
