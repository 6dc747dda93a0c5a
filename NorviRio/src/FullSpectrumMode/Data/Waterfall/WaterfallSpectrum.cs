/*
 * Presents a single stored waterfall row as an iSpectrum so the general spectrum view can draw it.
 * The Y values come from the row array given to the constructor. Axis limits, units, markers and
 * conversions are computed on each access from the shared dataset settings, for the trace that was
 * selected at construction. Only the marker events are forwarded to EventHandlers; the other
 * change events accept subscribers but never keep them.
 */
using System;
using System.Collections.Generic;
using InstrumentViewInterface;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;

namespace NorviRio.FullSpectrumMode.Data.Waterfall
{
    class WaterfallSpectrum : iSpectrum
    {
        private SaDatasetWrapper _data;
        private uint _selectedTrace;
        private double _yOffset;
        private double[] _traceData;

        /// <summary>
        /// The selected trace is read once here, so a later change of the selected trace does not
        /// affect this object.
        /// </summary>
        public WaterfallSpectrum(double[] traceData, ref SaDatasetWrapper data)
        {
            _traceData = traceData;
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        #region iSpectrum Members
        /// <summary>
        /// An empty add and remove drop the handler, so subscribers to this event are never called
        /// through this object; the same holds for IndicatorsChanged, LimitLinesChanged and
        /// TracesChanged.
        /// </summary>
        public event Action AxisChanged
        {
            add { }
            remove { }
        }

        public event Action AllMarkersChanged
        {
            add { EventHandlers.AllMarkersChanged += value; }
            remove { EventHandlers.AllMarkersChanged -= value; }
        }

        public event Action IndicatorsChanged
        {
            add { }
            remove { }
        }

        public event Action<uint> MarkerChanged
        {
            add { EventHandlers.MarkerChanged += value; }
            remove { EventHandlers.MarkerChanged -= value; }
        }

        public event Action LimitLinesChanged
        {
            add { }
            remove { }
        }

        public event Action TracesChanged
        {
            add { }
            remove { }
        }

        public double XMax
        {
            // Every axis limit is recomputed by SaTraceHelper on each read, so it follows the
            // current frequency, sweep and amplitude settings rather than the settings in force
            // when the row was captured.
            get { return SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings); }
        }

        public double XMin
        {
            get { return SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings); }
        }

        public double YMax
        {
            get {return SaTraceHelper.GetYMax(_selectedTrace,_data.Setup.AmplitudeSettings);}
        }

        public double YMin
        {
            get {return SaTraceHelper.GetYMin(_selectedTrace, _data.Setup.AmplitudeSettings);}
        }

        public bool DisplayLineEnabled { get; set; }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get
            {
                // Span index 0 decides the X unit: a non-zero span gives Hertz, and a span of
                // exactly 0 gives Second.
                if (_data.Setup.FrequencySettings.Span(0) != 0)
                {
                    return InstrumentViewInterface.UnitsEnum.Hertz;
                }
                return InstrumentViewInterface.UnitsEnum.Second;
            }
        }

        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get
            {
               // A log scale always labels the axis in dB; otherwise the configured amplitude unit
               // is mapped to the interface enum.
               if (_data.Setup.AmplitudeSettings.ScaleType(0) == ScaleTypeEnum.Log)
                {
                    return InstrumentViewInterface.UnitsEnum.dB;
                }
                return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(0));
            }
        }

        public bool YLabelConvertionRequired
        {
            // Example: a linear scale in volts over a trace stored in dBm returns true; any dB
            // axis returns false. YUnit is evaluated twice here.
            get { return YUnit != InstrumentViewInterface.UnitsEnum.dB && YUnit != EnumHelper.NativeUnitToIface(_data.Trace[0].YSeriesUnit(0)); }
        }

        public iMarker DisplayLine
        {
            get { return null; }
        }

        public iIndicator[] Indicators
        {
            get { return null; }
        }

        public iLimitLine[] LimitLines
        {
            get { return new iLimitLine[0]; }
        }

        public iMarker[] Markers
        {
            // Marker indices run from 0 to NumberOfMarkers minus 1. Only enabled markers are
            // included, in index order, so positions in the returned array need not equal marker
            // numbers.
            get
            {
                List<Marker> markers = new List<Marker>();
                for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++)
                {
                    if (_data.Setup.MarkerSettings.MarkerEnabled(i))
                    {
                        markers.Add(new Marker(_selectedTrace, i, ref  _data.Setup.MarkerSettings, ref _data.Setup.FrequencySettings));
                    }
                }
                return markers.ToArray();
            }
        }

        public double YOffset
        {
            set { _yOffset = value; }
            get { return _yOffset; }
        }

        public iTrace Trace
        {
            // A new wrapper is built on each read, but it holds the same row array, so no samples
            // are copied.
            get { return new WaterfallTrace(_traceData); }
        }

        public iTrace MemoryTrace
        {
            get { return null; }
        }
        public double YLabelConvertion(double y)
        {
            // A new converter is built on each call, from the native Y unit of trace 0 to the
            // displayed YUnit. It uses the current RF impedance and reference level, which unit
            // changes such as dBm to volts need.
            var nativeInput = _data.Trace[0].YSeriesUnit(0);
            var nativeOutput = EnumHelper.IfaceUnitToNative(YUnit);
            var converter = new LevelConverterWrapper(nativeInput, nativeOutput,
                                                      _data.Setup.AmplitudeSettings.RfImpedance(),
                                                      _data.Setup.AmplitudeSettings.ReferenceLevel(0));

            return converter.Convert(y);
        }

        public double GetYAtX(double X)
        {
            // The current axis limits are passed in, so each call reads all four limit properties
            // before the lookup.
            return SaTraceHelper.GetYAtX(X, XMax, XMin, YMax, YMin, _selectedTrace, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.Trace, _data.MemoryTrace, _data.Waterfall);
        }

        #endregion
    }
}
