/*
 * Presents the display line of the currently selected trace as a movable horizontal marker
 * labelled "L". The position is stored per trace in the line settings. On a linear amplitude
 * scale, reads convert the stored value from dBm to Watt and writes convert back, using the RF
 * impedance, the trace's reference level and its amplitude unit.
 */
using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio.Generic.Data.Spectrum
{
  class DisplayLine : iMarker
  {
    private SaAmplitudeSettingsWrapper _amplitudeSettings;
    private SaLineSettingsWrapper      _lineSettings;
    private SaTraceSettingsWrapper     _traceSettings;

    public DisplayLine(ref SaAmplitudeSettingsWrapper amplitudeSettings, ref SaLineSettingsWrapper lineSettings,  ref SaTraceSettingsWrapper traceSettings)
    {
      _amplitudeSettings  = amplitudeSettings;
      _lineSettings       = lineSettings;
      _traceSettings      = traceSettings;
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
        // The selected trace is looked up on each access, so the position always follows whichever
        // trace is selected at that moment.
        uint selectedTrace = _traceSettings.SelectedTrace();
        if(_amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.Lin)
        {
          // The amplitude unit is mapped to the interface enum and back to the native enum before
          // it is handed to the converter.
          UnitsEnum unit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_amplitudeSettings.AmplitudeUnit(selectedTrace)));
          LevelConverterWrapper levelConverter = new LevelConverterWrapper(UnitsEnum.dBm, UnitsEnum.Watt, _amplitudeSettings.RfImpedance(), _amplitudeSettings.ReferenceLevel(selectedTrace), unit);
          return levelConverter.Convert(_lineSettings.DisplayLinePosition(selectedTrace));
        }
        return _lineSettings.DisplayLinePosition(selectedTrace);
      }
      set
      {
        uint selectedTrace = _traceSettings.SelectedTrace();
        if(_amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.Lin)
        {
          UnitsEnum unit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_amplitudeSettings.AmplitudeUnit(selectedTrace)));
          LevelConverterWrapper levelConverter = new LevelConverterWrapper(UnitsEnum.Watt, UnitsEnum.dBm, _amplitudeSettings.RfImpedance(), _amplitudeSettings.ReferenceLevel(selectedTrace), unit);
          _lineSettings.DisplayLinePosition(selectedTrace, levelConverter.Convert(value));
        }
        else
        {
          _lineSettings.DisplayLinePosition(selectedTrace, value);
        }
        // Raised after both branches, so listeners learn of any move whatever the scale type.
        EventHandlers.OnDisplayLinesChanged();
      }
    }
  }
}
