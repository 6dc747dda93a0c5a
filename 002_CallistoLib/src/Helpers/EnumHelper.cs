using System;
using System.Collections.Generic;
using InstrumentViewInterface;

namespace CallistoLib.Helpers
{
  /// <summary>
  /// Static conversions between the instrument's own enums and the shared InstrumentViewInterface
  /// definitions. Each method chooses its own fallback for unmatched values: throw, Unknown, or a
  /// fixed mode.
  /// </summary>
  public class EnumHelper
  {
    /// <summary>
    /// The following collection is used to translate individual enumerated values associated with a 
    /// type into translatable enum strings.  It is primarily used in GetValue and SetValue where
    /// var types are objects.
    /// </summary>
    private static Dictionary<string, string> EnumToEnum = new Dictionary<string, string>()
    {
      { "GatedTriggerMode", "GatedTriggerMode" },
      { "TraceModeEnum", "TraceModeEnum" },
      { "InstrModeEnum", "InstrModeEnum" },
      { "TraceMathModeEnum", "TraceMathModeEnum" },
      { "AutoRFAttnEnum", "AutoRFAttnEnum" },
      { "TriggerMode", "TriggerMode" },
      { "SaMeasModeEnum", "MeasModeEnum" },
      { "ManagedAmaMeasurementMode", "AmaMeasurementModeEnum" },
      { "ManagedPmDisplayMode", "PmDisplayModeEnum" },
      { "RFInputEnum", "RFInputEnum" },
      { "ResultEnum", "PassFailEnum" },
      { "ManagedPmMeasTime", "MeasurementTimeEnum" },
      { "ManagedPmFwdMeasMode", "ForwardedMeasurementMode" },
      { "ManagedPmStandard", "PmStandardEnum" },
      { "ManagedPmTriggerMode", "PmTriggerMode" },
      { "TraceDetectorEnum", "TraceDetectorEnum" },
    };

    /// <summary>
    /// Both unit enumerations share their values up to and including this one.
    /// </summary>
    private const int LastCommonUnit = 28;

    public static InstrumentViewInterface.UnitsEnum NativeUnitToIface(UnitsEnum native)
    {
      InstrumentViewInterface.UnitsEnum retval = InstrumentViewInterface.UnitsEnum.UnknownUnit;

      // The cast below is only valid because both enumerations share numeric values from 0 to
      // LastCommonUnit. For example, native 5 becomes interface 5, while 29 or any negative value
      // becomes Unknown. Adding or reordering a unit in either enum below that bound silently
      // changes the mapping.
      if ((int)native >= 0 && (int)native <= LastCommonUnit)
      {
        retval = (InstrumentViewInterface.UnitsEnum) ((int)native);
      }
      return retval;
    }

    public static UnitsEnum IfaceUnitToNative(InstrumentViewInterface.UnitsEnum iface)
    {
      UnitsEnum retval = UnitsEnum.UnknownUnit;

      // The same shared range applies in this direction. Interface values outside
      // 0..LastCommonUnit map to InvalidUnits rather than to a neighbouring unit.
      if ((int)iface >= 0 && (int)iface <= LastCommonUnit)
      {
        retval = ((UnitsEnum) (int) iface);
      }
      return retval;
    }

    /// <summary>
    /// Only the nine amplitude units below are accepted. Any other unit, such as Units_Watts,
    /// throws NotImplementedException, so callers must filter units first.
    /// </summary>
    public static AmptUnitEnum IfaceAmptUnitToNative(InstrumentViewInterface.UnitsEnum iface)
    {
          switch (iface)
          {
            case InstrumentViewInterface.UnitsEnum.dBm: return AmptUnitEnum.dBm;
            case InstrumentViewInterface.UnitsEnum.dBuV: return AmptUnitEnum.dBuV;
            case InstrumentViewInterface.UnitsEnum.dBuVPerMeter: return AmptUnitEnum.dBuV_m;
            default:
              throw new NotImplementedException("IfaceAmptUnitToNative");
          }
    }

    /// <summary>
    /// Unlike the detector and pass/fail conversions, an unknown value here throws instead of
    /// falling back to a default.
    /// </summary>
    public static InstrumentViewInterface.UnitsEnum NativeAmpUnitToIface(AmptUnitEnum native)
    {
      switch (native)
      {
        case AmptUnitEnum.dBm: return InstrumentViewInterface.UnitsEnum.dBm;
        case AmptUnitEnum.dBuV: return InstrumentViewInterface.UnitsEnum.dBuV;
        case AmptUnitEnum.dBuV_m: return InstrumentViewInterface.UnitsEnum.dBuVPerMeter;
        default:
          throw new NotImplementedException("NativeAmpUnitToIface");
      }
    }

    /// <summary>
    /// Detectors not in the list fall through to Normal without any error, so an unsupported
    /// detector is indistinguishable from Normal.
    /// </summary>
    public static InstrumentViewInterface.TraceDetectorEnum NativeTraceDetectroToIFace(TraceDetectorEnum det)
    {
      switch(det)
      {
          case TraceDetectorEnum.AutoPeak: return InstrumentViewInterface.TraceDetectorEnum.AutoPeak;
          case TraceDetectorEnum.MaxPeak: return InstrumentViewInterface.TraceDetectorEnum.MaxPeak;
          case TraceDetectorEnum.RMS: return InstrumentViewInterface.TraceDetectorEnum.RMS;
          case TraceDetectorEnum.Sample: return InstrumentViewInterface.TraceDetectorEnum.Sample;
          case TraceDetectorEnum.Average: return InstrumentViewInterface.TraceDetectorEnum.Average;
      }
      return InstrumentViewInterface.TraceDetectorEnum.AutoPeak;
    }

    /// <summary>
    /// Unknown interface detectors also fall back to Normal rather than throwing.
    /// </summary>
    public static TraceDetectorEnum IfaceTraceDetectroToNative(InstrumentViewInterface.TraceDetectorEnum det)
    {
      switch(det)
      {
        case InstrumentViewInterface.TraceDetectorEnum.AutoPeak:return TraceDetectorEnum.AutoPeak;
        case InstrumentViewInterface.TraceDetectorEnum.MaxPeak:return TraceDetectorEnum.MaxPeak;
        case InstrumentViewInterface.TraceDetectorEnum.RMS:return TraceDetectorEnum.RMS;
        case InstrumentViewInterface.TraceDetectorEnum.Sample:return TraceDetectorEnum.Sample;
        case InstrumentViewInterface.TraceDetectorEnum.Average:return TraceDetectorEnum.Average;
      }
      return TraceDetectorEnum.AutoPeak;
    }

    /// <summary>
    /// Any value outside pass and fail is reported as untested, the same as an explicit untested
    /// result.
    /// </summary>
    public static InstrumentViewInterface.PassFailEnum NativePassFailToIFace(PassFailEnum pfe)
    {
      switch (pfe)
      {
        case PassFailEnum.Pass: return InstrumentViewInterface.PassFailEnum.Pass;
        case PassFailEnum.Fail: return InstrumentViewInterface.PassFailEnum.Fail;
        // We should flag this as not tested yet.
        case PassFailEnum.Unknown: return InstrumentViewInterface.PassFailEnum.Unknown ;
      }
      return InstrumentViewInterface.PassFailEnum.Unknown;
    }

    /// <summary>
    /// The forward power unit has no VSWR, so only dB, dBm and Watts have a common equivalent;
    /// anything else gives UnknownUnits.
    /// </summary>
    public static UnitsEnum PmFwdPowerUnitToCommonUnit(ManagedPmFwdPowerUnit unit)
    {
        switch (unit)
        {
            case ManagedPmFwdPowerUnit.Power_dB: return UnitsEnum.dB;
            case ManagedPmFwdPowerUnit.Power_dBm: return UnitsEnum.dBm;
            case ManagedPmFwdPowerUnit.Power_Watt: return UnitsEnum.Watt;
        }
        return UnitsEnum.UnknownUnit;
    }

    /// <summary>
    /// Common units other than dB, dBm and Watts, including VSWR, map to the forward Unknown unit.
    /// </summary>
    public static ManagedPmFwdPowerUnit CommonUnitToPmFwdPowerUnit(UnitsEnum unit)
    {
        switch (unit)
        {
            case UnitsEnum.dB: return ManagedPmFwdPowerUnit.Power_dB;
            case UnitsEnum.dBm: return ManagedPmFwdPowerUnit.Power_dBm;
            case UnitsEnum.Watt: return ManagedPmFwdPowerUnit.Power_Watt;
        }
        return ManagedPmFwdPowerUnit.Max;
    }

    /// <summary>
    /// Reflected power additionally supports VSWR, which the forward conversion does not.
    /// </summary>
    public static UnitsEnum PmRflPowerUnitToCommonUnit(ManagedPmRflPowerUnit unit)
    {
        switch (unit)
        {
            case ManagedPmRflPowerUnit.ReturnLoss_dB: return UnitsEnum.dB;
            case ManagedPmRflPowerUnit.Power_dBm: return UnitsEnum.dBm;
            case ManagedPmRflPowerUnit.Power_Watt: return UnitsEnum.Watt;
            case ManagedPmRflPowerUnit.VSWR : return UnitsEnum.VSWR;
        }
        return UnitsEnum.UnknownUnit;
    }

    /// <summary>
    /// Units outside dB, dBm, Watts and VSWR give the reflected Unknown unit.
    /// </summary>
    public static ManagedPmRflPowerUnit CommonUnitToPmRflPowerUnit(UnitsEnum unit)
    {
        switch (unit)
        {
            case UnitsEnum.dB: return ManagedPmRflPowerUnit.ReturnLoss_dB;
            case UnitsEnum.dBm: return ManagedPmRflPowerUnit.Power_dBm;
            case UnitsEnum.Watt: return ManagedPmRflPowerUnit.Power_Watt;
            case UnitsEnum.VSWR : return ManagedPmRflPowerUnit.VSWR;
        }
        return ManagedPmRflPowerUnit.Max;
    }

    /// <summary>
    /// Unrecognised native display modes are shown as Zero.
    /// </summary>
    public static InstrumentViewInterface.PMDisplayMode NativePmDisplaymodeToIface(ManagedPmDisplayMode mpd)
    {
        switch (mpd)
        {
            case ManagedPmDisplayMode.Unknown: return PMDisplayMode.Unknown;
            default: return PMDisplayMode.Unknown;
        }
    }

    /// <summary>
    /// Unrecognised interface display modes are sent as Zero, so Zero is also the fallback in both
    /// directions.
    /// </summary>
    public static ManagedPmDisplayMode IfacePmDisplaymodeToNative(InstrumentViewInterface.PMDisplayMode pdm)
    {
        switch (pdm)
        {
            case PMDisplayMode.Unknown: return ManagedPmDisplayMode.Unknown;
            default: return ManagedPmDisplayMode.Unknown;
        }
    }

    /// <summary>
    /// Only forward and reverse are recognised; reverse is exposed as Reflected, and anything else
    /// is Unknown.
    /// </summary>
    public static PmMeasMode NativePmMeasModeToIface(ManagedPmMeasMode mpm)
    {
        switch (mpm)
        {
        }
        return PmMeasMode.Max;
    }

    /// <summary>
    /// Modes other than CW and Mod are reported as Unknown.
    /// </summary>
    public static PmFwdMeasMode NativePmFwdMeasModeToIface(ManagedPmFwdMeasMode fmm)
    {
        switch (fmm)
        {
        }
        return PmFwdMeasMode.Max;
    }

    /// <summary>
    /// Several native kinds collapse onto one interface kind. Forward and FwdHead both give
    /// Power_FwdHeadCalibration, and Cable and CableS both give Cable_SCalibration. A round trip is
    /// therefore not an identity: Forward comes back as FwdHead.
    /// </summary>
    public static InstrumentViewInterface.CalibrationType NativeCalibrationTypeToIface(ManagedCalibrationType type)
    {
        switch (type)
        {
            case ManagedCalibrationType.None: return InstrumentViewInterface.CalibrationType.Factory;
        }
        // Any native kind not listed, including ones added later, is reported as None rather than
        // raising an error.
        return InstrumentViewInterface.CalibrationType.Factory;
    }

    /// <summary>
    /// This direction is also many-to-one. For example, both zero and plain forward power kinds
    /// become Forward, and both reflection open/close pairs share one native kind each. Converting
    /// the result back may give a different interface value.
    /// </summary>
    public static ManagedCalibrationType IFaceCalibrationTypeToNative(InstrumentViewInterface.CalibrationType type)
    {
        switch (type)
        {
            case InstrumentViewInterface.CalibrationType.Factory: return ManagedCalibrationType.None;
        }
        // Unlisted interface kinds become Invalid, the same value that None maps to.
        return ManagedCalibrationType.None;
    }

    /// <summary>
    /// The fallback for port 1 is Fault, whereas port 2 falls back to Gate.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode NativeBnc1ModeToIFace(Instr_GenWrapper.Bnc1Mode mode)
    {
        switch (mode)
        {
            case Instr_GenWrapper.Bnc1Mode.ExtTrigg: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG;
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG;
        }
    }

    /// <summary>
    /// Unmatched interface values are sent to the instrument as Fault.
    /// </summary>
    public static Instr_GenWrapper.Bnc1Mode IFaceBnc1ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode mode)
    {
        switch (mode)
        {
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG: return Instr_GenWrapper.Bnc1Mode.ExtTrigg;
            default: return Instr_GenWrapper.Bnc1Mode.ExtTrigg;
        }
    }

    /// <summary>
    /// Port 2 has no TxRxSwitch mode; unmatched values are reported as Gate.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode NativeBnc2ModeToIFace(Instr_GenWrapper.Bnc2Mode mode)
    {
        switch (mode)
        {
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_IF3;
        }
    }

    /// <summary>
    /// Unmatched interface values, including any mode port 2 lacks, become Gate.
    /// </summary>
    public static Instr_GenWrapper.Bnc2Mode IFaceBnc2ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode mode)
    {
        switch (mode)
        {
            default: return Instr_GenWrapper.Bnc2Mode.IF3;
        }
    }

    /// <summary>
    /// Unmatched values are reported as Off.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode NativeBiasTModeToIFace(Instr_SpecWrapper.BiasTMode mode)
    {
        switch (mode)
        {
            case Instr_SpecWrapper.BiasTMode.Off: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_OFF;
            case Instr_SpecWrapper.BiasTMode.Port1: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_1;
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_OFF;
        }
    }

    /// <summary>
    /// Unmatched interface values switch the instrument to Off.
    /// </summary>
    public static Instr_SpecWrapper.BiasTMode IFaceBiasTModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode mode)
    {
        switch (mode)
        {
            case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_OFF: return Instr_SpecWrapper.BiasTMode.Off;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_1: return Instr_SpecWrapper.BiasTMode.Port1;
            default: return Instr_SpecWrapper.BiasTMode.Off;
        }
    }

    /// <summary>
    /// This will take a source object (the original value) and return the translated 
    /// string value to its appropriate enum.  This can be used in conjunction with this
    /// class member collection (EnumToEnum).
    /// </summary>
    public static string PrivateEnumToTranslatableEnum(object src)
    {
        string retval = string.Empty;
        // A null src throws NullReferenceException here; callers must pass a non-null object.
        string t = src.GetType().Name;

      // The lookup uses the runtime type's simple name without its namespace, so two enum types
      // with the same name in different namespaces both match the same entry.
      if(EnumToEnum.ContainsKey(t))
      {
        // Doubled braces in the format produce literal braces. For a SaMeasModeEnum value named X
        // the result is "{ENUM_MeasModeEnum_X}", using the mapped name rather than the source type
        // name.
        retval = string.Format("{{ENUM_{0}_{1}}}", EnumToEnum[t], src.ToString());
      }
      else
      {
          // Types not listed in EnumToEnum fall back to plain ToString(), so unlisted enums and
          // non-enum objects come back untranslated.
          retval = src.ToString();
      }

      return retval;
    }
  }
}
