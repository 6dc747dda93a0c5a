// Members of the power meter setup wrapper (005_System copy) that it calls and that no copy of it holds:
// the constructor (as in the Jaldevel copy) and the display mode.
using NativeCore;

public unsafe partial class PmSetupWrapper
{
    public PmSetupWrapper(Osl.SA.PmSetup* setup)
    {
        refSetup = setup;
        FrequencySettings = new SaFrequencySettingsWrapper(Osl.eDIF.chc(setup));
        AmplitudeSettings = new SaAmplitudeSettingsWrapper(Osl.eDIF.cgz(setup));
        BandwidthSettings = new SaBandwidthSettingsWrapper(Osl.eDIF.chd(setup));
        SweepSettings = new SaSweepSettingsWrapper(Osl.eDIF.chb(setup));
        TraceSettings = new SaTraceSettingsWrapper(Osl.eDIF.che(setup));
        LineSettings = new SaLineSettingsWrapper(Osl.eDIF.cha(setup));
        MeasurementSettings = new SaMeasurementSettingsWrapper(Osl.eDIF.chf(setup));
        MarkerSettings = new SaMarkerSettingsWrapper(Osl.eDIF.chg(setup));
    }

    public ManagedPmDisplayMode DisplayMode() { return (ManagedPmDisplayMode)refSetup->displayMode; }
}

/// <summary>Power unit of a power meter setup; numbered as ManagedPmFwdPowerUnit, which the
/// wrappers cast it to.</summary>
public enum ManagedPmPowerUnit { Power_dBm = 0, Power_Watt = 1, Power_dB = 2 }
