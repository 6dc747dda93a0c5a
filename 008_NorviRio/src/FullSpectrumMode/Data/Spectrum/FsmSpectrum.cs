/*
 * Adapts the shared spectrum-analyzer dataset to the plotting interface for the one trace chosen
 * when the object is built. Every getter reads the setup and the trace arrays again on each call,
 * so each read reflects the dataset as it is at that moment. The Trace getter can subtract the
 * memory trace (trace math) and convert to linear units, and GetYAtX repeats those same steps for
 * a single x position. X limits switch between frequency and time depending on whether the span is
 * zero, and Y limits come from the amplitude scale; Indicators and GetYAtX both build on those
 * limits. Events are forwarded to the static EventHandlers, so all instances share one list of
 * subscribers.
 */
using System;
using System.Collections.Generic;
using NorviRio.Helpers;
using InstrumentViewInterface;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class FsmSpectrum : iSpectrum
    {
        /// <summary>
        /// Dataset that every getter reads from; the same field is passed on to Marker, DisplayLine
        /// and DataResource, so they all work on the data this object holds.
        /// </summary>
        private SaDatasetWrapper _data;
        private double _yOffset = 0;
        /// <summary>
        /// Trace index fixed in the constructor; a later change of the selected trace in the setup
        /// is not picked up, so a new instance is needed to follow it.
        /// </summary>
        private uint _selectedTrace;

        public FsmSpectrum(ref SaDatasetWrapper data) 
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        //must return null if not to be plottet
        iTrace iSpectrum.Trace
        {
            get 
            {
                // An empty first series is treated as no data for this trace, so the getter
                // returns nothing to plot.
                if (_data.Trace[_selectedTrace].GetYSeries(0).Length == 0)
                {
                    return null;
                }

                // A hidden trace also yields null, even when it has samples.
                if (!_data.Setup.TraceSettings.ShowTrace(_selectedTrace))
                {
                    return null;
                }

                NorviRio.Generic.Data.Spectrum.Trace tr = new Generic.Data.Spectrum.Trace();
                var scale = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace);
                // A second series is used only when the trace reports exactly two series IDs;
                // otherwise Yseries2 stays null and every isDouble branch below skips it.
                var isDouble = _data.Trace[_selectedTrace].GetySerieIDsSize() == 2;
                // The math and conversion steps below write into this array element by element;
                // they do not allocate a new one.
                tr.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                if (isDouble)
                {
                    tr.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);
                }

                // Fast path: with trace math off and a logarithmic scale, the series are returned
                // as stored, with no work per sample.
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) == TraceMathModeEnum.OFF && 
                    scale == ScaleTypeEnum.LOGARITHMIC)
                {
                    return tr;
                }

                //Do math between memory trace and original trace (scaled...)
                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.OFF)
                {
                    var scaleRange = _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                    var refLevel = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace);
                    // The memory series are indexed by the live trace's sample index below, so
                    // each needs at least as many points as the live series; a shorter one makes
                    // the indexing throw IndexOutOfRangeException.
                    var memTraceY1 = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                    var memTraceY2 = _data.MemoryTrace[_selectedTrace].GetYSeries(1);
                    double traceMathPosition = _data.Setup.TraceSettings.TraceMathPos(_selectedTrace);
                    // Places the zero-difference level inside the displayed range: the position is
                    // a percentage running from refLevel minus scaleRange (0) up to refLevel
                    // (100). Example: scaleRange 100, position 50 and refLevel 0 give 50 - 100 + 0
                    // = -50. Indicators computes the same value for its horizontal line.
                    double offsetFromRefLevel = scaleRange * traceMathPosition / 100 - scaleRange + refLevel;
                    switch (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace))
                    {
                        // Live minus memory, then shifted to the chosen position; e.g. live -40,
                        // memory -55 and offset -50 give -40 + 55 - 50 = -35.
                        case TraceMathModeEnum.NEGIVE_MEM:
                            {
                                for (int i = 0; i < tr.Yseries.Length; i++)
                                {
                                    tr.Yseries[i] = tr.Yseries[i] - memTraceY1[i] + offsetFromRefLevel;
                                    if (isDouble)
                                    {
                                        tr.Yseries2[i] = tr.Yseries2[i] - memTraceY2[i] + offsetFromRefLevel;
                                    }
                                }
                                break;
                            }
                        // Memory minus live, the reverse sign of the case above; any mode other
                        // than these two leaves the series unshifted.
                        case TraceMathModeEnum.POSITIVE_MEM:
                            {
                                for (int i = 0; i < tr.Yseries.Length; i++)
                                {
                                    tr.Yseries[i] = memTraceY1[i] - tr.Yseries[i] + offsetFromRefLevel;
                                    if (isDouble)
                                    {
                                        tr.Yseries2[i] = memTraceY2[i] - tr.Yseries2[i] + offsetFromRefLevel;
                                    }
                                }
                                break;
                            }
                    }
                }

                //Calculate linear from log if required
                if (scale == ScaleTypeEnum.LINEAR)
                {
                    // Round-trips the setup's amplitude unit through the interface enum to obtain
                    // the native unit that is handed to the converter.
                    var nativeUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
                    var converter = new LevelConverterWrapper(UnitsEnum.DBM, UnitsEnum.MW, _data.Setup.AmplitudeSettings.RfImpedance(),
                        _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), nativeUnit);

                    for (int i = 0; i < tr.Yseries.Length; i++)
                    {
                        tr.Yseries[i] = converter.Convert(tr.Yseries[i]);
                    }
                    if (isDouble)
                    {
                        for (int i = 0; i < tr.Yseries2.Length; i++)
                        {
                            tr.Yseries2[i] = converter.Convert(tr.Yseries2[i]);
                        }
                    }
                }
                return tr;
            }
        }

        iTrace iSpectrum.MemoryTrace
        {
            get 
            {
                // Same null rules as Trace: no data, or a hidden memory trace, means nothing to
                // plot.
                if (_data.MemoryTrace[_selectedTrace].GetYSeries(0).Length == 0)
                {
                    return null;
                }

                if (!_data.Setup.TraceSettings.ShowMemoryTrace(_selectedTrace))
                {
                    return null;
                }

                // Unlike Trace, no math and no linear conversion are applied, so the memory trace
                // is returned in its stored units.
                NorviRio.Generic.Data.Spectrum.Trace tr = new Generic.Data.Spectrum.Trace();
                tr.Yseries = _data.MemoryTrace[_selectedTrace].GetYSeries(0);
                if (_data.MemoryTrace[_selectedTrace].GetySerieIDsSize() == 2)
                {
                    tr.Yseries2 = _data.MemoryTrace[_selectedTrace].GetYSeries(1);
                }
                return tr;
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
                // Writes the state for the selected trace, then raises the display-lines event so
                // listeners re-read DisplayLine, which returns null while the line is disabled.
                _data.Setup.LineSettings.DisplayLineState(_selectedTrace, value);
                EventHandlers.OnDisplayLinesChanged();
            }
        }

        /// <summary>
        /// Each event accessor forwards to a static EventHandlers event, so subscribing through any
        /// instance adds the handler to one shared list, and removing it needs the same delegate.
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

        public iMarker[] Markers
        {
            get 
            {
                var markerList = new List<Marker>();
                // Only enabled markers are included, so the array holds anywhere from zero to
                // NumberOfMarkers items and its positions do not match marker numbers; each Marker
                // keeps its own index i.
                for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++)
                {
                    if (_data.Setup.MarkerSettings.MarkerEnabled(i))
                    {
                        markerList.Add(new Marker(ref _data, i));
                    }
                }
                return markerList.ToArray();
            }
        }

        public iMarker DisplayLine
        {
            get
            {
                // Null while the display line is off for the selected trace, the same convention
                // Trace uses for items that are not shown.
                if (!_data.Setup.LineSettings.DisplayLineState(_selectedTrace))
                {
                    return null;
                }
                return new DisplayLine(ref _data);
            }
        }

        public iIndicator[] Indicators
        {
            get 
            {
                // Lines are collected in a fixed order: measurement-mode bounds, search ranges,
                // the NdbDown points of marker 0, then the trace-math level.
                var indList = new List<NorviRio.Generic.Data.Spectrum.Indicator>();
                // Measurement modes other than the four handled here add no measurement lines.
                switch (_data.Setup.MeasurementSettings.MeasurementMode())
                {
                    case SaMeasModeEnum.CHP:
                    {
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.CHP, LineOrientation.VERTICAL, _data.Setup.MeasurementSettings.CHPStartFrequency()));
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.CHP, LineOrientation.VERTICAL, _data.Setup.MeasurementSettings.CHPStopFrequency()));
                        break;
                    }
                    case SaMeasModeEnum.TDMA:
                    {
                        // In TDMA mode the two lines mark the start and stop times rather than
                        // frequencies.
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.CHP, LineOrientation.VERTICAL, _data.Setup.MeasurementSettings.TDMAStartTime()));
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.CHP, LineOrientation.VERTICAL, _data.Setup.MeasurementSettings.TDMAStopTime()));
                        break;
                    }
                    case SaMeasModeEnum.OBW:
                    {
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.CHP, LineOrientation.VERTICAL, _data.OccupiedBandwidth.GetStartFreq()));
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.CHP, LineOrientation.VERTICAL, _data.OccupiedBandwidth.GetStopFreq()));
                        break;
                    }
                    case SaMeasModeEnum.ACP:
                    {
                        var acp = _data.AdjChannelPower;
                        // ACP adds two lines per Tx channel and four per adjacent channel (lower
                        // and upper start/stop); e.g. 1 Tx channel and 2 adjacent channels give 2
                        // + 8 = 10 lines.
                        for (uint i = 0; i < acp.GetNrOfTxChannels(); i++)
                        {
                            indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.TX_CHANNEL, LineOrientation.VERTICAL, acp.GetTxChannelStartFreq(i)));
                            indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.TX_CHANNEL, LineOrientation.VERTICAL, acp.GetTxChannelStopFreq(i)));
                        }
                        for (uint i = 0; i < acp.GetNrOfAdjChannels(); i++)
                        {
                            indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.LOWER_ADJ_CHANNEL, LineOrientation.VERTICAL, acp.GetLowerAdjChannelStartFreq(i)));
                            indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.LOWER_ADJ_CHANNEL, LineOrientation.VERTICAL, acp.GetLowerAdjChannelStopFreq(i)));
                            indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.LOWER_ADJ_CHANNEL, LineOrientation.VERTICAL, acp.GetUpperAdjChannelStartFreq(i)));
                            indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.LOWER_ADJ_CHANNEL, LineOrientation.VERTICAL, acp.GetUpperAdjChannelStopFreq(i)));
                        }
                        break;
                    }
                }


                // Both search ranges are drawn whenever search ranges are enabled; there is no
                // separate switch per range here.
                if (_data.Setup.MarkerSettings.SearchRangesEnabled())
                {
                    indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.SEARCH_SPAN, LineOrientation.VERTICAL, _data.Setup.MarkerSettings.SearchRange1FrequencyStart()));
                    indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.SEARCH_SPAN, LineOrientation.VERTICAL, _data.Setup.MarkerSettings.SearchRange1FrequencyStop()));
                    indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.SEARCH_SPAN, LineOrientation.VERTICAL, _data.Setup.MarkerSettings.SearchRange2FrequencyStart()));
                    indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.SEARCH_SPAN, LineOrientation.VERTICAL, _data.Setup.MarkerSettings.SearchRange2FrequencyStop()));
                }

                // Only marker 0 is checked, and only when it is both enabled and in the NdbDown
                // state.
                if (_data.Setup.MarkerSettings.MarkerEnabled(0) && _data.Setup.MarkerSettings.MarkerNdbDownState(0))
                {
                    var findNDB = new System.SaFindNdbDownPos();
                    var mPosComm = _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(0);
                    // Maps the marker frequency to the nearest sample index: round((f - XMin) * (N
                    // - 1) / (XMax - XMin)). Example: XMin 0, XMax 1000, N 501 and f 250 give 250
                    // * 500 / 1000 = 125.
                    var markerPosition = (uint)Math.Round((mPosComm - XMin) * ((double)Instr_SpecWrapper.NumberOfSamples - 1) / (double)(XMax - XMin));
                    
                    uint left;
                    bool foundLEFT;
                    uint right;
                    bool foundRIGHT;
                    // The search reports left and right sample indices plus whether each side was
                    // found; a side that was not found gets no line.
                    findNDB.FindNdbDownPos(_data, 0, markerPosition, float.MaxValue, out left, out foundLEFT, out right, out foundRIGHT);

                    // Inverse of the mapping above: with the same numbers, index 125 gives 1000 *
                    // 125 / 500 + 0 = 250 Hz.
                    var lHz = ((double)(XMax - XMin) * ((double)left / (double)((double)Instr_SpecWrapper.NumberOfSamples - 1d))) + XMin;
                    var rHz = ((double)(XMax - XMin) * ((double)right / (double)((double)Instr_SpecWrapper.NumberOfSamples - 1d))) + XMin;

                    if (foundLEFT)
                    {
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.NDB_LEFT_RIGHT, LineOrientation.VERTICAL, lHz));
                    }
                    if (foundRIGHT)
                    {
                        indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.NDB_LEFT_RIGHT, LineOrientation.VERTICAL, rHz));
                    }
                }

                if (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace) != TraceMathModeEnum.OFF)
                {
                    var scaleRange = _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                    var refLevel = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace);
                    double traceMathPosition = _data.Setup.TraceSettings.TraceMathPos(_selectedTrace);
                    // Same level Trace shifts the difference to, so this horizontal line marks
                    // where equal live and memory values are drawn.
                    double offsetFromRefLevel = scaleRange * traceMathPosition / 100 - scaleRange + refLevel;
                    indList.Add(new NorviRio.Generic.Data.Spectrum.Indicator(IndicatorType.CHP, LineOrientation.HORIZONTAL, offsetFromRefLevel));
                }

                return indList.ToArray();
            }
        }

        public iLimitLine[] LimitLines
        {
            get
            {
                // Each trace owns two consecutive limit-line slots: trace 0 uses slots 0 and 1,
                // trace 1 uses slots 2 and 3.
                var offset = 2 * _selectedTrace;
                var nofLimitLines = 2;
                // The array always has two entries; an entry stays null when its limit line is
                // disabled.
                var returnValue = new NorviRio.Generic.Data.Spectrum.LimitLine[nofLimitLines];
                for (uint i = 0; i < nofLimitLines; i++)
                {
                    if (_data.Setup.GetLimitLine(i + offset).IsEnabled())
                    {
                        // Points are copied one by one into fresh arrays, so the returned line
                        // keeps its values if the setup's limit line is edited later.
                        var nofPoints = _data.Setup.GetLimitLine(i + offset).GetLimitLine().GetNofDataPoints();
                        returnValue[i] = new NorviRio.Generic.Data.Spectrum.LimitLine();
                        returnValue[i].Xseries = new double[nofPoints];
                        returnValue[i].Yseries = new double[nofPoints];
                        for (int j = 0; j < nofPoints; j++)
                        {
                            returnValue[i].Xseries[j] = _data.Setup.GetLimitLine(i + offset).GetLimitLine().GetX(j);
                            returnValue[i].Yseries[j] = _data.Setup.GetLimitLine(i + offset).GetLimitLine().GetY(j);
                        }
                        // The upper/lower flag is read per slot, so the two lines of a trace can
                        // have different types.
                        returnValue[i].IsUpperLimit = _data.Setup.GetLimitLine(i + offset).IsUpperLimitLine();
                    }
                }
                return returnValue;
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get
            {
                // A zero span means a time-domain sweep: the x axis then runs from 0 to the sweep
                // time in seconds, instead of from the start to the stop frequency.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return InstrumentViewInterface.UnitsEnum.Hz;
                }

                return InstrumentViewInterface.UnitsEnum.seconds;
            }
        }

        public double XMin
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return _data.Setup.FrequencySettings.Start(_selectedTrace);
                }
                return 0;
            }
        }

        public double XMax
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return _data.Setup.FrequencySettings.Stop(_selectedTrace);
                }
                // Zero span: the axis ends at the sweep time and pairs with an XMin of 0.
                return _data.Setup.SweepSettings.SweepTime(_selectedTrace);
            }
        }

        public double YMax
        {
            get 
            {
                double max;
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LOGARITHMIC)
                {
                    // The top of the log scale is the reference level plus the part of the range
                    // above the reference position, which is used as a fraction of the range.
                    // Example: refLevel 0, range 100 and position 0.1 give 0 + 100 * 0.9 = 90.
                    double range = ((double)_data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace)/1d * (1d -
                                (double)_data.Setup.AmplitudeSettings.ReferencePosition(_selectedTrace)));
                    max = _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace) + range;
                }
                else
                {
                    // A linear scale uses a fixed axis from 0 to 100, paired with a YMin of 0.
                    max = 100;
                }
                return max;
            }
        }

        public double YMin
        {
            get
            {
                double min;
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LOGARITHMIC)
                {
                    // The bottom is the top minus the full scale range; with the example above, 90
                    // - 100 = -10.
                    min = YMax - _data.Setup.AmplitudeSettings.ScaleRange(_selectedTrace);
                }
                else
                {
                    min = 0;
                }
                return min;
            }
        }

        public double YOffset
        {
            get { return _yOffset;}
            set { _yOffset = value;}
        }

        public InstrumentViewInterface.UnitsEnum YUnit
        {
            get
            {
                // A linear scale always reports mW, because Trace and GetYAtX convert their values
                // to mW in that mode.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LINEAR)
                {
                    return InstrumentViewInterface.UnitsEnum.MW;
                }
                return EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
            }
        }

        public bool YLabelConvertionRequired
        {
            get
            {
                // Conversion is needed only on a log scale (YUnit not mW) whose display unit
                // differs from the unit the first series is stored in.
                return (YUnit != InstrumentViewInterface.UnitsEnum.MW && YUnit != EnumHelpers.NativeUnitToIface(_data.Trace[_selectedTrace].YSeriesUnit(0)));
            }
        }

        public double YLabelConvertion(double y)
        {
            // Converts from the first series' stored unit to the displayed unit; pairs with
            // YLabelConvertionRequired.
            var fromUnit = _data.Trace[_selectedTrace].YSeriesUnit(0);
            var toUnit = EnumHelpers.IfaceUnitToNative(YUnit);
            var converter = new LevelConverterWrapper(fromUnit, toUnit, _data.Setup.AmplitudeSettings.RfImpedance(),
                _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace));
            return converter.Convert(y);
        }

        public double GetYAtX(double x)
        {
            // Maps x to a fractional sample position; e.g. XMin 0, XMax 1000, 501 samples and x
            // 500 give 250. A position below 0 or at or above NumberOfSamples yields NaN.
            double samplelocation = (((x - XMin) / (XMax - XMin) * (Instr_SpecWrapper.NumberOfSamples - 1)));
            if (samplelocation >= 0 && samplelocation < Instr_SpecWrapper.NumberOfSamples)
            {
                double y = 0;
                switch (_data.Setup.TraceSettings.TraceMathMode(_selectedTrace))
                {
                    case TraceMathModeEnum.OFF:
                        y = DataResource.GetYAtX(samplelocation, false, 0, ref _data, _selectedTrace);
                        break;
                    case TraceMathModeEnum.NEGIVE_MEM:
                        // With trace math on, each of the two series gives a difference and the
                        // larger one is kept, then shifted by the trace-math position measured
                        // from YMin across the displayed Y range.
                        y = DataResource.GetYAtX(samplelocation, false, 0, ref _data, _selectedTrace) -
                             DataResource.GetYAtX(samplelocation, true, 0, ref _data, _selectedTrace);
                        y = Math.Max(y, DataResource.GetYAtX(samplelocation, false, 1, ref _data, _selectedTrace) -
                             DataResource.GetYAtX(samplelocation, true, 1, ref _data, _selectedTrace));
                        // Example: YMin -10, YMax 90 and position 50 add -10 + 100 * 0.5 = 40.
                        y += YMin + (YMax - YMin) * (_data.Setup.TraceSettings.TraceMathPos(_selectedTrace) / 100.0d);
                        break;
                    case TraceMathModeEnum.POSITIVE_MEM:
                        y = DataResource.GetYAtX(samplelocation, true, 0, ref _data, _selectedTrace) -
                             DataResource.GetYAtX(samplelocation, false, 0, ref _data, _selectedTrace);
                        y = Math.Max(y, DataResource.GetYAtX(samplelocation, true, 1, ref _data, _selectedTrace) -
                             DataResource.GetYAtX(samplelocation, false, 1, ref _data, _selectedTrace));
                        y += YMin + (YMax - YMin) * (_data.Setup.TraceSettings.TraceMathPos(_selectedTrace) / 100.0d);
                        break;
                }
                // As in Trace, the conversion to mW comes after the math.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LINEAR)
                {
                    var nativeUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
                    var converter = new LevelConverterWrapper(UnitsEnum.DBM, UnitsEnum.MW, _data.Setup.AmplitudeSettings.RfImpedance(),
                        _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), nativeUnit);
                    return converter.Convert(y);
                }
                return y;
            }
            return double.NaN;
        }
    }
}
