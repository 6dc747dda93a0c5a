// Members of the power meter wrappers that NorviRio's PowerMeter classes call and no copy of them
// holds: the setup's values, the identifier, the measured values, the pulse parameters, the
// dataset's instrument data and the gauge computations (stubs/NativeCore/Pm.cs has the layout).
using System.Runtime.InteropServices;
using Osl.SA;

public unsafe partial class PmSetupWrapper
{
    /// <summary>
    /// Each getter reads its field straight from the native setup that refSetup points to on every
    /// call, so a value changed in native memory shows up on the next call.
    /// </summary>
    public double Frequency() { return refSetup->frequency; }
    public double Reference() { return refSetup->reference; }
    public double RefOffset() { return refSetup->refOffset; }
    public double TrcTime() { return refSetup->trcTime; }
    public double TriggerLevel() { return refSetup->triggerLevel; }
    /// <summary>
    /// The unit is stored as a number and cast to UnitsEnum, so the number passes through
    /// unchanged, including one that matches no named member.
    /// </summary>
    public UnitsEnum TriggerLevelUnit() { return (UnitsEnum)refSetup->triggerLevelUnit; }
    public double TriggerDelay() { return refSetup->triggerDelay; }
    public UnitsEnum TriggerDelayUnit() { return (UnitsEnum)refSetup->triggerDelayUnit; }
}

public unsafe partial class PmIdentifierDOBWrapper
{
    /// <summary>
    /// refDob is read as a PmIdentifier here, and its Model number is cast to ManagedPmModel.
    /// </summary>
    public ManagedPmModel GetModelType() { return (ManagedPmModel)((PmIdentifier*)refDob)->Model; }
}

public unsafe partial class PmValueDOBWrapper
{
    /// <summary>
    /// Every getter of this class reads through this property, which treats refDob as PmValues
    /// again on each access.
    /// </summary>
    PmValues* V { get { return (PmValues*)refDob; } }

    /// <summary>
    /// The raw values are read as stored. The calculations in PmUtilWrapper turn them into display
    /// units with the setup's reference and offset.
    /// </summary>
    public double GetRawForwardedPower() { return V->RawForward; }
    public double GetRawReflectedPower() { return V->RawReflected; }
    public double GetForwardedPowerBar() { return V->ForwardBar; }
    public UnitsEnum GetForwardedPowerUnit() { return (UnitsEnum)V->ForwardUnit; }
    public UnitsEnum GetReflectedPowerUnit() { return (UnitsEnum)V->ReflectedUnit; }
    /// <summary>
    /// Any nonzero stored flag counts as true. MarshalAs U1 makes the bool a one-byte value when it
    /// is marshalled to native callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)] public bool GetForwardedPowerValid() { return V->ForwardValid != 0; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetRawForwardedPowerValid() { return V->RawForwardValid != 0; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetReflectedPowerValid() { return V->ReflectedValid != 0; }
}

public unsafe partial class PmNrpPulseParamsDobWrapper
{
    /// <summary>
    /// PmPulse.Get finds one parameter's record in refDob by its index, on every call. Each
    /// parameter below has a Value, Unit and Valid getter that all read the same record.
    /// </summary>
    PmPulseValue* P(int which) { return PmPulse.Get(refDob, which); }

    /// <summary>
    /// A value's Valid flag tells whether the value can be shown. The getters return Value and Unit
    /// whether or not the flag is set.
    /// </summary>
    public double GetPulseWidth() { return P(PmPulse.PulseWidth)->Value; }
    public UnitsEnum GetPulseWidthUnit() { return (UnitsEnum)P(PmPulse.PulseWidth)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetPulseWidthValid() { return P(PmPulse.PulseWidth)->Valid != 0; }
    public double GetPulsePeriod() { return P(PmPulse.PulsePeriod)->Value; }
    public UnitsEnum GetPulsePeriodUnit() { return (UnitsEnum)P(PmPulse.PulsePeriod)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetPulsePeriodValid() { return P(PmPulse.PulsePeriod)->Valid != 0; }
    public double GetPulseSeparation() { return P(PmPulse.PulseSeparation)->Value; }
    public UnitsEnum GetPulseSeparationUnit() { return (UnitsEnum)P(PmPulse.PulseSeparation)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetPulseSeparationValid() { return P(PmPulse.PulseSeparation)->Valid != 0; }
    public double GetRiseTime() { return P(PmPulse.RiseTime)->Value; }
    public UnitsEnum GetRiseTimeUnit() { return (UnitsEnum)P(PmPulse.RiseTime)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetRiseTimeValid() { return P(PmPulse.RiseTime)->Valid != 0; }
    public double GetFallTime() { return P(PmPulse.FallTime)->Value; }
    public UnitsEnum GetFallTimeUnit() { return (UnitsEnum)P(PmPulse.FallTime)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetFallTimeValid() { return P(PmPulse.FallTime)->Valid != 0; }
    public double GetDutyCycle() { return P(PmPulse.DutyCycle)->Value; }
    public UnitsEnum GetDutyCycleUnit() { return (UnitsEnum)P(PmPulse.DutyCycle)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetDutyCycleValid() { return P(PmPulse.DutyCycle)->Valid != 0; }
    public double GetStartTime() { return P(PmPulse.StartTime)->Value; }
    public UnitsEnum GetStartTimeUnit() { return (UnitsEnum)P(PmPulse.StartTime)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetStartTimeValid() { return P(PmPulse.StartTime)->Valid != 0; }
    public double GetStopTime() { return P(PmPulse.StopTime)->Value; }
    public UnitsEnum GetStopTimeUnit() { return (UnitsEnum)P(PmPulse.StopTime)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetStopTimeValid() { return P(PmPulse.StopTime)->Valid != 0; }
    public double GetPulseTop() { return P(PmPulse.PulseTop)->Value; }
    public UnitsEnum GetPulseTopUnit() { return (UnitsEnum)P(PmPulse.PulseTop)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetPulseTopValid() { return P(PmPulse.PulseTop)->Valid != 0; }
    public double GetPulseBase() { return P(PmPulse.PulseBase)->Value; }
    public UnitsEnum GetPulseBaseUnit() { return (UnitsEnum)P(PmPulse.PulseBase)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetPulseBaseValid() { return P(PmPulse.PulseBase)->Valid != 0; }
    public double GetTrcAvg() { return P(PmPulse.TrcAvg)->Value; }
    public UnitsEnum GetTrcAvgUnit() { return (UnitsEnum)P(PmPulse.TrcAvg)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetTrcAvgValid() { return P(PmPulse.TrcAvg)->Valid != 0; }
    public double GetTrcPeak() { return P(PmPulse.TrcPeak)->Value; }
    public UnitsEnum GetTrcPeakUnit() { return (UnitsEnum)P(PmPulse.TrcPeak)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetTrcPeakValid() { return P(PmPulse.TrcPeak)->Valid != 0; }
    public double GetTrcMin() { return P(PmPulse.TrcMin)->Value; }
    public UnitsEnum GetTrcMinUnit() { return (UnitsEnum)P(PmPulse.TrcMin)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetTrcMinValid() { return P(PmPulse.TrcMin)->Valid != 0; }
    public double GetPosOvsht() { return P(PmPulse.PosOvsht)->Value; }
    public UnitsEnum GetPosOvshtUnit() { return (UnitsEnum)P(PmPulse.PosOvsht)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetPosOvshtValid() { return P(PmPulse.PosOvsht)->Valid != 0; }
    /// <summary>
    /// The dB overshoot is read from its own record, PosOvsht_dB, not from PosOvsht's record. It
    /// has its own unit and validity.
    /// </summary>
    public double GetPosOvsht_dB() { return P(PmPulse.PosOvsht_dB)->Value; }
    public UnitsEnum GetPosOvsht_dBUnit() { return (UnitsEnum)P(PmPulse.PosOvsht_dB)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetPosOvsht_dBValid() { return P(PmPulse.PosOvsht_dB)->Valid != 0; }
    public double GetNegOvsht() { return P(PmPulse.NegOvsht)->Value; }
    public UnitsEnum GetNegOvshtUnit() { return (UnitsEnum)P(PmPulse.NegOvsht)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetNegOvshtValid() { return P(PmPulse.NegOvsht)->Valid != 0; }
    public double GetNegOvsht_dB() { return P(PmPulse.NegOvsht_dB)->Value; }
    public UnitsEnum GetNegOvsht_dBUnit() { return (UnitsEnum)P(PmPulse.NegOvsht_dB)->Unit; }
    [return: MarshalAs(UnmanagedType.U1)] public bool GetNegOvsht_dBValid() { return P(PmPulse.NegOvsht_dB)->Valid != 0; }
}

public unsafe partial class PmDatasetWrapper
{
    /// <summary>
    /// The instrument strings come from the dataset's app-specific data, which is looked up through
    /// refAppSpecificData on every call.
    /// </summary>
    public string GetModelNumber() { return pUnmanPmDataset->refAppSpecificData()->ModelNumber; }
    public string GetSerialNumber() { return pUnmanPmDataset->refAppSpecificData()->SerialNumber; }
    public string GetSoftwareVersion() { return pUnmanPmDataset->refAppSpecificData()->SoftwareVersion; }
}

namespace System
{
    public partial class PmUtilWrapper
    {
        /// <summary>Forward power of a raw reading in the given unit, with the reference offset
        /// applied; the bar value is in dBm.</summary>
        public static void CalculatePower(double rawPower, UnitsEnum rawUnit, UnitsEnum unit, double reference, double refOffset, ref double power, ref double bar)
        {
            // The enums go to the native core as plain ints. The ref parameters are passed on as
            // out arguments, so any value the caller put in them is discarded and replaced.
            PmCalc.Power(rawPower, (int)rawUnit, (int)unit, reference, refOffset, out power, out bar);
        }

        /// <summary>Forward and reflected power of a directional sensor; the reflected bar unit follows
        /// the reflected unit (dBm for the power units).</summary>
        public static void CalculateFwdRflPower(double rawFwd, UnitsEnum rawFwdUnit, UnitsEnum fwdUnit, double rawRfl, UnitsEnum rawRflUnit, UnitsEnum rflUnit,
            double reference, double refOffset, ref double fwdPower, ref double fwdBar, ref double rflPower, ref double rflBar, ref UnitsEnum rflBarUnit)
        {
            // An out int cannot bind to the ref UnitsEnum parameter, so the bar unit comes back
            // through this local and is cast after the call.
            int barUnit;
            // Forward power has to be computed first, because Reflected takes the forward bar
            // value as one of its inputs.
            PmCalc.Power(rawFwd, (int)rawFwdUnit, (int)fwdUnit, reference, refOffset, out fwdPower, out fwdBar);
            // Only the reference offset is passed here, not the reference. Reflected returns its
            // own bar unit, so the caller learns which unit the reflected bar is in.
            PmCalc.Reflected(fwdBar, rawRfl, (int)rawRflUnit, (int)rflUnit, refOffset, out rflPower, out rflBar, out barUnit);
            // The native bar unit number is cast back to UnitsEnum for the caller.
            rflBarUnit = (UnitsEnum)barUnit;
        }

        /// <summary>
        /// The ref parameters min, max and steps are all overwritten. The caller's incoming values
        /// play no part in the scale.
        /// </summary>
        public static void GetForwardScaleParams(ManagedPmDisplayMode mode, ref double min, ref double max, ref uint steps)
        {
            // The managed display mode goes through int to the native PmDisplayMode.Type. This
            // only gives the intended mode while both enums share the same numbering.
            PmCalc.ForwardScale((PmDisplayMode.Type)(int)mode, out min, out max, out steps);
        }

        /// <summary>
        /// The reflected scale is picked by the reflected power unit, not by a display mode as the
        /// forward scale is. min, max and steps are overwritten in the same way.
        /// </summary>
        public static void GetReflectedScaleParams(ManagedPmRflPowerUnit unit, ref double min, ref double max, ref uint steps)
        {
            // The same cast through int maps ManagedPmRflPowerUnit to PmRflPowerUnit.Type, so the
            // two enums' numbering must match.
            PmCalc.ReflectedScale((PmRflPowerUnit.Type)(int)unit, out min, out max, out steps);
        }
    }
}
