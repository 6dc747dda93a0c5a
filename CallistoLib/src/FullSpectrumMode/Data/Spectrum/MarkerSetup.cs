/*
 * Gives the view access to the marker setup of a spectrum dataset: the two search ranges, the N dB
 * down indicator, the marker list and the peak-search commands. The trace index is read once in
 * the constructor, so if another trace is selected later, this object does not see it. In each
 * range accessor and in XUnit, a zero span on that trace picks the time-based setting and any
 * other span picks the frequency-based one. Setters write to the dataset's marker settings, then
 * raise events on the static EventHandlers class, which subscribers reach through the two events
 * declared here.
 */
using System;

using InstrumentViewInterface.MarkerSetup;
using EventHandlers = NorviRio.EventHandlers;
using MarkerSetupMarker = NorviRio.FullSpectrumMode.Data.Spectrum.MarkerSetupMarker;

namespace CallistoLib.FullSpectrumMode.Data.Spectrum
{
    class MarkerSetup : iMarkerSetup
    {
        /// <summary>
        /// The same dataset instance is handed to every marker object built below.
        /// </summary>
        private SaDatasetWrapper _data;
        /// <summary>
        /// Fixed at construction; every span test and peak search uses this value.
        /// </summary>
        private uint _selectedTrace;

        /// <summary>
        /// One object per marker slot, sized by the instrument's marker count.
        /// </summary>
        private MarkerSetupMarker[] _msm = new MarkerSetupMarker[Instr_SpecWrapper.NumberOfMarkers];

        public MarkerSetup(ref SaDatasetWrapper data)
        {
            _data = data;

            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();

            // Builds markers with indexes 0 to NumberOfMarkers minus 1, all sharing the dataset.
            for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; i++)
            {
                _msm[i] = new MarkerSetupMarker(ref _data, i);
            }
        }

        /// <summary>
        /// Both search ranges and the N dB down indicator are always reported as available.
        /// </summary>
        public bool SearchRange1Available
        {
            get
            {
                return true;
            }
        }

        public bool SearchRange2Available
        {
            get
            {
                return true;
            }
        }

        public bool NdBDownIndicatorAvailable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Subscriptions go to static events, so a handler stays referenced until it is removed.
        /// Remove must be given the same delegate so that it is unhooked from both events.
        /// </summary>
        public event Action AllMarkersChanged
        {
            add
            {
                EventHandlers.AllMarkersChanged += value;
                EventHandlers.AxisChanged += value; /* When the X-Axis changes, all Markers also have to be redrawn */
            }
            remove
            {
                EventHandlers.AllMarkersChanged -= value;
                EventHandlers.AxisChanged -= value;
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
        /// Example: with a span of 0 the time start is returned; with a span of 1e6 the frequency
        /// start is returned. The frequency and time values are stored separately, so a value
        /// written in one mode is not seen in the other.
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
                // Raised after every write, even when the value did not change.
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
        /// Equals the length of the marker array returned by Markers.
        /// </summary>
        public int MarkerCount
        {
            get
            {
                return Instr_SpecWrapper.NumberOfMarkers;
            }
        }

        public double XMax
        {
            get
            {
                // The upper bound also depends on sweep settings, while XMin needs only the
                // frequency settings.
                return CallistoLib.Helpers.SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings);
            }
        }

        public double XMin
        {
            get
            {
                return CallistoLib.Helpers.SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings);
            }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    return InstrumentViewInterface.UnitsEnum.Hertz;
                }
                else
                {
                    return InstrumentViewInterface.UnitsEnum.Second;
                }
            }
        }

        /// <summary>
        /// Fixed range of -100 to 100 for the N dB value; the NdBDownIndicatorValue setter does not
        /// clamp to it.
        /// </summary>
        public double NdBDownMin
        {
            get
            {
                return -100;
            }
        }

        public double NdBDownMax
        {
            get
            {
                return 100;
            }
        }

        /// <summary>
        /// Array covariance hands out the private array itself, not a copy. Callers can therefore
        /// replace its elements, and storing an iMarker that is not a MarkerSetupMarker throws
        /// ArrayTypeMismatchException.
        /// </summary>
        public InstrumentViewInterface.MarkerSetup.iMarker[] Markers
        {
            get              
            {
                /* Convert the private array into an array or iMarkers */
                return _msm;
            }
        }

        public bool NdBDownIndicatorEnabled
        {
            get
            {
                // The N dB down state and value are read and written on marker 0 only.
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
        /// Each peak command builds a new searcher and calls CreateMarkerPeakSearchers before
        /// searching. It then flags the dataset as changed and raises the marker event.
        /// </summary>
        public void SetMarkersToPeak()
        {
            SaMarkerPeakSearchWrapper peakSearch = new SaMarkerPeakSearchWrapper();
            peakSearch.CreateMarkerPeakSearchers(_data);
            // The searcher takes the trace as an int, so the stored uint is cast.
            peakSearch.AllMarkersToPeak((int)_selectedTrace);
            _data.OnPropertyChanged();
            EventHandlers.OnAllMarkersChanged();

            // The indicator depends on marker positions, so it is redrawn only when it is shown.
            if (NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }

        public void SetMarkerToNextPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper peakSearch = new SaMarkerPeakSearchWrapper();
            peakSearch.CreateMarkerPeakSearchers(_data);
            peakSearch.MoveMarkerToNextPeak(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();
            EventHandlers.OnMarkerChanged(MarkerNumber);

            // Only marker 0 carries the N dB down indicator, so moving marker 2, for example,
            // skips the indicator refresh.
            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }

        public void SetMarkerToMaxPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper peakSearch = new SaMarkerPeakSearchWrapper();
            peakSearch.CreateMarkerPeakSearchers(_data);
            peakSearch.SetMarkerToPeak(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();
            EventHandlers.OnMarkerChanged(MarkerNumber);

            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }

        public void SetMarkerToMinPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper peakSearch = new SaMarkerPeakSearchWrapper();
            peakSearch.CreateMarkerPeakSearchers(_data);
            // Same sequence as the other peak commands, but moves the marker to the trace minimum.
            peakSearch.SetMarkerToMinimum(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();
            EventHandlers.OnMarkerChanged(MarkerNumber);

            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }
    }
}
