namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Defines the Report1 area of responsibility
    /// </summary>
    public interface iReportData
    {
        /// <summary>
        /// Gets the measurement setup labels
        /// </summary>
        iDataContainer[] MeasurementData { get; }

        /// <summary>
        /// Gets the marker data
        /// </summary>
        iDataContainer[] MarkerData { get; }

        /// <summary>
        /// Gets the result data
        /// </summary>
        iDataContainer[] ResultData { get; }
    }
}
