/*
 * Presents power meter data as a spectrum view for one trace, index 0, set by the constructor.
 * Axis limits, markers, lines and traces are computed on every read from the wrapper's setup and
 * trace data, mostly through SaTraceHelper. The measured trace gets optional trace math and linear
 * scaling before it is returned, while the memory trace is returned as stored. Four change events
 * ignore subscribers; only the marker events reach the shared EventHandlers.
 */
using System;
using InstrumentViewInterface;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data.Spectrum
{
    class PmSpectrum : iSpectrum
    {
        PmDatasetWrapper _data;
        /// <summary>
        /// Trace index used for the lookups here; set to 0 in the constructor and not changed
        /// elsewhere in this class.
        /// </summary>
        UInt32 _selectedTrace;

        #region getters and setters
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

        /// <summary>
        /// Backs YOffset only; nothing else in this class reads it.
        /// </summary>
        double _yOffset = 0;

        public double XMax
        {
            get
            {
                // The X maximum also depends on sweep settings, unlike XMin, which needs only
                // frequency settings.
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

        // Trace
        iTrace iSpectrum.Trace
        {
            get
            {
                // An empty first Y series means no data, and the view gets null instead of an
                // empty trace.
                if (_data.Trace[_selectedTrace].GetYSeries(0).Length == 0)
                    return null;

                // If trace is disabled return null
                if (!_data.Setup.TraceSettings.ShowTrace(_selectedTrace)
                    )
                    return null;

                NorviRio.Generic.Data.Spectrum.Trace trace = new Generic.Data.Spectrum.Trace();

                // The scale type is read for index 0, which is the trace this class uses.
                var _scaleType = _data.Setup.AmplitudeSettings.ScaleType(0);

                // Two Y series IDs mean the trace holds a second register, which is copied into
                // Yseries2 and passed on to the math and scaling helpers.
                bool register1and2 = this._data.Trace[this._selectedTrace].GetySerieIDsSize() == 2;

                trace.Yseries = this._data.Trace[this._selectedTrace].GetYSeries(0);
                if (register1and2)
                    trace.Yseries2 = this._data.Trace[this._selectedTrace].GetYSeries(1);

                // With no trace math and a log scale the raw series are returned untouched.
                if (this._data.Setup.TraceSettings.TraceMathMode(this._selectedTrace) == TraceMathModeEnum.None && _scaleType == ScaleTypeEnum.LOG)
                {
                    return trace;
                }

                // Trace math runs before linear scaling, so it works on the stored values; with
                // math None and a LIN scale only the linear conversion is applied.
                if (this._data.Setup.TraceSettings.TraceMathMode(this._selectedTrace) != TraceMathModeEnum.None)
                {
                    SaTraceHelper.DoTraceMath(this._selectedTrace,
                         register1and2,
                         this._data.Setup.AmplitudeSettings,
                         this._data.Setup.TraceSettings,
                         this._data.MemoryTrace,
                         ref trace);
                }
                // Convert to LIN
                if (_scaleType == ScaleTypeEnum.LIN)
                {
                    SaTraceHelper.DoLinearScale(this._selectedTrace, register1and2, this._data.Setup.AmplitudeSettings, ref trace);
                }
                return trace;
                
            }
        }

        // Memory Trace
        iTrace iSpectrum.MemoryTrace
        {
            get
            {
                // Same null rules as Trace, but the memory trace is neither changed by trace math
                // nor converted to linear scale.
                if (_data.MemoryTrace[_selectedTrace].GetYSeries(0).Length == 0)
                    return null;

                if (!_data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace))
                    return null;

                NorviRio.Generic.Data.Spectrum.Trace trace = new Generic.Data.Spectrum.Trace();

                trace.Yseries = this._data.MemoryTrace[this._selectedTrace].GetYSeries(0);
                if (this._data.MemoryTrace[this._selectedTrace].GetySerieIDsSize() == 2)
                    trace.Yseries2 = this._data.MemoryTrace[this._selectedTrace].GetYSeries(1);

                return trace;
            }
        }


        // Markers & Lines
        new public iMarker[] Markers
        {
            get
            {
                System.Collections.Generic.List<NorviRio.Generic.Data.Spectrum.Marker> markers = new System.Collections.Generic.List<Generic.Data.Spectrum.Marker>();
                // Only enabled markers become objects, so array positions need not match marker
                // numbers; each marker is built for the trace currently selected in the trace
                // settings.
                for (UInt32 i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++)
                {
                    if (_data.Setup.MarkerSettings.MarkerEnabled(i))
                        markers.Add(new Generic.Data.Spectrum.Marker(_data.Setup.TraceSettings.SelectedTrace(), i, ref this._data.Setup.MarkerSettings, ref this._data.Setup.FrequencySettings));

                }
                return markers.ToArray();

            }
        }

        new public iMarker DisplayLine
        {
            get
            {
                // A new DisplayLine is made on each read while the line is on for trace 0, and
                // null is returned while it is off.
                if (_data.Setup.LineSettings.DisplayLineState(_selectedTrace))
                    return new NorviRio.Generic.Data.Spectrum.DisplayLine(ref _data.Setup.AmplitudeSettings, ref _data.Setup.LineSettings, ref _data.Setup.TraceSettings);
                else
                    return null;
            }
        }
        new public iIndicator[] Indicators
        {
            get
            {
                // The power meter spectrum view reports no indicators.
                return null;
            }
        }
        new public iLimitLine[] LimitLines
        {
            get
            {
                UInt32 offset = 2 * _selectedTrace;
                UInt32 _size = 2;

                LimitLine[] limitLines = new LimitLine[_size];

                for (UInt32 i = 0; i < _size; i++)
                {
                    bool active = _data.Setup.LineSettings.LimitLine(i).IsEnabled();

                    if (active)
                    {
                        int count = _data.Setup.LineSettings.LimitLine(i + offset).GetLimitLine().GetNofDataPoints();

                        limitLines[i] = new LimitLine();
                        limitLines[i].Xseries = new double[count];
                        limitLines[i].Yseries = new double[count];

                        // Points are copied one by one into newly allocated arrays.
                        for (int j = 0; j < count; j++)
                        {
                            limitLines[i].Xseries[j] = _data.Setup.LineSettings.LimitLine(i + offset).GetLimitLine().GetX(j);
                            limitLines[i].Yseries[j] = _data.Setup.LineSettings.LimitLine(i + offset).GetLimitLine().GetY(j);
                        }
                        limitLines[i].IsUpperLimit = _data.Setup.LineSettings.LimitLine(i + offset).IsUpperLimitLine();
                    }
                }
                return limitLines;
            }
        }

        new public InstrumentViewInterface.UnitsEnum XUnit
        {
            get
            {
                return InstrumentViewInterface.UnitsEnum.Hz;
            }
        }

        new public InstrumentViewInterface.UnitsEnum YUnit
        {
            get
            {
                return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }
        }
        #endregion

        #region Y Label Convert

        new public bool YLabelConvertionRequired
        {
            get
            {
                // Conversion is needed when the display unit is not dBFS and differs from the unit
                // of the first stored Y series; for example, series stored in dBm and shown in dBm
                // need none.
                return YUnit != InstrumentViewInterface.UnitsEnum.dBFS
                        && YUnit != EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].YSeriesUnit(0));
            }
        }

        new public double YLabelConvertion(double y)
        {
            // Converts a label value from the stored series unit to the display unit, using the RF
            // impedance and the trace's reference level.
            UnitsEnum from = _data.Trace[_selectedTrace].YSeriesUnit(0);
            UnitsEnum to = EnumHelper.IfaceUnitToNative(YUnit);

            LevelConverterWrapper lvlConvertion = new LevelConverterWrapper(from, to,
                                                                            _data.Setup.AmplitudeSettings.RfImpedance(),
                                                                            _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));
            return lvlConvertion.Convert(y);
        }

        #endregion

        new public bool DisplayLineEnabled
        {
            get
            {
                return _data.Setup.LineSettings.DisplayLineState(_selectedTrace);
            }

            set
            {
                // The new state is stored for trace 0 before the display-lines event is raised.
                _data.Setup.LineSettings.DisplayLineState(_selectedTrace, value);

                EventHandlers.OnDisplayLinesChanged();
            }
        }

        public PmSpectrum(ref PmDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = 0;
        }

        #region Events
        /// <summary>
        /// Empty accessors: handlers added here are dropped and never called by this object.
        /// </summary>
        new public event Action AxisChanged
        {
            add { }
            remove { }
        }

        new public event Action IndicatorsChanged
        {
            add { }
            remove { }
        }

        new public event Action LimitLinesChanged
        {
            add { }
            remove { }
        }

        new public event Action TracesChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Marker events are forwarded to the shared EventHandlers events, so subscribers receive
        /// marker changes raised anywhere through them.
        /// </summary>
        new public event Action AllMarkersChanged
        {
            add { EventHandlers.AllMarkersChanged += value; }
            remove { EventHandlers.AllMarkersChanged -= value; }
        }

        new public event Action<UInt32> MarkerChanged
        {
            add { EventHandlers.MarkerChanged += value; }
            remove { EventHandlers.MarkerChanged -= value; }
        }
        #endregion

        #region UNWANTED METHODS
        new public double GetYAtX(double X)
        {
            // Delegates to SaTraceHelper with the current axis limits, both trace sets and null as
            // the final argument.
            return SaTraceHelper.GetYAtX(X, XMax, XMin, YMax, YMin, _selectedTrace,
                                         _data.Setup.AmplitudeSettings,
                                         _data.Setup.TraceSettings,
                                         _data.Trace,
                                         _data.MemoryTrace,
                                         null);
        }
        #endregion
    }
}
