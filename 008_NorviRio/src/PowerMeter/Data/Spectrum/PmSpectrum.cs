/*
 * Presents the power meter's trace data as a spectrum view of trace 0. Axis limits, units and
 * traces are computed on each read from the shared wrapper's setup. Zero span switches the X axis
 * to time, and a linear amplitude scale fixes the Y axis at 0 to 100 percent. The Trace getter
 * copies the raw series, then applies trace math and linear scaling through TraceHelpers, and
 * limit lines are copied out of the line settings. Events pass straight through to the static
 * EventHandlers, while markers, display line and indicators are null.
 */
using System;
using System.Text;
using InstrumentViewInterface;
using NorviRio.Helpers;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.PowerMeter.Data.Spectrum
{
    internal class PmSpectrum : iSpectrum
    {
        private PmDatasetWrapper _data;
        /// <summary>
        /// Set to 0 in the constructor and never changed, so every per-trace setting here refers to
        /// the first trace.
        /// </summary>
        private uint _selectedTrace;
        /// <summary>
        /// Only stored and returned; nothing in this class uses it in its own calculations.
        /// </summary>
        private double _yOffset;

        public double YOffset
        {
            get { return _yOffset; }
            set { _yOffset = value; }
        }

        public double XMax
        {
            get
            {
                // Zero span means a sweep over time, so the axis runs from 0 to the sweep time
                // instead of from start to stop frequency.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                    return _data.Setup.SweepSettings.SweepTime(_selectedTrace); //Return sweeptime in zero span

                return _data.Setup.FrequencySettings.Stop(_selectedTrace);
            }
        }

        public double XMin
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                    return 0.0; 

                return _data.Setup.FrequencySettings.Start(_selectedTrace);
            }
        }

        public double YMax
        {
            get
            {
                // Log scale top equals reference level plus range times (1 minus reference
                // position); for example level 0, range 100 and position 0.1 give 90, and YMin
                // then gives 90 minus 100, which is -10.
                var _graticule_top = _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace) * (1.0 - _data.Setup.AmplitudeSettings.ReferencePosition(_selectedTrace));

                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Log)
                    return _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace) + _graticule_top;
                else
                    return 100;
            }
        }

        public double YMin
        {
            get
            {
                // YMin reads YMax again, so each call queries the setup for both values.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Log)
                    return YMax - _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                else
                    return 0;

            }
        }

        /// <summary>
        /// Forwards the current axis limits, impedance, reference level, math mode, scale,
        /// amplitude unit and both trace sources to TraceHelpers, which computes the value.
        /// </summary>
        public double GetYAtX(double X)
        {
            return Helpers.TraceHelpers.GetYAtX(
                X, XMax, XMin, YMax, YMin, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace),
                _data.Setup.TraceSettings.TraceMathMode(_selectedTrace), _data.Setup.AmplitudeSettings.ScaleType(0),
                NorviRio.Helpers.EnumHelpers.IfaceUnitToNative(Helpers.EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace))), _selectedTrace, _data.Trace, _data.MemoryTrace);
        }

        public bool DisplayLineEnabled
        {
            get { return _data.Setup.LineSettings.DisplayLineState(_selectedTrace); }
            // Stores the new state and raises DisplayLinesChanged so listeners redraw.
            set
            {
                _data.Setup.LineSettings.DisplayLineState(_selectedTrace, value);
                EventHandlers.OnDisplayLinesChanged();
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get 
            {

                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return InstrumentViewInterface.UnitsEnum.Frequency;

                return InstrumentViewInterface.UnitsEnum.Time; 
            }
        }

        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get 
            {
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                    return InstrumentViewInterface.UnitsEnum.Percent;

                return Helpers.EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }
        }

        public bool YLabelConvertionRequired
        {
            get
            {
                // Conversion is needed only on a non-percent axis whose chosen amplitude unit
                // differs from the unit the first Y series is stored in; a trace stored in dBm and
                // shown in dBm needs none.
                return (YUnit != InstrumentViewInterface.UnitsEnum.Percent) && !(YUnit == Helpers.EnumHelpers.NativeUnitToIface(_data.Trace[_selectedTrace].YSeriesUnit(0)));
            }
        }

        /// <summary>
        /// Converts a Y value from the stored series unit to the displayed unit using impedance and
        /// reference level; it pairs with YLabelConvertionRequired, which compares the same two
        /// units.
        /// </summary>
        public double YLabelConvertion(double y)
        {
            var _sourceUnit = _data.Trace[_selectedTrace].YSeriesUnit(0);
            var _destinationUnit = EnumHelpers.IfaceUnitToNative(YUnit);

            var _labelConverter = new LevelConverterWrapper(_sourceUnit, _destinationUnit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));
            return _labelConverter.Convert(y);
        }

        public PmSpectrum(ref PmDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = 0;
        }

        /// <summary>
        /// Each event accessor attaches to or detaches from a static event in EventHandlers, so
        /// subscriptions are not tied to this instance.
        /// </summary>
        public event Action AllMarkersChanged
        {
            add { EventHandlers.AllMarkersChanged += value; }
            remove { EventHandlers.AllMarkersChanged -= value; }
        }

        public event Action<uint> MarkerChanged
        {
            add { EventHandlers.MarkerChanged += value; }
            remove { EventHandlers.MarkerChanged -= value; }
        }

        public event Action TracesChanged
        {
            add { EventHandlers.TracesChanged += value; }
            remove { EventHandlers.TracesChanged -= value; }
        }

        public event Action AxisChanged
        {
            add { EventHandlers.AxisChanged += value; }
            remove { EventHandlers.AxisChanged -= value; }
        }

        public event Action IndicatorsChanged
        {
            add{EventHandlers.IndicatorsChanged += value;}
            remove { EventHandlers.IndicatorsChanged -= value; }
        }

        public event Action LimitLinesChanged
        {
            add{EventHandlers.LimitLinesChanged += value;}
            remove{EventHandlers.LimitLinesChanged -= value;}
        }

        iTrace iSpectrum.Trace
        {
            get
            {
                // An empty first Y series or a trace hidden in the setup yields null rather than
                // an empty trace.
                if (_data.Trace[_selectedTrace].GetYSeries(0).Length == 0)
                    return null;

                if (!_data.Setup.TraceSettings.ShowTrace(_selectedTrace))
                    return null;

                Trace _trace = new Trace();
                ScaleTypeEnum _scaleType = _data.Setup.AmplitudeSettings.ScaleType(0);
                // Two Y series IDs mean a second series is copied into Yseries2 and carried
                // through math and scaling.
                bool _hasSecondTrace = _data.Trace[_selectedTrace].GetySerieIDsSize() == 2;

                _trace.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);

                if (_hasSecondTrace)
                    _trace.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);

                // With no trace math on a log axis, the raw series are returned unchanged.
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.None && _scaleType == ScaleTypeEnum.Log)
                    return _trace;

                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.None)
                {
                    var _rangePerDiv = _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                    var _referenceLevel = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace);
                    var _traceMathMode = _data.Setup.TraceSettings.TraceMathMode(_selectedTrace);

                    // Trace math runs before linear scaling, so scaling acts on the math result;
                    // the memory trace is passed in for it.
                    Helpers.TraceHelpers.DoTraceMath(_selectedTrace, _rangePerDiv, _referenceLevel, _hasSecondTrace, _traceMathMode, _data.MemoryTrace, ref _trace);

                }


                if (_scaleType == ScaleTypeEnum.Lin)
                {
                    var _rfImpedance = _data.Setup.AmplitudeSettings.RfImpedance();
                    var _referenceLevel = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace);
                    var _currentUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));

                    // Rescales the series for the linear axis using impedance, reference level and
                    // the current amplitude unit.
                    Helpers.TraceHelpers.DoLinearScale(_rfImpedance, _referenceLevel, _hasSecondTrace, _currentUnit, ref _trace);
                }
                return _trace;
            }
        }

        iTrace iSpectrum.MemoryTrace
        {
            get
            {
                // The memory trace follows the same null rules but is returned without math or
                // scaling.
                if (_data.MemoryTrace[_selectedTrace].GetYSeries(0).Length == 0)
                    return null;

                if (!_data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace))
                    return null;

                Trace _trace = new Trace();

                _trace.Yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);

                if (_data.MemoryTrace[_selectedTrace].GetySerieIDsSize() == 2)
                    _trace.Yseries2 = _data.MemoryTrace[_selectedTrace].GetYSeries(1);

                return _trace;
            }
        }

        /// <summary>
        /// The power meter view provides no markers; this and the next two members return null.
        /// </summary>
        public iMarker[] Markers
        {
            get { return null; }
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
            get 
            {
                // With _selectedTrace fixed at 0, offset is 0 here.
                uint offset = 2 * _selectedTrace; // This means for trace 1 line limit index starts at 2. For trace 2 it will start at 4.
                uint numberOfLLPerTrace = 2;
                // Always two entries; an entry stays null when its line is not enabled, so readers
                // must skip nulls.
                var result = new NorviRio.Generic.Data.Spectrum.LimitLine[numberOfLLPerTrace];

                for (uint i = 0; i < numberOfLLPerTrace; ++i)
                {
                    if (_data.Setup.LineSettings.LimitLine(i).IsEnabled())
                    {
                        // Points are copied one by one into new arrays, so the returned lines do
                        // not share arrays with the setup.
                        int numberOfDataPoints = _data.Setup.LineSettings.LimitLine(i + offset).GetLimitLine().GetNofDataPoints();
                        result[i] = new Generic.Data.Spectrum.LimitLine();
                        result[i].Xseries = new double[numberOfDataPoints];
                        result[i].Yseries = new double[numberOfDataPoints];
                        for (int j = 0; j < numberOfDataPoints; j++)
                        {
                            result[i].Xseries[j] = _data.Setup.LineSettings.LimitLine(i + offset).GetLimitLine().GetX(j);
                            result[i].Yseries[j] = _data.Setup.LineSettings.LimitLine(i + offset).GetLimitLine().GetY(j);
                        }
                        result[i].IsUpperLimit = _data.Setup.LineSettings.LimitLine(i + offset).IsUpperLimitLine();
                    }
                }
                return result;
            }
        }
    }
}
