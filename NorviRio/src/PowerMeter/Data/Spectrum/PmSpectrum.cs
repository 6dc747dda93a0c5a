/*
 * Presents the power meter dataset as a spectrum view. Axis limits, units, traces, limit lines and
 * the display line are computed from the wrapper's setup on each read rather than cached.
 * Per-trace values use the trace stored in _selectedTrace, which the constructor sets to 0;
 * markers and the display line object read the setup's selected trace instead. Of the change
 * events, only the marker events reach the shared handlers, and the rest accept and drop
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using InstrumentViewInterface;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data.Spectrum
{
  class PmSpectrum : iSpectrum
  {
    PmDatasetWrapper _data;
    uint _selectedTrace;
    double _yOffset;

    public double YOffset
    {
      get
      {
        return _yOffset;
      }
      set
      {
        _yOffset = value;
      }
    }

    public double XMax
    {
      get 
      {
        // The range comes from SaTraceHelper using the frequency and sweep settings; XMin needs
        // only the frequency settings.
        return SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings);
      }
    }

    public double XMin
    {
      get 
      {
        return SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings);
      }
    }

    public double YMax
    {
      get
      {
        return SaTraceHelper.GetYMax(_selectedTrace, _data.Setup.AmplitudeSettings);
      }
    }

    public double YMin
    {
      get 
      { 
        return SaTraceHelper.GetYMin(_selectedTrace, _data.Setup.AmplitudeSettings);
      }
    }

    public bool DisplayLineEnabled
    {
      get
      {
        return _data.Setup.LineSettings.DisplayLineState(_selectedTrace);
      }
      set
      {
        _data.Setup.LineSettings.DisplayLineState(_selectedTrace, value);
        EventHandlers.OnDisplayLinesChanged();
      }
    }

    public InstrumentViewInterface.UnitsEnum XUnit
    {
      get { return InstrumentViewInterface.UnitsEnum.Hertz; }
    }

    public InstrumentViewInterface.UnitsEnum YUnit
    {
      get
      {
        return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
      }
    }

    public bool YLabelConvertionRequired
    {
      get
      {
        // True when a display unit is set and differs from the unit of the trace's first Y series,
        // meaning axis labels go through YLabelConvertion.
        return YUnit != InstrumentViewInterface.UnitsEnum.NoUnit && YUnit != EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].YSeriesUnit(0));
      }
    }

    /// <summary>
    /// The add and remove bodies are empty, so handlers given to this event and the next three are
    /// never called.
    /// </summary>
    public event Action AxisChanged {
      add    { }
      remove { }
    }

    public event Action IndicatorsChanged {
      add    { }
      remove { }
    }

    public event Action LimitLinesChanged {
      add    { }
      remove { }
    }

    public event Action TracesChanged {
      add { }
      remove { }
    }

    public event Action AllMarkersChanged {
      add
      {
        EventHandlers.AllMarkersChanged += value;
      }
      remove
      {
        EventHandlers.AllMarkersChanged -= value;
      }
    }

    public event Action<UInt32> MarkerChanged {
      add
      {
        EventHandlers.MarkerChanged += value;
      }
      remove
      {
        EventHandlers.MarkerChanged -= value;
      }
    }

    public PmSpectrum(ref PmDatasetWrapper data)
    {
      _data = data;
      _selectedTrace = 0;
    }

    iTrace iSpectrum.Trace
    {
      get
      {
        // An empty first Y series or a hidden trace yields null rather than an empty trace.
        if (_data.Trace[_selectedTrace].GetYSeries(0).Length == 0)
        {
          return null;
        }

        if (!_data.Setup.TraceSettings.ShowTrace(_selectedTrace))
        {
          return null;
        }

        Trace result = new Trace();

        // The scale type is read for trace 0. The second Y series is copied only when the trace
        // reports exactly two series IDs.
        ScaleTypeEnum scaletype = _data.Setup.AmplitudeSettings.ScaleType(0);
        bool hasYSeries2 = _data.Trace[_selectedTrace].GetySerieIDsSize() == 2;
        result.Yseries  = _data.Trace[_selectedTrace].GetYSeries(0);
        if (hasYSeries2)
        {
          result.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);  
        }
        
        // With trace math off on a log scale, the raw series are returned unchanged.
        if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.Off && scaletype == ScaleTypeEnum.Log)
        {
          return result;
        }

        // Math runs first, on the unconverted series, and linear scaling then converts its result.
        if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off)
        {
          SaTraceHelper.DoTraceMath(_selectedTrace, hasYSeries2, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.MemoryTrace, ref result);
        }

        if (scaletype == ScaleTypeEnum.Lin)
        {
          SaTraceHelper.DoLinearScale(_selectedTrace, hasYSeries2, _data.Setup.AmplitudeSettings, ref result);
        }

        return result;
      }
    }

    iTrace iSpectrum.MemoryTrace
    {
      get
      {
        // The memory trace follows the same null rules but skips trace math and scaling, returning
        // the stored series as they are.
        if (_data.MemoryTrace[_selectedTrace].GetYSeries(0).Length == 0)
        {
          return null;
        }

        if (!_data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace))
        {
          return null;
        }

        Trace memoryTrace = new Trace();
        memoryTrace.Yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
        if (_data.MemoryTrace[_selectedTrace].GetySerieIDsSize() == 2)
        {
          memoryTrace.Yseries2 = _data.MemoryTrace[_selectedTrace].GetYSeries(1);  
        }
        
        return memoryTrace;
      }
    }
    
    public iMarker[] Markers
    {
      get 
      {
        // Every marker index below NumberOfMarkers is checked. Only enabled markers become Marker
        // objects bound to the selected trace, and an empty array results when none are on.
        List<Marker> activeMarkers = new List<Marker>();

        // query the markers one by one and convert markers to abstract generic markers.
        for (uint markerNumber = 0; markerNumber < Instr_SpecWrapper.NumberOfMarkers; ++markerNumber)
        {
          if (_data.Setup.MarkerSettings.MarkerEnabled(markerNumber))
          {
            activeMarkers.Add(new Marker(_data.Setup.TraceSettings.SelectedTrace(), markerNumber, ref _data.Setup.MarkerSettings, ref _data.Setup.FrequencySettings));
          }
        }

        return activeMarkers.ToArray();
      }
    }

    public iMarker DisplayLine {
      get
      {
        if (!_data.Setup.LineSettings.DisplayLineState(_selectedTrace))
        {
          return null;
        }
        // A new DisplayLine is built on each read; it holds the settings wrappers and reads the
        // position live.
        return new NorviRio.Generic.Data.Spectrum.DisplayLine(ref _data.Setup.AmplitudeSettings, ref _data.Setup.LineSettings, ref _data.Setup.TraceSettings);
      }
    }

    public iIndicator[] Indicators
    {
      get 
      { 
        return null;
      }
    }

    public iLimitLine[] LimitLines
    {
      get 
      {
        // Each trace has two limit line slots; trace 0 reads slots 0 and 1.
        uint    traceOffset = 2 * _selectedTrace;
        const uint count = 2;

        // The array always has two entries; an entry stays null when its limit line is not
        // enabled.
        LimitLine[] iLimit = new LimitLine[count];

        for(uint index = 0; index < count; ++ index )
        {
          if(_data.Setup.LineSettings.LimitLine(index).IsEnabled())
          {
            // The point count and the X, Y pairs are copied into new arrays owned by the returned
            // LimitLine.
            int pointCount = _data.Setup.LineSettings.LimitLine(index + traceOffset).GetLimitLine().GetNofDataPoints();
            iLimit[index] = new LimitLine();
            iLimit[index].Xseries = new double[pointCount];
            iLimit[index].Yseries = new double[pointCount];
            for(int pointNumber = 0; pointNumber < pointCount; ++pointNumber)
            {
              iLimit[index].Xseries[pointNumber] = _data.Setup.LineSettings.LimitLine(index + traceOffset).GetLimitLine().GetX(pointNumber);
              iLimit[index].Yseries[pointNumber] = _data.Setup.LineSettings.LimitLine(index + traceOffset).GetLimitLine().GetY(pointNumber);
            }
            iLimit[index].IsUpperLimit = _data.Setup.LineSettings.LimitLine(index + traceOffset).IsUpperLimitLine();
          }
        }

        return iLimit;
      }
    }

    /// <summary>
    /// Converts a Y value from the trace's stored series unit to the display unit, using the RF
    /// impedance and the reference level.
    /// </summary>
    public double YLabelConvertion(double y)
    {
      UnitsEnum sparameterunit = _data.Trace[_selectedTrace].YSeriesUnit(0);
      UnitsEnum convertedunit  = EnumHelper.IfaceUnitToNative(YUnit);

      LevelConverterWrapper lc = new LevelConverterWrapper(sparameterunit, convertedunit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));
      return lc.Convert(y);
    }

    public double GetYAtX(double X)
    {
      // Delegates to SaTraceHelper with the current axis limits and both trace sets, passing null
      // for the final argument.
      return SaTraceHelper.GetYAtX(X, XMax, XMin, YMax, YMin, _selectedTrace, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.Trace, _data.MemoryTrace, null);
    }
  }
}
