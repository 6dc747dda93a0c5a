namespace NorviRio.InterferenceAnalyzer.Data {
  using System;
  using NorviRio.Generic.Data;
using InstrumentViewInterface.Data;

  /// <summary>
  /// Measurement result data object for spectrum and timedomain.
  /// </summary>
  internal class IanMeasurementResultData : InstrumentViewInterface.Data.iMeasurementResultData {
    /// <summary>
    /// Measurement results are rebuilt from the recording on each read.
    /// </summary>
    private IanDatasetWrapper _data;

    /// <summary>
    /// Initializes a new instance of the <see cref="IanMeasurementResultData" /> class.
    /// </summary>
    /// <param name="data">The data.</param>
    public IanMeasurementResultData(ref IanDatasetWrapper data) {
      _data = data;
    }

    /// <summary>
    /// Gets the content.
    /// </summary>
    /// <value>
    /// The content.
    /// </value>
    public iDataContainer[] Content {
      get {
        return DataResource.GetMeasurementResultData(ref _data);
      }
    }

    /// <summary>
    /// Results change when limit lines or the axis change, so both events are forwarded to the
    /// subscriber.
    /// </summary>
    public event Action DataChanged {
      add {
        EventHandlers.LimitLinesChanged += value;
        EventHandlers.AxisChanged += value;
      }
      remove {
        EventHandlers.LimitLinesChanged -= value;
        EventHandlers.AxisChanged -= value;
      }
    }
  }
}
