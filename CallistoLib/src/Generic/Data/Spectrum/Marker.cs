/*
 * Adapts one numbered marker from the spectrum marker settings to the view's marker interface. The
 * trace index and the marker index are fixed at construction. Label and Type are worked out from
 * the marker's current type on each read. Position uses time when the trace's span is zero and
 * frequency otherwise. Writing Position raises MarkerChanged, and for marker 0 it also raises
 * IndicatorsChanged.
 */
using System;
using InstrumentViewInterface;
using EventHandlers = NorviRio.EventHandlers;

namespace CallistoLib.Generic.Data.Spectrum {
    class Marker : iMarker {

        private SaMarkerSettingsWrapper _markerSettings;
        private SaFrequencySettingsWrapper _frequencySettings;
        private uint _selectedTrace;
        private uint _markerIndex;
        
        public Marker(uint selectedTrace, uint markerIndex, ref SaMarkerSettingsWrapper markerSettings, ref SaFrequencySettingsWrapper frequencySettings) {

            _markerSettings = markerSettings;
            _frequencySettings = frequencySettings;

            _selectedTrace = selectedTrace;
            _markerIndex = markerIndex;
        }

        public string Label {
            get {
                    string result = String.Empty;

                    switch (_markerSettings.MarkerType(_markerIndex)) {
                        // The label number is one-based: index 0 as Main gives "M1", and index 2
                        // as Delta gives "D3".
                        case Instr_GenWrapper.MarkerType.Main: result = string.Format("M{0}", _markerIndex + 1); break;
                        case Instr_GenWrapper.MarkerType.Delta: result = string.Format("D{0}", _markerIndex + 1); break;
                        // Any type other than Main or Delta throws, here and in Type alike, so
                        // such a marker cannot be labelled.
                        default: throw new System.IndexOutOfRangeException("Invalid marker type");
                    }
                    return result;
            }
        }

        public MarkerType Type {
            get {
                switch (_markerSettings.MarkerType(_markerIndex)) {
                    case Instr_GenWrapper.MarkerType.Delta:  return InstrumentViewInterface.MarkerType.DeltaMarker;
                    case Instr_GenWrapper.MarkerType.Main: return InstrumentViewInterface.MarkerType.Marker;
                    default: throw new System.IndexOutOfRangeException("Invalid marker type");
                }
            }
        }

        public LineOrientation Orientation {
            get { return LineOrientation.Vertical; }
        }

        public bool Movable {
            get { return true; }
        }

        public bool ShowCrossLines {
            get { return true; }
        }

        public double Position {
            get {
                // A span of 0 means the axis is time, so the absolute time position is used; any
                // other span uses the absolute frequency.
                if (_frequencySettings.Span(_selectedTrace) != 0) {
                    return _markerSettings.MarkerFrequencyAbsPosition(_markerIndex);
                }
                else {
                    return _markerSettings.MarkerTimeAbsPosition(_markerIndex);
                }
            }

            set {
                if (_frequencySettings.Span(_selectedTrace) != 0) {
                    _markerSettings.MarkerFrequencyAbsPosition(_markerIndex, value);
                }
                else {
                    _markerSettings.MarkerTimeAbsPosition(_markerIndex, value);
                }
                // The view redraws only this marker; the index is the zero-based one, not the
                // label number.
                EventHandlers.OnMarkerChanged(_markerIndex);

                // Only marker 0 drives the indicators, matching the peak commands in MarkerSetup.
                if (_markerIndex == 0) {
                    EventHandlers.OnIndicatorsChanged();
                }
            }
        }
    }
}
