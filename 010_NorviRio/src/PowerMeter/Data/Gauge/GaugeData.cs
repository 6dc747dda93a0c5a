/*
 * Exposes power meter gauge readings. Every read of Content builds a fresh container that computes
 * its values at that moment. DataChanged forwards subscriptions to the shared gauge-data event,
 * which the container's unit setters raise.
 */
using System;
namespace NorviRio.PowerMeter.Data.Gauge
{
    public class GaugeData: InstrumentViewInterface.Data.PowerMeter.iGaugeData
    {
        PmDatasetWrapper _data;

        public GaugeData(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        new public InstrumentViewInterface.Data.PowerMeter.iGaugeDataContainer Content
        {
            get
            {
                return new GaugeDataContainer(ref _data);
            }
        }

        new public event Action DataChanged
        {
            add
            {
                EventHandlers.GaugeDataChanged += value;
            }

            remove
            {
                EventHandlers.GaugeDataChanged -= value;
            }
        }
    }
}
