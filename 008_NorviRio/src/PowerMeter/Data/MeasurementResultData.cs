/*
 * Provides the power meter measurement results as data containers fetched from the shared data
 * resource on each read. It reports changes only when limit lines change.
 */
using System;
using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;

namespace NorviRio.PowerMeter.Data
{
    internal class MeasurementResultData : iMeasurementResultData
    {
        private PmDatasetWrapper _data;
        public MeasurementResultData(ref PmDatasetWrapper data)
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
        /// The handler goes straight onto the static LimitLinesChanged event; this instance keeps
        /// no subscriber list.
        /// </summary>
        public event Action DataChanged
        {
            add
            {
                EventHandlers.LimitLinesChanged += value;
            }
            remove
            {
                EventHandlers.LimitLinesChanged -= value;
            }
        }
    }
}
