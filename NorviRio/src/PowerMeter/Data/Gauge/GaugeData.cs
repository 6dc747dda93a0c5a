/*
 * Each read of Content builds a new GaugeDataContainer, so every read takes a fresh snapshot of
 * the computed gauge values. DataChanged subscriptions go straight to the shared GaugeDataChanged
 * event.
 */
using System;
using InstrumentViewInterface.Data.PowerMeter;

namespace NorviRio.PowerMeter.Data.Gauge
{
  public class GaugeData : iGaugeData
  {
    PmDatasetWrapper _data;

    public GaugeData(ref PmDatasetWrapper data)
    {
      _data = data;
    }

    public iGaugeDataContainer Content
    {
      get { return new GaugeDataContainer(ref _data); }
    }

    public event Action DataChanged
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
