/*
 * Adapts one marker's settings to the view's drawable iMarker, reading type and position from the
 * marker settings wrapper and the span from the frequency settings wrapper. The selected trace and
 * marker index are fixed at construction. Position switches between frequency and time by whether
 * the span is nonzero, and setting it raises MarkerChanged, plus IndicatorsChanged for marker 0.
 */
using System;

namespace NorviRio.Generic.Data.Spectrum
{
    class Marker : InstrumentViewInterface.iMarker
    {
        private uint _markerIndex;
        private uint _selectedTrace = 0;
        private SaMarkerSettingsWrapper _markerSettings;
        private SaFrequencySettingsWrapper _frequencySettings;

        /// <summary>
        /// The ref parameters are only read and stored; the constructor assigns nothing through
        /// them.
        /// </summary>
        public Marker(uint selectedTrace, uint markerIndex, ref SaMarkerSettingsWrapper markerSettings, ref SaFrequencySettingsWrapper frequencySettings)
        {
            _markerSettings = markerSettings;
            _frequencySettings = frequencySettings;
            _selectedTrace = selectedTrace;
            _markerIndex = markerIndex;
        }

        /// <summary>
        /// Same 1-based labels as the setup marker: index 1 of normal type gives "M2", and an
        /// unknown type throws.
        /// </summary>
        public string Label
        {
            get
            {
                string label = string.Empty;
                switch (_markerSettings.MarkerType(_markerIndex))
                {
                    case Instr_GenWrapper.MarkerType.normal:
                        label = string.Format("M{0}", _markerIndex + 1);
                        break;
                    case Instr_GenWrapper.MarkerType.delta:
                        label = string.Format("D{0}", _markerIndex + 1);
                        break;
                    default:
                        throw new IndexOutOfRangeException("Invalid marker type");
                }
                return label;
            }
        }

        /// <summary>
        /// Maps delta to DeltaCursor and normal to NormalCursor; any other type throws
        /// IndexOutOfRangeException, as Label does.
        /// </summary>
        public InstrumentViewInterface.MarkerType Type
        {
            get
            {
                switch (_markerSettings.MarkerType(_markerIndex))
                {
                    case Instr_GenWrapper.MarkerType.delta:
                        return InstrumentViewInterface.MarkerType.DeltaCursor;
                    case Instr_GenWrapper.MarkerType.normal:
                        return InstrumentViewInterface.MarkerType.NormalCursor;
                    default:
                        throw new IndexOutOfRangeException("Invalid marker type");
                }
            }
        }

        /// <summary>
        /// Fixed whatever the marker type or span: Orientation is always Horizontal, and Movable
        /// and ShowCrossLines are always true.
        /// </summary>
        public InstrumentViewInterface.LineOrientation Orientation
        {
            get
            {
                return InstrumentViewInterface.LineOrientation.Horizontal;
            }
        }

        public bool Movable
        {
            get
            {
                return true;
            }
        }

        public bool ShowCrossLines
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A span of 0.0 on the selected trace selects time positions and any other span selects
        /// frequency positions; the getter and setter choose the same way.
        /// </summary>
        public double Position
        {
            get
            {
                if (_frequencySettings.Span(_selectedTrace) != 0.0)
                    return _markerSettings.MarkerFrequencyAbsPosition(_markerIndex);
                else
                    return _markerSettings.MarkerTimeAbsPosition(_markerIndex);
            }
            set
            {
                if (_frequencySettings.Span(_selectedTrace) != 0.0)
                    _markerSettings.MarkerFrequencyAbsPosition(_markerIndex, value);
                else
                    _markerSettings.MarkerTimeAbsPosition(_markerIndex, value);

                //Throw event to update markers
                EventHandlers.OnMarkerChanged(_markerIndex);

                //If first marker we are also moving the min carrier offset position indicator
                if(_markerIndex == 0)
                    EventHandlers.OnIndicatorsChanged();
            }
        }
    }
}
