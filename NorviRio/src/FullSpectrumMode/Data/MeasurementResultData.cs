/*
 * Supplies measurement results for full spectrum mode: Content asks DataResource for fresh rows on
 * every read, and DataChanged subscribers are notified when limit lines or the axis change.
 */
using System;
using NorviRio;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;

namespace NorviRio.FullSpectrumMode.Data
{
    class MeasurementResultData : iMeasurementResultData
    {
        SaDatasetWrapper _data;
        public MeasurementResultData(ref SaDatasetWrapper data)
        {
            _data = data;
        }

        public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMeasurementResultData(ref _data);
            }
        }

        /// <summary>
        /// Handlers are attached directly to the shared static events, so they stay referenced
        /// until they are removed with the same delegate.
        /// </summary>
        public event Action DataChanged
        {
            add
            {
                EventHandlers.LimitLinesChanged += value;
                EventHandlers.AxisChanged += value;
            }
            remove
            {
                EventHandlers.LimitLinesChanged -= value;
                EventHandlers.AxisChanged -= value;
            }
        }
    }
}
