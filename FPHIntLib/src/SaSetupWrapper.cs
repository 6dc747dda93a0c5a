/*
 * Wraps a native setup so that its eight settings groups are reachable as managed wrapper fields.
 * The constructor asks the native setup for each group once and wraps it. The limit-line methods
 * forward to the line-settings wrapper.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

using System.Runtime.InteropServices;

public unsafe class SaSetupWrapper
{
    private Osl.SA.SaSetup* refSetup;
    public SaFrequencySettingsWrapper FrequencySettings;
    public SaAmplitudeSettingsWrapper AmplitudeSettings;
    public SaBandwidthSettingsWrapper BandwidthSettings;
    public SaSweepSettingsWrapper SweepSettings;
    public SaTraceSettingsWrapper TraceSettings;
    public SaLineSettingsWrapper LineSettings;
    public SaMeasurementSettingsWrapper MeasurementSettings;
    public SaMarkerSettingsWrapper MarkerSettings;

    public SaSetupWrapper(Osl.SA.SaSetup* setup)
    {
        // The pointer is stored first because every following line reads a settings group through
        // it.
        refSetup = setup;
        FrequencySettings = new SaFrequencySettingsWrapper(refSetup->refFrequencySettings());
        AmplitudeSettings = new SaAmplitudeSettingsWrapper(refSetup->refAmplitudeSettings());
        BandwidthSettings = new SaBandwidthSettingsWrapper(refSetup->refBandwidthSettings());
        SweepSettings = new SaSweepSettingsWrapper(refSetup->refSweepSettings());
        TraceSettings = new SaTraceSettingsWrapper(refSetup->refTraceSettings());
        LineSettings = new SaLineSettingsWrapper(refSetup->refLineSettings());
        MeasurementSettings = new SaMeasurementSettingsWrapper(refSetup->refMeasurementSettings());
        MarkerSettings = new SaMarkerSettingsWrapper(refSetup->refMarkerSettings());
    } // SaSetupWrapper

    public LimitLineSettingWrapper GetLimitLine(uint i)
    {
        // Index i is passed unchecked to LineSettings; GetNrOfLimitLines gives the count to stay
        // below.
        return LineSettings.LimitLine(i);
    } // GetLimitLine

    public uint GetNrOfLimitLines()
    {
        return LineSettings.NumberOfLimitLines();
    } // GetNrOfLimitLines

    [return: MarshalAs(UnmanagedType.U1)]
    public bool LimitLinesEnabled()
    {
        return LineSettings.LimitLinesEnabled();
    } // LimitLinesEnabled

}
