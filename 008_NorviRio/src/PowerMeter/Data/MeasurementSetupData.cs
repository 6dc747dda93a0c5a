/*
 * Provides the power meter measurement setup as data containers fetched from the shared data
 * resource on each access. Its DataChanged event fans a handler out to the axis, trace and
 * limit-line events, so any of the three triggers a refresh.
 */
using System;
using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;

namespace NorviRio.PowerMeter.Data
{
    internal class MeasurementSetupData : iMeasurementSetupData
    {
        private PmDatasetWrapper _data;
        public MeasurementSetupData(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMeasurementSetupData(ref _data);
            }
        }

        /// <summary>
        /// Removal detaches the handler from all three static events, so pass the same delegate
        /// that was added.
        /// </summary>
        public event Action DataChanged
        {
            add
            {
                EventHandlers.AxisChanged += value;
                EventHandlers.TracesChanged += value;
                EventHandlers.LimitLinesChanged +=value;
            }
            remove
            {
                EventHandlers.AxisChanged -= value;
                EventHandlers.TracesChanged -= value;
                EventHandlers.LimitLinesChanged -= value;
            }
        }
    }
}
