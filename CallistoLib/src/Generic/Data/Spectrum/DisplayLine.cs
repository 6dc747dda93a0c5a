/*
 * Presents the display line as a movable horizontal marker on the amplitude axis. Position reads
 * and writes the line setting for the trace that is currently selected, and it looks this trace up
 * again on each access. On a log scale, the stored value is converted from dBm to dB when read and
 * from dB to dBm when written. The conversion uses the RF impedance, the trace's reference level
 * and its amplitude unit. On other scales the value passes through unchanged. Every write raises
 * DisplayLinesChanged.
 */
using System;
using System.Text;
using InstrumentViewInterface;
using CallistoLib.Helpers;
using EventHandlers = NorviRio.EventHandlers;

namespace CallistoLib.Generic.Data.Spectrum {
    class DisplayLine : iMarker {

        private SaAmplitudeSettingsWrapper _amplitudeSettings;
        private SaLineSettingsWrapper _lineSettings;
        private SaTraceSettingsWrapper _traceSettings;

        public DisplayLine(ref SaAmplitudeSettingsWrapper amplitudeSettings, ref SaLineSettingsWrapper lineSettings, ref SaTraceSettingsWrapper traceSettings) {

            // Holds the three settings wrappers passed in and creates none of its own.
            _amplitudeSettings = amplitudeSettings;
            _lineSettings = lineSettings;
            _traceSettings = traceSettings;
        }

        public string Label {
            get { return "L"; }
        }

        public MarkerType Type {
            get { return MarkerType.DisplayLine; }
        }

        public LineOrientation Orientation {
            get { return LineOrientation.Horizontal; }
        }

        public bool Movable {
            get { return true; }
        }

        public bool ShowCrossLines {
            get { return false; }
        }

        public double Position {
            get {
                // Read on every access, unlike Marker and MarkerSetup, which fix the trace when
                // they are built.
                uint traceIndex = _traceSettings.SelectedTrace();
                
                if (_amplitudeSettings.ScaleType(traceIndex) == ScaleTypeEnum.Log) {
                    // The native amplitude unit is mapped to the interface enum and back to the
                    // general unit enum that the converter takes.
                    UnitsEnum unit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_amplitudeSettings.AmplitudeUnit(traceIndex)));
                    LevelConverterWrapper converter = new LevelConverterWrapper(UnitsEnum.dBm, UnitsEnum.dB, _amplitudeSettings.RfImpedance(), _amplitudeSettings.ReferenceLevel(traceIndex), unit);

                    return converter.Convert(_lineSettings.DisplayLinePosition(traceIndex));
                }
                else {
                    return _lineSettings.DisplayLinePosition(traceIndex);
                }
            }
            set {
                uint traceIndex = _traceSettings.SelectedTrace();
                
                if (_amplitudeSettings.ScaleType(traceIndex) == ScaleTypeEnum.Log) {
                    UnitsEnum unit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_amplitudeSettings.AmplitudeUnit(traceIndex)));
                    // Source and target units are swapped relative to the getter, so a value that
                    // is written and then read returns through the inverse conversion.
                    LevelConverterWrapper converter = new LevelConverterWrapper(UnitsEnum.dB, UnitsEnum.dBm, _amplitudeSettings.RfImpedance(), _amplitudeSettings.ReferenceLevel(traceIndex), unit);

                    _lineSettings.DisplayLinePosition(traceIndex, converter.Convert(value));
                }
                else {
                    _lineSettings.DisplayLinePosition(traceIndex, value);
                }
                // Raised for both scale types after the value is stored.
                EventHandlers.OnDisplayLinesChanged();
            }
        }
    }
}
