using System;

namespace InstrumentViewInterface.Data.AnalogModulationAnalyzer
{
    /// <summary>
    /// Defines the analog modulation analyzer measurement result area of responsibility
    /// </summary>
    public interface iAmaMeasurementResultData
    {
        /// <summary>
        /// Gets the measurement results with their limits
        /// </summary>
        iAmaDataContainer[] Content { get; }

        /// <summary>
        /// Called when the content data has been updated
        /// </summary>
        event Action DataChanged;
    }
}
