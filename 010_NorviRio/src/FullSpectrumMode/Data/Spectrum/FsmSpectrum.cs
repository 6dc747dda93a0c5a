/*
 * Adapts a spectrum-analyzer dataset to the iSpectrum view interface for one trace: the one
 * selected when the object is built. Axis limits, units, the drawn and memory traces, markers,
 * indicators and limit lines are computed again on each property read from the shared dataset's
 * setup and trace data, mostly through SaTraceHelper. The only state kept is the dataset, the
 * selected trace index and a Y offset. The DisplayLineEnabled setter writes back into the setup
 * and raises the matching EventHandlers notification. The event accessors forward subscriptions to
 * those same shared handlers, so listeners hear changes made anywhere that raises them.
 */
using System;
using System.Collections.Generic;
using NorviRio.FullSpectrumMode;
using NorviRio.Helpers;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class FsmSpectrum: InstrumentViewInterface.iSpectrum
    {
        /// <summary>
        /// Shared dataset read by every member; setup, live traces, memory traces, waterfall and
        /// measurement results all come from here.
        /// </summary>
        private SaDatasetWrapper _data;
        /// <summary>
        /// Trace index captured once in the constructor. Every member except Markers uses it, so a
        /// later change of the selected trace in the setup is not seen by this instance.
        /// </summary>
        private uint _selectedTrace;

        /// <summary>
        /// Stored and returned by YOffset only; no other member in this class reads it.
        /// </summary>
        private double _yOffset = 0;

        public FsmSpectrum(ref SaDatasetWrapper data)
        {
            _data = data;

            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }
        

        #region Implementation of iSpectrum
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
        /// Recomputed on each read from the frequency and sweep settings. Indicators and GetYAtX
        /// read XMin and XMax several times per call.
        /// </summary>
        public double XMax 
        {
            get
            {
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
        /// <summary>
        /// Like YMin, derived on each read from the selected trace's amplitude settings by
        /// SaTraceHelper.
        /// </summary>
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
            get { return _data.Setup.LineSettings.DisplayLineState(_selectedTrace); }
            // The per-trace state is written first and listeners are notified after it, so a
            // handler that reads DisplayLine already sees the new state.
            set 
            {
                _data.Setup.LineSettings.DisplayLineState(_selectedTrace, value);   
                EventHandlers.OnDisplayLinesChanged();
            }
        }

        /// <summary>
        /// These accessors only forward to the shared EventHandlers events. This class keeps no
        /// delegate list of its own, so removing a handler here removes it from the shared event.
        /// </summary>
        public event Action AllMarkersChanged
        {
            add { EventHandlers.AllMarkersChanged += value; }
            remove { EventHandlers.AllMarkersChanged -= value; }
        }

        public event Action<UInt32> MarkerChanged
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
            add { EventHandlers.IndicatorsChanged += value; }
            remove { EventHandlers.IndicatorsChanged -= value; }
        }

        public event Action LimitLinesChanged
        {
            add { EventHandlers.LimitLinesChanged += value; }
            remove { EventHandlers.LimitLinesChanged -= value; }
        }

        /// <summary>
        /// Builds the drawable trace for the selected trace. It returns null when the first y
        /// series is empty or the trace is hidden. Otherwise it takes the first series, plus the
        /// second when exactly two exist, and applies trace math and then linear-scale conversion
        /// in place through ref.
        /// </summary>
        InstrumentViewInterface.iTrace InstrumentViewInterface.iSpectrum.Trace
        {
            get 
            { 
                // Only the length of this read is used; the series is fetched again below for
                // drawing.
                double[] yTrace = _data.Trace[_selectedTrace].GetYSeries(0);   
                if (yTrace.Length == 0) return null; // valid: do nothing, no data available.
                if (!_data.Setup.TraceSettings.ShowTrace(_selectedTrace)) return null; // Trace not desired

                // the data to be drawn
                Trace drawTrace = new Trace();

                // copy data for faster access
                ScaleTypeEnum scaleType = (ScaleTypeEnum)_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                // Exactly two series IDs enable the second series. Any other count leaves Yseries2
                // null, so HasSecondYseries is false.
                bool withAlternateValues = _data.Trace[_selectedTrace].GetySerieIDsSize() == 2;
                drawTrace.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                if (withAlternateValues)
                {
                    drawTrace.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);
                }

                // optimization: display the original trace as is for logscale, but always do tracemath
                if ((_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF) &&
                    (scaleType == ScaleTypeEnum.LOGARITHMIC))
                {
                    // Reached only when math is off and scale is logarithmic. With math on or a
                    // linear scale, control falls through to the steps below.
                    return drawTrace;
                }

                // Trace Math necessary
                if(! (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF))
                {
                    // Math runs before the linear conversion, so DoLinearScale receives the math
                    // result rather than the raw series.
                    SaTraceHelper.DoTraceMath(_selectedTrace, withAlternateValues, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.MemoryTrace, ref drawTrace);
                }

                // Convert data for display in linear scale necessary
                if (scaleType == ScaleTypeEnum.LINEAR)
                {
                    // With a logarithmic scale and math on, this step is skipped and the math
                    // result is returned as it is.
                    SaTraceHelper.DoLinearScale(_selectedTrace, withAlternateValues, _data.Setup.AmplitudeSettings, ref drawTrace);
                }

                return drawTrace;
            }
        }

        /// <summary>
        /// Same path as Trace, but over the memory trace and its ShowMemoryTrace flag, and with no
        /// trace math. Only the linear conversion can change the data, and it uses the selected
        /// trace's scale type and amplitude settings.
        /// </summary>
        InstrumentViewInterface.iTrace InstrumentViewInterface.iSpectrum.MemoryTrace
        {
            get
            {
                double[] yTrace = _data.MemoryTrace[_selectedTrace].GetYSeries(0);

                if (yTrace.Length == 0) return null; // valid: do nothing, no data available.
                if (!_data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace)) return null; // Trace not desired

                // the data to be drawn
                Trace drawTrace = new Trace();

                // copy data for faster access
                ScaleTypeEnum scaleType = (ScaleTypeEnum)_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                bool withAlternateValues = _data.MemoryTrace[_selectedTrace].GetySerieIDsSize() == 2;
                drawTrace.Yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                if (withAlternateValues)
                {
                    drawTrace.Yseries2 = _data.MemoryTrace[_selectedTrace].GetYSeries(1);
                }

                // Convert data for display in linear scale necessary
                if (scaleType == ScaleTypeEnum.LINEAR)
                {
                    SaTraceHelper.DoLinearScale(_selectedTrace, withAlternateValues, _data.Setup.AmplitudeSettings, ref drawTrace);
                }

                return drawTrace;
            }
        }

        /// <summary>
        /// Builds one Marker for each enabled index from 0 to NumberOfMarkers − 1. Disabled markers
        /// are skipped, so array positions need not equal marker indices, and the array is empty
        /// when none are enabled.
        /// </summary>
        public InstrumentViewInterface.iMarker[] Markers
        {
            get 
            {   
                List<Marker> markers = new List<Marker>();
                for (UInt32 x = 0; x < Instr_SpecWrapper.NumberOfMarkers; x++)
                {
                   if ( _data.Setup.MarkerSettings.MarkerEnabled(x) == true )
                    {
                        // The selected trace is read afresh from the setup here instead of being
                        // taken from _selectedTrace.
                        markers.Add(new Marker(_data.Setup.TraceSettings.SelectedTrace(), x, ref _data.Setup.MarkerSettings, ref _data.Setup.FrequencySettings));
                    }
                }
                return markers.ToArray();
            }
            

        }

        /// <summary>
        /// Null while the selected trace's display line is off. Otherwise a new DisplayLine is
        /// built over the current amplitude, line and trace settings on each read.
        /// </summary>
        public InstrumentViewInterface.iMarker DisplayLine
        {
            get
            {
                if (!_data.Setup.LineSettings.DisplayLineState(_selectedTrace))
                {
                    return null;
                }

                return new DisplayLine(ref _data.Setup.AmplitudeSettings, ref _data.Setup.LineSettings, ref _data.Setup.TraceSettings);
            }
        }

        /// <summary>
        /// Collects boundary indicators in a fixed order: measurement-mode edges, search-range
        /// edges, marker 0's nDB-down positions, then the trace-math threshold. Each range adds
        /// separate start and stop entries of the same type.
        /// </summary>
        public InstrumentViewInterface.iIndicator[] Indicators
        {
            get
            {
                List<Indicator> indicators = new List<Indicator>();

                // add indicators for various measurements
                // what measurement is running?
                switch (_data.Setup.MeasurementSettings.MeasurementMode())
                {
                      case SaMeasModeEnum.CHPWR:
                        // indicate CHPWR range
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.CHPWR_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MeasurementSettings.CHPStartFrequency()));
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.CHPWR_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MeasurementSettings.CHPStopFrequency()));
                        break;
                    case SaMeasModeEnum.TDMAPWR:
                        // indicate TDMAPWR range (in time domain)
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.TDMAPWR_TIME_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MeasurementSettings.TDMAStartTime()));
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.TDMAPWR_TIME_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MeasurementSettings.TDMAStopTime()));
                        break;
                    case SaMeasModeEnum.OCCUPIEDBW:
                        // indicate OccupiedBandwidth range
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.OCCUPIED_BW_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.OccupiedBandwidth.GetStartFreq()));
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.OCCUPIED_BW_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.OccupiedBandwidth.GetStopFreq()));
                        break;
                     // Each transmit channel adds a start and stop pair. Each adjacent-channel
                     // index adds four entries: lower start, lower stop, upper start, upper stop.
                     // With two TX channels and one adjacent channel that is 4 + 4 = 8 indicators.
                     case SaMeasModeEnum.ACP:
                        AdjacentChannelPowerWrapper adjCh = _data.AdjChannelPower;
                        for (uint i = 0; i < adjCh.GetNrOfTxChannels(); i++)
                        {
                            indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.ADJCHPWR_TXCHANNEL_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, adjCh.GetTxChannelStartFreq(i)));
                            indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.ADJCHPWR_TXCHANNEL_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, adjCh.GetTxChannelStopFreq(i)));
                        }
                        for (uint i = 0; i < adjCh.GetNrOfAdjChannels(); i++)
                        {
                            indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.ADJCSTP_ADJCHANNEL_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, adjCh.GetLowerAdjChannelStartFreq(i)));
                            indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.ADJCSTP_ADJCHANNEL_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, adjCh.GetLowerAdjChannelStopFreq(i)));
                            indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.ADJCSTP_ADJCHANNEL_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, adjCh.GetUpperAdjChannelStartFreq(i)));
                            indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.ADJCSTP_ADJCHANNEL_FREQ_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, adjCh.GetUpperAdjChannelStopFreq(i)));
                        }
                        break;

                    // Other measurement modes add no measurement indicators.
                    default:
                        break;
                }
                                

                // add indicators for all the search ranges
                if (_data.Setup.MarkerSettings.SearchRangesEnabled())
                {
                    // All four edges of both search ranges are added whenever search ranges are
                    // enabled; no per-range switch is checked here.
                    indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.SEARCH_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MarkerSettings.SearchRange1FrequencyStart()));
                    indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.SEARCH_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MarkerSettings.SearchRange1FrequencyStop()));
                    indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.SEARCH_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MarkerSettings.SearchRange2FrequencyStart()));
                    indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.SEARCH_RANGE, InstrumentViewInterface.LineOrientation.HORIZONTAL, _data.Setup.MarkerSettings.SearchRange2FrequencyStop()));
                }


                // for NdBdowns, add stop positions as well
                if (_data.Setup.MarkerSettings.MarkerEnabled(0) && _data.Setup.MarkerSettings.MarkerNdbDownState(0))
                {
                    SaFindNdbDownPosWrapper findNdbDownPos = new SaFindNdbDownPosWrapper();

                    double pos = _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(0);
                    // Maps marker 0's frequency linearly to a sample index. Example: XMin 100,
                    // XMax 200, pos 150 and 501 samples give round(50 × 500 / 100) = 250.
                    uint posIdx = (uint)Math.Round((pos - XMin) * (Instr_SpecWrapper.NumberOfSamples - 1) / (XMax - XMin));

                    // look without threshold
                    uint firstNdBdownXPosIdx = 0, lastNdbDownXPosIdx = 0;
                    Boolean isLeftBSide = false, isRightBside = false;
                    // float.MaxValue is passed as the threshold. The ref outputs return the left
                    // and right sample indices and flags telling whether each crossing was found.
                    findNdbDownPos.FindNdbDownPos(_data.Trace[_selectedTrace], _data.Setup.MarkerSettings,
                        posIdx, float.MaxValue,
                        ref firstNdBdownXPosIdx, ref isLeftBSide, ref lastNdbDownXPosIdx, ref isRightBside);

                    // Inverse of the mapping above: with the same numbers, index 250 gives 100 ×
                    // 250 / 500 + 100 = 150.
                    double firstNdBdownXPos = ((XMax - XMin) * firstNdBdownXPosIdx / (Instr_SpecWrapper.NumberOfSamples - 1)) + XMin;
                    double lastNdbDownXPos = ((XMax - XMin) * lastNdbDownXPosIdx / (Instr_SpecWrapper.NumberOfSamples - 1)) + XMin;

                    // A side is added only when it was found, so zero, one or two nDB-down
                    // indicators can result.
                    if (isLeftBSide)
                    {
                        // left nDb down position
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.NDBDOWN_MARKER, InstrumentViewInterface.LineOrientation.HORIZONTAL, firstNdBdownXPos));
                    }

                    if (isRightBside)
                    {
                        indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.NDBDOWN_MARKER, InstrumentViewInterface.LineOrientation.HORIZONTAL, lastNdbDownXPos));
                    }
                }

                // Threshold
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.OFF)
                {

                    double amplRange = _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                    double amplRefLevel = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace);
                    double thresholdPos = _data.Setup.TraceSettings.TraceMathPos(_selectedTrace);
                    // The threshold level is a percentage of the visible range, measured up from
                    // its bottom edge (reference level minus range). Example: range 100, position
                    // 30 and reference −20 give 30 − 100 − 20 = −90.
                    double threshold = (amplRange * thresholdPos / 100) - amplRange + amplRefLevel;
                    indicators.Add(new Indicator(InstrumentViewInterface.IndicatorType.THRESHOLD, InstrumentViewInterface.LineOrientation.VERTICAL, threshold));
                }

                return indicators.ToArray();
            }
        }

        /// <summary>
        /// Returns a two-slot array for the selected trace's limit lines; a disabled line leaves
        /// its slot null. With a logarithmic scale the defined points are copied as they are.
        /// Otherwise each segment is resampled at display resolution and every y value is passed
        /// through a level converter.
        /// </summary>
        public InstrumentViewInterface.iLimitLine[] LimitLines
        {
            get 
            {
                uint nofLimits = 2;
                uint limitOffset = _selectedTrace * 2;

                // Create array and fill with all

                NorviRio.Generic.Data.Spectrum.LimitLine[] limits = new NorviRio.Generic.Data.Spectrum.LimitLine[nofLimits];

                // The selected trace's scale type is read here, as in Trace.
                ScaleTypeEnum scaleType = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);

                for (uint i = 0; i < nofLimits; i++)
                {
                    if (_data.Setup.GetLimitLine(i + limitOffset).IsEnabled())
                    {
                        int nofPoints = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetNofDataPoints();
                        
                        if (scaleType == ScaleTypeEnum.LOGARITHMIC)
                        {
                            limits[i] = new NorviRio.Generic.Data.Spectrum.LimitLine();
                            limits[i].Xseries = new double[nofPoints];
                            limits[i].Yseries = new double[nofPoints];

                            // Point j of the stored line becomes point j of the result, with no
                            // resampling.
                            for(int j = 0; j < nofPoints; j++)
                            {
                                limits[i].Xseries[j] = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetX(j);
                                limits[i].Yseries[j] = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetY(j);
                            }
                        }
                        else
                        {
                            // Convert to display unit
                            LevelConverterWrapper converter = new LevelConverterWrapper(
                                UnitsEnum.W,
                                UnitsEnum.DBM,
                                _data.Setup.AmplitudeSettings.RfImpedance(),
                                _data.Setup.AmplitudeSettings.ReferenceLevel(0),
                                NorviRio.Helpers.EnumHelper.IfaceUnitToNative(NorviRio.Helpers.EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(0))));
                            
                            // The converter built above turns each interpolated value from W to
                            // DBM, using the impedance plus the reference level and amplitude unit
                            // of trace 0. The step width is trace 0's span over the sample count:
                            // a span of 1000000 over 500 samples gives steps of 2000.
                            double xStepWidth = _data.Setup.FrequencySettings.Span(0) / Instr_SpecWrapper.NumberOfSamples;
                            
                            double xStart = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetX(0);
                            double xStop = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetX(nofPoints-1);

                            // Iterate in steps of display trace resolution
                            // In each iteration step, find the two defined points the step is located in and
                            // interpolate the y-value from these points

                            limits[i] = new NorviRio.Generic.Data.Spectrum.LimitLine();
                            List<double> x = new List<double>();
                            List<double> y = new List<double>();

                            // Each pair of neighbouring points forms one segment; a line with
                            // fewer than two points yields empty series.
                            for (int j = 0; j < nofPoints -1; j++)
                                {
                                    double xPosStart = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetX(j);
                                    double xPosEnd = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetX(j+1);
                                    double yPosStart = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetY(j);
                                    double yPosEnd = _data.Setup.GetLimitLine(i + limitOffset).GetLimitLine().GetY(j + 1);

                                    double deltaX = xPosEnd - xPosStart;
                                    double nofX = deltaX / xStepWidth;
                                    
                                    double deltaY = yPosEnd - yPosStart;

                                    // nofY is the y increase per step. Example: points (0, 0) and
                                    // (10, 5) with step 2 give nofX 5 and nofY 1, so the inner
                                    // loop emits x 0, 2, 4, 6, 8 with y 0 to 4 before conversion.
                                    double nofY = deltaY / nofX;

                                    int index = 0;

                                    // If xStepWidth is 0 or negative, for example with a zero
                                    // span, this loop is skipped.
                                    for (double k = xPosStart; xStepWidth > 0 && k < xPosEnd; k += xStepWidth )
                                    {
                                        // k stops before xPosEnd, so a segment's end appears only
                                        // as the next segment's start, and the line's final point
                                        // is not emitted. Equal x values make nofX zero, but then
                                        // the loop body does not run.
                                        double newYPosLinear = yPosStart + nofY * index;
                                        x.Add(k);
                                        y.Add(converter.Convert(newYPosLinear));
                                        index++;
                                    }
                                }
                                limits[i].Xseries = x.ToArray();
                                limits[i].Yseries = y.ToArray();
                            }

                        // Set in both branches, after the series are filled.
                        limits[i].IsUpperLimit = _data.Setup.GetLimitLine(i + limitOffset).IsUpperLimitLine();
                    }
                }

                return limits;
            }
        }

        /// <summary>
        /// Converts a y value from the unit of the trace's first series into the unit YUnit
        /// reports. It uses the setup's impedance and the selected trace's reference level.
        /// </summary>
        public double YLabelConvertion(double y)
        {
            // Convert y value from the trace unit to the current y unit

            UnitsEnum srcUnit = _data.Trace[_selectedTrace].YSeriesUnit(0);
            // YUnit is dBm for a linear scale, so in that mode the target unit is always dBm.
            UnitsEnum destUnit = NorviRio.Helpers.EnumHelper.IfaceUnitToNative(YUnit);

            LevelConverterWrapper converter = new LevelConverterWrapper(srcUnit,
                                    destUnit,
                                    _data.Setup.AmplitudeSettings.RfImpedance(),
                                    _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));
            return converter.Convert(y);
        }


        #region Implementation of X-/YAxisSpectrum
        // Return a y value for a given screen x coordinate using the current y axis settings
        public double GetYAtX(double X)  
        {
            // Passes the freshly read axis limits, together with trace, memory and waterfall data,
            // to SaTraceHelper, which computes the value.
            return SaTraceHelper.GetYAtX(X, XMax, XMin, YMax, YMin, _selectedTrace,
                        _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.Trace,
                        _data.MemoryTrace, _data.Waterfall);
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get 
            {
                // A span of zero reports time as the x unit; any other span reports frequency.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                {
                    return InstrumentViewInterface.UnitsEnum.TIME;
                }
                else
                {
                    return InstrumentViewInterface.UnitsEnum.FREQUENCY;
                }
            }
        }

        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get
            {
                // A linear scale reports dBm whatever amplitude unit is configured. A logarithmic
                // scale maps the configured unit to the interface enum.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LINEAR)
                {
                    return InstrumentViewInterface.UnitsEnum.dBm;
                }
                else
                    return NorviRio.Helpers.EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }
        }

        public bool YLabelConvertionRequired
        {
            get 
            {
                    // False when YUnit is dBm or already matches the unit of the trace's first y
                    // series; YUnit is evaluated twice.
                    return YUnit != InstrumentViewInterface.UnitsEnum.dBm &&
                           YUnit != NorviRio.Helpers.EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].YSeriesUnit(0));
            }
        }
        #endregion
        #endregion

    }
}
