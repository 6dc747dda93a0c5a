using System;

namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Defines the measurement result area of responsibility
    /// </summary>
    public interface iMeasurementResultData 
    {
        /// <summary>
        /// Gets the measurement name, num-value, unit, lower- and upper limits
        /// </summary>
        iDataContainer[] Content { get; }

        /// <summary>
        /// Called when the content data has been updated
        /// </summary>
        event Action DataChanged;
    }
}
