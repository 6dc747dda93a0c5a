/*
 * Supplies the power meter measurement result rows from DataResource. Subscribers to DataChanged
 * are attached to the shared limit-lines event, so they are notified only when limit lines change.
 */
using System;
using InstrumentViewInterface.Data;

namespace NorviRio.PowerMeter.Data
{
    class MeasurementResultData: iMeasurementResultData
    {
        PmDatasetWrapper _data;

        public MeasurementResultData(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        new public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMeasurementResultData(ref _data);
            }
        }

        new public event Action DataChanged
        {
            add { EventHandlers.LimitLinesChanged += value; }
            remove { EventHandlers.LimitLinesChanged -= value; }
        }
    }
}
