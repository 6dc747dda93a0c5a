using System;
using InstrumentViewInterface.Data;

namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Defines the measurement setup area of responsibility
    /// </summary>
    public interface iMeasurementSetupData 
    {
        /// <summary>
        /// Gets the measurement setup name and value
        /// </summary>
        iDataContainer[] Content { get; }

        /// <summary>
        /// Called when the content data has been updated
        /// </summary>
        event Action DataChanged;
    }
}
