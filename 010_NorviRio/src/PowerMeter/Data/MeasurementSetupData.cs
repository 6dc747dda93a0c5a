/*
 * Supplies the power meter measurement setup rows from DataResource.
 */
using System;
using InstrumentViewInterface.Data;

namespace NorviRio.PowerMeter.Data
{
    class MeasurementSetupData: iMeasurementSetupData
    {
        PmDatasetWrapper _data;

        public MeasurementSetupData(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        new public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMeasurementSetupData(ref _data);
            }
        }

        /// <summary>
        /// Setup rows depend on axis, trace and limit-line state. Each subscriber is added to all
        /// three shared events, so one handler runs once for every one of those events raised.
        /// </summary>
        new public event Action DataChanged
        {
            add
            {
                EventHandlers.AxisChanged += value;
                EventHandlers.TracesChanged += value;
                EventHandlers.LimitLinesChanged += value;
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
