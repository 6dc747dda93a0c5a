/*
 * Exposes measurement results, rebuilt by DataResource on every Content read. DataChanged
 * subscribers are attached to the shared LimitLinesChanged event, so a limit line change triggers
 * a refresh.
 */
using System;
using InstrumentViewInterface.Data;

namespace NorviRio.PowerMeter.Data
{
  class MeasurementResultData : iMeasurementResultData 
  {
    PmDatasetWrapper _data;

    public MeasurementResultData(ref PmDatasetWrapper data)
    {
      _data = data;
    }

    public iDataContainer[] Content
    {
      get { return DataResource.GetMeasurementResultData(ref _data); }
    }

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
