/*
 * Adapts the spectrum dataset's marker settings to the instrument view's marker setup interfaces.
 * MarkerSetup exposes the two search ranges, the n dB down indicator, the X axis limits and the
 * peak-search commands, and hands out one MarkerSetupMarker for each marker slot. Both classes
 * read and write the same SaDatasetWrapper. They choose between frequency and time settings by
 * testing whether the selected trace's span is zero. Writes raise events on the static
 * EventHandlers, and an indicator refresh follows changes that touch marker 0, the search ranges
 * or the n dB down settings.
 */
using System;
using InstrumentViewInterface.MarkerSetup;
using NorviRio.Helpers;
using InstrumentViewInterface;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    /// <summary>
    /// Setup-level view over all markers; the search-range and n dB down values it exposes are
    /// shared by every marker rather than stored per marker.
    /// </summary>
    class MarkerSetup : iMarkerSetup
    {
        SaDatasetWrapper _data;
        /// <summary>
        /// Captured once in the constructor, so every span test and peak search here keeps using
        /// the trace that was selected at construction time.
        /// </summary>
        uint _selectedTrace;

        /// <summary>
        /// Sized by Instr_SpecWrapper.NumberOfMarkers and filled by the constructor, so Markers
        /// returns no null entries after construction.
        /// </summary>
        MarkerSetupMarker[] _msm = new MarkerSetupMarker[Instr_SpecWrapper.NumberOfMarkers];

        public MarkerSetup(ref SaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();

            // The loop index becomes each marker's number, so slot 0 is labelled "M1" or "D1".
            for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++)
                _msm[i] = new MarkerSetupMarker(ref _data, i);
        }

        public bool SearchRange1Available { get { return true; } }
        public bool SearchRange2Available { get { return true; } }

        public bool NdBDownIndicatorAvailable { get { return true; } }

        /// <summary>
        /// Each handler is attached to both AllMarkersChanged and AxisChanged, so subscribers also
        /// run when the axis changes; remove detaches from both to keep the pair in step.
        /// </summary>
        public event Action AllMarkersChanged 
        {
            add
            {
                EventHandlers.AllMarkersChanged += value;
                EventHandlers.AxisChanged += value;
            }
            remove
            {
                EventHandlers.AllMarkersChanged -= value;
                EventHandlers.AxisChanged -= value;
            }
        }
        /// <summary>
        /// Forwards to the shared MarkerChanged event, whose argument is the zero-based marker
        /// number.
        /// </summary>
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
        /// A span of exactly zero selects the time-domain start, and any nonzero span selects the
        /// frequency start; XUnit uses the same test, so the value is in Hertz or Second to match.
        /// </summary>
        public double SearchRange1Start 
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return _data.Setup.MarkerSettings.SearchRange1FrequencyStart();
                else
                    return _data.Setup.MarkerSettings.SearchRange1TimeStart();
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)                
                    _data.Setup.MarkerSettings.SearchRange1FrequencyStart(value);
                else
                    _data.Setup.MarkerSettings.SearchRange1TimeStart(value);

                // Raised after the write so that indicators redraw using the new bound.
                EventHandlers.OnIndicatorsChanged(); 
            }
        }
        /// <summary>
        /// Same zero-span split as SearchRange1Start, applied to the stop bound of range 1.
        /// </summary>
        public double SearchRange1Stop 
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return _data.Setup.MarkerSettings.SearchRange1FrequencyStop();
                else
                    return _data.Setup.MarkerSettings.SearchRange1TimeStop();
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    _data.Setup.MarkerSettings.SearchRange1FrequencyStop(value);
                else
                    _data.Setup.MarkerSettings.SearchRange1TimeStop(value);

                EventHandlers.OnIndicatorsChanged(); 
            }
        }

        /// <summary>
        /// Same zero-span split, applied to the start of range 2.
        /// </summary>
        public double SearchRange2Start 
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return _data.Setup.MarkerSettings.SearchRange2FrequencyStart();
                else
                    return _data.Setup.MarkerSettings.SearchRange2TimeStart();
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)                
                    _data.Setup.MarkerSettings.SearchRange2FrequencyStart(value);
                else
                    _data.Setup.MarkerSettings.SearchRange2TimeStart(value);

                EventHandlers.OnIndicatorsChanged(); 
            }
        }
        /// <summary>
        /// Same zero-span split, applied to the stop of range 2.
        /// </summary>
        public double SearchRange2Stop 
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return _data.Setup.MarkerSettings.SearchRange2FrequencyStop();
                else
                    return _data.Setup.MarkerSettings.SearchRange2TimeStop();
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    _data.Setup.MarkerSettings.SearchRange2FrequencyStop(value);
                else
                    _data.Setup.MarkerSettings.SearchRange2TimeStop(value);

                EventHandlers.OnIndicatorsChanged(); 
            }
        }

        public int MarkerCount 
        { 
            get
            {
                return (int)Instr_SpecWrapper.NumberOfMarkers;
            } 
        }

        /// <summary>
        /// The upper limit depends on both the frequency and sweep settings. The lower limit below
        /// needs only the frequency settings.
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
        /// Uses the same span test as the marker values, so a zero span reports Second and any
        /// other span reports Hertz.
        /// </summary>
        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get 
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return InstrumentViewInterface.UnitsEnum.Hertz;
                else
                    return InstrumentViewInterface.UnitsEnum.Second;
            }
        }

        /// <summary>
        /// Fixed limits of -100 to 100 for the n dB down value, independent of the dataset.
        /// </summary>
        public double NdBDownMin 
        {
            get { return -100; }
        }

        public double NdBDownMax 
        {
            get { return 100; }
        }

        public InstrumentViewInterface.MarkerSetup.iMarker[] Markers { get { return _msm; } }

        /// <summary>
        /// The n dB down state and value are stored on marker index 0 and not on a setup-wide
        /// field.
        /// </summary>
        public bool NdBDownIndicatorEnabled 
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerNdbDownState(0);
            }
            set
            {
                _data.Setup.MarkerSettings.MarkerNdbDownState(0, value);
                EventHandlers.OnIndicatorsChanged(); 
            }
        }

        public double NdBDownIndicatorValue
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerNdbDownValue(0);
            }
            set
            {
                _data.Setup.MarkerSettings.MarkerNdbDownValue(0, value);
                EventHandlers.OnIndicatorsChanged(); 
            }
        }

        /// <summary>
        /// Builds peak searchers from the dataset as it is now and moves every marker to a peak on
        /// the selected trace. It then notifies the dataset, raises AllMarkersChanged, and
        /// refreshes indicators only when n dB down is enabled.
        /// </summary>
        public void SetMarkersToPeak()
        {
            // A new wrapper is made on each call, so the searchers always reflect the current
            // data.
            SaMarkerPeakSearchWrapper mpsWrapper = new SaMarkerPeakSearchWrapper();
            mpsWrapper.CreateMarkerPeakSearchers(_data);
            mpsWrapper.AllMarkersToPeak((int)_selectedTrace);    
            // The dataset is notified before the view events fire, so handlers see the updated
            // marker positions.
            _data.OnPropertyChanged();

            // markers changed event - setting markers to peak does not trigger the set marker event by itself
            EventHandlers.OnAllMarkersChanged();

            // Now update the ndB Down indicator
            if (NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }

        /// <summary>
        /// Moves one marker to the next peak. It raises MarkerChanged for that marker, and
        /// refreshes indicators only for marker 0 with n dB down enabled, because the indicator
        /// hangs on marker 0.
        /// </summary>
        public void SetMarkerToNextPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper mpsWrapper = new SaMarkerPeakSearchWrapper();
            mpsWrapper.CreateMarkerPeakSearchers(_data);
            mpsWrapper.MoveMarkerToNextPeak(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();

            EventHandlers.OnMarkerChanged(MarkerNumber);

            // update ndB Down indicator if this is the delta marker
            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
            {
                EventHandlers.OnIndicatorsChanged();
            }
        }

        /// <summary>
        /// Same flow as SetMarkerToNextPeak, but the search puts the marker on the peak of the
        /// selected trace.
        /// </summary>
        public void SetMarkerToMaxPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper mpsWrapper = new SaMarkerPeakSearchWrapper();
            mpsWrapper.CreateMarkerPeakSearchers(_data);
            mpsWrapper.SetMarkerToPeak(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();

            EventHandlers.OnMarkerChanged(MarkerNumber);

            // update ndB Down indicator if this is the delta marker
            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
            {
                EventHandlers.OnIndicatorsChanged();
            }
        }

        /// <summary>
        /// Same flow, except the marker moves to the trace minimum.
        /// </summary>
        public void SetMarkerToMinPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper mpsWrapper = new SaMarkerPeakSearchWrapper();
            mpsWrapper.CreateMarkerPeakSearchers(_data);
            mpsWrapper.SetMarkerToMinimum(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();

            // markers changed event - setting a marker to a peak does not trigger the set marker event by itself
            EventHandlers.OnMarkerChanged(MarkerNumber);

            // update ndB Down indicator if this is the delta marker
            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
            {
                EventHandlers.OnIndicatorsChanged();
            }
        }
    }

    /// <summary>
    /// Per-slot marker view. Most iMarker members are implemented explicitly, so they can be
    /// reached only through the interface.
    /// </summary>
    class MarkerSetupMarker : InstrumentViewInterface.MarkerSetup.iMarker
    {
        SaDatasetWrapper _data;
        uint _selectedTrace;
        uint _markerNumber;

        public MarkerSetupMarker(ref SaDatasetWrapper data, uint markerNumber)
        {
            _data = data;
            // Captured at construction, like MarkerSetup, so Value keeps using the trace selected
            // then.
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
            _markerNumber = markerNumber;
        }
        /// <summary>
        /// The marker number is shown 1-based with a type prefix, e.g. a delta marker in slot 2
        /// gives "D3". Any type other than Main or Delta throws IndexOutOfRangeException.
        /// </summary>
        public string Label
        {
            get 
            {
                string ret = string.Empty;
                switch (_data.Setup.MarkerSettings.MarkerType(_markerNumber))
                {
                    case Instr_GenWrapper.MarkerType.Main:
                        ret = string.Format("M{0}", _markerNumber + 1);
                        break;
                    case Instr_GenWrapper.MarkerType.Delta:
                        ret = string.Format("D{0}", _markerNumber + 1);
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid marker type");
                }

                return ret;
            }
        }

        public uint Number
        {
            get { return _markerNumber; }
        }


        bool InstrumentViewInterface.MarkerSetup.iMarker.Enabled 
        { 
            get
            {
                return _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber);
            }
            set
            {
                // The enable flag is written first, so MarkerChanged handlers read the new state.
                _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber, value);

                // markers changed event
                EventHandlers.OnMarkerChanged(_markerNumber);

                // update NdB down indicator
                if (_markerNumber == 0)
                {
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }

        bool InstrumentViewInterface.MarkerSetup.iMarker.IsDeltaMarker
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerType(_markerNumber) == Instr_GenWrapper.MarkerType.Delta;
            }
            // Writes the type only and raises no event, so listeners learn of the new label or
            // type from later events.
            set
            {
                if (value == true)
                    _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.Delta);
                else
                    _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.Main);
            }
        }

        /// <summary>
        /// The position is absolute frequency when the span is nonzero and absolute time at zero
        /// span, matching MarkerSetup.XUnit.
        /// </summary>
        double InstrumentViewInterface.MarkerSetup.iMarker.Value
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber);
                else
                    return _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber);
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber, value);
                }
                else
                {
                    _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber, value);
                }

                EventHandlers.OnMarkerChanged(_markerNumber);

                // update NdB Down indicator
                if (_markerNumber == 0)
                {
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }

        /// <summary>
        /// Maps the dataset's search-range type onto SearchRange; any value other than Off, Range1
        /// or Range2 reads back as Off.
        /// </summary>
        SearchRange InstrumentViewInterface.MarkerSetup.iMarker.LimitSearch
        {
            get
            {
                switch (_data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber))
                {
                    case (Instr_SpecWrapper.MarkerSearchRangeType.Off):
                        return SearchRange.Off;
                    case (Instr_SpecWrapper.MarkerSearchRangeType.Range1):
                        return SearchRange.Range1;
                    case (Instr_SpecWrapper.MarkerSearchRangeType.Range2):
                        return SearchRange.Range2;
                    default:
                        return SearchRange.Off;
                }
            }
            // Stores the mapped range, with unknown values stored as Off. It then keeps the
            // setup-wide SearchRangesEnabled flag on only while at least one marker uses a range.
            set
            {
                switch (value)
                {
                    case (SearchRange.Off):
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Off);
                        break;
                    case (SearchRange.Range1):
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Range1);
                        break;
                    case (SearchRange.Range2):
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Range2);
                        break;
                    default:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.Off);
                        break;
                }

                // Check if we need to toggle the search ranges on/off
                if (value != SearchRange.Off && _data.Setup.MarkerSettings.SearchRangesEnabled())
                    return;

                // see if any of the markers are actually using the search ranges
                for (uint i = 0; i < 6; i++)
                {
                    // Checks slots 0 through 5. The first marker found using a range turns ranges
                    // on if they are off, and the method stops there.
                    if (_data.Setup.MarkerSettings.MarkerActiveSearchRange(i) != Instr_SpecWrapper.MarkerSearchRangeType.Off)
                    {
                        if (!_data.Setup.MarkerSettings.SearchRangesEnabled())
                        {
                            _data.Setup.MarkerSettings.SearchRangesEnabled(true);
                            EventHandlers.OnIndicatorsChanged();
                        }
                        return;
                    }
                }

                // Reached only when no checked marker uses a range. For example, setting marker 3
                // to Off while the others are Off and ranges are on disables the ranges and
                // refreshes indicators.
                if (_data.Setup.MarkerSettings.SearchRangesEnabled())
                {
                    _data.Setup.MarkerSettings.SearchRangesEnabled(false);
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }
    }

}
