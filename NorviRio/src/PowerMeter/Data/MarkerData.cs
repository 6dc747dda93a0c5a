/*
 * Builds the power meter marker table through DataResource on each read, and notifies subscribers
 * on indicator, all-marker and single-marker changes.
 */
using System;
using InstrumentViewInterface.Data;

namespace NorviRio.PowerMeter.Data
{
  class MarkerData : iMarkerData
  {
    PmDatasetWrapper _data;

    public MarkerData(ref PmDatasetWrapper data)
    {
      _data = data;
    }

    public iDataContainer[] Content
    {
      get { return DataResource.GetMarkerData(ref _data); }
    }

    /// <summary>
    /// MarkerChanged passes a marker number that an Action cannot take, so this adapter drops it
    /// and invokes every handler collected in MarkerAction.
    /// </summary>
    private void MarkerChangedConverter(uint MarkerNumber)
    {
      MarkerAction();
    }

    private Action MarkerAction;
    public event Action DataChanged
    {
      add
      {
        EventHandlers.IndicatorsChanged += value;
        EventHandlers.AllMarkersChanged += value;
        EventHandlers.MarkerChanged += MarkerChangedConverter;
        MarkerAction += value;
      }
      remove
      {
        EventHandlers.IndicatorsChanged -= value;
        EventHandlers.AllMarkersChanged -= value;
        EventHandlers.MarkerChanged -= MarkerChangedConverter;
        MarkerAction -= value;
      }
    }
  }
}
