/*
 * Wraps a native power-meter setup record reached through a raw pointer, casting its enum fields
 * to managed enums on read and writing unit fields through native setters that receive field
 * addresses. Every cast passes through the integer value, so managed and native enums are assumed
 * to share numbering. The forwarded power unit depends on the display mode: the setter writes one
 * or two fields according to the mode, and the getter hands the mode and both stored units to a
 * native lookup. Every accessor except ForwardedScaleUnit dereferences the setup pointer, so it
 * must be set before they are called.
 */
using System;
using System.Runtime.CompilerServices;
using Osl.SA;
using Sys.SA;

public partial class PmSetupWrapper {
    private unsafe PmSetup* refSetup;

    private unsafe PmIdentifierDOB* refIdentifier;

    public SaAmplitudeSettingsWrapper AmplitudeSettings;

    public SaLineSettingsWrapper LineSettings;

    public SaSweepSettingsWrapper SweepSettings;

    public SaFrequencySettingsWrapper FrequencySettings;

    public SaBandwidthSettingsWrapper BandwidthSettings;

    public SaTraceSettingsWrapper TraceSettings;

    public SaMeasurementSettingsWrapper MeasurementSettings;

    public SaMarkerSettingsWrapper MarkerSettings;

    public unsafe void ForwardedPowerUnit(ManagedPmFwdPowerUnit newval) {
        // In single, channel-power, pulse and unknown modes the chosen unit also becomes the
        // general power unit; in directional mode only the forwarded field changes; any other mode
        // leaves both fields untouched.
        switch (DisplayMode())
        {
            case ManagedPmDisplayMode.Unknown:
            case ManagedPmDisplayMode.Single:
            case ManagedPmDisplayMode.ChannelPower:
            case ManagedPmDisplayMode.PulseNumeric:
            case ManagedPmDisplayMode.PulseTrace:
                // The same integer value is reinterpreted as each native enum type, so the two
                // fields end up holding matching units.
                SetPowerUnit(&this.refSetup->powerUnit, (PmPowerUnit.Type) ((int) newval));
                SetForwardPowerUnit(&this.refSetup->fwdPowerUnit, (PmFwdPowerUnit.Type) ((int) newval));
                break;

            case ManagedPmDisplayMode.Directional:
                SetForwardPowerUnit(&this.refSetup->fwdPowerUnit, (PmFwdPowerUnit.Type) ((int) newval));
                break;
        }
    }

    public unsafe ManagedPmFwdPowerUnit ForwardedPowerUnit() {
        PmFwdPowerUnit.Type i;
        // The general power unit is read as well because the lookup below needs it alongside the
        // forwarded unit.
        PmPowerUnit.Type p = (PmPowerUnit.Type) this.refSetup->powerUnit;
        i = (PmFwdPowerUnit.Type) this.refSetup->fwdPowerUnit;
        // The managed display mode is cast straight to the native type, with no intermediate int
        // cast.
        return (ManagedPmFwdPowerUnit) GetForwardedPowerUnitEnum((PmDisplayMode.Type) DisplayMode(), i, p);
    }

    /// <summary>
    /// The forwarded scale is reported in dBm whatever units are stored.
    /// </summary>
    public UnitsEnum ForwardedScaleUnit() {
        return UnitsEnum.dBm;
    }

    public unsafe ManagedPmFwdMeasMode ForwardedMeasMode() {
        return (ManagedPmFwdMeasMode) this.refSetup->fwdMeasMode;
    }

    /// <summary>
    /// Unlike the forwarded setter, this one writes the same field in every display mode.
    /// </summary>
    public unsafe void ReflectedPowerUnit(ManagedPmRflPowerUnit newval) {
        SetReflectedPowerUnit(&this.refSetup->reflPowerUnit, (PmRflPowerUnit.Type) ((int) newval));
    }

    public unsafe ManagedPmRflPowerUnit ReflectedPowerUnit() {
        return (ManagedPmRflPowerUnit) this.refSetup->reflPowerUnit;
    }

    public unsafe ManagedPmMeasMode MeasMode() {
        return (ManagedPmMeasMode) this.refSetup->measMode;
    }

    public unsafe ManagedPmMeasTime MeasurementTime() {
        return (ManagedPmMeasTime) this.refSetup->measurementTime;
    }

    public unsafe ManagedPmStandard Standard() {
        return (ManagedPmStandard) this.refSetup->standard;
    }

    public unsafe ManagedPmTrcAlgorithm TrcAlgorithm() {
        return (ManagedPmTrcAlgorithm) this.refSetup->trcAlgorithm;
    }

    public unsafe ManagedPmTriggerMode TriggerMode() {
        return (ManagedPmTriggerMode) this.refSetup->triggerMode;
    }
}
