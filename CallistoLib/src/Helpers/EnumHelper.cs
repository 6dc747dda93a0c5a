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
      // 0..LastCommonUnit map to UnknownUnit rather than to a neighbouring unit.
      if ((int)iface >= 0 && (int)iface <= LastCommonUnit)
      {
        retval = ((UnitsEnum) (int) iface);
      }
      return retval;
    }

    /// <summary>
    /// Only the twelve amplitude units below are accepted. Any other unit, such as dB,
    /// throws NotImplementedException, so callers must filter units first.
    /// </summary>
    public static AmptUnitEnum IfaceAmptUnitToNative(InstrumentViewInterface.UnitsEnum iface)
    {
          switch (iface)
          {
            case InstrumentViewInterface.UnitsEnum.dBuW: return AmptUnitEnum.dBuW;
            case InstrumentViewInterface.UnitsEnum.dBmV: return AmptUnitEnum.dBmV;
            case InstrumentViewInterface.UnitsEnum.Volt: return AmptUnitEnum.V;
            case InstrumentViewInterface.UnitsEnum.Watt: return AmptUnitEnum.W;
            case InstrumentViewInterface.UnitsEnum.dBm: return AmptUnitEnum.dBm;
            case InstrumentViewInterface.UnitsEnum.dBuV: return AmptUnitEnum.dBuV;
            case InstrumentViewInterface.UnitsEnum.dBuAPerMeter: return AmptUnitEnum.dBuA_m;
            case InstrumentViewInterface.UnitsEnum.dBuVPerMeter: return AmptUnitEnum.dBuV_m;
            case InstrumentViewInterface.UnitsEnum.VoltPerMeter: return AmptUnitEnum.V_m;
            case InstrumentViewInterface.UnitsEnum.WattPerSquaredMeter: return AmptUnitEnum.W_m2;
            case InstrumentViewInterface.UnitsEnum.dBV: return AmptUnitEnum.dBV;
            case InstrumentViewInterface.UnitsEnum.LinearW: return AmptUnitEnum.LinearW;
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
        case AmptUnitEnum.dBuW: return InstrumentViewInterface.UnitsEnum.dBuW;
        case AmptUnitEnum.dBmV: return InstrumentViewInterface.UnitsEnum.dBmV;
        case AmptUnitEnum.V: return InstrumentViewInterface.UnitsEnum.Volt;
        case AmptUnitEnum.W: return InstrumentViewInterface.UnitsEnum.Watt;
        case AmptUnitEnum.dBm: return InstrumentViewInterface.UnitsEnum.dBm;
        case AmptUnitEnum.dBuV: return InstrumentViewInterface.UnitsEnum.dBuV;
        case AmptUnitEnum.dBuA_m: return InstrumentViewInterface.UnitsEnum.dBuAPerMeter;
        case AmptUnitEnum.dBuV_m: return InstrumentViewInterface.UnitsEnum.dBuVPerMeter;
        case AmptUnitEnum.V_m: return InstrumentViewInterface.UnitsEnum.VoltPerMeter;
        case AmptUnitEnum.W_m2: return InstrumentViewInterface.UnitsEnum.WattPerSquaredMeter;
        case AmptUnitEnum.dBV: return InstrumentViewInterface.UnitsEnum.dBV;
        case AmptUnitEnum.LinearW: return InstrumentViewInterface.UnitsEnum.LinearW;
        default:
          throw new NotImplementedException("NativeAmpUnitToIface");
      }
    }

    /// <summary>
    /// Detectors not in the list fall through to AutoPeak without any error, so an unsupported
    /// detector is indistinguishable from AutoPeak.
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
          case TraceDetectorEnum.MinPeak: return InstrumentViewInterface.TraceDetectorEnum.MinPeak;
          case TraceDetectorEnum.QuasiPeak: return InstrumentViewInterface.TraceDetectorEnum.QuasiPeak;
      }
      return InstrumentViewInterface.TraceDetectorEnum.AutoPeak;
    }

    /// <summary>
    /// Unknown interface detectors also fall back to AutoPeak rather than throwing.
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
        case InstrumentViewInterface.TraceDetectorEnum.MinPeak:return TraceDetectorEnum.MinPeak;
        case InstrumentViewInterface.TraceDetectorEnum.QuasiPeak:return TraceDetectorEnum.QuasiPeak;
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
    /// anything else gives UnknownUnit.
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
    /// Common units other than dB, dBm and Watts, including VSWR, map to Max, the end marker.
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
    /// Units outside dB, dBm, Watts and VSWR give Max, the end marker.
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
    /// Unrecognised native display modes are shown as Unknown.
    /// </summary>
    public static InstrumentViewInterface.PMDisplayMode NativePmDisplaymodeToIface(ManagedPmDisplayMode mpd)
    {
        switch (mpd)
        {
            case ManagedPmDisplayMode.Unknown: return PMDisplayMode.Unknown;
            case ManagedPmDisplayMode.Single: return PMDisplayMode.Single;
            case ManagedPmDisplayMode.Directional: return PMDisplayMode.Directional;
            case ManagedPmDisplayMode.ChannelPower: return PMDisplayMode.ChannelPower;
            case ManagedPmDisplayMode.PulseNumeric: return PMDisplayMode.PulseNumeric;
            case ManagedPmDisplayMode.PulseTrace: return PMDisplayMode.PulseTrace;
            default: return PMDisplayMode.Unknown;
        }
    }

    /// <summary>
    /// Unrecognised interface display modes are sent as Unknown, so Unknown is also the fallback in
    /// both directions.
    /// </summary>
    public static ManagedPmDisplayMode IfacePmDisplaymodeToNative(InstrumentViewInterface.PMDisplayMode pdm)
    {
        switch (pdm)
        {
            case PMDisplayMode.Unknown: return ManagedPmDisplayMode.Unknown;
            case PMDisplayMode.Single: return ManagedPmDisplayMode.Single;
            case PMDisplayMode.Directional: return ManagedPmDisplayMode.Directional;
            case PMDisplayMode.ChannelPower: return ManagedPmDisplayMode.ChannelPower;
            case PMDisplayMode.PulseNumeric: return ManagedPmDisplayMode.PulseNumeric;
            case PMDisplayMode.PulseTrace: return ManagedPmDisplayMode.PulseTrace;
            default: return ManagedPmDisplayMode.Unknown;
        }
    }

    /// <summary>
    /// Only numeric and trace are recognised; anything else is Max, the end marker.
    /// </summary>
    public static PmMeasMode NativePmMeasModeToIface(ManagedPmMeasMode mpm)
    {
        switch (mpm)
        {
            case ManagedPmMeasMode.Numeric: return PmMeasMode.Numeric;
            case ManagedPmMeasMode.Trace: return PmMeasMode.Trace;
        }
        return PmMeasMode.Max;
    }

    /// <summary>
    /// Modes other than Average and PeakEnvelope are reported as Max, the end marker.
    /// </summary>
    public static PmFwdMeasMode NativePmFwdMeasModeToIface(ManagedPmFwdMeasMode fmm)
    {
        switch (fmm)
        {
            case ManagedPmFwdMeasMode.Average: return PmFwdMeasMode.Average;
            case ManagedPmFwdMeasMode.PeakEnvelope: return PmFwdMeasMode.PeakEnvelope;
        }
        return PmFwdMeasMode.Max;
    }

    /// <summary>
    /// Several native kinds collapse onto one interface kind. NormalizeS11Short and NormalizeS11Open
    /// both give Normalize_S11, and the S22 pair gives Normalize_S22. A round trip is therefore not
    /// an identity: NormalizeS11Open comes back as NormalizeS11Short.
    /// </summary>
    public static InstrumentViewInterface.CalibrationType NativeCalibrationTypeToIface(ManagedCalibrationType type)
    {
        switch (type)
        {
            case ManagedCalibrationType.None: return InstrumentViewInterface.CalibrationType.Factory;
            case ManagedCalibrationType.CalibrateS11: return InstrumentViewInterface.CalibrationType.Calibrate_S11;
            case ManagedCalibrationType.CalibrateS12: return InstrumentViewInterface.CalibrationType.Calibrate_S12;
            case ManagedCalibrationType.CalibrateS21: return InstrumentViewInterface.CalibrationType.Calibrate_S21;
            case ManagedCalibrationType.CalibrateS22: return InstrumentViewInterface.CalibrationType.Calibrate_S22;
            case ManagedCalibrationType.NormalizeS11Short: return InstrumentViewInterface.CalibrationType.Normalize_S11;
            case ManagedCalibrationType.NormalizeS12: return InstrumentViewInterface.CalibrationType.Normalize_S12;
            case ManagedCalibrationType.NormalizeS21: return InstrumentViewInterface.CalibrationType.Normalize_S21;
            case ManagedCalibrationType.NormalizeS22Short: return InstrumentViewInterface.CalibrationType.Normalize_S22;
            case ManagedCalibrationType.CalibrateFull2Port: return InstrumentViewInterface.CalibrationType.Full_2_Port;
            case ManagedCalibrationType.NormalizeFull2Port: return InstrumentViewInterface.CalibrationType.Normalize_Full_2_Port;
            case ManagedCalibrationType.SelfAlignment: return InstrumentViewInterface.CalibrationType.SelfAlignment;
            case ManagedCalibrationType.CalibrateFull1Port: return InstrumentViewInterface.CalibrationType.CalibrateFull1Port;
            case ManagedCalibrationType.CalibrateFull2PortExact: return InstrumentViewInterface.CalibrationType.Full_2_Port_High_Accuracy;
            case ManagedCalibrationType.NormalizeTransmissionFull2Port: return InstrumentViewInterface.CalibrationType.NormalizeTransmissionFull2Port;
            case ManagedCalibrationType.CalibrateTransmissionFull2Port: return InstrumentViewInterface.CalibrationType.CalibrateTransmissionFull2Port;
            case ManagedCalibrationType.NormalizeS11Open: return InstrumentViewInterface.CalibrationType.Normalize_S11;
            case ManagedCalibrationType.NormalizeS22Open: return InstrumentViewInterface.CalibrationType.Normalize_S22;
            case ManagedCalibrationType.CalibrateFullTGPortFSH20_13: return InstrumentViewInterface.CalibrationType.CalibrateFullTGPort;
        }
        // Any native kind not listed, including ones added later, is reported as Factory rather than
        // raising an error.
        return InstrumentViewInterface.CalibrationType.Factory;
    }

    /// <summary>
    /// This direction is also many-to-one. For example, the one-port kinds of each port share that
    /// port's native kind, and both high-accuracy full 2-port kinds become CalibrateFull2PortExact.
    /// Converting the result back may give a different interface value.
    /// </summary>
    public static ManagedCalibrationType IFaceCalibrationTypeToNative(InstrumentViewInterface.CalibrationType type)
    {
        switch (type)
        {
            case InstrumentViewInterface.CalibrationType.Factory: return ManagedCalibrationType.None;
            case InstrumentViewInterface.CalibrationType.Calibrate_S11: return ManagedCalibrationType.CalibrateS11;
            case InstrumentViewInterface.CalibrationType.Full_1_Port_S11: return ManagedCalibrationType.CalibrateFull1Port;
            case InstrumentViewInterface.CalibrationType.Calibrate_S12: return ManagedCalibrationType.CalibrateS12;
            case InstrumentViewInterface.CalibrationType.Calibrate_S21: return ManagedCalibrationType.CalibrateS21;
            case InstrumentViewInterface.CalibrationType.Calibrate_S22: return ManagedCalibrationType.CalibrateS22;
            case InstrumentViewInterface.CalibrationType.Full_1_Port_S22: return ManagedCalibrationType.CalibrateFull1Port;
            case InstrumentViewInterface.CalibrationType.Normalize_S11: return ManagedCalibrationType.NormalizeS11Short;
            case InstrumentViewInterface.CalibrationType.Normalize_S12: return ManagedCalibrationType.NormalizeS12;
            case InstrumentViewInterface.CalibrationType.Normalize_S21: return ManagedCalibrationType.NormalizeS21;
            case InstrumentViewInterface.CalibrationType.Normalize_Transmission: return ManagedCalibrationType.NormalizeS21;
            case InstrumentViewInterface.CalibrationType.Normalize_S22: return ManagedCalibrationType.NormalizeS22Short;
            case InstrumentViewInterface.CalibrationType.Full_2_Port: return ManagedCalibrationType.CalibrateFull2Port;
            case InstrumentViewInterface.CalibrationType.Normalize_Full_2_Port: return ManagedCalibrationType.NormalizeFull2Port;
            case InstrumentViewInterface.CalibrationType.SelfAlignment: return ManagedCalibrationType.SelfAlignment;
            case InstrumentViewInterface.CalibrationType.CalibrateFull1Port: return ManagedCalibrationType.CalibrateFull1Port;
            case InstrumentViewInterface.CalibrationType.Full_2_Port_High_Accuracy: return ManagedCalibrationType.CalibrateFull2PortExact;
            case InstrumentViewInterface.CalibrationType.Full_2_Port_High_Acc: return ManagedCalibrationType.CalibrateFull2PortExact;
            case InstrumentViewInterface.CalibrationType.NormalizeTransmissionFull2Port: return ManagedCalibrationType.NormalizeTransmissionFull2Port;
            case InstrumentViewInterface.CalibrationType.Easy_1_Port_Calibration_Port_1: return ManagedCalibrationType.CalibrateS11;
            case InstrumentViewInterface.CalibrationType.Easy_1_Port_S11: return ManagedCalibrationType.CalibrateS11;
            case InstrumentViewInterface.CalibrationType.Easy_1_Port_Calibration_Port_2: return ManagedCalibrationType.CalibrateS22;
            case InstrumentViewInterface.CalibrationType.Easy_1_Port_S22: return ManagedCalibrationType.CalibrateS22;
            case InstrumentViewInterface.CalibrationType.CalibrateTransmissionFull2Port: return ManagedCalibrationType.CalibrateTransmissionFull2Port;
            case InstrumentViewInterface.CalibrationType.CalibrateFullTGPort: return ManagedCalibrationType.CalibrateFullTGPortFSH20_13;
        }
        // Unlisted interface kinds become None, the same value that Factory maps to.
        return ManagedCalibrationType.None;
    }

    /// <summary>
    /// The fallback for port 1 is the external trigger, whereas port 2 falls back to IF3.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode NativeBnc1ModeToIFace(Instr_GenWrapper.Bnc1Mode mode)
    {
        switch (mode)
        {
            case Instr_GenWrapper.Bnc1Mode.ExtTrigg: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG;
            case Instr_GenWrapper.Bnc1Mode.ExtRef: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_REF;
            case Instr_GenWrapper.Bnc1Mode.BiasTG: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_BIAS_TG;
            case Instr_GenWrapper.Bnc1Mode.InternalBias: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_INTERNAL_BIAS;
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG;
        }
    }

    /// <summary>
    /// Unmatched interface values are sent to the instrument as the external trigger.
    /// </summary>
    public static Instr_GenWrapper.Bnc1Mode IFaceBnc1ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode mode)
    {
        switch (mode)
        {
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG: return Instr_GenWrapper.Bnc1Mode.ExtTrigg;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_REF: return Instr_GenWrapper.Bnc1Mode.ExtRef;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_BIAS_TG: return Instr_GenWrapper.Bnc1Mode.BiasTG;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_INTERNAL_BIAS: return Instr_GenWrapper.Bnc1Mode.InternalBias;
            default: return Instr_GenWrapper.Bnc1Mode.ExtTrigg;
        }
    }

    /// <summary>
    /// Port 2 has no counterpart for IF_DAC; unmatched values are reported as IF3.
    /// </summary>
    public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode NativeBnc2ModeToIFace(Instr_GenWrapper.Bnc2Mode mode)
    {
        switch (mode)
        {
            case Instr_GenWrapper.Bnc2Mode.IF3: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_IF3;
            case Instr_GenWrapper.Bnc2Mode.BiasRF: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_BIAS_RF;
            case Instr_GenWrapper.Bnc2Mode.InternalBias: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_INTERNAL_BIAS;
            default: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_IF3;
        }
    }

    /// <summary>
    /// Unmatched interface values, including any mode port 2 lacks, become IF3.
    /// </summary>
    public static Instr_GenWrapper.Bnc2Mode IFaceBnc2ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode mode)
    {
        switch (mode)
        {
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_IF3: return Instr_GenWrapper.Bnc2Mode.IF3;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_BIAS_RF: return Instr_GenWrapper.Bnc2Mode.BiasRF;
            case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_INTERNAL_BIAS: return Instr_GenWrapper.Bnc2Mode.InternalBias;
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
            case Instr_SpecWrapper.BiasTMode.Port2: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_2;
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
            case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_2: return Instr_SpecWrapper.BiasTMode.Port2;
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
