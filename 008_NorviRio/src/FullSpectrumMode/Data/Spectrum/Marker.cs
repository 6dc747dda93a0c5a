/*
 * Presents one dataset marker, chosen by its index, as a vertical, movable marker with cross
 * lines. Label and Type are read live from the marker settings on every access. Position switches
 * between the frequency and the time position depending on whether the selected trace has a
 * non-zero span. Writes notify marker listeners, and for the first marker also indicator
 * listeners.
 */
using System;
using InstrumentViewInterface;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    internal class Marker : iMarker
    {
        private SaDatasetWrapper _data;
        private uint _selectedTrace;
        /// <summary>
        /// Zero-based index into the marker settings; the label shows it plus one.
        /// </summary>
        private uint _markerIndex;

        public Marker(ref SaDatasetWrapper data, uint markerIndex) 
        {
            _data = data; 
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
            _markerIndex = markerIndex;
        }

        public string Label 
        {
            get
            {
                // Example: index 0 of a normal marker gives "M1", index 2 of a difference marker
                // gives "D3"; any other marker type throws IndexOutOfRangeException, as Type does.
                switch (_data.Setup.MarkerSettings.MarkerType(_markerIndex))
                {
                    case Instr_GenWrapper.MarkerType.MarkerNormal:
                        return string.Format("M{0}", _markerIndex + 1);
                    case Instr_GenWrapper.MarkerType.MarkerDifference:
                        return string.Format("D{0}", _markerIndex + 1);
                    default:
                        throw new System.IndexOutOfRangeException("Invalid marker type");
                }
            }
        }

        public MarkerType Type 
        {
            get
            {
                switch (_data.Setup.MarkerSettings.MarkerType(_markerIndex))
                {
                    case Instr_GenWrapper.MarkerType.MarkerDifference:
                        return MarkerType.Difference;
                    case Instr_GenWrapper.MarkerType.MarkerNormal:
                        return MarkerType.Normal;
                    default:
                        throw new System.IndexOutOfRangeException("Invalid marker type");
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
                // A span of zero means a zero-span sweep over time, so the marker position is a
                // time rather than a frequency; the setter uses the same test so reads and writes
                // hit the same setting.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    return _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerIndex); 
                else
                    return _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerIndex); 
            }
            set
            {
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                    _data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(_markerIndex, value); 
                else
                    _data.Setup.MarkerSettings.MarkerTimeAbsPosition(_markerIndex, value); 

                // Listeners receive the index so they can refresh just this marker.
                EventHandlers.OnMarkerChanged(_markerIndex);

                if (_markerIndex == 0) // first marker
                    EventHandlers.OnIndicatorsChanged(); 
            }
        }

    }
}
