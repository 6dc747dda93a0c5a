/*
 * Exposes the selected trace's display line as a horizontal, movable marker with the fixed label
 * "L" and no cross lines. Its Position reads and writes the line level stored in the dataset
 * setup. When the amplitude axis is linear, the value is passed through a level converter. Every
 * write raises the display-lines-changed event.
 */
using System;
using System.Text;
using InstrumentViewInterface;
using NorviRio.Helpers;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode.Data.Spectrum
{
    internal class DisplayLine : iMarker
    {
        private SaDatasetWrapper _data;
        /// <summary>
        /// Trace index captured once in the constructor; a later change of the selected trace in
        /// the setup is not seen by this instance.
        /// </summary>
        private uint _selectedTrace;

        public DisplayLine(ref SaDatasetWrapper data)
        {
            _data = data; 
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        public string Label
        {
            get { return "L"; }
        }

        public MarkerType Type
        {
            get { return MarkerType.DisplayLine; }
        }

        public LineOrientation Orientation
        {
            get { return LineOrientation.Horizontal; }
        }

        public bool Movable
        {
            get { return true; }
        }

        public bool ShowCrossLines
        {
            get { return false; }
        }

        public double Position
        {
            get 
            {
                
                // A linear axis is shown in percent, so the stored level is converted from dBm to
                // percent using the RF impedance, the trace's reference level and its amplitude
                // unit; on any other scale it is returned as stored.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    var _lineLevelUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));

                    var _labelConverter = new LevelConverterWrapper(UnitsEnum.dBm, UnitsEnum.Percent, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), _lineLevelUnit);

                    return _labelConverter.Convert(_data.Setup.LineSettings.DisplayLinePosition(_selectedTrace));
                }

                return _data.Setup.LineSettings.DisplayLinePosition(_selectedTrace); 
            }
            set
            {
                // Mirror of the getter: on a linear axis a percent value is converted back to dBm
                // before it is stored, so the setup always holds the level in the converter's dBm
                // form.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    var _lineLevelUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));

                    var _labelConverter = new LevelConverterWrapper(UnitsEnum.Percent, UnitsEnum.dBm, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), _lineLevelUnit);
                    _data.Setup.LineSettings.DisplayLinePosition(_selectedTrace, _labelConverter.Convert(value));
                }
                else
                    _data.Setup.LineSettings.DisplayLinePosition(_selectedTrace, value); 

                // Raised after either branch so display-line listeners redraw.
                EventHandlers.OnDisplayLinesChanged(); 
            }
        }

    }
}
