/*
 * Shows one stored waterfall row as a spectrum view. The row's samples come from the caller, while
 * axis limits, units, markers and level conversion are read from the shared dataset wrapper.
 * Marker change events forward to the shared EventHandlers. The axis, indicator, limit-line and
 * trace events have empty accessors, so their subscribers are never called.
 */
namespace NorviRio.InterferenceAnalyzer.Data.Waterfall {
  using NorviRio.FullSpectrumMode.Data.Waterfall;
  using NorviRio.Helpers;
  using System;
  using InstrumentViewInterface;
  using System.Collections.Generic;
  using NorviRio.Generic.Data.Spectrum;

  internal class IanWaterfallSpectrum : InstrumentViewInterface.iSpectrum {
    private IanDatasetWrapper _data;
    private uint _selectedTrace;
    /// <summary>
    /// Only stored and returned; no other member shown here reads it.
    /// </summary>
    private double _yOffset;
    /// <summary>
    /// The row samples handed in by IanWaterfall.GetISpectrumOfIndex. Trace wraps them anew on each
    /// read.
    /// </summary>
    private double[] _traceData;

    public double YOffset {
      get {
        return _yOffset;
      }

      set {
        _yOffset = value;
      }
    }

    public IanWaterfallSpectrum(double[] traceData, ref IanDatasetWrapper data) {
      _traceData = traceData;
      _data = data;
      _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
    }

    #region WaterfallDisabled

    /// <summary>
    /// Axis limits come from the selected trace's settings, so every row of the waterfall shares
    /// them.
    /// </summary>
    public double XMax {
      get {
        return SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings);
      }
    }

    public double XMin {
      get {
        return SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings);
      }
    }

    public double YMax {
      get {
        return SaTraceHelper.GetYMax(_selectedTrace, _data.Setup.AmplitudeSettings);
      }
    }

    public double YMin {
      get {
        return SaTraceHelper.GetYMin(_selectedTrace, _data.Setup.AmplitudeSettings);
      }
    }

    /// <summary>
    /// DisplayLine, Indicators and MemoryTrace return null, while LimitLines returns an empty
    /// array. Callers must handle both.
    /// </summary>
    public iMarker DisplayLine {
      get {
        return null;
      }
    }

    public bool DisplayLineEnabled {
      get;
      set;
    }

    public iIndicator[] Indicators {
      get {
        return null;
      }
    }

    public iLimitLine[] LimitLines { 
      get {
        return new iLimitLine[0];
      }
    }

    /// <summary>
    /// Rebuilt on every read and holding only enabled markers, so array positions do not match
    /// marker numbers. With markers 0 and 3 enabled, the result has two entries.
    /// </summary>
    public iMarker[] Markers { 
      get {
        List<Marker> markerList = new List<Marker>();
        for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++) {
          if(_data.Setup.MarkerSettings.MarkerEnabled(i))
          markerList.Add(new Marker(_selectedTrace, i, ref _data.Setup.MarkerSettings, ref _data.Setup.FrequencySettings));
        }
        return markerList.ToArray();
      }
    }

    public iTrace Trace {
      get {
        return new WaterfallTrace(_traceData);
      }
    }

    public iTrace MemoryTrace {
      get {
        return null;
      }
    }

    public UnitsEnum XUnit {
      get {
        // XUnit and YUnit read the settings of trace 0, not _selectedTrace.
        if (_data.Setup.FrequencySettings.Span(0) != 0)
          return UnitsEnum.Hertz;
        else
          return UnitsEnum.Second;
      }
    }

    public UnitsEnum YUnit {
      get {
        if (_data.Setup.AmplitudeSettings.ScaleType(0) == ScaleTypeEnum.Lin)
          return UnitsEnum.NoUnit;
        else
          return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(0));
      }
    }

    public bool YLabelConvertionRequired {
      get {
        // True only when a real unit is shown and it differs from the unit of the first Y series
        // stored in trace 0.
        return ((YUnit != UnitsEnum.NoUnit) && (YUnit != EnumHelper.NativeUnitToIface(_data.Trace[0].YSeriesUnit(0))));
      }
    }

    public double YLabelConvertion(double y) {
      var srcUnit = _data.Trace[0].YSeriesUnit(0);
      var dstUnit = EnumHelper.IfaceUnitToNative(YUnit);
      // Converts from the stored unit to the displayed one, using the RF impedance and trace 0's
      // reference level.
      var converter = new LevelConverterWrapper(srcUnit, dstUnit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(0));
      return converter.Convert(y);
    }

    public event Action AxisChanged {
      add { }
      remove { }
    }

    public event Action IndicatorsChanged {
      add { }
      remove { }
    }

    public event Action LimitLinesChanged {
      add { }
      remove { }
    }

    public event Action TracesChanged {
      add { }
      remove { }
    }

    public event Action AllMarkersChanged {
      add { EventHandlers.AllMarkersChanged += value; }
      remove { EventHandlers.AllMarkersChanged -= value; }
    }

    public event Action<uint> MarkerChanged {
      add { EventHandlers.MarkerChanged += value; }
      remove { EventHandlers.MarkerChanged -= value; }
    }

    public double GetYAtX(double X) {
      // Passes this view's axis limits plus the whole dataset, waterfall included, to the helper.
      // _traceData itself is not passed.
      return SaTraceHelper.GetYAtX(X, this.XMax, this.XMin, this.YMax, this.YMin, _selectedTrace, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.Trace, _data.MemoryTrace, _data.Waterfall);
    }
    #endregion
  }
}
