/*
 * Presents the selected trace of a swept spectrum dataset to the instrument view, turning the
 * shared SaDatasetWrapper's settings and sample arrays into axis limits, traces, markers,
 * indicator lines and limit lines. Apart from YOffset and the trace index taken at construction,
 * each getter builds its result from the dataset on every read. Scaling, trace math, axis limits
 * and Y lookup are passed to SaTraceHelper, and unit conversion goes through
 * LevelConverterWrapper. Event subscriptions are forwarded to EventHandlers, so listeners hear the
 * raisers that setup code such as FsmSpectrumSetup calls after changing the settings read here.
 */
using InstrumentViewInterface;
using NorviRio.FullSpectrumMode;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    /// <summary>
    /// Read-only view over the dataset except for YOffset and DisplayLineEnabled; the latter writes
    /// straight into the dataset's line settings.
    /// </summary>
    class FsmSpectrum : iSpectrum
    {
        /// <summary>
        /// The dataset is held by reference and read on each access, so results follow later
        /// changes to its settings and samples.
        /// </summary>
        SaDatasetWrapper _data;
        /// <summary>
        /// Fixed at construction, so a later change of the selected trace is not seen by this
        /// object's members, except Markers, which reads the selection again.
        /// </summary>
        uint _selectedTrace;

        /// <summary>
        /// The dataset must already have its trace settings in place, since the selected trace is
        /// read from them here.
        /// </summary>
        public FsmSpectrum(ref SaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        /// <summary>
        /// Only stored and returned; nothing in this class uses it in its calculations.
        /// </summary>
        private double _yOffset;
        public double YOffset
        {
            get { return _yOffset; }
            set { _yOffset = value; }
        }

        /// <summary>
        /// X-val maximum, sweep stop
        /// </summary>
        public double XMax
        {
            // Like the other three limits, computed on each read by SaTraceHelper from the current
            // settings for the selected trace, so XMax and XMin change as soon as the frequency or
            // sweep settings do.
            get { return SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings); }
        }

        /// <summary>
        /// X-val minimum, sweep start
        /// </summary>
        public double XMin
        {
            get { return SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings); }
        }

        /// <summary>
        /// Y-val maximum, scale range
        /// </summary>
        public double YMax
        {
            get { return SaTraceHelper.GetYMax(_selectedTrace, _data.Setup.AmplitudeSettings); }
        }

        /// <summary>
        /// Y-val minimum, scale min
        /// </summary>
        public double YMin
        {
            get { return SaTraceHelper.GetYMin(_selectedTrace, _data.Setup.AmplitudeSettings); }
        }

        /// <summary>
        /// Each event forwards add and remove to the event of the same name on EventHandlers, so
        /// the subscription lives there and is shared with every other object that forwards to it.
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
            add { EventHandlers.IndicatorsChanged += value; }
            remove { EventHandlers.IndicatorsChanged -= value; }
        }

        public event Action LimitLinesChanged
        {
            add { EventHandlers.LimitLinesChanged += value; }
            remove { EventHandlers.LimitLinesChanged -= value; }
        }

        /// <summary>
        /// Builds a new Trace on each read, or returns null when there is nothing to draw.
        /// </summary>
        iTrace iSpectrum.Trace
        {
            get
            {
                // An empty first Y series means no sweep data yet; returning null lets the view
                // skip drawing.
                if (_data.Trace[_selectedTrace].GetYSeries(0).Length == 0) // Check if data available
                    return null;

                // A hidden trace is reported as null as well, so callers cannot tell it from
                // missing data.
                if (!_data.Setup.TraceSettings.ShowTrace(_selectedTrace))
                    return null;

                Trace trace = new Trace();

                // Scale type is read for the selected trace, as YUnit reads it.
                ScaleTypeEnum scaleType = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                // A second series is copied only when the trace reports exactly two series IDs;
                // any other count leaves Yseries2 null.
                Boolean hasSeries2 = _data.Trace[_selectedTrace].GetySerieIDsSize() == 2;

                trace.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                if (hasSeries2)
                {
                    trace.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);
                }

                // Log scale with trace math off needs no processing, so the raw series are
                // returned as they are.
                if ((_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.Off) && 
                    scaleType == ScaleTypeEnum.Log)
                    return trace;

                // Trace math runs before linear scaling, so the difference against the memory
                // trace is taken on the stored values and only then converted for a linear axis.
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off)
                    SaTraceHelper.DoTraceMath(_selectedTrace, hasSeries2, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.MemoryTrace, ref trace);

                // Runs both with and without trace math; only the log case with math off skipped
                // both steps above.
                if (scaleType == ScaleTypeEnum.Lin)
                    SaTraceHelper.DoLinearScale(_selectedTrace, hasSeries2, _data.Setup.AmplitudeSettings, ref trace);

                return trace;
            }
        }

        /// <summary>
        /// Same checks as Trace, but the memory trace never gets trace math, only linear scaling
        /// when the scale is linear.
        /// </summary>
        iTrace iSpectrum.MemoryTrace
        {
            get
            {
                if (_data.MemoryTrace[_selectedTrace].GetYSeries(0).Length == 0) // Check if data available
                    return null;

                if (!_data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace))
                    return null;

                Trace trace = new Trace();

                ScaleTypeEnum scaleType = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                Boolean hasSeries2 = _data.MemoryTrace[_selectedTrace].GetySerieIDsSize() == 2;

                trace.Yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                if (hasSeries2)
                {
                    trace.Yseries2 = _data.MemoryTrace[_selectedTrace].GetYSeries(1);
                }

                if (scaleType == ScaleTypeEnum.Lin)
                    SaTraceHelper.DoLinearScale(_selectedTrace, hasSeries2, _data.Setup.AmplitudeSettings, ref trace);

                return trace;
            }
        }
        
        /// <summary>
        /// Lists only the enabled markers, in marker index order, so array position is not the
        /// marker number once any marker is disabled.
        /// </summary>
        public iMarker[] Markers
        {
            get 
            {
                List<Marker> markers = new List<Marker>();

                for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++)
                {
                    // Each Marker gets the trace selection as it is now, not the cached index,
                    // together with references to the marker and frequency settings.
                    if (_data.Setup.MarkerSettings.MarkerEnabled(i))
                        markers.Add(new Marker(_data.Setup.TraceSettings.SelectedTrace(), i, 
                                                ref _data.Setup.MarkerSettings,
                                                ref _data.Setup.FrequencySettings));
                }

                return markers.ToArray();
            }
        }

        /// <summary>
        /// Null when the display line is off for the selected trace; otherwise a new DisplayLine
        /// bound by reference to the amplitude, line and trace settings.
        /// </summary>
        public iMarker DisplayLine
        {
            get 
            {
                if (!_data.Setup.LineSettings.DisplayLineState(_selectedTrace))
                    return null;

                return new DisplayLine(ref _data.Setup.AmplitudeSettings,
                                        ref _data.Setup.LineSettings,
                                        ref _data.Setup.TraceSettings);
            }
        }

        /// <summary>
        /// Gathers vertical and horizontal indicator lines from up to four independent sources in
        /// turn: the measurement mode, search ranges, the N dB down search on marker 0 and the
        /// trace math reference.
        /// </summary>
        public iIndicator[] Indicators
        {
            get 
            {
                List<Indicator> indicators = new List<Indicator>();

                // Each measurement mode adds pairs of start and stop lines; modes not listed add
                // nothing.
                switch (_data.Setup.MeasurementSettings.MeasurementMode())
                {
                    case SaMeasModeEnum.ChannelPower:

                        indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                            _data.Setup.MeasurementSettings.CHPStartFrequency()));

                        indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                            _data.Setup.MeasurementSettings.CHPStopFrequency()));

                        break;
                    case SaMeasModeEnum.TDMAPower:

                        indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                            _data.Setup.MeasurementSettings.TDMAStartTime()));

                        indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                            _data.Setup.MeasurementSettings.TDMAStopTime()));

                        break;
                    case SaMeasModeEnum.OccupiedBW:

                        indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                            _data.OccupiedBandwidth.GetStartFreq()));

                        indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Vertical,
                            _data.OccupiedBandwidth.GetStopFreq()));
                        break;
                    case SaMeasModeEnum.AdjacentChannelPower:

                        // Per transmit channel two lines, then per adjacent channel four lines for
                        // its lower and upper sides, so N transmit and M adjacent channels give 2N
                        // + 4M lines.
                        AdjacentChannelPowerWrapper acp = _data.AdjChannelPower;

                        for (uint i = 0; i < acp.GetNrOfTxChannels(); i++)
                        {
                            indicators.Add(new Indicator(IndicatorType.TXChannelIndicatorLine, LineOrientation.Vertical,
                            acp.GetTxChannelStartFreq(i)));
                            indicators.Add(new Indicator(IndicatorType.TXChannelIndicatorLine, LineOrientation.Vertical,
                            acp.GetTxChannelStopFreq(i)));
                        }

                        for (uint i = 0; i < acp.GetNrOfAdjChannels(); i++)
                        {
                            indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                acp.GetLowerAdjChannelStartFreq(i)));
                            indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                acp.GetLowerAdjChannelStopFreq(i)));
                            indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                acp.GetUpperAdjChannelStartFreq(i)));
                            indicators.Add(new Indicator(IndicatorType.AjdChannelIndicatorLine, LineOrientation.Vertical,
                                acp.GetUpperAdjChannelStopFreq(i)));
                        }
                        break;
                    default:
                        break;
                }

                // Both search ranges are drawn together, giving four lines whenever search ranges
                // are enabled.
                if (_data.Setup.MarkerSettings.SearchRangesEnabled())
                {
                    // Search range 1
                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                            _data.Setup.MarkerSettings.SearchRange1FrequencyStart()));

                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                        _data.Setup.MarkerSettings.SearchRange1FrequencyStop()));

                    // Search range 2
                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                            _data.Setup.MarkerSettings.SearchRange2FrequencyStart()));

                    indicators.Add(new Indicator(IndicatorType.SearchRangeIndicatorLine, LineOrientation.Vertical,
                        _data.Setup.MarkerSettings.SearchRange2FrequencyStop()));
                }

                // The N dB down lines are drawn only for marker 0, and only when that marker is
                // enabled and its N dB down state is set.
                if (_data.Setup.MarkerSettings.MarkerEnabled(0) && 
                    _data.Setup.MarkerSettings.MarkerNdbDownState(0))
                {
                    SaFindNdbDownPosWrapper nDB = new SaFindNdbDownPosWrapper();
                    
                    double targetPos = _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(0);
                    // Maps the marker frequency to a sample index across the sweep; for example,
                    // with 501 samples, XMin 0 and XMax 1000, a marker at 250 gives round(250 *
                    // 500 / 1000) = 125.
                    uint currentTraceData = (uint)Math.Round(((targetPos - XMin) *
                            (Instr_SpecWrapper.NumberOfSamples - 1)) / (XMax - XMin));

                    uint xPosDownLeft;
                    Boolean xPosDownLeftOnTrace;
                    uint xPosDownRight;
                    Boolean xPosDownRightOnTrace;

                    nDB.FindNdbDownPos(_data.Trace[_selectedTrace],
                        _data.Setup.MarkerSettings, currentTraceData, float.MaxValue, out xPosDownLeft, out xPosDownLeftOnTrace,
                        out xPosDownRight, out xPosDownRightOnTrace);

                    // Maps the returned sample indexes back to X values with the inverse of the
                    // formula above; the 1d makes the division floating point, so index 125 of 501
                    // gives 250 again.
                    double xPosDownLeftFrequency = (XMax - XMin) * ((xPosDownLeft) / (Instr_SpecWrapper.NumberOfSamples - 1d)) + XMin;
                    double xPosDownRightFrequency = (XMax - XMin) * ((xPosDownRight) / (Instr_SpecWrapper.NumberOfSamples - 1d)) + XMin;
  
                    // Each side is drawn only when the search reports that it found its point on
                    // the trace, so zero, one or two lines may be added.
                    if (xPosDownLeftOnTrace)
                        indicators.Add(new Indicator(IndicatorType.NdBDownIndicatorLine, LineOrientation.Vertical,
                            xPosDownLeftFrequency));

                    if (xPosDownRightOnTrace)
                        indicators.Add(new Indicator(IndicatorType.NdBDownIndicatorLine, LineOrientation.Vertical,
                            xPosDownRightFrequency));
                }

                // With trace math on, a horizontal line marks where the math result is placed on
                // the Y axis.
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.Off)
                {
                    double selectedRange = _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                    double selectedRef = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace);
                    double mathPos = _data.Setup.TraceSettings.TraceMathPos(_selectedTrace);

                    // TraceMathPos is a percentage of the scale range measured up from the bottom
                    // of the screen; with range 100, reference 0 and position 50 the line sits at
                    // 50 - 100 + 0 = -50, and position 100 puts it at the reference level.
                    double yPosition = selectedRange * mathPos / 100 - selectedRange + selectedRef;

                    indicators.Add(new Indicator(IndicatorType.IndicatorLine, LineOrientation.Horizontal, yPosition));
                }

                return indicators.ToArray();
            }
        }

        //------------------- Limit Lines ------------ >START >
        public iLimitLine[] LimitLines
        {
            get
            {
                // Each trace owns two limit line slots, at 2 * trace and 2 * trace + 1; trace 1
                // uses slots 2 and 3.
                uint lowerIndex = _selectedTrace * 2;
                uint count = 2;

                // The array always has two entries, and a slot that is not enabled stays null, so
                // callers must check each entry.
                LimitLine[] limitLines = new LimitLine[count];

                ScaleTypeEnum scaleType = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                for (uint i = 0; i < count; i++)
                {
                    // The limit line is fetched again by index for each value read; the slot index
                    // is the same in every call within one pass.
                    if (_data.Setup.GetLimitLine(i + lowerIndex).IsEnabled())
                    {
                        int nofDataPoints = _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetNofDataPoints();

                        // In log scale the stored points are copied one to one, since limit line
                        // points are stored in the log unit.
                        if (scaleType == ScaleTypeEnum.Log)
                        {
                            limitLines[i] = new LimitLine();
                            limitLines[i].Xseries = new double[nofDataPoints];
                            limitLines[i].Yseries = new double[nofDataPoints];

                            for (int j = 0; j < nofDataPoints; j++)
                            {
                                limitLines[i].Xseries[j] =
                                    _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetX(j);
                                limitLines[i].Yseries[j] =
                                    _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetY(j);
                            }
                        }
                        else // ScaleType is linear
                        {
                            // Converts dBm to watts with the reference level and amplitude unit of
                            // trace 0, not of the selected trace, and the step below likewise uses
                            // trace 0's span.
                            LevelConverterWrapper converter = new LevelConverterWrapper(
                                UnitsEnum.dBm, UnitsEnum.Watt,
                                _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(0),
                                EnumHelper.IfaceUnitToNative(
                                EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(0))));
                            
                            // Step equals the sweep's sample spacing, for example a 1 MHz span
                            // over 1000 samples gives 1 kHz. A zero span makes the step zero, and
                            // the inner loop is skipped.
                            double deltaXSeries = _data.Setup.FrequencySettings.Span(0) / Instr_SpecWrapper.NumberOfSamples;

                            double xStart_Dbm = _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetX(0);
                            double xStop_Dbm = _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetX(nofDataPoints - 1);

                            limitLines[i] = new LimitLine();

                            List<double> newXSeries = new List<double>();
                            List<double> newYSeries = new List<double>();

                            // Each pair of neighbouring points forms a segment that is resampled
                            // at the sweep step, so a line with fewer than two points yields empty
                            // series.
                            for (int j = 0; j <= nofDataPoints - 2; j++)
                            {
                                double currentX_Dbm = _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetX(j);
                                double nextX_Dbm = _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetX(j + 1);

                                double currentY_Dbm = _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetY(j);
                                double nextY_Dbm = _data.Setup.GetLimitLine(i + lowerIndex).GetLimitLine().GetY(j + 1);

                                // The number of sweep steps across this segment; for example, 10
                                // kHz between points with a 1 kHz step gives 10.
                                double deltaXNative = (nextX_Dbm - currentX_Dbm) / deltaXSeries;
                                // The Y change per step; going from -20 to -10 dBm over 10 steps
                                // gives 1 dB per step.
                                double deltaYNative = (nextY_Dbm - currentY_Dbm) / deltaXNative;

                                int index = 0;
                                double x_Dbm = 0;
                                // Interpolates in dBm and converts each point to watts; the test x
                                // < next leaves out each segment's end point, which the next
                                // segment supplies as its start, so the last point of the line is
                                // never added.
                                for (x_Dbm = currentX_Dbm; deltaXSeries > 0 && x_Dbm < nextX_Dbm; x_Dbm += deltaXSeries)
                                {
                                    double y_Dbm = currentY_Dbm + deltaYNative * index;

                                    newXSeries.Add(x_Dbm);
                                    newYSeries.Add(converter.Convert(y_Dbm));

                                    index++;
                                }
                        
                            }

                            limitLines[i].Xseries = newXSeries.ToArray();
                            limitLines[i].Yseries = newYSeries.ToArray();
                        }

                        // Set for both scale types, so the view can tell upper from lower limits.
                        limitLines[i].IsUpperLimit = _data.Setup.GetLimitLine(i + lowerIndex).IsUpperLimitLine();
                    }
                }
                return limitLines;
            }
        }
        //------------------- Limit Lines ------------ >END <

        public double YLabelConvertion(double y)
        {
            // Converts a value from the trace's own Y unit to the unit the view shows, at the
            // selected trace's reference level.
            UnitsEnum traceUnit = _data.Trace[_selectedTrace].YSeriesUnit(0);
            UnitsEnum viewUnit = EnumHelper.IfaceUnitToNative(YUnit);

            LevelConverterWrapper converter = new LevelConverterWrapper(
                traceUnit,
                viewUnit,
                _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));

            return converter.Convert(y);
        }

        public bool YLabelConvertionRequired
        {
            get
            {
                // Never required in linear scale, since YUnit is then Watt; otherwise required
                // only when the shown unit differs from the trace's native unit.
                return (YUnit != InstrumentViewInterface.UnitsEnum.Watt) && (YUnit != EnumHelper.NativeUnitToIface(_data.Trace[_selectedTrace].YSeriesUnit(0)));
            }
        }
 
        /// <summary>
        /// Zero span means a time-domain sweep, so the X axis is in seconds instead of hertz.
        /// </summary>
        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get
            {
                // Note: View returns frequency unit as Hz, interpreted as zero span or full span in the view

                if (_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                    return InstrumentViewInterface.UnitsEnum.Second;

                return InstrumentViewInterface.UnitsEnum.Hertz;
            }
        }

        /// <summary>
        /// Linear scale is always shown in watts, whatever amplitude unit is set; log scale shows
        /// that amplitude unit.
        /// </summary>
        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get
            {
                // Note: View returns amplitude scale Lin when scale type is linear 
                // or amplitude unit when scale is logarithmic
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                    return InstrumentViewInterface.UnitsEnum.Watt;

                return EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }
        }

        /// <summary>
        /// Writes through to the dataset, so the DisplayLine property above returns null or a line
        /// to match on its next read.
        /// </summary>
        public bool DisplayLineEnabled 
        {
            get { return _data.Setup.LineSettings.DisplayLineState(_selectedTrace); }
            set
            {
                _data.Setup.LineSettings.DisplayLineState(_selectedTrace, value);
                // Raised after the write so listeners read the new state.
                EventHandlers.OnDisplayLinesChanged();
            }
        }

        /// <summary>
        /// Passes the current axis limits and all trace sources to SaTraceHelper, which finds the Y
        /// value shown at X.
        /// </summary>
        public double GetYAtX(double X)
        {
            return SaTraceHelper.GetYAtX(X, XMax, XMin, YMax, YMin, _selectedTrace, _data.Setup.AmplitudeSettings, _data.Setup.TraceSettings, _data.Trace, _data.MemoryTrace, _data.Waterfall);
        }
    }
}
