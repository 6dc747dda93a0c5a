/*
 * Gives managed callers the native power-meter setup values through methods that read or write
 * through refSetup on each call. Enum values cross between native and managed types by a plain
 * cast on their number. Scale-step counts are unwrapped with refInt. Only the forwarded and
 * reflected power units can be written; every other accessor only reads.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

public unsafe class PmSetupWrapper
{
    private Osl.SA.PmSetup* refSetup;

    public SaAmplitudeSettingsWrapper AmplitudeSettings;
    public SaLineSettingsWrapper LineSettings;
    public SaSweepSettingsWrapper SweepSettings;
    public SaFrequencySettingsWrapper FrequencySettings;
    public SaBandwidthSettingsWrapper BandwidthSettings;
    public SaTraceSettingsWrapper TraceSettings;
    public SaMeasurementSettingsWrapper MeasurementSettings;
    public SaMarkerSettingsWrapper MarkerSettings;

    public void ForwardedPowerUnit(ManagedPmFwdPowerUnit newval)
    {
        // The cast makes no range check, so a managed value is stored as whichever native enum
        // member has the same number.
        refSetup->refForwardedPowerUnit((Osl.PmFwdPowerUnit.Type)newval);
    } // ForwardedPowerUnit

    public ManagedPmFwdPowerUnit ForwardedPowerUnit()
    {
        return (ManagedPmFwdPowerUnit)refSetup->refForwardedPowerUnit();
    } // ForwardedPowerUnit

    public uint ForwardedScaleSteps()
    {
        // refInt unwraps the native step counter into a plain uint.
        return refSetup->refForwardedScaleSteps().refInt();
    } // ForwardedScaleSteps

    public ManagedPmFwdMeasMode ForwardedMeasMode()
    {
        return (ManagedPmFwdMeasMode)refSetup->refForwardedMeasMode();
    } // ForwardedMeasMode

    public void ReflectedPowerUnit(ManagedPmRflPowerUnit newval)
    {
        refSetup->refReflectedPowerUnit((Osl.PmRflPowerUnit.Type)newval);
    } // ReflectedPowerUnit

    public ManagedPmRflPowerUnit ReflectedPowerUnit()
    {
        return (ManagedPmRflPowerUnit)refSetup->refReflectedPowerUnit();
    } // ReflectedPowerUnit

    public uint ReflectedScaleSteps()
    {
        return refSetup->refReflectedScaleSteps().refInt();
    } // ReflectedScaleSteps

    public ManagedPmDisplayMode DisplayMode()
    {
        return (ManagedPmDisplayMode)refSetup->refPmDisplayMode();
    } // DisplayMode

    public ManagedPmMeasMode MeasMode()
    {
        return (ManagedPmMeasMode)refSetup->refPmMeasMode();
    } // MeasMode

    public ManagedPmMeasTime MeasurementTime()
    {
        return (ManagedPmMeasTime)refSetup->refMeasurementTime();
    } // MeasurementTime

    public ManagedPmStandard Standard()
    {
        return (ManagedPmStandard)refSetup->refStandard();
    } // Standard

    public ManagedPmTrcAlgorithm TrcAlgorithm()
    {
        return (ManagedPmTrcAlgorithm)refSetup->refTrcAlgorithm();
    } // TrcAlgorithm



    public ManagedPmTriggerMode TriggerMode()
    {
        return (ManagedPmTriggerMode)refSetup->refTriggerMode();
    } // TriggerMode

} // PmSetupWrapper
