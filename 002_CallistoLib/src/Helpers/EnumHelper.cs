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
      InstrumentViewInterface.UnitsEnum retval = InstrumentViewInterface.UnitsEnum.Unknown;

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
      UnitsEnum retval = UnitsEnum.InvalidUnits;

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
            case InstrumentViewInterface.UnitsEnum.Units_dB: return AmptUnitEnum.AmptUnit_dB;
            case InstrumentViewInterface.UnitsEnum.Units_Counts: return AmptUnitEnum.AmptUnit_Point;
            case InstrumentViewInterface.UnitsEnum.Units_Seconds: return AmptUnitEnum.AmptUnit_Second;
            case InstrumentViewInterface.UnitsEnum.Units_Degrees: return AmptUnitEnum.AmptUnit_Degree;
            case InstrumentViewInterface.UnitsEnum.Units_dBm: return AmptUnitEnum.AmptUnit_dBm;
            case InstrumentViewInterface.UnitsEnum.Units_dBuV: return AmptUnitEnum.AmptUnit_dBuV;
            case InstrumentViewInterface.UnitsEnum.Units_dBuVd: return AmptUnitEnum.AmptUnit_dBuVd;
            case InstrumentViewInterface.UnitsEnum.Units_dBuVm: return AmptUnitEnum.AmptUnit_dBuVm;
            case InstrumentViewInterface.UnitsEnum.Units_dBW: return AmptUnitEnum.AmptUnit_dBW;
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
        case AmptUnitEnum.AmptUnit_dB: return InstrumentViewInterface.UnitsEnum.Units_dB;
        case AmptUnitEnum.AmptUnit_Point: return InstrumentViewInterface.UnitsEnum.Units_Counts;
        case AmptUnitEnum.AmptUnit_Second: return InstrumentViewInterface.UnitsEnum.Units_Seconds;
        case AmptUnitEnum.AmptUnit_Degree: return InstrumentViewInterface.UnitsEnum.Units_Degrees;
        case AmptUnitEnum.AmptUnit_dBm: return InstrumentViewInterface.UnitsEnum.Units_dBm;
        case AmptUnitEnum.AmptUnit_dBuV: return InstrumentViewInterface.UnitsEnum.Units_dBuV;
        case AmptUnitEnum.AmptUnit_dBuVd: return InstrumentViewInterface.UnitsEnum.Units_dBuVd;
        case AmptUnitEnum.AmptUnit_dBuVm: return InstrumentViewInterface.UnitsEnum.Units_dBuVm;
        case AmptUnitEnum.AmptUnit_dBW: return InstrumentViewInterface.UnitsEnum.Units_dBW;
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
          case TraceDetectorEnum.SANALOG_TRACDET_NORMAL: return InstrumentViewInterface.TraceDetectorEnum.Normal;
          case TraceDetectorEnum.SANALOG_TRACDET_POSITIVE: return InstrumentViewInterface.TraceDetectorEnum.Positive;
          case TraceDetectorEnum.SANALOG_TRACDET_RMS: return InstrumentViewInterface.TraceDetectorEnum.Rms;
          case TraceDetectorEnum.SANALOG_TRACDET_SAMPLE: return InstrumentViewInterface.TraceDetectorEnum.Sample;
          case TraceDetectorEnum.SANALOG_TRACDET_EMINUSAVG: return InstrumentViewInterface.TraceDetectorEnum.EMinusAvg;
          case TraceDetectorEnum.SANALOG_TRACDET_P4: return InstrumentViewInterface.TraceDetectorEnum.P4;
          case TraceDetectorEnum.SANALOG_TRACDET_CISPR_AVG: return InstrumentViewInterface.TraceDetectorEnum.CisprAvg; 
      }
      return InstrumentViewInterface.TraceDetectorEnum.Normal;
    }

    /// <summary>
    /// Unknown interface detectors also fall back to Normal rather than throwing.
    /// </summary>
    public static TraceDetectorEnum IfaceTraceDetectroToNative(InstrumentViewInterface.TraceDetectorEnum det)
    {
      switch(det)
      {
        case InstrumentViewInterface.TraceDetectorEnum.Normal:return TraceDetectorEnum.SANALOG_TRACDET_NORMAL;
        case InstrumentViewInterface.TraceDetectorEnum.Positive:return TraceDetectorEnum.SANALOG_TRACDET_POSITIVE;
        case InstrumentViewInterface.TraceDetectorEnum.Rms:return TraceDetectorEnum.SANALOG_TRACDET_RMS;
        case InstrumentViewInterface.TraceDetectorEnum.Sample:return TraceDetectorEnum.SANALOG_TRACDET_SAMPLE;
        case InstrumentViewInterface.TraceDetectorEnum.EMinusAvg:return TraceDetectorEnum.SANALOG_TRACDET_EMINUSAVG;
        case InstrumentViewInterface.TraceDetectorEnum.P4:return TraceDetectorEnum.SANALOG_TRACDET_P4;
        case InstrumentViewInterface.TraceDetectorEnum.CisprAvg: return TraceDetectorEnum.SANALOG_TRACDET_CISPR_AVG; 
      }
      return TraceDetectorEnum.SANALOG_TRACDET_NORMAL;
    }

    /// <summary>
    /// Any value outside pass and fail is reported as untested, the same as an explicit untested
    /// result.
    /// </summary>
    public static InstrumentViewInterface.PassFailEnum NativePassFailToIFace(PassFailEnum pfe)
    {
      switch (pfe)
      {
        case PassFailEnum.PM_RESULT_PASS: return InstrumentViewInterface.PassFailEnum.ResultPass;
        case PassFailEnum.PM_RESULT_FAIL: return InstrumentViewInterface.PassFailEnum.ResultFail;
        // We should flag this as not tested yet.
        case PassFailEnum.PM_RESULT_UNTESTED: return InstrumentViewInterface.PassFailEnum.ResultUntested ;
      }
      return InstrumentViewInterface.PassFailEnum.ResultUntested;
    }

    /// <summary>
    /// The forward power unit has no VSWR, so only dB, dBm and Watts have a common equivalent;
    /// anything else gives UnknownUnits.
    /// </summary>
    public static UnitsEnum PmFwdPowerUnitToCommonUnit(ManagedPmFwdPowerUnit unit)
    {
        switch (unit)
        {
            case ManagedPmFwdPowerUnit.ManagedPmFwdPowerUnit_dB: return UnitsEnum.Units_dB;
            case ManagedPmFwdPowerUnit.ManagedPmFwdPowerUnit_dBm: return UnitsEnum.Units_dBm;
            case ManagedPmFwdPowerUnit.ManagedPmFwdPowerUnit_Watt: return UnitsEnum.Units_Watts;
        }
        return UnitsEnum.UnknownUnits;
    }

    /// <summary>
    /// Common units other than dB, dBm and Watts, including VSWR, map to the forward Unknown unit.
    /// </summary>
    public static ManagedPmFwdPowerUnit CommonUnitToPmFwdPowerUnit(UnitsEnum unit)
    {
        switch (unit)
        {
            case UnitsEnum.Units_dB: return ManagedPmFwdPowerUnit.ManagedPmFwdPowerUnit_dB;
            case UnitsEnum.Units_dBm: return ManagedPmFwdPowerUnit.ManagedPmFwdPowerUnit_dBm;
            case UnitsEnum.Units_Watts: return ManagedPmFwdPowerUnit.ManagedPmFwdPowerUnit_Watt;
        }
        return ManagedPmFwdPowerUnit.ManagedPmFwdPowerUnit_Unknown;
    }

    /// <summary>
    /// Reflected power additionally supports VSWR, which the forward conversion does not.
    /// </summary>
    public static UnitsEnum PmRflPowerUnitToCommonUnit(ManagedPmRflPowerUnit unit)
    {
        switch (unit)
        {
            case ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_dB: return UnitsEnum.Units_dB;
            case ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_dBm: return UnitsEnum.Units_dBm;
            case ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_Watt: return UnitsEnum.Units_Watts;
            case ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_VSWR : return UnitsEnum.Units_VSWR;
        }
        return UnitsEnum.UnknownUnits;
    }

    /// <summary>
    /// Units outside dB, dBm, Watts and VSWR give the reflected Unknown unit.
    /// </summary>
    public static ManagedPmRflPowerUnit CommonUnitToPmRflPowerUnit(UnitsEnum unit)
    {
        switch (unit)
        {
            case UnitsEnum.Units_dB: return ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_dB;
            case UnitsEnum.Units_dBm: return ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_dBm;
            case UnitsEnum.Units_Watts: return ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_Watt;
            case UnitsEnum.Units_VSWR : return ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_VSWR;
        }
        return ManagedPmRflPowerUnit.ManagedPmRflPowerUnit_Unknown;
    }

    /// <summary>
    /// Unrecognised native display modes are shown as Zero.
    /// </summary>
    public static InstrumentViewInterface.PMDisplayMode NativePmDisplaymodeToIface(ManagedPmDisplayMode mpd)
    {
        switch (mpd)
        {
            case ManagedPmDisplayMode.ManagedPmDisplayMode_Zero: return PMDisplayMode.Zero;
            case ManagedPmDisplayMode.ManagedPmDisplayMode_Combine: return PMDisplayMode.Combine;
            case ManagedPmDisplayMode.ManagedPmDisplayMode_Multi: return PMDisplayMode.MultiTrace;
            case ManagedPmDisplayMode.ManagedPmDisplayMode_ExceedChan: return PMDisplayMode.ChannelExceed;
            case ManagedPmDisplayMode.ManagedPmDisplayMode_ExceedLine: return PMDisplayMode.LimitlineExceed;
            case ManagedPmDisplayMode.ManagedPmDisplayMode_ExceedBoth: return PMDisplayMode.Both;
            default: return PMDisplayMode.Zero;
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
            case PMDisplayMode.Zero: return ManagedPmDisplayMode.ManagedPmDisplayMode_Zero;
            case PMDisplayMode.Combine: return ManagedPmDisplayMode.ManagedPmDisplayMode_Combine;
            case PMDisplayMode.MultiTrace: return ManagedPmDisplayMode.ManagedPmDisplayMode_Multi;
            case PMDisplayMode.ChannelExceed: return ManagedPmDisplayMode.ManagedPmDisplayMode_ExceedChan;
            case PMDisplayMode.LimitlineExceed: return ManagedPmDisplayMode.ManagedPmDisplayMode_ExceedLine;
            case PMDisplayMode.Both: return ManagedPmDisplayMode.ManagedPmDisplayMode_ExceedBoth;
            default: return ManagedPmDisplayMode.ManagedPmDisplayMode_Zero;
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
            case ManagedPmMeasMode.ManagedPmMeasMode_Forward: return PmMeasMode.Forward;
            case ManagedPmMeasMode.ManagedPmMeasMode_Reverse: return PmMeasMode.Reflected;
        }
        return PmMeasMode.Unknown;
    }

    /// <summary>
    /// Modes other than CW and Mod are reported as Unknown.
    /// </summary>
    public static PmFwdMeasMode NativePmFwdMeasModeToIface(ManagedPmFwdMeasMode fmm)
    {
        switch (fmm)
        {
            case ManagedPmFwdMeasMode.ManagedPmFwdMeasMode_CW: return PmFwdMeasMode.CW;
            case ManagedPmFwdMeasMode.ManagedPmFwdMeasMode_Mod: return PmFwdMeasMode.Mod;
        }
        return PmFwdMeasMode.Unknown;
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
            case ManagedCalibrationType.ManagedCalibrationType_Invalid: return InstrumentViewInterface.CalibrationType.None;
            case ManagedCalibrationType.ManagedCalibrationType_Forward: return InstrumentViewInterface.CalibrationType.Power_FwdHeadCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_FwdHead: return InstrumentViewInterface.CalibrationType.Power_FwdHeadCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_FwdSensor: return InstrumentViewInterface.CalibrationType.Power_FwdSensorCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_Reverse: return InstrumentViewInterface.CalibrationType.Power_RevHeadCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_RevHead: return InstrumentViewInterface.CalibrationType.Power_RevHeadCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_RevSensor: return InstrumentViewInterface.CalibrationType.Power_RevSensorCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_Phase: return InstrumentViewInterface.CalibrationType.Phase_LineCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_PhaseLine: return InstrumentViewInterface.CalibrationType.Phase_LineCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_OpenPhase: return InstrumentViewInterface.CalibrationType.Phase_OpenCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_ShortPhase: return InstrumentViewInterface.CalibrationType.Phase_CloseCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_LoadPhase: return InstrumentViewInterface.CalibrationType.Phase_LoadCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_ThruPhase: return InstrumentViewInterface.CalibrationType.Phase_ThruCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_Cable: return InstrumentViewInterface.CalibrationType.Cable_SCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_CableS: return InstrumentViewInterface.CalibrationType.Cable_SCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_CableL: return InstrumentViewInterface.CalibrationType.Cable_LCalibration;
            case ManagedCalibrationType.ManagedCalibrationType_Reflect: return InstrumentViewInterface.CalibrationType.Reflection_Calibration;
            case ManagedCalibrationType.ManagedCalibrationType_ReflectSO: return InstrumentViewInterface.CalibrationType.Reflection_Calibration;
            case ManagedCalibrationType.ManagedCalibrationType_ReflectLine: return InstrumentViewInterface.CalibrationType.Reflection_Calibration;
        }
        // Any native kind not listed, including ones added later, is reported as None rather than
        // raising an error.
        return InstrumentViewInterface.CalibrationType.None;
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
            case InstrumentViewInterface.CalibrationType.None: return ManagedCalibrationType.ManagedCalibrationType_Invalid;
            case InstrumentViewInterface.CalibrationType.Power_FwdHeadCalibration: return ManagedCalibrationType.ManagedCalibrationType_FwdHead;
            case InstrumentViewInterface.CalibrationType.Power_FwdSensorCalibration: return ManagedCalibrationType.ManagedCalibrationType_FwdSensor;
            case InstrumentViewInterface.CalibrationType.Power_FwdCalibration: return ManagedCalibrationType.ManagedCalibrationType_Forward;
            case InstrumentViewInterface.CalibrationType.Power_FwdZeroCalibration: return ManagedCalibrationType.ManagedCalibrationType_Forward;
            case InstrumentViewInterface.CalibrationType.Power_RevHeadCalibration: return ManagedCalibrationType.ManagedCalibrationType_RevHead;
            case InstrumentViewInterface.CalibrationType.Power_RevSensorCalibration: return ManagedCalibrationType.ManagedCalibrationType_RevSensor;
            case InstrumentViewInterface.CalibrationType.Power_RevCalibration: return ManagedCalibrationType.ManagedCalibrationType_Reverse;
            case InstrumentViewInterface.CalibrationType.Power_RevZeroCalibration: return ManagedCalibrationType.ManagedCalibrationType_Reverse;
            case InstrumentViewInterface.CalibrationType.Phase_Calibration: return ManagedCalibrationType.ManagedCalibrationType_Phase;
            case InstrumentViewInterface.CalibrationType.Phase_ZeroCalibration: return ManagedCalibrationType.ManagedCalibrationType_Phase;
            case InstrumentViewInterface.CalibrationType.Phase_LineCalibration: return ManagedCalibrationType.ManagedCalibrationType_PhaseLine;
            case InstrumentViewInterface.CalibrationType.Phase_OpenCalibration: return ManagedCalibrationType.ManagedCalibrationType_OpenPhase;
            case InstrumentViewInterface.CalibrationType.Phase_CloseCalibration: return ManagedCalibrationType.ManagedCalibrationType_ShortPhase;
            case InstrumentViewInterface.CalibrationType.Phase_LoadCalibration: return ManagedCalibrationType.ManagedCalibrationType_LoadPhase;
            case InstrumentViewInterface.CalibrationType.Phase_ThruCalibration: return ManagedCalibrationType.ManagedCalibrationType_ThruPhase;
            case InstrumentViewInterface.CalibrationType.Cable_SCalibration: return ManagedCalibrationType.ManagedCalibrationType_CableS;
            case InstrumentViewInterface.CalibrationType.Cable_OpenCalibration: return ManagedCalibrationType.ManagedCalibrationType_Cable;
            case InstrumentViewInterface.CalibrationType.Cable_CloseCalibration: return ManagedCalibrationType.ManagedCalibrationType_Cable;
            case InstrumentViewInterface.CalibrationType.Cable_LCalibration: return ManagedCalibrationType.ManagedCalibrationType_CableS;
            case InstrumentViewInterface.CalibrationType.Reflection_Calibration: return ManagedCalibrationType.ManagedCalibrationType_Reflect;
            case InstrumentViewInterface.CalibrationType.Reflection_OpenCalibration: return ManagedCalibrationType.ManagedCalibrationType_ReflectLine;
            case InstrumentViewInterface.CalibrationType.Reflection_CloseCalibration: return ManagedCalibrationType.ManagedCalibrationType_ReflectLine;
            case InstrumentViewInterface.CalibrationType.Reflection_Open2Calibration: return ManagedCalibrationType.ManagedCalibrationType_ReflectSO;
            case InstrumentViewInterface.CalibrationType.Reflection_Close2Calibration: return ManagedCalibrationType.ManagedCalibrationType_ReflectSO;
        }
        // Unlisted interface kinds become Invalid, the same value that None maps to.
        return ManagedCalibrationType.ManagedCalibrationType_Invalid;
    }

    /// <summary>
    /// The fallback for port 1 is Fault, whereas port 2 falls back to Gate.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode NativeBnc1ModeToIFace(Instr_GenWrapper.Bnc1Mode mode)
    {
        switch (mode)
        {
            case Instr_GenWrapper.Bnc1Mode.Trigger: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Trigger;
            case Instr_GenWrapper.Bnc1Mode.Gate: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Gate;
            case Instr_GenWrapper.Bnc1Mode.Fault: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Fault;
            case Instr_GenWrapper.Bnc1Mode.TxRxSwitch: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.TxRxSwitch;
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Fault;
        }
    }

    /// <summary>
    /// Unmatched interface values are sent to the instrument as Fault.
    /// </summary>
    public static Instr_GenWrapper.Bnc1Mode IFaceBnc1ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode mode)
    {
        switch (mode)
        {
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Trigger: return Instr_GenWrapper.Bnc1Mode.Trigger;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Gate: return Instr_GenWrapper.Bnc1Mode.Gate;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Fault: return Instr_GenWrapper.Bnc1Mode.Fault;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.TxRxSwitch: return Instr_GenWrapper.Bnc1Mode.TxRxSwitch;
            default: return Instr_GenWrapper.Bnc1Mode.Fault;
        }
    }

    /// <summary>
    /// Port 2 has no TxRxSwitch mode; unmatched values are reported as Gate.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode NativeBnc2ModeToIFace(Instr_GenWrapper.Bnc2Mode mode)
    {
        switch (mode)
        {
            case Instr_GenWrapper.Bnc2Mode.Trigger: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Trigger;
            case Instr_GenWrapper.Bnc2Mode.Gate: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Gate;
            case Instr_GenWrapper.Bnc2Mode.Fault: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Fault;
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Gate;
        }
    }

    /// <summary>
    /// Unmatched interface values, including any mode port 2 lacks, become Gate.
    /// </summary>
    public static Instr_GenWrapper.Bnc2Mode IFaceBnc2ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode mode)
    {
        switch (mode)
        {
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Trigger: return Instr_GenWrapper.Bnc2Mode.Trigger;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Gate: return Instr_GenWrapper.Bnc2Mode.Gate;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Fault: return Instr_GenWrapper.Bnc2Mode.Fault;
            default: return Instr_GenWrapper.Bnc2Mode.Gate;
        }
    }

    /// <summary>
    /// Unmatched values are reported as Off.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode NativeBiasTModeToIFace(Instr_SpecWrapper.BiasTMode mode)
    {
        switch (mode)
        {
            case Instr_SpecWrapper.BiasTMode.Off: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off;
            case Instr_SpecWrapper.BiasTMode.On: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.On;
            case Instr_SpecWrapper.BiasTMode.DCPower: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.DCPower;
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off;
        }
    }

    /// <summary>
    /// Unmatched interface values switch the instrument to Off.
    /// </summary>
    public static Instr_SpecWrapper.BiasTMode IFaceBiasTModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode mode)
    {
        switch (mode)
        {
            case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off: return Instr_SpecWrapper.BiasTMode.Off;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.On: return Instr_SpecWrapper.BiasTMode.On;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.DCPower: return Instr_SpecWrapper.BiasTMode.DCPower;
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
