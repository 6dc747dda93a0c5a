/*
 * Exposes one trace of the dataset to the viewer through iSpectrum: axis limits and units, the
 * trace and memory trace, markers, the display line, indicator lines and limit lines. The trace
 * index is read once in the constructor; every other getter re-reads the live setup through _data
 * on each access and builds new objects, so results follow setting changes but nothing is cached.
 * Series pass through SaTraceHelper for trace math and linear scaling, and limit lines are
 * resampled and converted to percent on a linear scale. Event accessors forward to EventHandlers,
 * which the DisplayLineEnabled setter also notifies.
 */
using System.Collections.Generic;
using InstrumentViewInterface;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;
using SaFindNdbDownPosWrapper = System.SaFindNdbDownPosWrapper;

namespace NorviRio.InterferenceAnalyzer.Data.Spectrum {
    /// <summary>
    /// Spectrum view of the dataset for the trace selected at construction: trace data, axes,
    /// markers, indicators and limit lines.
    /// </summary>
    class IanSpectrum : iSpectrum {
        /// <summary>
        /// Dataset shared by all getters; the constructor already reads Setup from it, so every
        /// later access goes through this same wrapper.
        /// </summary>
        private IanDatasetWrapper _data = null;
        /// <summary>
        /// Index into _data.Trace, _data.MemoryTrace and the per-trace settings; it also selects
        /// the limit line pair at 2 * _selectedTrace.
        /// </summary>
        private uint _selectedTrace = 0;
        private double _yOffset;

        public double YOffset {
            get { return _yOffset; }
            set { _yOffset = value; }
        }

        /// <summary>
        /// Computed anew on every read from frequency and sweep settings; XMin uses frequency
        /// settings alone. Both feed the N dB down mapping in Indicators and GetYAtX.
        /// </summary>
        public double XMax {
            get { return SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings); }
        }

        public double XMin {
            get { return SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings); }
        }

        /// <summary>
        /// YMax and YMin come from the amplitude settings of the selected trace and are recomputed
        /// on each access.
        /// </summary>
        public double YMax {
            get { return SaTraceHelper.GetYMax(_selectedTrace, _data.Setup.AmplitudeSettings); }
        }

        public double YMin {
            get { return SaTraceHelper.GetYMin(_selectedTrace, _data.Setup.AmplitudeSettings); }
        }

        /// <summary>
        /// The getter reads the same per-trace state that decides whether DisplayLine returns an
        /// object. The setter writes first and only then raises the display lines notification, so
        /// handlers see the new state.
        /// </summary>
        public bool DisplayLineEnabled {
            get { return _data.Setup.LineSettings.DisplayLineState(_selectedTrace); }
            set {
                _data.Setup.LineSettings.DisplayLineState(_selectedTrace, value);
                EventHandlers.OnDisplayLinesChanged();
            }
        }

        /// <summary>
        /// Zero span means a time-domain sweep, so the X axis is in seconds instead of Hz.
        /// </summary>
        public InstrumentViewInterface.UnitsEnum XUnit {
            get {
                // Only a span of exactly 0.0 gives seconds; any other span gives Hertz.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0) {
                    return InstrumentViewInterface.UnitsEnum.Hertz;
                }
                return InstrumentViewInterface.UnitsEnum.Second;
            }
        }

        public InstrumentViewInterface.UnitsEnum YUnit {
            get {
                // A linear scale always reports Percent, whatever amplitude unit is set; otherwise
                // the native amplitude unit is mapped to the interface enum.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin) {
                    return InstrumentViewInterface.UnitsEnum.Percent;
                }

                return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }

        }

        /// <summary>
        /// Conversion is needed only on a logarithmic scale whose unit differs from the unit the
        /// trace data is stored in.
        /// </summary>
        public bool YLabelConvertionRequired {
            get {
                // On a linear scale the first test is false and && short-circuits, so the unit of
                // the trace's first Y series is not read at all.
                return
                    YUnit != InstrumentViewInterface.UnitsEnum.Percent &&
                    this.YUnit != EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].YSeriesUnit(0));
            }
        }


        /// <summary>
        /// Only the trace index is captured here; a later change of selected trace is not seen,
        /// except by Markers, which reads the selection live.
        /// </summary>
        public IanSpectrum(ref IanDatasetWrapper data) {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        /// <summary>
        /// Each accessor passes the delegate straight to EventHandlers, so this instance keeps no
        /// subscriber list; a handler stays attached until removed with the same delegate.
        /// </summary>
        public event System.Action AllMarkersChanged {
            add { EventHandlers.AllMarkersChanged += value; }
            remove { EventHandlers.AllMarkersChanged -= value; }
        }

        public event System.Action<uint> MarkerChanged {
            add { EventHandlers.MarkerChanged += value; }
            remove { EventHandlers.MarkerChanged -= value; }
        }
        public event System.Action TracesChanged {
            add { EventHandlers.TracesChanged += value; }
            remove { EventHandlers.TracesChanged -= value; }
        }
        public event System.Action AxisChanged {
            add { EventHandlers.AxisChanged += value; }
            remove { EventHandlers.AxisChanged -= value; }
        }
        public event System.Action IndicatorsChanged {
            add { EventHandlers.IndicatorsChanged += value; }
            remove { EventHandlers.IndicatorsChanged -= value; }
        }
        public event System.Action LimitLinesChanged {
            add { EventHandlers.LimitLinesChanged += value; }
            remove { EventHandlers.LimitLinesChanged -= value; }
        }

        /// <summary>
        /// Returns null when the trace is empty or hidden, so the viewer draws nothing.
        /// </summary>
        iTrace iSpectrum.Trace {
            get {
                // Emptiness of series 0 is tested before visibility; either case makes the getter
                // return null before any Trace is built.
                if (_data.Trace[_selectedTrace].GetYSeries(0).Length == 0)
                    return null;
                if (!_data.Setup.TraceSettings.ShowTrace(_selectedTrace))
                    return null;

                // A new Trace is built on each read and passed by ref to the helpers below, so
                // they can change its series in place or replace it.
                Trace trace = new Trace();
                ScaleTypeEnum scaleType = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                // Only a series-id count of exactly 2 fills Yseries2; any other count leaves it
                // unset and the helpers are told the trace is one-dimensional.
                bool traceIsTwoDimensional = _data.Trace[_selectedTrace].GetySerieIDsSize() == 2;

                trace.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                if (traceIsTwoDimensional) {
                    trace.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);
                }

                // Without trace math on a log scale the raw series is returned unchanged.
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.Off && scaleType == ScaleTypeEnum.Log)
                    return trace;

                // Trace math runs before linear scaling, so the memory subtraction is done on the
                // unscaled values.
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off)
                    SaTraceHelper.DoTraceMath(_selectedTrace, traceIsTwoDimensional, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.MemoryTrace, ref trace);

                // The four cases: math off and log returns the raw series; math off and lin only
                // scales; math on and log only applies math; math on and lin applies math, then
                // scales.
                if (scaleType == ScaleTypeEnum.Lin)
                    SaTraceHelper.DoLinearScale(_selectedTrace, traceIsTwoDimensional, _data.Setup.AmplitudeSettings, ref trace);

                return trace;
            }
        }

        iTrace iSpectrum.MemoryTrace {
            get {
                // Same gating as Trace but with the memory trace's own series and its
                // ShowMemoryTrace flag; the scale type still comes from the selected trace's
                // amplitude settings.
                if (_data.MemoryTrace[_selectedTrace].GetYSeries(0).Length == 0)
                    return null;
                if (!_data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace))
                    return null;

                // No trace math is applied to the memory trace; only linear scaling.
                Trace memoryTrace = new Trace();
                ScaleTypeEnum scaleType = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                // Dimensionality is taken from the memory trace itself, so it can differ from that
                // of the live trace.
                bool traceIsTwoDimensional = _data.MemoryTrace[_selectedTrace].GetySerieIDsSize() == 2;

                memoryTrace.Yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                if (traceIsTwoDimensional) {
                    memoryTrace.Yseries2 = _data.MemoryTrace[_selectedTrace].GetYSeries(1);
                }

                if (scaleType == ScaleTypeEnum.Lin)
                    SaTraceHelper.DoLinearScale(_selectedTrace, traceIsTwoDimensional, _data.Setup.AmplitudeSettings, ref memoryTrace);

                return memoryTrace;
            }
        }

        public iMarker[] Markers {
            get {
                List<Marker> markers = new List<Marker>();

                // Every index below NumberOfMarkers is checked and disabled ones are skipped, so a
                // position in the returned array is not the marker index; each Marker carries its
                // own markIndex.
                for (uint markIndex = 0; markIndex < Instr_SpecWrapper.NumberOfMarkers; ++markIndex) {
                    if (_data.Setup.MarkerSettings.MarkerEnabled(markIndex)) {
                        // The marker takes the live selected trace, which can differ from the one
                        // captured at construction.
                        markers.Add(new Marker(_data.Setup.TraceSettings.SelectedTrace(), markIndex, ref _data.Setup.MarkerSettings, ref _data.Setup.FrequencySettings));
                    }
                }

                // With no marker enabled this returns an empty array, not null.
                return markers.ToArray();
            }
        }

        public iMarker DisplayLine {
            get {
                // The per-trace display line state decides visibility; the DisplayLine object
                // itself receives only the settings objects, not the trace index.
                if (!_data.Setup.LineSettings.DisplayLineState(_selectedTrace)) {
                    return null;
                }
                return new DisplayLine(ref _data.Setup.AmplitudeSettings, ref _data.Setup.LineSettings, ref _data.Setup.TraceSettings);
            }
        }

        /// <summary>
        /// Builds vertical and horizontal indicator lines: measurement-specific bands first, then
        /// search ranges, the N dB down zone and the trace math line.
        /// </summary>
        public iIndicator[] Indicators {
            get {
                List<Indicator> indicators = new List<Indicator>();

                // The switch has no default, so any other measurement mode adds no band lines and
                // only the common indicators below are built.
                switch (_data.Setup.MeasurementSettings.MeasurementMode()) {
                    case SaMeasModeEnum.ChannelPower: {
                            // Channel power bands come from measurement settings, while occupied
                            // bandwidth edges come from the dataset's OccupiedBandwidth result.
                            indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                                _data.Setup.MeasurementSettings.CHPStartFrequency()));
                            indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                                _data.Setup.MeasurementSettings.CHPStopFrequency()));
                            break;
                        }
                    case SaMeasModeEnum.OccupiedBW: {
                            indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                                _data.OccupiedBandwidth.GetStartFreq()));
                            indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                                _data.OccupiedBandwidth.GetStopFreq()));
                            break;
                        }
                    case SaMeasModeEnum.AdjacentChannelPower: {
                            // Channel counts are re-queried on each loop test. With 1 transmit
                            // channel and 2 adjacent channels the loops add 2 + 8 = 10 vertical
                            // lines.
                            AdjacentChannelPowerWrapper AdjacentChannelPower = _data.AdjChannelPower;

                            // Each transmit channel adds a start and stop line; each adjacent
                            // channel index adds four, the lower and upper pair.
                            for (uint txChannelIndex = 0; txChannelIndex < AdjacentChannelPower.GetNrOfTxChannels(); ++txChannelIndex) {
                                indicators.Add(new Indicator(IndicatorType.TXChannelIndicatorLine, LineOrientation.Vertical,
                                    AdjacentChannelPower.GetTxChannelStartFreq(txChannelIndex)));
                                indicators.Add(new Indicator(IndicatorType.TXChannelIndicatorLine, LineOrientation.Vertical,
                                    AdjacentChannelPower.GetTxChannelStopFreq(txChannelIndex)));
                            }

                            for (uint adjChannelIndex = 0; adjChannelIndex < AdjacentChannelPower.GetNrOfAdjChannels(); ++adjChannelIndex) {
                                indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                    AdjacentChannelPower.GetLowerAdjChannelStartFreq(adjChannelIndex)));
                                indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                    AdjacentChannelPower.GetLowerAdjChannelStopFreq(adjChannelIndex)));
                                indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                    AdjacentChannelPower.GetUpperAdjChannelStartFreq(adjChannelIndex)));
                                indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                    AdjacentChannelPower.GetUpperAdjChannelStopFreq(adjChannelIndex)));
                            }

                            break;
                        }
                }

                //Search ranges
                if (_data.Setup.MarkerSettings.SearchRangesEnabled()) {
                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                        _data.Setup.MarkerSettings.SearchRange1FrequencyStart()));
                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                        _data.Setup.MarkerSettings.SearchRange1FrequencyStop()));
                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                        _data.Setup.MarkerSettings.SearchRange2FrequencyStart()));
                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                        _data.Setup.MarkerSettings.SearchRange2FrequencyStop()));
                }

                //NDB zones
                if (_data.Setup.MarkerSettings.MarkerEnabled(0) &&
                    _data.Setup.MarkerSettings.MarkerNdbDownState(0)) {
                    // A new search wrapper is created on each read of Indicators.
                    SaFindNdbDownPosWrapper findNdbDown = new SaFindNdbDownPosWrapper();

                    double frequencyPosition = _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(0);
                    // Maps the marker frequency to a sample index, e.g. XMin 0, XMax 1000, 501
                    // samples: marker at 250 gives sample 125.
                    uint sampleNr = (uint)System.Math.Round((frequencyPosition - XMin) * (Instr_SpecWrapper.NumberOfSamples - 1) / (XMax - XMin));
                    // FindNdbDownPos returns the right and left sample indices and a found flag
                    // for each through out parameters, given the selected trace, marker settings,
                    // the marker sample index and float.MaxValue.
                    uint rightSampleNr;
                    bool rightValid;
                    uint leftSampleNr;
                    bool leftValid;
                    findNdbDown.FindNdbDownPos(_data.Trace[_selectedTrace], _data.Setup.MarkerSettings, sampleNr, float.MaxValue, out rightSampleNr, out rightValid, out leftSampleNr, out leftValid);

                    // The inverse mapping turns the found sample indices back into frequencies on
                    // the same axis.
                    double frequencyPositionRight = (XMax - XMin) * (rightSampleNr / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + XMin;
                    double frequencyPositionLeft = (XMax - XMin) * (leftSampleNr / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + XMin;

                    // Only edges the search reports as found are drawn; either side can be
                    // missing.
                    if (rightValid)
                        indicators.Add(new Indicator(IndicatorType.NdBDownIndicatorLine, LineOrientation.Vertical, frequencyPositionRight));
                    // Both frequencies are always computed, but each is used only when its flag is
                    // set, so an invalid index never becomes a line.
                    if (leftValid)
                        indicators.Add(new Indicator(IndicatorType.NdBDownIndicatorLine, LineOrientation.Vertical, frequencyPositionLeft));
                }

                //Trace math line
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off) {
                    double scaleRange = _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                    double referenceLevel = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace);
                    // More cases for the formula below: position 100 puts the line on the
                    // reference level, and position 0 puts it one full scale range below it.
                    double traceMathPosMode = _data.Setup.TraceSettings.TraceMathPos(_selectedTrace);

                    // Position is a percent of the scale range below the reference level: range
                    // 100, position 50, reference 0 gives -50.
                    double lineAmplitudePosition = scaleRange * traceMathPosMode / 100 - scaleRange + referenceLevel;
                    // This is the only horizontal indicator; every other indicator is a vertical
                    // frequency line.
                    indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Horizontal, lineAmplitudePosition));
                }

                // Returns an empty array when no mode band, search range, N dB zone or trace math
                // line applies.
                return indicators.ToArray();
            }
        }

        public iLimitLine[] LimitLines {
            get {
                uint offset = 2 * _selectedTrace;
                uint limitLineCount = 2;
                // The array always has two slots; a disabled line leaves its slot null.
                LimitLine[] limitLines = new LimitLine[limitLineCount];
                ScaleTypeEnum scaleType = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);

                for (uint limitLineIndex = 0; limitLineIndex < limitLineCount; ++limitLineIndex) {
                    // Only the enabled flag is tested here; a disabled line is skipped before its
                    // data is read.
                    if (!_data.Setup.GetLimitLine(limitLineIndex + offset).IsEnabled()) continue;
                    var limitLineData = _data.Setup.GetLimitLine(limitLineIndex + offset).GetLimitLine();

                    // The point count bounds both the log copy and the linear segment loop; zero
                    // points on a log scale gives empty series.
                    int nofDataPoints = limitLineData.GetNofDataPoints();
                    // On a log scale the stored points are copied as they are.
                    if (scaleType == ScaleTypeEnum.Log) {
                        limitLines[limitLineIndex] = new LimitLine();
                        limitLines[limitLineIndex].Xseries = new double[nofDataPoints];
                        limitLines[limitLineIndex].Yseries = new double[nofDataPoints];
                        for (int xIndex = 0; xIndex < nofDataPoints; ++xIndex) {
                            limitLines[limitLineIndex].Xseries[xIndex] = limitLineData.GetX(xIndex);
                            limitLines[limitLineIndex].Yseries[xIndex] = limitLineData.GetY(xIndex);
                        }
                    } else { //Linear scale
                        // Stored Y values are treated as dBm and converted to percent, using the
                        // RF impedance, the reference level and the amplitude unit read from the
                        // settings.
                        LevelConverterWrapper levelConverter = new LevelConverterWrapper(
                            UnitsEnum.dBm, UnitsEnum.Percent,
                            _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(0),
                            EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(0))));

                        // The step is one display sample width, e.g. span 1000 Hz over 500 samples
                        // gives 2 Hz.
                        double frequencySteps = _data.Setup.FrequencySettings.Span(0) / Instr_SpecWrapper.NumberOfSamples;

                        double startPositionInXunit = limitLineData.GetX(0);
                        double stopPositionInXunit = limitLineData.GetX(nofDataPoints - 1);

                        limitLines[limitLineIndex] = new LimitLine();
                        List<double> xSeries = new List<double>();
                        List<double> ySeries = new List<double>();

                        // Runs once per segment between neighbouring points; a line with a single
                        // point has no segments and ends with empty series.
                        for (int xIndex = 0; xIndex <= nofDataPoints - 2; ++xIndex) {
                            double curXvalue = limitLineData.GetX(xIndex);
                            double nextXvalue = limitLineData.GetX(xIndex + 1);

                            double curYvalue = limitLineData.GetY(xIndex);
                            double nextYvalue = limitLineData.GetY(xIndex + 1);

                            // Each segment is resampled at the sample step and Y is linearly
                            // interpolated along it before conversion.
                            double segmentStep = frequencySteps > 0 ? frequencySteps : nextXvalue - curXvalue;
                            // Example: segment 0 to 10 Hz, Y -20 to -10, step 2 gives nofValues 5
                            // and slope 2, so points are added at 0, 2, 4, 6, 8 with Y -20, -18,
                            // -16, -14, -12 before conversion.
                            double nofValues = (nextXvalue - curXvalue) / segmentStep;
                            double slope = (nextYvalue - curYvalue) / nofValues;

                            int valueCounter = 0;
                            double value = 0;
                            // The end point is excluded, so it is taken as the start of the next
                            // segment; the last point of the line itself is never added.
                            for (value = curXvalue; value < nextXvalue; value += segmentStep) { //value < nextXvalue is better than value <= nextXvalue because duplicated points in same position may occurs
                                // A zero-width segment (duplicate X) fails the loop test at once
                                // and adds nothing.
                                xSeries.Add(value);
                                double linearCurrentValue = curYvalue + slope * valueCounter;
                                // Each interpolated level is converted on its own, so the curve is
                                // built point by point in percent.
                                ySeries.Add(levelConverter.Convert(linearCurrentValue));

                                valueCounter++;
                            }
                        }

                        // Both lists grow together inside the loop, so the two arrays always have
                        // equal length.
                        limitLines[limitLineIndex].Xseries = xSeries.ToArray();
                        limitLines[limitLineIndex].Yseries = ySeries.ToArray();
                    }

                    // Set after either branch, so the upper or lower flag is copied for log and
                    // linear lines alike.
                    limitLines[limitLineIndex].IsUpperLimit = _data.Setup.GetLimitLine(limitLineIndex + offset).IsUpperLimitLine();
                }

                // The array is always of length 2; callers must expect a null slot for each
                // disabled line.
                return limitLines;
            }
        }

        /// <summary>
        /// Converts a Y label from the stored trace unit into the unit shown on the axis.
        /// </summary>
        public double YLabelConvertion(double y) {
            // Source unit is that of the trace's first Y series; target is the unit the axis
            // reports, which is Percent on a linear scale.
            UnitsEnum currentAmpUnit = _data.Trace[_selectedTrace].YSeriesUnit(0);
            UnitsEnum wantedAmpUnit = EnumHelper.IfaceUnitToNative(this.YUnit);

            // A new converter is built on each call from the current RF impedance and the selected
            // trace's reference level, so label values follow those settings at once.
            LevelConverterWrapper converter = new LevelConverterWrapper(currentAmpUnit, wantedAmpUnit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));
            return converter.Convert(y);
        }

        /// <summary>
        /// Passes the current axis limits, each re-read from settings, together with the trace,
        /// memory trace and waterfall data to SaTraceHelper.GetYAtX.
        /// </summary>
        public double GetYAtX(double X) {
            return SaTraceHelper.GetYAtX(X, XMax, XMin, YMax, YMin, _selectedTrace,
                _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.Trace, _data.MemoryTrace, _data.Waterfall);
        }
    }
}
