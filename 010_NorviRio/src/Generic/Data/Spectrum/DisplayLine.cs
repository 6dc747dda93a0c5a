/*
 * Presents the movable horizontal display line of the selected trace as a marker. Its fixed
 * properties report a label, the display-line type and horizontal orientation. Position reads and
 * writes the stored line level of whichever trace the trace settings currently select. It converts
 * through a level converter when that trace uses a linear scale, and a write raises the
 * display-lines changed event.
 */
using System;
using InstrumentViewInterface;
using NorviRio.Generic;
using NorviRio.Helpers;

namespace NorviRio.Generic.Data.Spectrum
{
    class DisplayLine:iMarker
    {
        /// <summary>
        /// The three settings wrappers are kept as given, so Position reads the current settings on
        /// each access rather than a snapshot.
        /// </summary>
        SaAmplitudeSettingsWrapper _amplitudeSettings;
        SaLineSettingsWrapper _lineSettings;
        SaTraceSettingsWrapper _traceSettings;

        public DisplayLine(ref SaAmplitudeSettingsWrapper amplitudeSettings, ref SaLineSettingsWrapper lineSettings, ref SaTraceSettingsWrapper traceSettings)
        {
            _amplitudeSettings = amplitudeSettings;
            _lineSettings = lineSettings;
            _traceSettings = traceSettings;
        }

        public string Label
        {
            get
            {
                return "L";    
            }
        }

        public InstrumentViewInterface.MarkerType Type
        {
            get
            {
                return InstrumentViewInterface.MarkerType.DISPLAY_LINE;
            }
        }

        public InstrumentViewInterface.LineOrientation Orientation
        {
            get
            {
                return InstrumentViewInterface.LineOrientation.HORIZONTAL;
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
                return false;
            }
        }

        public double Position
        {
            get
            {
                // The trace is looked up on every access, so the same object follows a change of
                // selected trace.
                uint trace = _traceSettings.SelectedTrace();
                if (_amplitudeSettings.ScaleType(trace) == ScaleTypeEnum.LIN)
                {
                    // The amplitude unit is turned into the interface unit and back into a native
                    // unit before it is handed to the converter.
                    UnitsEnum unit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_amplitudeSettings.AmplitudeUnit(trace)));
                    // In linear scale the stored position is converted from mW to dBFS, using the
                    // RF impedance and the trace's reference level, before it is returned.
                    LevelConverterWrapper conv = new LevelConverterWrapper(UnitsEnum.mW, UnitsEnum.dBFS, _amplitudeSettings.RfImpedance(), _amplitudeSettings.ReferenceLevel(trace), unit);

                    return conv.Convert(_lineSettings.DisplayLinePosition(trace));
                }
                else
                {
                    return _lineSettings.DisplayLinePosition(trace);
                }
            }

            set
            {
                uint trace = _traceSettings.SelectedTrace();
                if (_amplitudeSettings.ScaleType(trace) == ScaleTypeEnum.LIN)
                {
                    UnitsEnum unit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_amplitudeSettings.AmplitudeUnit(trace)));
                    // The setter builds the converter with the units swapped, dBFS to mW, so the
                    // value is stored in the unit the getter converts from.
                    LevelConverterWrapper conv = new LevelConverterWrapper(UnitsEnum.dBFS, UnitsEnum.mW, _amplitudeSettings.RfImpedance(), _amplitudeSettings.ReferenceLevel(trace), unit);
                    _lineSettings.DisplayLinePosition(trace, conv.Convert(value));    
                }
                else
                {
                    _lineSettings.DisplayLinePosition(trace, value);
                }
                
                // Raised in both scale branches, after the new position has been stored.
                EventHandlers.OnDisplayLinesChanged();
            }
        }
    }
}
