/*
 * Exposes measurement setup values, rebuilt by DataResource on every Content read. DataChanged
 * attaches each handler to three shared events, for axis, trace and limit line changes, and
 * removes it from all three, so add and remove must stay symmetric.
 */
using System;
using InstrumentViewInterface.Data;

namespace NorviRio.PowerMeter.Data
{
  class MeasurementSetupData : iMeasurementSetupData
  {
    PmDatasetWrapper _data;

    public MeasurementSetupData(ref PmDatasetWrapper data)
    {
      _data = data;
    }

    public iDataContainer[] Content
    {
      get { return DataResource.GetMeasurementSetupData(ref _data); }
    }

    public event Action DataChanged
    {
      add
      {
        EventHandlers.AxisChanged        += value;
        EventHandlers.TracesChanged      += value;
        EventHandlers.LimitLinesChanged  += value;
      }
      remove
      {
        EventHandlers.AxisChanged        -= value;
        EventHandlers.TracesChanged      -= value;
        EventHandlers.LimitLinesChanged  -= value;
      }
    }
  }
}
