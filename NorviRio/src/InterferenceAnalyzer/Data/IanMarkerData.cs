/*
 * Gives the viewer the current marker readout of the shared dataset wrapper. Content is rebuilt by
 * DataResource on every read, and DataChanged fans one subscriber out to the IndicatorsChanged,
 * AllMarkersChanged and MarkerChanged events on EventHandlers.
 */
namespace NorviRio.InterferenceAnalyzer.Data {
  using System;
  using InstrumentViewInterface.Data;

  /// <summary>
  /// Marker data object for spectrum and timedomain.
  /// </summary>
  internal class IanMarkerData : InstrumentViewInterface.Data.iMarkerData {
    private IanDatasetWrapper _data;
    private Action MarkerAction;

    public IanMarkerData(ref IanDatasetWrapper data) {
      _data = data;
    }

    public iDataContainer[] Content {
      get {
        return DataResource.GetMarkerData(ref _data);
      }
    }

    /// <summary>
    /// Adapts the uint-carrying MarkerChanged event to the parameterless subscribers kept in
    /// MarkerAction. It drops the marker number.
    /// </summary>
    void MarkerChangedConverter(uint MarkerNumber) {
      MarkerAction();
    }

    public event Action DataChanged {
      add {
        EventHandlers.IndicatorsChanged += value;
        EventHandlers.AllMarkersChanged += value;
        // MarkerChanged cannot take an Action directly, so the converter is registered there and
        // the subscriber is queued on MarkerAction.
        EventHandlers.MarkerChanged += MarkerChangedConverter;
        this.MarkerAction += value;
      }
      remove {
        EventHandlers.IndicatorsChanged -= value;
        EventHandlers.AllMarkersChanged -= value;
        EventHandlers.MarkerChanged -= MarkerChangedConverter;
        this.MarkerAction -= value;
      }
    }
  }
}
