/*
 * Gives the viewer the measurement setup readout of the shared dataset wrapper, rebuilt by
 * DataResource on each read of Content. Subscribers to DataChanged are told whenever the axis,
 * traces or limit lines change.
 */
namespace NorviRio.InterferenceAnalyzer.Data {
  using System;
  using NorviRio.Generic.Data;
  using InstrumentViewInterface.Data;

  /// <summary>
  /// Measurement setup data object for spectrum.
  /// </summary>
  internal class IanMeasurementSetupData : InstrumentViewInterface.Data.iMeasurementSetupData {
    private IanDatasetWrapper _data;

    public IanMeasurementSetupData(ref IanDatasetWrapper data) {
      _data = data;
    }

    public iDataContainer[] Content {
      get {
        return DataResource.GetMeasurementSetupData(ref _data);
      }
    }

    /// <summary>
    /// The same handler is attached to all three shared events, so a single change can notify it
    /// more than once.
    /// </summary>
    public event Action DataChanged {
      add {
        EventHandlers.AxisChanged += value;
        EventHandlers.TracesChanged += value;
        EventHandlers.LimitLinesChanged += value;
      }
      remove {
        EventHandlers.AxisChanged -= value;
        EventHandlers.TracesChanged -= value;
        EventHandlers.LimitLinesChanged -= value;
      }
    }
  }
}
