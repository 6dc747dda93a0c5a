/*
 * Presents one stored waterfall row as a spectrum view: the trace array passed in becomes the
 * trace, while axes, units, markers and read-back levels come from the shared dataset's setup,
 * queried again on every property read. X runs from start to stop frequency in Hz, or from 0 to
 * sweep time in seconds when span is zero. Y follows the amplitude scale and switches to a fixed
 * 0–100 range in volts under a linear scale. GetYAtX maps an x value to a sample position and
 * reads the level through DataResource. Only the marker events are connected, to the shared
 * EventHandlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorviRio.FullSpectrumMode.Data.Waterfall
{
    class WaterfallSpectrum : InstrumentViewInterface.iSpectrum
    {
        /// <summary>
        /// Dataset shared with the Waterfall that built this view; setup queries here pass index 0
        /// throughout, except MarkerEnabled in Markers.
        /// </summary>
        private SaDatasetWrapper _data;

        /// <summary>
        /// Samples of the waterfall row this view shows; each WaterfallTrace built from it keeps
        /// the same array reference.
        /// </summary>
        private double[] _traceData;
        
        private double _yOffset;
      
        /// <summary>
        /// The axis, indicator, limit-line and trace events have empty accessors, so subscribing to
        /// them has no effect and nothing is ever raised through them.
        /// </summary>
        public event Action AxisChanged { add { } remove { } }

        public event Action IndicatorsChanged { add { } remove { } }

        public event Action LimitLinesChanged { add { } remove { } }

        public event Action TracesChanged { add { } remove { } }

        /// <summary>
        /// Forwarded to the shared EventHandlers event, so subscribers get the same marker
        /// notifications as any other view attached there.
        /// </summary>
        public event Action AllMarkersChanged
        {
            add
            {
                EventHandlers.AllMarkersChanged += value;
            }
            remove
            {
                EventHandlers.AllMarkersChanged -= value;
            }
        }
        public event Action<uint> MarkerChanged
        {
            add
            {
                EventHandlers.MarkerChanged += value;
            }
            remove
            {
                EventHandlers.MarkerChanged -= value;
            }
        }

        /// <summary>
        /// The constructor stores the dataset value it receives and never reassigns the ref
        /// argument.
        /// </summary>
        public WaterfallSpectrum(double[] traceData, ref SaDatasetWrapper data)
        {
            _traceData = traceData;

            _data = data;
        }

        /// <summary>
        /// A waterfall row has no display line, indicators or memory trace, and these return null,
        /// while LimitLines returns an empty array, so callers meet both shapes.
        /// </summary>
        public InstrumentViewInterface.iMarker DisplayLine
        {
            get { return null; }
        }

        public bool DisplayLineEnabled
        {
            get;set;
        }

        /// <summary>
        /// Returns the level at x, or NaN when x maps outside the sample range; the result is in
        /// volts under a linear scale and in the setup's amplitude unit otherwise.
        /// </summary>
        public double GetYAtX(double x)
        {
            // Maps x linearly onto a fractional sample index: with XMin 1 MHz, XMax 2 MHz and 1001
            // samples, x = 1.5 MHz gives 0.5 × 1000 = 500.
            double position = ((x - XMin) / (XMax - XMin) * (Instr_SpecWrapper.NumberOfSamples - 1));

            // The upper test is against NumberOfSamples rather than NumberOfSamples − 1, so a
            // position between the last index and the count is still accepted.
            if ((position >= 0) && (position < Instr_SpecWrapper.NumberOfSamples))
            {
                double y = 0;

                // Trace math modes other than the three listed leave y at 0 before the scale
                // conversion below.
                switch (_data.Setup.TraceSettings.TraceMathMode(0))
                {
                    case TraceMathModeEnum.AVERAGE:
                        y = DataResource.GetYAtX(position, false, 0, ref _data, 0);
                        break;
                    // Takes the larger of two differences, each the flag-false reading minus the
                    // flag-true reading at the same position, with 0 and then 1 as the third
                    // argument.
                    case TraceMathModeEnum.MAXHOLD:
                        y = DataResource.GetYAtX(position, false, 0, ref _data, 0) - DataResource.GetYAtX(position, true, 0, ref _data, 0);
                        y = Math.Max(y,
                            DataResource.GetYAtX(position, false, 1, ref _data, 0) - DataResource.GetYAtX(position, true, 1, ref _data, 0));
                        // Shifts the difference up from YMin by TraceMathPos percent of the Y
                        // range: with YMin −100, YMax 0 and a position of 50, a difference of 3
                        // becomes 3 − 100 + 50 = −47.
                        y = y + YMin + (YMax - YMin) * (_data.Setup.TraceSettings.TraceMathPos(0) / 100.0);
                        break;
                    // Same as MAXHOLD with the operands of each difference swapped, followed by
                    // the same percentage offset.
                    case TraceMathModeEnum.MINHOLD:
                        y = DataResource.GetYAtX(position, true, 0, ref _data, 0) - DataResource.GetYAtX(position, false, 0, ref _data, 0);
                        y = Math.Max(y,
                            DataResource.GetYAtX(position, true, 1, ref _data, 0) - DataResource.GetYAtX(position, false, 1, ref _data, 0));
                        y = y + YMin + (YMax - YMin) * (_data.Setup.TraceSettings.TraceMathPos(0) / 100.0);
                        break;
                }

                // Under a linear scale the level goes through a DBM-to-V converter configured with
                // impedance, reference level and the native amplitude unit.
                if (_data.Setup.AmplitudeSettings.ScaleType(0) == ScaleTypeEnum.LINEAR)
                {
                    // The amplitude unit is mapped to the interface enum and back to obtain its
                    // native value.
                    UnitsEnum nativeUnit = Helpers.EnumHelpers.IfaceUnitToNative(Helpers.EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(0)));
                    LevelConverterWrapper converter = new LevelConverterWrapper(UnitsEnum.DBM, UnitsEnum.V, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(0), nativeUnit);

                    return converter.Convert(y);
                }

                return y;
            }
            else
            {
                return double.NaN;
            }
        }

        public InstrumentViewInterface.iIndicator[] Indicators
        {
            get { return null; }
        }

        public InstrumentViewInterface.iLimitLine[] LimitLines
        {
            get { return new InstrumentViewInterface.iLimitLine[0]; }
        }

        /// <summary>
        /// Builds a new array on each read, holding a Spectrum.Marker for each enabled marker index
        /// from 0 to NumberOfMarkers − 1. Disabled markers are skipped, so array positions need not
        /// equal marker numbers.
        /// </summary>
        public InstrumentViewInterface.iMarker[] Markers
        {
            get
            {
                List<Spectrum.Marker> mrkList = new List<Spectrum.Marker>();

                for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++)
                {
                    if (_data.Setup.MarkerSettings.MarkerEnabled(i))
                    {
                        mrkList.Add(new Spectrum.Marker(ref _data, i));
                    }
                }
                return mrkList.ToArray();
            }
        }
       
        public InstrumentViewInterface.iTrace MemoryTrace
        {
            get { return null; }
        }

        /// <summary>
        /// Builds a new WaterfallTrace on each read, wrapping the same sample array.
        /// </summary>
        public InstrumentViewInterface.iTrace Trace
        {
            get { return new WaterfallTrace(_traceData); }
        }

        public double XMax
        {
            get 
            { 
                // Span 0 means X covers 0 to sweep time rather than start to stop frequency; XMin,
                // XMax and XUnit all apply this same test.
                if (_data.Setup.FrequencySettings.Span(0) != 0)
                {
                    return _data.Setup.FrequencySettings.Stop(0);
                }
                else
                {
                    return _data.Setup.SweepSettings.SweepTime(0);
                }
            }
        }

        public double XMin
        {
            get 
            { 
                if(_data.Setup.FrequencySettings.Span(0) != 0)
                {
                    return _data.Setup.FrequencySettings.Start(0);
                }
                else
                {
                    return 0;
                }
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get 
            {
                if (_data.Setup.FrequencySettings.Span(0) != 0)
                {
                    return InstrumentViewInterface.UnitsEnum.HZ;
                }
                else
                {
                    return InstrumentViewInterface.UnitsEnum.S;
                }
            }
        }

        /// <summary>
        /// Converts a value from the unit of the first trace's y-series into YUnit, using impedance
        /// and reference level.
        /// </summary>
        public double YLabelConvertion(double y)
        {
            UnitsEnum nativeNativeUnit = _data.Trace[0].YSeriesUnit(0);

            UnitsEnum nativeIfaceUnit = Helpers.EnumHelpers.IfaceUnitToNative(YUnit);

            LevelConverterWrapper converter = new LevelConverterWrapper(nativeNativeUnit, nativeIfaceUnit,
                _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(0));

            return converter.Convert(y);
        }

        /// <summary>
        /// False under a linear scale (YUnit is V) or when YUnit already equals the trace's
        /// y-series unit.
        /// </summary>
        public bool YLabelConvertionRequired
        {
            get
            {
                return (YUnit != InstrumentViewInterface.UnitsEnum.V) && (YUnit != Helpers.EnumHelpers.NativeUnitToIface(_data.Trace[0].YSeriesUnit(0)));
            }
        }

        public double YMax
        {
            get 
            {
                if (_data.Setup.AmplitudeSettings.ScaleType(0) == ScaleTypeEnum.LOGARITHMIC)
                {
                    // On a log scale the top lies above the reference level by the share of the
                    // range above the reference position: reference −10, range 100 and position
                    // 0.1 give −10 + 100 × 0.9 = 80.
                    double range = (_data.Setup.AmplitudeSettings.ScaleRange(0) / 1) * (1 - _data.Setup.AmplitudeSettings.ReferencePosition(0));

                    return _data.Setup.AmplitudeSettings.ReferenceLevel(0) + range;
                }
                else
                {
                    return 100;
                }
            }
        }

        public double YMin
        {
            get 
            {
                if (_data.Setup.AmplitudeSettings.ScaleType(0) == ScaleTypeEnum.LOGARITHMIC)
                {
                    // The bottom sits one full scale range below YMax, so the example above gives
                    // 80 − 100 = −20.
                    return YMax - _data.Setup.AmplitudeSettings.ScaleRange(0);
                }
                else
                {
                    return 0;
                }
            }
        }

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
        /// Volts under a linear scale; otherwise the setup's amplitude unit translated to the
        /// interface enum.
        /// </summary>
        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get 
            {
                if (_data.Setup.AmplitudeSettings.ScaleType(0) == ScaleTypeEnum.LINEAR)
                {
                    return InstrumentViewInterface.UnitsEnum.V;
                }
                else
                {
                    return Helpers.EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(0));
                }
            }
        }
         
    }
}
