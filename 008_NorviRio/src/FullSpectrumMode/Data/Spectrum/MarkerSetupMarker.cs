/*
 * Exposes one marker index of the dataset's marker settings through the iMarker interface, passing
 * every read and write straight to MarkerSettings for that index. Only the index and the trace
 * selected at construction are kept locally. Changing Enabled or Value raises MarkerChanged, and
 * for marker 0 also refreshes indicators. The LimitSearch setter also keeps the dataset's global
 * search-ranges flag on exactly when at least one scanned marker uses a search range.
 */
using InstrumentViewInterface;
using InstrumentViewInterface.MarkerSetup;
using System;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    class MarkerSetupMarker : iMarker
    {
        private SaDatasetWrapper _data;
        /// <summary>
        /// Captured once at construction, so the zero-span test in Value uses the trace selected
        /// when this wrapper was made.
        /// </summary>
        private uint             _selectedTrace;
        /// <summary>
        /// Zero-based index; Label displays it plus one.
        /// </summary>
        private uint             _markerNumber;

        public MarkerSetupMarker(ref SaDatasetWrapper data, uint markerNumber)
        {
            _data          = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
            _markerNumber  = markerNumber;
        }

        /// <summary>
        /// The label is a type prefix plus the one-based index, e.g. index 2 gives "M3" for a
        /// normal marker or "D3" for a delta marker; any other marker type throws
        /// IndexOutOfRangeException.
        /// </summary>
        public string Label
        {
            get
            {
                string str = string.Empty;

                switch (_data.Setup.MarkerSettings.MarkerType(_markerNumber))
                {
                    case Instr_GenWrapper.MarkerType.Normal:
                        str = string.Format("M{0}", _markerNumber + 1);
                        break;
                    case Instr_GenWrapper.MarkerType.Delta:
                        str = string.Format("D{0}", _markerNumber + 1);
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid marker type");
                }

                return str;
            }
        }
        public uint Number
        {
            get { return _markerNumber; }
        }
        /// <summary>
        /// Explicit interface implementations like this one are reachable only through an iMarker
        /// reference.
        /// </summary>
        bool iMarker.Enabled
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber);
            }
            set
            {
                _data.Setup.MarkerSettings.MarkerEnabled(_markerNumber, value);

                // Update the instrument's peak searchers.
                EventHandlers.OnMarkerChanged(_markerNumber);

                if (_markerNumber == 0)
                {
                    // Update indicators since NDB could have been moved.
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }
        /// <summary>
        /// Switching between Delta and Normal also changes the Label prefix between D and M; this
        /// setter raises no event.
        /// </summary>
        bool iMarker.IsDeltaMarker
        {
            get
            {
                return _data.Setup.MarkerSettings.MarkerType(_markerNumber) == Instr_GenWrapper.MarkerType.Delta;
            }
            set
            {
                if (value)
                {
                    _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.Delta);
                }
                else
                {
                    _data.Setup.MarkerSettings.MarkerType(_markerNumber, Instr_GenWrapper.MarkerType.Normal);
                }
            }
        }
        /// <summary>
        /// The unit depends on the span: with zero span the value is a time position, otherwise an
        /// absolute frequency, matching XUnit in MarkerSetup.
        /// </summary>
        double iMarker.Value
        {
            get
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                {
                    // Zero Span shows amplitude vs time.
                    return _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber);
                }
                else
                {
                    return _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber);
                }
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) == 0)
                {
                    // Zero Span shows amplitude vs time.
                    _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerNumber, value);
                }
                else
                {
                    _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerNumber, value);
                }

                // Update the instrument's peak searchers.
                EventHandlers.OnMarkerChanged(_markerNumber);

                if (_markerNumber == 0)
                {
                    // Update indicators since NDB could have been moved.
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }
        /// <summary>
        /// Stored range types with no matching case are reported as AllTrace.
        /// </summary>
        SearchRange iMarker.LimitSearch
        {
            get
            {
                switch (_data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber))
                {
                    case Instr_SpecWrapper.MarkerSearchRangeType.AllTrace:
                        return SearchRange.AllTrace;
                    case Instr_SpecWrapper.MarkerSearchRangeType.SearchRange1:
                        return SearchRange.SearchRange1;
                    case Instr_SpecWrapper.MarkerSearchRangeType.SearchRange2:
                        return SearchRange.SearchRange2;
                    default:
                        return SearchRange.AllTrace;
                }
            }
            // Unrecognised values are stored as AllTrace, so the stored type always maps back to
            // one of the three cases.
            set
            {
                switch (value)
                {
                    case SearchRange.AllTrace:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.AllTrace);
                        break;
                    case SearchRange.SearchRange1:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.SearchRange1);
                        break;
                    case SearchRange.SearchRange2:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.SearchRange2);
                        break;
                    default:
                        _data.Setup.MarkerSettings.MarkerActiveSearchRange(_markerNumber, Instr_SpecWrapper.MarkerSearchRangeType.AllTrace);
                        break;
                }

                // Choosing a specific range while ranges are already enabled needs no change to
                // the global flag.
                if (value != SearchRange.AllTrace && _data.Setup.MarkerSettings.SearchRangesEnabled())
                {
                    return;
                }

                // If none of the markers are using a search range then turn off search ranges.
                for (uint i = 0; i < 6; i++)
                {
                    // Markers 0 through 5 are scanned. The first one using a search range turns
                    // ranges on, if they are off, and ends the scan. For example, setting marker 1
                    // to SearchRange1 while ranges are off finds marker 1 here, enables ranges and
                    // refreshes indicators.
                    if (_data.Setup.MarkerSettings.MarkerActiveSearchRange(i) != Instr_SpecWrapper.MarkerSearchRangeType.AllTrace)
                    {
                        if (!_data.Setup.MarkerSettings.SearchRangesEnabled())
                        {
                            _data.Setup.MarkerSettings.SearchRangesEnabled(true);
                            EventHandlers.OnIndicatorsChanged();
                        }
                        return;
                    }
                }
                // Reached only when no scanned marker uses a range. For example, returning the
                // last such marker to AllTrace turns the flag off and refreshes indicators.
                if (_data.Setup.MarkerSettings.SearchRangesEnabled())
                {
                    _data.Setup.MarkerSettings.SearchRangesEnabled(false);
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }
    }
}
