using System;
using System.Collections.Generic;
using InstrumentViewInterface;
using Jaldevel.Orion.Core.HostAPI;

namespace NorviRio.Helpers
{
    /// <summary>
    /// Static converters between the instrument's enums and the viewer's enums, plus a helper that
    /// builds translation keys. Each pair maps members by name. A value with no case either falls
    /// back to a fixed default or throws, depending on the method, so a round trip is only exact
    /// for members that both directions list.
    /// </summary>
    public class EnumHelper
    {
        /// <summary>
        /// Unmapped native values, including UnitUnknown itself, come back as UnitUnknown and never
        /// throw. A new native member that is not added here is silently reported as unknown.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativeUnitToIface(global::UnitsEnum native)
        {
            switch (native)
            {
                case UnitsEnum.UnitDBM:
                    return InstrumentViewInterface.UnitsEnum.UnitDBM;
                case UnitsEnum.UnitDBUV:
                    return InstrumentViewInterface.UnitsEnum.UnitDBUV;
                case UnitsEnum.UnitDBUVPERMETER:
                    return InstrumentViewInterface.UnitsEnum.UnitDBUVPERMETER;
                case UnitsEnum.UnitDBUW:
                    return InstrumentViewInterface.UnitsEnum.UnitDBUW;
                case UnitsEnum.UnitDBV:
                    return InstrumentViewInterface.UnitsEnum.UnitDBV;
                case UnitsEnum.UnitDegree:
                    return InstrumentViewInterface.UnitsEnum.UnitDegree;
                case UnitsEnum.UnitHertz:
                    return InstrumentViewInterface.UnitsEnum.UnitHertz;
                case UnitsEnum.UnitK:
                    return InstrumentViewInterface.UnitsEnum.UnitK;
                case UnitsEnum.UnitKelvin:
                    return InstrumentViewInterface.UnitsEnum.UnitKelvin;
                case UnitsEnum.UnitMeter:
                    return InstrumentViewInterface.UnitsEnum.UnitMeter;
                case UnitsEnum.UnitPercent:
                    return InstrumentViewInterface.UnitsEnum.UnitPercent;
                case UnitsEnum.UnitRadian:
                    return InstrumentViewInterface.UnitsEnum.UnitRadian;
                case UnitsEnum.UnitSecond:
                    return InstrumentViewInterface.UnitsEnum.UnitSecond;
                case UnitsEnum.UnitTesla:
                    return InstrumentViewInterface.UnitsEnum.UnitTesla;
                case UnitsEnum.UnitVoltPerMeter:
                    return InstrumentViewInterface.UnitsEnum.UnitVoltPerMeter;
                case UnitsEnum.UnitW:
                    return InstrumentViewInterface.UnitsEnum.UnitW;
                case UnitsEnum.UnitWatt:
                    return InstrumentViewInterface.UnitsEnum.UnitWatt;
                case UnitsEnum.UnitLinearW:
                    return InstrumentViewInterface.UnitsEnum.UnitLinearW;
                case UnitsEnum.UnitDBUW_MHZ:
                    return InstrumentViewInterface.UnitsEnum.UnitDBUW_MHZ;
                case UnitsEnum.UnitComplexIQ:
                    return InstrumentViewInterface.UnitsEnum.UnitComplexIQ;
                case UnitsEnum.UnitDB:
                    return InstrumentViewInterface.UnitsEnum.UnitDB;
                case UnitsEnum.UnitCount:
                    return InstrumentViewInterface.UnitsEnum.UnitCount;
                case UnitsEnum.UnitPercentX100:
                    return InstrumentViewInterface.UnitsEnum.UnitPercentX100;
                case UnitsEnum.UnitFarad:
                    return InstrumentViewInterface.UnitsEnum.UnitFarad;
                case UnitsEnum.UnitVolt:
                    return InstrumentViewInterface.UnitsEnum.UnitVolt;
                case UnitsEnum.UnitOhm:
                    return InstrumentViewInterface.UnitsEnum.UnitOhm;
                case UnitsEnum.UnitLSB:
                    return InstrumentViewInterface.UnitsEnum.UnitLSB;
                default:
                    return InstrumentViewInterface.UnitsEnum.UnitUnknown;
            }
        }

        /// <summary>
        /// This mirrors NativeUnitToIface case for case. Both methods must stay in step, or a unit
        /// will not survive a round trip.
        /// </summary>
        public static global::UnitsEnum IfaceUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            switch (iface)
            {
                case InstrumentViewInterface.UnitsEnum.UnitDBM:
                    return UnitsEnum.UnitDBM;
                case InstrumentViewInterface.UnitsEnum.UnitDBUV:
                    return UnitsEnum.UnitDBUV;
                case InstrumentViewInterface.UnitsEnum.UnitDBUVPERMETER:
                    return UnitsEnum.UnitDBUVPERMETER;
                case InstrumentViewInterface.UnitsEnum.UnitDBUW:
                    return UnitsEnum.UnitDBUW;
                case InstrumentViewInterface.UnitsEnum.UnitDBV:
                    return UnitsEnum.UnitDBV;
                case InstrumentViewInterface.UnitsEnum.UnitDegree:
                    return UnitsEnum.UnitDegree;
                case InstrumentViewInterface.UnitsEnum.UnitHertz:
                    return UnitsEnum.UnitHertz;
                case InstrumentViewInterface.UnitsEnum.UnitK:
                    return UnitsEnum.UnitK;
                case InstrumentViewInterface.UnitsEnum.UnitKelvin:
                    return UnitsEnum.UnitKelvin;
                case InstrumentViewInterface.UnitsEnum.UnitMeter:
                    return UnitsEnum.UnitMeter;
                case InstrumentViewInterface.UnitsEnum.UnitPercent:
                    return UnitsEnum.UnitPercent;
                case InstrumentViewInterface.UnitsEnum.UnitRadian:
                    return UnitsEnum.UnitRadian;
                case InstrumentViewInterface.UnitsEnum.UnitSecond:
                    return UnitsEnum.UnitSecond;
                case InstrumentViewInterface.UnitsEnum.UnitTesla:
                    return UnitsEnum.UnitTesla;
                case InstrumentViewInterface.UnitsEnum.UnitVoltPerMeter:
                    return UnitsEnum.UnitVoltPerMeter;
                case InstrumentViewInterface.UnitsEnum.UnitW:
                    return UnitsEnum.UnitW;
                case InstrumentViewInterface.UnitsEnum.UnitWatt:
                    return UnitsEnum.UnitWatt;
                case InstrumentViewInterface.UnitsEnum.UnitLinearW:
                    return UnitsEnum.UnitLinearW;
                case InstrumentViewInterface.UnitsEnum.UnitDBUW_MHZ:
                    return UnitsEnum.UnitDBUW_MHZ;
                case InstrumentViewInterface.UnitsEnum.UnitComplexIQ:
                    return UnitsEnum.UnitComplexIQ;
                case InstrumentViewInterface.UnitsEnum.UnitDB:
                    return UnitsEnum.UnitDB;
                case InstrumentViewInterface.UnitsEnum.UnitCount:
                    return UnitsEnum.UnitCount;
                case InstrumentViewInterface.UnitsEnum.UnitPercentX100:
                    return UnitsEnum.UnitPercentX100;
                case InstrumentViewInterface.UnitsEnum.UnitFarad:
                    return UnitsEnum.UnitFarad;
                case InstrumentViewInterface.UnitsEnum.UnitVolt:
                    return UnitsEnum.UnitVolt;
                case InstrumentViewInterface.UnitsEnum.UnitOhm:
                    return UnitsEnum.UnitOhm;
                case InstrumentViewInterface.UnitsEnum.UnitLSB:
                    return UnitsEnum.UnitLSB;
                default:
                    return UnitsEnum.UnitUnknown;
            }
        }

        /// <summary>
        /// Only the seven amplitude units below have a native counterpart. Any other interface
        /// unit, including UnitDBUV and UnitUnknown, reaches the throw. Callers must only pass
        /// amplitude units.
        /// </summary>
        public static global::AmptUnitEnum IfaceAmptUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            switch (iface)
            {
                case InstrumentViewInterface.UnitsEnum.UnitDBM:
                    return AmptUnitEnum.UnitDBM;
                case InstrumentViewInterface.UnitsEnum.UnitDBUW:
                    return AmptUnitEnum.UnitDBUW;
                case InstrumentViewInterface.UnitsEnum.UnitDBV:
                    return AmptUnitEnum.UnitDBV;
                case InstrumentViewInterface.UnitsEnum.UnitVolt:
                    return AmptUnitEnum.UnitVolt;
                case InstrumentViewInterface.UnitsEnum.UnitWatt:
                    return AmptUnitEnum.UnitWatt;
                case InstrumentViewInterface.UnitsEnum.UnitLinearW:
                    return AmptUnitEnum.UnitLinearW;
                case InstrumentViewInterface.UnitsEnum.UnitDBUVPERMETER:
                    return AmptUnitEnum.UnitDBUVPERMETER;
                default:
                    break;
            }

            throw new NotImplementedException("IfaceAmptUnitToNative");
        }

        /// <summary>
        /// This is the reverse of IfaceAmptUnitToNative and covers the same seven units. Any other
        /// native value throws rather than returning UnitUnknown.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativeAmpUnitToIface(global::AmptUnitEnum native)
        {
            switch (native)
            {
                case AmptUnitEnum.UnitDBM:
                    return InstrumentViewInterface.UnitsEnum.UnitDBM;
                case AmptUnitEnum.UnitDBUW:
                    return InstrumentViewInterface.UnitsEnum.UnitDBUW;
                case AmptUnitEnum.UnitDBV:
                    return InstrumentViewInterface.UnitsEnum.UnitDBV;
                case AmptUnitEnum.UnitLinearW:
                    return InstrumentViewInterface.UnitsEnum.UnitLinearW;
                case AmptUnitEnum.UnitVolt:
                    return InstrumentViewInterface.UnitsEnum.UnitVolt;
                case AmptUnitEnum.UnitWatt:
                    return InstrumentViewInterface.UnitsEnum.UnitWatt;
                case AmptUnitEnum.UnitDBUVPERMETER:
                    return InstrumentViewInterface.UnitsEnum.UnitDBUVPERMETER;
                default:
                    break;
            }

            throw new NotImplementedException("NativeAmpUnitToIface");
        }

        /// <summary>
        /// Any detector not listed becomes NORMAL without any error. A newly added detector is
        /// shown as NORMAL until a case is added here.
        /// </summary>
        public static global::TraceDetectorEnum IfaceTraceDetectroToNative(InstrumentViewInterface.TraceDetectorEnum det)
        {
            switch (det)
            {
                case InstrumentViewInterface.TraceDetectorEnum.NORMAL:
                    return TraceDetectorEnum.NORMAL;
                case InstrumentViewInterface.TraceDetectorEnum.PEAK:
                    return TraceDetectorEnum.PEAK;
                case InstrumentViewInterface.TraceDetectorEnum.AVERAGE:
                    return TraceDetectorEnum.AVERAGE;
                case InstrumentViewInterface.TraceDetectorEnum.SAMPLE:
                    return TraceDetectorEnum.SAMPLE;
                case InstrumentViewInterface.TraceDetectorEnum.RMS:
                    return TraceDetectorEnum.RMS;
                case InstrumentViewInterface.TraceDetectorEnum.QPEAK:
                    return TraceDetectorEnum.QPEAK;
                case InstrumentViewInterface.TraceDetectorEnum.FINALAVERAGE:
                    return TraceDetectorEnum.FINALAVERAGE;

                default:
                    return TraceDetectorEnum.NORMAL;
            }
        }

        /// <summary>
        /// This mirrors IfaceTraceDetectroToNative, including the silent NORMAL fallback.
        /// </summary>
        public static InstrumentViewInterface.TraceDetectorEnum NativeTraceDetectroToIFace(global::TraceDetectorEnum det)
        {
            switch (det)
            {
                case TraceDetectorEnum.NORMAL:
                    return InstrumentViewInterface.TraceDetectorEnum.NORMAL;
                case TraceDetectorEnum.PEAK:
                    return InstrumentViewInterface.TraceDetectorEnum.PEAK;
                case TraceDetectorEnum.AVERAGE:
                    return InstrumentViewInterface.TraceDetectorEnum.AVERAGE;
                case TraceDetectorEnum.SAMPLE:
                    return InstrumentViewInterface.TraceDetectorEnum.SAMPLE;
                case TraceDetectorEnum.RMS:
                    return InstrumentViewInterface.TraceDetectorEnum.RMS;
                case TraceDetectorEnum.QPEAK:
                    return InstrumentViewInterface.TraceDetectorEnum.QPEAK;
                case TraceDetectorEnum.FINALAVERAGE:
                    return InstrumentViewInterface.TraceDetectorEnum.FINALAVERAGE;

                default:
                    return InstrumentViewInterface.TraceDetectorEnum.NORMAL;
            }
        }

        /// <summary>
        /// Builds a translation key for an enum value, keyed on the value's short type name. For a
        /// value Pass of type ResultEnum, the format gives "{ENUM_PassFailEnum_Pass}", because the
        /// doubled braces are written out as literal braces.
        /// </summary>
        public static string PrivateEnumToTranslatableEnum(object src)
        {
            string result = string.Empty;

            // GetType().Name has no namespace. Two enums with the same short name from different
            // namespaces therefore share one entry. A null src throws here.
            string clname = src.GetType().Name;
            if (EnumToEnum.ContainsKey(clname))
            {
                // The second part comes from the table, which may differ from the type name, for
                // example SaMeasModeEnum becomes MeasModeEnum.
                result = string.Format("{{ENUM_{0}_{1}}}", EnumToEnum[clname], src.ToString());
            }
            else
            {
                // Types not in the table fall back to ToString(). For an enum this is the member
                // name, or the number when the value is not a defined member.
                result = src.ToString();
            }

            return result;
        }

        // enum <=> enum
        private static Dictionary<string, string> EnumToEnum = new Dictionary<string, string> {
            {"GatedTriggerMode", "GatedTriggerMode"},
            {"TraceModeEnum", "TraceModeEnum"},
            {"InstrModeEnum", "InstrModeEnum"},
            {"TraceMathModeEnum", "TraceMathModeEnum"},
            {"AutoRFAttnEnum", "AutoRFAttnEnum"},
            {"TriggerMode", "TriggerMode"},
            {"SaMeasModeEnum", "MeasModeEnum"},
            {"RFInputEnum", "RFInputEnum"},
            {"ResultEnum", "PassFailEnum"},
            {"ManagedPmMeasTime", "MeasurementTimeEnum"},
            {"ManagedPmFwdMeasMode", "ForwardedMeasurementMode"},
            {"ManagedPmDisplayMode", "PmDisplayModeEnum"},
            {"ManagedPmStandard", "PmStandardEnum"},
            {"ManagedPmTriggerMode", "PmTriggerMode"},
            {"TraceDetectorEnum", "TraceDetectorEnum"}
        };

        /// <summary>
        /// Watt maps to UnitLinearW, not UnitWatt. The reverse method only accepts UnitLinearW, so
        /// the two must be changed together.
        /// </summary>
        public static UnitsEnum PmFwdPowerUnitToCommonUnit(ManagedPmFwdPowerUnit unit)
        {
            switch (unit)
            {
                case ManagedPmFwdPowerUnit.Watt:
                    return UnitsEnum.UnitLinearW;
                case ManagedPmFwdPowerUnit.Dbm:
                    return UnitsEnum.UnitDBM;
                case ManagedPmFwdPowerUnit.Dbuw:
                    return UnitsEnum.UnitDBUW;
                default:
                    return UnitsEnum.UnitUnknown;
            }
        }

        /// <summary>
        /// UnitWatt, and every unit other than the three below, becomes Unknown rather than
        /// throwing.
        /// </summary>
        public static ManagedPmFwdPowerUnit CommonUnitToPmFwdPowerUnit(UnitsEnum unit)
        {
            switch (unit)
            {
                case UnitsEnum.UnitLinearW:
                    return ManagedPmFwdPowerUnit.Watt;
                case UnitsEnum.UnitDBM:
                    return ManagedPmFwdPowerUnit.Dbm;
                case UnitsEnum.UnitDBUW:
                    return ManagedPmFwdPowerUnit.Dbuw;
                default:
                    return ManagedPmFwdPowerUnit.Unknown;
            }
        }

        /// <summary>
        /// Percent maps to UnitPercentX100, not UnitPercent. In the reverse direction, UnitPercent
        /// gives Unknown.
        /// </summary>
        public static UnitsEnum PmRflPowerUnitToCommonUnit(ManagedPmRflPowerUnit unit)
        {
            switch (unit)
            {
                case ManagedPmRflPowerUnit.Watt:
                    return UnitsEnum.UnitLinearW;
                case ManagedPmRflPowerUnit.Dbm:
                    return UnitsEnum.UnitDBM;
                case ManagedPmRflPowerUnit.Dbuw:
                    return UnitsEnum.UnitDBUW;
                case ManagedPmRflPowerUnit.Percent:
                    return UnitsEnum.UnitPercentX100;
                default:
                    return UnitsEnum.UnitUnknown;
            }
        }

        /// <summary>
        /// Only these four units are recognised. Everything else, including UnitPercent and
        /// UnitWatt, becomes Unknown.
        /// </summary>
        public static ManagedPmRflPowerUnit CommonUnitToPmRflPowerUnit(UnitsEnum unit)
        {
            switch (unit)
            {
                case UnitsEnum.UnitLinearW:
                    return ManagedPmRflPowerUnit.Watt;
                case UnitsEnum.UnitDBM:
                    return ManagedPmRflPowerUnit.Dbm;
                case UnitsEnum.UnitDBUW:
                    return ManagedPmRflPowerUnit.Dbuw;
                case UnitsEnum.UnitPercentX100:
                    return ManagedPmRflPowerUnit.Percent;
                default:
                    return ManagedPmRflPowerUnit.Unknown;
            }
        }

        /// <summary>
        /// An unlisted mode falls through the switch to Single.
        /// </summary>
        public static InstrumentViewInterface.PMDisplayMode NativePmDisplaymodeToIface(ManagedPmDisplayMode mpd)
        {
            switch (mpd)
            {
                case ManagedPmDisplayMode.Single:
                    return PMDisplayMode.Single;
                case ManagedPmDisplayMode.Paging:
                    return PMDisplayMode.Paging;
                case ManagedPmDisplayMode.Scrolling:
                    return PMDisplayMode.Scrolling;
                case ManagedPmDisplayMode.Trace:
                    return PMDisplayMode.Trace;
                case ManagedPmDisplayMode.Split_Trace:
                    return PMDisplayMode.Split_Trace;
                case ManagedPmDisplayMode.Zoom_Trace:
                    return PMDisplayMode.Zoom_Trace;
            }
            return PMDisplayMode.Single;
        }

        /// <summary>
        /// An unlisted mode falls through the switch to Single, as in the opposite direction.
        /// </summary>
        public static ManagedPmDisplayMode IfacePmDisplaymodeToNative(InstrumentViewInterface.PMDisplayMode pdm)
        {
            switch (pdm)
            {
                case PMDisplayMode.Single:
                    return ManagedPmDisplayMode.Single;
                case PMDisplayMode.Paging:
                    return ManagedPmDisplayMode.Paging;
                case PMDisplayMode.Scrolling:
                    return ManagedPmDisplayMode.Scrolling;
                case PMDisplayMode.Trace:
                    return ManagedPmDisplayMode.Trace;
                case PMDisplayMode.Split_Trace:
                    return ManagedPmDisplayMode.Split_Trace;
                case PMDisplayMode.Zoom_Trace:
                    return ManagedPmDisplayMode.Zoom_Trace;
            }
            return ManagedPmDisplayMode.Single;
        }

        /// <summary>
        /// Alternating shares its branch with default. Any unlisted value is therefore reported as
        /// ALTERNATING.
        /// </summary>
        public static InstrumentViewInterface.PmMeasMode NativePmMeasModeToIface(ManagedPmMeasMode mpm)
        {
            switch (mpm)
            {
                case ManagedPmMeasMode.Single:
                    return PmMeasMode.SINGLE;
                case ManagedPmMeasMode.Dual:
                    return PmMeasMode.DUAL;
                case ManagedPmMeasMode.Alternating:
                default:
                    return PmMeasMode.ALTERNATING;
            }
        }

        /// <summary>
        /// Everything other than Average and Peak, known or not, becomes PAVERAGE.
        /// </summary>
        public static InstrumentViewInterface.PmFwdMeasMode NativePmFwdMeasModeToIface(ManagedPmFwdMeasMode fmm)
        {
            switch (fmm)
            {
                case ManagedPmFwdMeasMode.Average:
                    return PmFwdMeasMode.AVERAGE;
                case ManagedPmFwdMeasMode.Peak:
                    return PmFwdMeasMode.PEAK;
                default:
                    return PmFwdMeasMode.PAVERAGE;
            }
        }

        /// <summary>
        /// Off, Unknown and any unlisted type all break out of the switch and return Off.
        /// Resampled_flatness is reported as IFFlatness.
        /// </summary>
        public static InstrumentViewInterface.CalibrationType NativeCalibrationTypeToIface(ManagedCalibrationType type)
        {
            switch (type)
            {
                case ManagedCalibrationType.Amplifier_gain:
                    return CalibrationType.AmplifierGain;
                case ManagedCalibrationType.Amplitude_modulation_depth:
                    return CalibrationType.AmplitudeModulationDepth;
                case ManagedCalibrationType.Ampt:
                    return CalibrationType.Ampt;
                case ManagedCalibrationType.Ampt_Resampled:
                    return CalibrationType.AmptResampled;
                case ManagedCalibrationType.Ampt_Scalar:
                    return CalibrationType.AmptScalar;
                case ManagedCalibrationType.A_weight:
                    return CalibrationType.Aweight;
                case ManagedCalibrationType.Baseband_det_flatness:
                    return CalibrationType.BasebandDetFlatness;
                case ManagedCalibrationType.C_weight:
                    return CalibrationType.Cweight;
                case ManagedCalibrationType.Fixed_frequency_ampt_flatness:
                    return CalibrationType.FixedFrequencyAmptFlatness;
                case ManagedCalibrationType.Freq_modulation_depth:
                    return CalibrationType.FreqModulationDepth;
                case ManagedCalibrationType.Ifgain:
                    return CalibrationType.IFGain;
                case ManagedCalibrationType.Normalization:
                    return CalibrationType.Normalization;
                case ManagedCalibrationType.Off:
                    break;
                case ManagedCalibrationType.Pulse_mod_depth:
                    return CalibrationType.Pulse_mod_depth;
                case ManagedCalibrationType.Resampled_flatness:
                    return CalibrationType.IFFlatness;
                case ManagedCalibrationType.RX1_gain:
                    return CalibrationType.RX1Gain;
                case ManagedCalibrationType.RX20_gain:
                    return CalibrationType.RX20Gain;
                case ManagedCalibrationType.RX2_gain:
                    return CalibrationType.RX2Gain;
                case ManagedCalibrationType.RX30_gain:
                    return CalibrationType.RX30Gain;
                case ManagedCalibrationType.Unknown:
                    break;
                default:
                    break;
            }
            return CalibrationType.Off;
        }

        /// <summary>
        /// This is many-to-one: Center maps to Ampt, and IFFrequencyResponse maps to
        /// Resampled_flatness. Converting back yields Ampt and IFFlatness, so Center and
        /// IFFrequencyResponse do not round-trip.
        /// </summary>
        public static ManagedCalibrationType IFaceCalibrationTypeToNative(InstrumentViewInterface.CalibrationType type)
        {
            switch (type)
            {
                case CalibrationType.Off:
                    return ManagedCalibrationType.Off;
                case CalibrationType.Ampt:
                    return ManagedCalibrationType.Ampt;
                case CalibrationType.Center:
                    return ManagedCalibrationType.Ampt;
                case CalibrationType.AmptScalar:
                    return ManagedCalibrationType.Ampt_Scalar;
                case CalibrationType.AmptResampled:
                    return ManagedCalibrationType.Ampt_Resampled;
                case CalibrationType.IFFlatness:
                    return ManagedCalibrationType.Resampled_flatness;
                case CalibrationType.IFFrequencyResponse:
                    return ManagedCalibrationType.Resampled_flatness;
                case CalibrationType.IFGain:
                    return ManagedCalibrationType.Ifgain;
                case CalibrationType.BasebandDetFlatness:
                    return ManagedCalibrationType.Baseband_det_flatness;
                case CalibrationType.FixedFrequencyAmptFlatness:
                    return ManagedCalibrationType.Fixed_frequency_ampt_flatness;
                case CalibrationType.AmplifierGain:
                    return ManagedCalibrationType.Amplifier_gain;
                case CalibrationType.RX1Gain:
                    return ManagedCalibrationType.RX1_gain;
                case CalibrationType.RX2Gain:
                    return ManagedCalibrationType.RX2_gain;
                case CalibrationType.Aweight:
                    return ManagedCalibrationType.A_weight;
                case CalibrationType.Cweight:
                    return ManagedCalibrationType.C_weight;
                case CalibrationType.Pulse_mod_depth:
                    return ManagedCalibrationType.Pulse_mod_depth;
                case CalibrationType.FreqModulationDepth:
                    return ManagedCalibrationType.Freq_modulation_depth;
                case CalibrationType.AmplitudeModulationDepth:
                    return ManagedCalibrationType.Amplitude_modulation_depth;
                case CalibrationType.Normalization:
                    return ManagedCalibrationType.Normalization;
                case CalibrationType.RX20Gain:
                    return ManagedCalibrationType.RX20_gain;
                case CalibrationType.RX30Gain:
                    return ManagedCalibrationType.RX30_gain;
                default:
                    return ManagedCalibrationType.Off;
            }
        }

        /// <summary>
        /// An unlisted BNC 1 mode is reported as Blank.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode NativeBnc1ModeToIFace(Instr_GenWrapper.Bnc1Mode mode)
        {
            switch (mode)
            {
                case Instr_GenWrapper.Bnc1Mode.Blank:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Blank;
                case Instr_GenWrapper.Bnc1Mode.Pulse:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Pulse;
                case Instr_GenWrapper.Bnc1Mode.Trigger:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Trigger;
                case Instr_GenWrapper.Bnc1Mode.Sync:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Sync;
                default:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Blank;
            }
        }

        /// <summary>
        /// An unlisted BNC 1 mode is sent as Blank.
        /// </summary>
        public static Instr_GenWrapper.Bnc1Mode IFaceBnc1ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode mode)
        {
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Blank:
                    return Instr_GenWrapper.Bnc1Mode.Blank;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Pulse:
                    return Instr_GenWrapper.Bnc1Mode.Pulse;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Trigger:
                    return Instr_GenWrapper.Bnc1Mode.Trigger;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.Sync:
                    return Instr_GenWrapper.Bnc1Mode.Sync;
                default:
                    return Instr_GenWrapper.Bnc1Mode.Blank;
            }
        }

        /// <summary>
        /// An unlisted BNC 2 mode is sent as Blank.
        /// </summary>
        public static Instr_GenWrapper.Bnc2Mode IFaceBnc2ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode mode)
        {
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Blank:
                    return Instr_GenWrapper.Bnc2Mode.Blank;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Module_Blank:
                    return Instr_GenWrapper.Bnc2Mode.Module_Blank;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Module_Trigger_Out:
                    return Instr_GenWrapper.Bnc2Mode.Module_Trigger_Out;
                default:
                    return Instr_GenWrapper.Bnc2Mode.Blank;

            }
        }

        /// <summary>
        /// An unlisted BNC 2 mode is reported as Blank.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode NativeBnc2ModeToIFace(Instr_GenWrapper.Bnc2Mode mode)
        {
            switch (mode)
            {
                case Instr_GenWrapper.Bnc2Mode.Blank:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Blank;
                case Instr_GenWrapper.Bnc2Mode.Module_Blank:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Module_Blank;
                case Instr_GenWrapper.Bnc2Mode.Module_Trigger_Out:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Module_Trigger_Out;
                default:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.Blank;
            }
        }

        /// <summary>
        /// An unlisted bias-T mode is reported as Off, the same as an explicit Off.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode NativeBiasTModeToIFace(Instr_SpecWrapper.BiasTMode mode)
        {
            switch (mode)
            {
                case Instr_SpecWrapper.BiasTMode.AutoByInstrumentState:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.AutoByInstrumentState;
                case Instr_SpecWrapper.BiasTMode.ControlledByBnc:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.ControlledByBnc;
                case Instr_SpecWrapper.BiasTMode.Off:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off;
                default:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off;
            }
        }

        /// <summary>
        /// An unlisted bias-T mode is sent as Off.
        /// </summary>
        public static Instr_SpecWrapper.BiasTMode IFaceBiasTModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode mode)
        {
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.AutoByInstrumentState:
                    return Instr_SpecWrapper.BiasTMode.AutoByInstrumentState;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.ControlledByBnc:
                    return Instr_SpecWrapper.BiasTMode.ControlledByBnc;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off:
                    return Instr_SpecWrapper.BiasTMode.Off;
                default:
                    return Instr_SpecWrapper.BiasTMode.Off;
            }
        }

        /// <summary>
        /// Unlike most converters here, an unlisted mode throws instead of falling back to a
        /// default.
        /// </summary>
        public static InstrumentViewInterface.SemLimitCheckModeEnum NativeSemLimitCheckModeToIFace(SemLimitCheckModeClass mode)
        {
            switch (mode)
            {
                case SemLimitCheckModeClass.GLOBAL:
                    return SemLimitCheckModeEnum.GLOBAL;
                case SemLimitCheckModeClass.LOCAL:
                    return SemLimitCheckModeEnum.LOCAL;
                case SemLimitCheckModeClass.ONLY_NOISE_TRACE:
                    return SemLimitCheckModeEnum.ONLY_NOISE_TRACE;
                case SemLimitCheckModeClass.ONLY_OUTER_ABS_Y_FREQ:
                    return SemLimitCheckModeEnum.ONLY_OUTER_ABS_Y_FREQ;
                case SemLimitCheckModeClass.ONLY_OUTER_Y_FREQ:
                    return SemLimitCheckModeEnum.ONLY_OUTER_Y_FREQ;
                case SemLimitCheckModeClass.SEM_900_RULE:
                    return SemLimitCheckModeEnum.SEM_900_RULE;
                case SemLimitCheckModeClass.TABLE:
                    return SemLimitCheckModeEnum.TABLE;
                default:
                    throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
            }
        }

        /// <summary>
        /// Throws on an unlisted mode, matching NativeSemLimitCheckModeToIFace.
        /// </summary>
        public static SemLimitCheckModeClass IFaceSemLimitCheckModeToNative(InstrumentViewInterface.SemLimitCheckModeEnum mode)
        {
            switch (mode)
            {
                case SemLimitCheckModeEnum.GLOBAL:
                    return SemLimitCheckModeClass.GLOBAL;
                case SemLimitCheckModeEnum.LOCAL:
                    return SemLimitCheckModeClass.LOCAL;
                case SemLimitCheckModeEnum.ONLY_NOISE_TRACE:
                    return SemLimitCheckModeClass.ONLY_NOISE_TRACE;
                case SemLimitCheckModeEnum.ONLY_OUTER_ABS_Y_FREQ:
                    return SemLimitCheckModeClass.ONLY_OUTER_ABS_Y_FREQ;
                case SemLimitCheckModeEnum.ONLY_OUTER_Y_FREQ:
                    return SemLimitCheckModeClass.ONLY_OUTER_Y_FREQ;
                case SemLimitCheckModeEnum.SEM_900_RULE:
                    return SemLimitCheckModeClass.SEM_900_RULE;
                case SemLimitCheckModeEnum.TABLE:
                    return SemLimitCheckModeClass.TABLE;
                default:
                    throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
            }
        }
    }
}
