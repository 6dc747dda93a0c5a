/*
 * Presents one spectrum marker slot as a movable vertical line with cross lines, whose label, type
 * and position come from the marker and frequency settings wrappers passed to the constructor.
 * Position switches between absolute frequency and absolute time by whether the given trace's span
 * is zero. Setting it raises MarkerChanged, plus an indicator refresh for marker 0.
 */
using System;
using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio.Generic.Data.Spectrum
{
    internal class Marker : iMarker
    {
        SaMarkerSettingsWrapper _markerSettings;
        SaFrequencySettingsWrapper _frequencySettings;
        uint _selectedTrace;
        uint _markerIndex;

        /// <summary>
        /// The trace and marker index are fixed for the object's lifetime; each property reads the
        /// wrappers again on every access.
        /// </summary>
        public Marker(uint selectedTrace, uint markerIndex, ref SaMarkerSettingsWrapper markerSettings, ref SaFrequencySettingsWrapper frequencySettings)
        {
            _markerSettings = markerSettings;
            _frequencySettings = frequencySettings;
            _selectedTrace = selectedTrace;
            _markerIndex = markerIndex;
        }

        public string Label
        {
            get 
            { 
                string ret = string.Empty;
                // Same labelling as the full-spectrum marker: index 0 of type Main gives "M1", and
                // unknown types throw.
                switch (_markerSettings.MarkerType(_markerIndex))
                {
                    case Instr_GenWrapper.MarkerType.Main:
                        ret = string.Format("M{0}", _markerIndex + 1);
                        break;
                    case Instr_GenWrapper.MarkerType.Delta:
                        ret = string.Format("D{0}", _markerIndex + 1);
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid marker type");
                }

                return ret;
            }
        }

        public MarkerType Type
        {
            get
            {
                // Translates the instrument marker type into the view's MarkerType; a type that is
                // neither Delta nor Main throws rather than guessing.
                switch (_markerSettings.MarkerType(_markerIndex))
                {
                    case Instr_GenWrapper.MarkerType.Delta:
                        return MarkerType.DeltaMarker;
                    case Instr_GenWrapper.MarkerType.Main:
                        return MarkerType.Marker;
                    default:
                        throw new IndexOutOfRangeException("Invalid marker type");
                }
            }

        }

        public LineOrientation Orientation
        {
            get { return LineOrientation.Vertical; }
        }

        public bool Movable
        {
            get { return true; }
        }

        public bool ShowCrossLines
        {
            get { return true; }
        }

        public double Position
        {
            get
            {
                // A zero span means the axis is time, so the time position is used; any other span
                // uses frequency.
                if (_frequencySettings.Span(_selectedTrace) != 0)
                    return _markerSettings.MarkerFrequencyAbsPosition(_markerIndex);
                else
                    return _markerSettings.MarkerTimeAbsPosition(_markerIndex);
            }
            set
            {
                if (_frequencySettings.Span(_selectedTrace) != 0)
                {
                    _markerSettings.MarkerFrequencyAbsPosition(_markerIndex, value);
                }
                else
                {
                    _markerSettings.MarkerTimeAbsPosition(_markerIndex, value);
                }

                // Raised after the write so listeners read the new position. Only marker 0 also
                // refreshes indicators, since the n dB down indicator is stored on it.
                EventHandlers.OnMarkerChanged(_markerIndex);

                // update NdB Down indicator
                if (_markerIndex == 0)
                {
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }
    }
}
