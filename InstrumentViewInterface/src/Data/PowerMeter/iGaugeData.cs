using System;

namespace InstrumentViewInterface.Data.PowerMeter
{
    /// <summary>
    /// Defines the power meter gauge area of responsibility
    /// </summary>
    public interface iGaugeData
    {
        /// <summary>
        /// Gets the gauge content
        /// </summary>
        iGaugeDataContainer Content { get; }

        /// <summary>
        /// Called when the content data has been updated
        /// </summary>
        event Action DataChanged;
    }
}
