/*
 * Connects the view's marker setup interface to the dataset's marker, frequency and sweep settings
 * for the selected trace. Search ranges, marker positions and the X unit use time values when the
 * selected trace's span is exactly 0.0 and frequency values for any other span. The constructor
 * builds one MarkerSetupMarker per marker index, and Markers hands that array to the view. Setters
 * and peak searches write into the dataset and then raise the shared EventHandlers events so the
 * view redraws markers and indicator lines.
 */
using System;
using NorviRio.Generic.Data;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class MarkerSetup : InstrumentViewInterface.MarkerSetup.iMarkerSetup
    {
        /// <summary>
        /// Every property reads or writes _data.Setup directly, so setting values are not held
        /// here; only the selected trace and the marker wrappers are kept.
        /// </summary>
        private SaDatasetWrapper _data;
        /// <summary>
        /// Read once in the constructor; every span check and trace-indexed setting below uses this
        /// value, so this instance does not see a later change of the dataset's selected trace.
        /// </summary>
        private uint _selectedTrace = 0;
        /// <summary>
        /// Sized by Instr_SpecWrapper.NumberOfMarkers and filled in the constructor; each element
        /// reads its own selected trace when it is built.
        /// </summary>
        private MarkerSetupMarker[] _msm = new MarkerSetupMarker[Instr_SpecWrapper.NumberOfMarkers];

        /// <summary>
        /// Builds one MarkerSetupMarker for each index from 0 to NumberOfMarkers - 1 from the
        /// stored data field.
        /// </summary>
        public MarkerSetup(ref SaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();

            for (uint i = 0; i < Instr_SpecWrapper.NumberOfMarkers; ++i)
            {
                _msm[i] = new MarkerSetupMarker(ref _data, i);
            }
        }

        /// <summary>
        /// Always true, so the view always offers the first search range; the second range and the
        /// N dB down indicator below also always report true.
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
        /// A subscriber is attached to both AllMarkersChanged and AxisChanged, so it also runs when
        /// the axis changes; remove detaches from both so the two lists stay in step.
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
        /// Search range bounds are kept separately for frequency and time; a nonzero span on the
        /// selected trace picks the frequency value and a span of exactly 0.0 picks the time value.
        /// The setter picks the same way and then raises IndicatorsChanged so the drawn range lines
        /// move.
        /// </summary>
        public double SearchRange1Start
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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

        /// <summary>
        /// Same span-based choice between frequency and time as SearchRange1Start.
        /// </summary>
        public double SearchRange1Stop
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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

        /// <summary>
        /// The second range repeats the pattern of the first with its own frequency and time
        /// bounds.
        /// </summary>
        public double SearchRange2Start
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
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
        /// NumberOfMarkers cast to int for the interface's count.
        /// </summary>
        public int MarkerCount
        {
            get { return (int) Instr_SpecWrapper.NumberOfMarkers; }
        }

        /// <summary>
        /// Both X limits come from SaTraceHelper for the selected trace; XMax also takes the sweep
        /// settings, XMin only the frequency settings.
        /// </summary>
        public double XMax
        {
            get { return NorviRio.Helpers.SaTraceHelper.GetXMax(_selectedTrace, _data.Setup.FrequencySettings, _data.Setup.SweepSettings); }
        }

        public double XMin
        {
            get { return NorviRio.Helpers.SaTraceHelper.GetXMin(_selectedTrace, _data.Setup.FrequencySettings); }
        }

        public InstrumentViewInterface.UnitsEnum XUnit
        {
            get 
            {
                //If span is 0Hz, we are doing zero-span meas
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                    return InstrumentViewInterface.UnitsEnum.Hz;
                else
                    return InstrumentViewInterface.UnitsEnum.s;
            }
        }

        /// <summary>
        /// Fixed limits of -100 to 100 that the view may offer for the N dB down value; this class
        /// does not clamp NdBDownIndicatorValue to them.
        /// </summary>
        public double NdBDownMin
        {
            get { return -100.0; }
        }

        public double NdBDownMax
        {
            get { return 100.0; }
        }

        /// <summary>
        /// Returns the internal array itself through array covariance from MarkerSetupMarker[] to
        /// iMarker[]; storing an element of another iMarker type into it throws
        /// ArrayTypeMismatchException.
        /// </summary>
        public InstrumentViewInterface.MarkerSetup.iMarker[] Markers
        {
            get
            {
                return _msm;
            }
        }

        /// <summary>
        /// State is kept per trace and keyed by the selected trace; changing it raises
        /// IndicatorsChanged so the indicator is shown or hidden.
        /// </summary>
        public bool NdBDownIndicatorEnabled
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerNdbDownState(_selectedTrace);
            }
            set
            {
                _data.Setup.MarkerSettings.MarkerNdbDownState(_selectedTrace, value);
                
                //Throw event
                EventHandlers.OnIndicatorsChanged();
            }
        }

        public double NdBDownIndicatorValue
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerNdbDownValue(_selectedTrace);
            }
            set
            {
                _data.Setup.MarkerSettings.MarkerNdbDownValue(_selectedTrace, value);

                //Throw event
                EventHandlers.OnIndicatorsChanged();
            }
        }

        /// <summary>
        /// Each peak method builds a new SaMarkerPeakSearchWrapper and calls
        /// CreateMarkerPeakSearchers with the dataset before searching, then calls
        /// _data.OnPropertyChanged and raises view events. Here every marker moves, so
        /// AllMarkersChanged is raised, and IndicatorsChanged follows whenever the N dB down
        /// indicator is enabled, with no marker 0 check.
        /// </summary>
        public void SetMarkersToPeak()
        {
            SaMarkerPeakSearchWrapper mps = new SaMarkerPeakSearchWrapper();
            mps.CreateMarkerPeakSearchers(_data);
            mps.AllMarkersToPeak((int)_selectedTrace);
            _data.OnPropertyChanged();
            EventHandlers.OnAllMarkersChanged();
            if (NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }

        /// <summary>
        /// Moves one marker to the next peak on the selected trace; only MarkerChanged for that
        /// number is raised, plus IndicatorsChanged when it is marker 0 and the indicator is
        /// enabled.
        /// </summary>
        public void SetMarkerToNextPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper mps = new SaMarkerPeakSearchWrapper();
            mps.CreateMarkerPeakSearchers(_data);
            mps.MoveMarkerToNextPeak(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();
            
            //Throw event to update marker position
            EventHandlers.OnMarkerChanged(MarkerNumber);

            //If first marker we are also moving the min carrier offset position indicator
            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }

        /// <summary>
        /// Same sequence as SetMarkerToNextPeak, using SetMarkerToPeak on the searcher.
        /// </summary>
        public void SetMarkerToMaxPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper mps = new SaMarkerPeakSearchWrapper();
            mps.CreateMarkerPeakSearchers(_data);
            mps.SetMarkerToPeak(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();

            //Throw event to update marker position
            EventHandlers.OnMarkerChanged(MarkerNumber);

            //If first marker we are also moving the min carrier offset position indicator
            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }

        /// <summary>
        /// Same sequence again, using SetMarkerToMinimum on the searcher.
        /// </summary>
        public void SetMarkerToMinPeak(uint MarkerNumber)
        {
            SaMarkerPeakSearchWrapper mps = new SaMarkerPeakSearchWrapper();
            mps.CreateMarkerPeakSearchers(_data);
            mps.SetMarkerToMinimum(MarkerNumber, (int)_selectedTrace);
            _data.OnPropertyChanged();

            //Throw event to update marker position
            EventHandlers.OnMarkerChanged(MarkerNumber);

            //If first marker we are also moving the min carrier offset position indicator
            if (MarkerNumber == 0 && NdBDownIndicatorEnabled)
                EventHandlers.OnIndicatorsChanged();
        }
    }
}
