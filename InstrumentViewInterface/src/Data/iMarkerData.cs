using System;

namespace InstrumentViewInterface.Data
{
    /// <summary>
    /// Defines the Marker area of responsibility
    /// </summary>
    public interface iMarkerData
    {
        /// <summary>
        /// Gets the marker frequency and amplitude info
        /// </summary>
        iDataContainer[] Content { get; }

        /// <summary>
        /// Called when the marker data has changed.
        /// </summary>
        event Action DataChanged;
    }
}
