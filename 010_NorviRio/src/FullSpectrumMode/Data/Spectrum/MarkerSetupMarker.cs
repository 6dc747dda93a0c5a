/*
 * Exposes one marker of the dataset's marker settings to the view as an iMarker with a fixed
 * index. Reads and writes go straight to _data.Setup.MarkerSettings, and positions are in time
 * when the selected trace's span is exactly 0.0 and in frequency otherwise. Setting Enabled or
 * Value raises MarkerChanged for this index, and marker 0 also raises IndicatorsChanged. Setting
 * LimitSearch also keeps the global search-range flag in step with the search ranges of the
 * markers.
 */
using System;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class MarkerSetupMarker : InstrumentViewInterface.MarkerSetup.iMarker
    {
        private SaDatasetWrapper _data;
        private uint _markerNumber;
        /// <summary>
        /// Read once in the constructor and used only for the span check in Value.
        /// </summary>
        private uint _selectedTrace = 0;

        public MarkerSetupMarker(ref SaDatasetWrapper data, uint markerNumber)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
            _markerNumber = markerNumber;
        }

        /// <summary>
        /// Labels are 1-based: index 0 of normal type gives "M1" and index 2 of delta type gives
        /// "D3"; any other marker type throws IndexOutOfRangeException.
        /// </summary>
        public string Label
        {
            get 
            {
                string label = string.Empty;
                switch (_data.Setup.MarkerSettings.MarkerType(_markerNumber))
                {
                    case Instr_GenWrapper.MarkerType.normal:
                        label = string.Format("M{0}", _markerNumber + 1);
                        break;
                    case Instr_GenWrapper.MarkerType.delta:
                        label = string.Format("D{0}", _markerNumber + 1);
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid marker type");
                }
                return label; 
            }
        }

        public uint Number
        {
            get { return _markerNumber; }
        }

        /// <summary>
        /// Explicit implementation, so Enabled, IsDeltaMarker, Value and LimitSearch are reachable
        /// only through an iMarker reference.
        /// </summary>
        bool InstrumentViewInterface.MarkerSetup.iMarker.Enabled
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber);
            }
            set
            {
                _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber, value);
                
                //Throw event to update marker
                EventHandlers.OnMarkerChanged(_markerNumber);

                //If first marker we are also moving the min carrier offset position indicator
                if(_markerNumber == 0)
                    EventHandlers.OnIndicatorsChanged();
            }
        }

        /// <summary>
        /// The setter writes delta or normal type but raises no event, unlike Enabled and Value.
        /// </summary>
        bool InstrumentViewInterface.MarkerSetup.iMarker.IsDeltaMarker
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerType(_markerNumber) == Instr_GenWrapper.MarkerType.delta;
            }
            set
            {
                if (value == true)
                {
                    _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.delta);
                }
                else
                {
                    _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.normal);
                }
            }
        }

        /// <summary>
        /// The getter and setter make the same span test, so while the span is unchanged a written
        /// value is read back from the same store; a span of 0.0 sends it to MarkerTimeAbsPosition.
        /// </summary>
        double InstrumentViewInterface.MarkerSetup.iMarker.Value
        {
            get
            {
                //If span is 0Hz, we are doing zero-span meas
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                    return _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber);
                else
                    return _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber);
            }
            set
            {
                //If span is 0Hz, we are doing zero-span meas
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                    _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber, value);
                else
                    _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber, value);

                //Throw event to update marker
                EventHandlers.OnMarkerChanged(_markerNumber);

                //If first marker we are also moving the min carrier offset position indicator
                if(_markerNumber == 0)
                    EventHandlers.OnIndicatorsChanged();
            }    
        }

        /// <summary>
        /// Unknown settings values read back as Unlimited and unknown view values are stored as
        /// unlimited, so only the three known cases map one to one.
        /// </summary>
        InstrumentViewInterface.SearchRange InstrumentViewInterface.MarkerSetup.iMarker.LimitSearch
        {
            get
            {
                switch (_data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber))
                {
                    case Instr_SpecWrapper.MarkerSearchRangeType.unlimited:
                        return InstrumentViewInterface.SearchRange.Unlimited;
                    case Instr_SpecWrapper.MarkerSearchRangeType.searchRange1:
                        return InstrumentViewInterface.SearchRange.SearchRange1;
                    case Instr_SpecWrapper.MarkerSearchRangeType.searchRange2:
                        return InstrumentViewInterface.SearchRange.SearchRange2;
                    default:
                        return InstrumentViewInterface.SearchRange.Unlimited;
                }
            }
            set
            {
                // Set marker limit search
                switch (value)
                {
                    case InstrumentViewInterface.SearchRange.Unlimited:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.unlimited);
                        break;
                    case InstrumentViewInterface.SearchRange.SearchRange1:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.searchRange1);
                        break;
                    case InstrumentViewInterface.SearchRange.SearchRange2:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.searchRange2);
                        break;
                    default:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.unlimited);
                        break;
                }

                // Search range is enabled if some marker have limit search
                if ((value != InstrumentViewInterface.SearchRange.Unlimited && _data.Setup.MarkerSettings.SearchRangesEnabled() == true))
                    return;

                // Reached when the new value is Unlimited or the flag was off. Scans marker
                // indices 0 to 5, and the first one with a limited range turns the flag on if
                // needed and ends the setter; for example, setting marker 1 to Unlimited while
                // marker 3 uses searchRange2 leaves the flag on.
                for (uint i = 0; i < 6; ++i)
                {
                    if (_data.Setup.MarkerSettings.MarkerActiveSearchRange(i) != Instr_SpecWrapper.MarkerSearchRangeType.unlimited)
                    {
                        if (_data.Setup.MarkerSettings.SearchRangesEnabled() == false)
                        {
                            _data.Setup.MarkerSettings.SearchRangesEnabled(true);
                            EventHandlers.OnIndicatorsChanged();
                        }
                        return;
                    }
                }
                // No scanned marker has a limited range, so the flag is cleared; IndicatorsChanged
                // is raised only when the flag actually changes.
                if (_data.Setup.MarkerSettings.SearchRangesEnabled() == true)
                {
                    _data.Setup.MarkerSettings.SearchRangesEnabled(false);
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }
    }
}
