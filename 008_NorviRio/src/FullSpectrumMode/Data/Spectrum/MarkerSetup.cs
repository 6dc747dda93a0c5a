/*
 * Presents the spectrum dataset's marker settings through the iMarkerSetup interface, reading and
 * writing each value directly on the dataset instead of caching it. Axis-dependent values (search
 * ranges, X limits and unit) switch between frequency and time depending on whether the span of
 * the trace selected at construction is zero. Subscriptions to the marker events are stored on
 * EventHandlers, and setters that move an on-screen indicator raise OnIndicatorsChanged after
 * writing. Each peak-search method builds a new searcher from the current data, moves markers,
 * then notifies the dataset and listeners in that order.
 */
using InstrumentViewInterface;
using InstrumentViewInterface.MarkerSetup;
using System;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    /// <summary>
    /// Represents the data in the <c>SaDatasetWrapper.Setup.MarkerSettings</c> class with the format of the interface.
    /// </summary>
    internal class MarkerSetup : iMarkerSetup
    {

        /// <summary>
        /// Dataset that every property reads and writes; the same reference is also handed to each
        /// marker wrapper.
        /// </summary>
        private SaDatasetWrapper            _data;
        /// <summary>
        /// Read once in the constructor and never refreshed, so every span check and per-trace
        /// setting uses the trace selected at construction time.
        /// </summary>
        private uint                        _selectedTrace;
        /// <summary>
        /// One wrapper per marker index, sized by NumberOfMarkers; Markers returns this array
        /// itself.
        /// </summary>
        private MarkerSetupMarker[] _msm = new MarkerSetupMarker[Instr_SpecWrapper.NumberOfMarkers];

        /// <summary>
        /// _data must be assigned before reading the selected trace and before building the
        /// markers, because both read it.
        /// </summary>
        public MarkerSetup(ref SaDatasetWrapper data)
        {
            _data          = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();

            for (uint i=0; i<Instr_SpecWrapper.NumberOfMarkers; ++i)
            {
                _msm[i] = new MarkerSetupMarker(ref _data, i);
            }
        }

        /// <summary>
        /// All three availability flags are constant, so these indicators are always offered by
        /// this mode.
        /// </summary>
        public bool SearchRange1Available
        {
            get { return true; }
        }
        public bool SearchRange2Available
        {
            get { return true; }
        }
        public bool NdBDownIndicatorAvailable
        {
            get { return true; }
        }
        /// <summary>
        /// Handlers are added to and removed from EventHandlers rather than stored here, so they
        /// are raised through EventHandlers.OnAllMarkersChanged from anywhere, including
        /// SetMarkersToPeak.
        /// </summary>
        public event System.Action AllMarkersChanged
        {
            add { EventHandlers.AllMarkersChanged += value; }
            remove { EventHandlers.AllMarkersChanged -= value; }
        }
        public event Action<uint> MarkerChanged
        {
            add { EventHandlers.MarkerChanged += value; }
            remove { EventHandlers.MarkerChanged -= value; }
        }
        /// <summary>
        /// A nonzero span means the X axis is frequency, so the frequency start is used; a zero
        /// span means the axis is time, so the same value is read or written as a time start. The
        /// setter then raises OnIndicatorsChanged so the drawn range updates; the other three range
        /// bounds follow the same pattern.
        /// </summary>
        public double SearchRange1Start
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return _data.Setup.MarkerSettings.SearchRange1FrequencyStart();
                }
                else
                {
                    return _data.Setup.MarkerSettings.SearchRange1TimeStart();
                }
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    _data.Setup.MarkerSettings.SearchRange1FrequencyStart(value);
                }
                else
                {
                    _data.Setup.MarkerSettings.SearchRange1TimeStart(value);
                }

                EventHandlers.OnIndicatorsChanged();
            }
        }
        public double SearchRange1Stop
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return _data.Setup.MarkerSettings.SearchRange1FrequencyStop();
                }
                else
                {
                    return _data.Setup.MarkerSettings.SearchRange1TimeStop();
                }
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    _data.Setup.MarkerSettings.SearchRange1FrequencyStop(value);
                }
                else
                {
                    _data.Setup.MarkerSettings.SearchRange1TimeStop(value);
                }

                EventHandlers.OnIndicatorsChanged();
            }
        }
        public double SearchRange2Start
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return _data.Setup.MarkerSettings.SearchRange2FrequencyStart();
                }
                else
                {
                    return _data.Setup.MarkerSettings.SearchRange2TimeStart();
                }
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    _data.Setup.MarkerSettings.SearchRange2FrequencyStart(value);
                }
                else
                {
                    _data.Setup.MarkerSettings.SearchRange2TimeStart(value);
                }

                EventHandlers.OnIndicatorsChanged();
            }
        }
        public double SearchRange2Stop
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return _data.Setup.MarkerSettings.SearchRange2FrequencyStop();
                }
                else
                {
                    return _data.Setup.MarkerSettings.SearchRange2TimeStop();
                }
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    _data.Setup.MarkerSettings.SearchRange2FrequencyStop(value);
                }
                else
                {
                    _data.Setup.MarkerSettings.SearchRange2TimeStop(value);
                }

                EventHandlers.OnIndicatorsChanged();
            }
        }
        /// <summary>
        /// Fixed by NumberOfMarkers, matching the length of the Markers array.
        /// </summary>
        public int MarkerCount
        {
            get { return Instr_SpecWrapper.NumberOfMarkers; }
        }
        /// <summary>
        /// For a nonzero span the limits are the trace's start and stop frequency; for a zero span
        /// the time axis runs from 0 to the sweep time read for index 0.
        /// </summary>
        public double XMin
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return _data.Setup.FrequencySettings.Start(_selectedTrace);
                }
                else // Zero Span
                {
                    return 0;
                }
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
                else // Zero Span
                {
                    return _data.Setup.SweepSettings.SweepTime(0);
                }
            }
        }
        /// <summary>
        /// Kept consistent with XMin and XMax: Hertz for a frequency axis, Seconds for zero span.
        /// </summary>
        public UnitsEnum XUnit
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return UnitsEnum.Hertz;
                }
                else // Zero Span
                {
                    return UnitsEnum.Seconds;
                }
            }
        }
        /// <summary>
        /// The N dB down value is bounded to the fixed range of -100 to 100.
        /// </summary>
        public double NdBDownMin
        {
            get { return -100; }
        }
        public double NdBDownMax
        {
            get { return 100; }
        }
        public iMarker[] Markers
        {
            get { return _msm; }
        }
        /// <summary>
        /// The state is stored per trace; changing it raises OnIndicatorsChanged so the indicator
        /// is shown or hidden.
        /// </summary>
        public bool NdBDownIndicatorEnabled
        {
            get { return _data.Setup.MarkerSettings.MarkerNdbDownState(_selectedTrace); }
            set
            {
                _data.Setup.MarkerSettings.MarkerNdbDownState(_selectedTrace, value);
                EventHandlers.OnIndicatorsChanged();
            }
        }
        public double NdBDownIndicatorValue
        {
            get { return _data.Setup.MarkerSettings.MarkerNdbDownValue(_selectedTrace); }
            set
            {
                _data.Setup.MarkerSettings.MarkerNdbDownValue(_selectedTrace, value);
                EventHandlers.OnIndicatorsChanged();
            }
        }

        /// <summary>
        /// The searcher is rebuilt on every call from the current data, so it sees the latest
        /// trace. The dataset is notified before the all-markers event. Indicators are refreshed
        /// only when N dB down is on, since that indicator depends on marker positions.
        /// </summary>
        public void SetMarkersToPeak()
        {
            SaMarkerPeakSearch peakSearch = new SaMarkerPeakSearch();
            peakSearch.CreateMarkerPeakSearchers(_data);
            peakSearch.AllMarkersToPeak((int)_selectedTrace);

            _data.OnPropertyChanged();
            EventHandlers.OnAllMarkersChanged();

            if (NdBDownIndicatorEnabled)
            {
                EventHandlers.OnIndicatorsChanged();
            }
        }
        /// <summary>
        /// The indicator refresh happens only for marker 0 with N dB down enabled, because the code
        /// ties that indicator to marker 0; moving any other marker raises only MarkerChanged.
        /// </summary>
        public void SetMarkerToNextPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearch peakSearch = new SaMarkerPeakSearch();
            peakSearch.CreateMarkerPeakSearchers(_data);
            peakSearch.MoveMarkerToNextPeak(MarkerNumber, (int)_selectedTrace);

            _data.OnPropertyChanged();
            EventHandlers.OnMarkerChanged(MarkerNumber);

            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
            {
                EventHandlers.OnIndicatorsChanged();
            }
        }
        /// <summary>
        /// Same sequence as SetMarkerToNextPeak, but the searcher sets the marker to the peak of
        /// the selected trace.
        /// </summary>
        public void SetMarkerToMaxPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearch peakSearch = new SaMarkerPeakSearch();
            peakSearch.CreateMarkerPeakSearchers(_data);
            peakSearch.SetMarkerToPeak(MarkerNumber, (int)_selectedTrace);

            _data.OnPropertyChanged();
            EventHandlers.OnMarkerChanged(MarkerNumber);

            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
            {
                EventHandlers.OnIndicatorsChanged();
            }
        }
        /// <summary>
        /// Same sequence again, with the searcher moving the marker to the trace minimum.
        /// </summary>
        public void SetMarkerToMinPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearch peakSearch = new SaMarkerPeakSearch();
            peakSearch.CreateMarkerPeakSearchers(_data);
            peakSearch.SetMarkerToMinimum(MarkerNumber, (int)_selectedTrace);

            _data.OnPropertyChanged();
            EventHandlers.OnMarkerChanged(MarkerNumber);

            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
            {
                EventHandlers.OnIndicatorsChanged();
            }
        }
    }
}
