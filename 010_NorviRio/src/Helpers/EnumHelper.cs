/*
 * Translates enumeration values between the native instrument-side types (NorviRio.Helpers,
 * Instr_GenWrapper and Instr_SpecWrapper) and the matching InstrumentViewInterface types, and
 * turns enum values into placeholder tokens for translation. Each conversion is a stateless static
 * switch. Most come in pairs, one per direction, so a value read from one side can be written
 * back. Inputs that no case lists get one of three treatments, depending on the method: a fixed
 * fallback value, a Null member, or a NotImplementedException. The only shared state is the static
 * EnumToEnum table, which PrivateEnumToTranslatableEnum reads to build its token strings.
 */
using System;
using System.Collections.Generic;
using InstrumentViewInterface.Wizard.BiasTInterfaces;


namespace NorviRio.Helpers
{
    public class EnumHelper
    {
        /// <summary>
        /// Keyed by the runtime simple type name (Type.Name) of a value; the entry's value is the
        /// name placed inside the translation token. Most entries map a name to itself, but a few
        /// rename it, e.g. SaMeasModeEnum becomes MeasModeEnum and ResultEnum becomes PassFailEnum.
        /// Only the simple name is matched, so types with the same name in different namespaces
        /// share one entry. Lookups use the dictionary's default case-sensitive string comparison.
        /// </summary>
        static Dictionary<string, string> EnumToEnum = new Dictionary<string, string>()
        {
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
            {"TraceDetectorEnum", "TraceDetectorEnum"},
        };
        /// <summary>
        /// Maps the native UnitsEnum to the interface UnitsEnum member of the same name for the 29
        /// units listed. Every other native member falls to the default and comes back as dbuv,
        /// including W, mW and VSWR, which the power-meter conversions below use.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativeUnitToIface(UnitsEnum native)
        {
            switch (native)
            {
                case UnitsEnum.Null: return InstrumentViewInterface.UnitsEnum.Null;
                case UnitsEnum.db: return InstrumentViewInterface.UnitsEnum.db;
                case UnitsEnum.dbm: return InstrumentViewInterface.UnitsEnum.dbm;
                case UnitsEnum.dbmv: return InstrumentViewInterface.UnitsEnum.dbmv;
                case UnitsEnum.dbmv_m: return InstrumentViewInterface.UnitsEnum.dbmv_m;
                case UnitsEnum.dbmv_m_2: return InstrumentViewInterface.UnitsEnum.dbmv_m_2;
                case UnitsEnum.dbmv_m_3: return InstrumentViewInterface.UnitsEnum.dbmv_m_3;
                case UnitsEnum.dbmv_m_4: return InstrumentViewInterface.UnitsEnum.dbmv_m_4;
                case UnitsEnum.dbmv_m_5: return InstrumentViewInterface.UnitsEnum.dbmv_m_5;
                case UnitsEnum.dbmv_m_6: return InstrumentViewInterface.UnitsEnum.dbmv_m_6;
                case UnitsEnum.dbmv_rms: return InstrumentViewInterface.UnitsEnum.dbmv_rms;
                case UnitsEnum.dbmv_rms_m: return InstrumentViewInterface.UnitsEnum.dbmv_rms_m;
                case UnitsEnum.dbmv_rms_m_2: return InstrumentViewInterface.UnitsEnum.dbmv_rms_m_2;
                case UnitsEnum.dbmv_rms_m_3: return InstrumentViewInterface.UnitsEnum.dbmv_rms_m_3;
                case UnitsEnum.dbmv_rms_m_4: return InstrumentViewInterface.UnitsEnum.dbmv_rms_m_4;
                case UnitsEnum.dbmv_rms_m_5: return InstrumentViewInterface.UnitsEnum.dbmv_rms_m_5;
                case UnitsEnum.dbmv_rms_m_6: return InstrumentViewInterface.UnitsEnum.dbmv_rms_m_6;
                case UnitsEnum.dbu_v: return InstrumentViewInterface.UnitsEnum.dbu_v;
                case UnitsEnum.dbu_v_m: return InstrumentViewInterface.UnitsEnum.dbu_v_m;
                case UnitsEnum.dbu_v_m_2: return InstrumentViewInterface.UnitsEnum.dbu_v_m_2;
                case UnitsEnum.dbu_v_m_3: return InstrumentViewInterface.UnitsEnum.dbu_v_m_3;
                case UnitsEnum.dbu_v_m_4: return InstrumentViewInterface.UnitsEnum.dbu_v_m_4;
                case UnitsEnum.dbu_v_m_5: return InstrumentViewInterface.UnitsEnum.dbu_v_m_5;
                case UnitsEnum.dbu_v_m_6: return InstrumentViewInterface.UnitsEnum.dbu_v_m_6;
                case UnitsEnum.dbu_a: return InstrumentViewInterface.UnitsEnum.dbu_a;
                case UnitsEnum.dbu_a_m: return InstrumentViewInterface.UnitsEnum.dbu_a_m;
                case UnitsEnum.dbpw: return InstrumentViewInterface.UnitsEnum.dbpw;
                case UnitsEnum.dbpw_m_2: return InstrumentViewInterface.UnitsEnum.dbpw_m_2;
                case UnitsEnum.percent: return InstrumentViewInterface.UnitsEnum.percent;
                // dbuv itself has no case, so a native dbuv also lands here and still ends as
                // dbuv; dbuv and dbu_v are separate members with separate handling.
                default: return InstrumentViewInterface.UnitsEnum.dbuv;
            }
        }

        /// <summary>
        /// Inverse of NativeUnitToIface over the same 29 members and with the same dbuv fallback.
        /// Those units, plus dbuv, survive a round trip unchanged, while any other interface unit
        /// becomes native dbuv.
        /// </summary>
        public static UnitsEnum IfaceUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            switch (iface)
            {
                case InstrumentViewInterface.UnitsEnum.Null: return UnitsEnum.Null;
                case InstrumentViewInterface.UnitsEnum.db: return UnitsEnum.db;
                case InstrumentViewInterface.UnitsEnum.dbm: return UnitsEnum.dbm;
                case InstrumentViewInterface.UnitsEnum.dbmv: return UnitsEnum.dbmv;
                case InstrumentViewInterface.UnitsEnum.dbmv_m: return UnitsEnum.dbmv_m;
                case InstrumentViewInterface.UnitsEnum.dbmv_m_2: return UnitsEnum.dbmv_m_2;
                case InstrumentViewInterface.UnitsEnum.dbmv_m_3: return UnitsEnum.dbmv_m_3;
                case InstrumentViewInterface.UnitsEnum.dbmv_m_4: return UnitsEnum.dbmv_m_4;
                case InstrumentViewInterface.UnitsEnum.dbmv_m_5: return UnitsEnum.dbmv_m_5;
                case InstrumentViewInterface.UnitsEnum.dbmv_m_6: return UnitsEnum.dbmv_m_6;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms: return UnitsEnum.dbmv_rms;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms_m: return UnitsEnum.dbmv_rms_m;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms_m_2: return UnitsEnum.dbmv_rms_m_2;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms_m_3: return UnitsEnum.dbmv_rms_m_3;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms_m_4: return UnitsEnum.dbmv_rms_m_4;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms_m_5: return UnitsEnum.dbmv_rms_m_5;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms_m_6: return UnitsEnum.dbmv_rms_m_6;
                case InstrumentViewInterface.UnitsEnum.dbu_v: return UnitsEnum.dbu_v;
                case InstrumentViewInterface.UnitsEnum.dbu_v_m: return UnitsEnum.dbu_v_m;
                case InstrumentViewInterface.UnitsEnum.dbu_v_m_2: return UnitsEnum.dbu_v_m_2;
                case InstrumentViewInterface.UnitsEnum.dbu_v_m_3: return UnitsEnum.dbu_v_m_3;
                case InstrumentViewInterface.UnitsEnum.dbu_v_m_4: return UnitsEnum.dbu_v_m_4;
                case InstrumentViewInterface.UnitsEnum.dbu_v_m_5: return UnitsEnum.dbu_v_m_5;
                case InstrumentViewInterface.UnitsEnum.dbu_v_m_6: return UnitsEnum.dbu_v_m_6;
                case InstrumentViewInterface.UnitsEnum.dbu_a: return UnitsEnum.dbu_a;
                case InstrumentViewInterface.UnitsEnum.dbu_a_m: return UnitsEnum.dbu_a_m;
                case InstrumentViewInterface.UnitsEnum.dbpw: return UnitsEnum.dbpw;
                case InstrumentViewInterface.UnitsEnum.dbpw_m_2: return UnitsEnum.dbpw_m_2;
                case InstrumentViewInterface.UnitsEnum.percent: return UnitsEnum.percent;
                default: return UnitsEnum.dbuv;
            }
        }

        /// <summary>
        /// Narrower conversion into the amplitude-unit type, where only the nine units listed have
        /// a counterpart. Any other interface unit, Null and percent included, throws
        /// NotImplementedException, so callers must pass one of these nine or catch the exception.
        /// </summary>
        public static AmptUnitEnum IfaceAmptUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            switch (iface)
            {
                case InstrumentViewInterface.UnitsEnum.db: return AmptUnitEnum.db;
                case InstrumentViewInterface.UnitsEnum.dbm: return AmptUnitEnum.dbm;
                case InstrumentViewInterface.UnitsEnum.dbmv: return AmptUnitEnum.dbmv;
                case InstrumentViewInterface.UnitsEnum.dbu_v: return AmptUnitEnum.dbu_v;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms: return AmptUnitEnum.dbmv_rms;
                case InstrumentViewInterface.UnitsEnum.dbmv_m: return AmptUnitEnum.dbmv_m;
                case InstrumentViewInterface.UnitsEnum.dbu_v_m: return AmptUnitEnum.dbu_v_m;
                case InstrumentViewInterface.UnitsEnum.dbmv_rms_m: return AmptUnitEnum.dbmv_rms_m;
                case InstrumentViewInterface.UnitsEnum.dbmv_m_2: return AmptUnitEnum.dbmv_m_2;
                default: throw new NotImplementedException("IfaceAmptUnitToNative");
            }
        }
        /// <summary>
        /// Reverse of IfaceAmptUnitToNative for the same nine units. An AmptUnitEnum value outside
        /// them also throws rather than falling back.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativeAmpUnitToIface(AmptUnitEnum native)
        {
            switch (native)
            {
                case AmptUnitEnum.db: return InstrumentViewInterface.UnitsEnum.db;
                case AmptUnitEnum.dbm: return InstrumentViewInterface.UnitsEnum.dbm;
                case AmptUnitEnum.dbmv: return InstrumentViewInterface.UnitsEnum.dbmv;
                case AmptUnitEnum.dbu_v: return InstrumentViewInterface.UnitsEnum.dbu_v;
                case AmptUnitEnum.dbmv_rms: return InstrumentViewInterface.UnitsEnum.dbmv_rms;
                case AmptUnitEnum.dbmv_m: return InstrumentViewInterface.UnitsEnum.dbmv_m;
                case AmptUnitEnum.dbu_v_m: return InstrumentViewInterface.UnitsEnum.dbu_v_m;
                case AmptUnitEnum.dbmv_rms_m: return InstrumentViewInterface.UnitsEnum.dbmv_rms_m;
                case AmptUnitEnum.dbmv_m_2: return InstrumentViewInterface.UnitsEnum.dbmv_m_2;
                default: throw new NotImplementedException("NativeAmpUnitToIface");
            }
        }
        /// <summary>
        /// Maps the seven trace detector kinds to members of the same name. An out-of-range value,
        /// such as an integer cast to the enum, falls back to Auto instead of throwing, unlike the
        /// amplitude-unit conversions above.
        /// </summary>
        public static TraceDetectorEnum IfaceTraceDetectroToNative(InstrumentViewInterface.TraceDetectorEnum det)
        {
            switch (det)
            {
                case InstrumentViewInterface.TraceDetectorEnum.Auto: return TraceDetectorEnum.Auto;
                case InstrumentViewInterface.TraceDetectorEnum.Average: return TraceDetectorEnum.Average;
                case InstrumentViewInterface.TraceDetectorEnum.Negative: return TraceDetectorEnum.Negative;
                case InstrumentViewInterface.TraceDetectorEnum.Positive: return TraceDetectorEnum.Positive;
                case InstrumentViewInterface.TraceDetectorEnum.QPeak: return TraceDetectorEnum.QPeak;
                case InstrumentViewInterface.TraceDetectorEnum.RosePeak: return TraceDetectorEnum.RosePeak;
                case InstrumentViewInterface.TraceDetectorEnum.Sample: return TraceDetectorEnum.Sample;
                default: return TraceDetectorEnum.Auto;
            }
        }
        /// <summary>
        /// Mirror of IfaceTraceDetectroToNative with the same Auto fallback, so the seven named
        /// detectors round-trip unchanged.
        /// </summary>
        public static InstrumentViewInterface.TraceDetectorEnum NativeTraceDetectroToIFace(TraceDetectorEnum det)
        {
            switch (det)
            {
                case TraceDetectorEnum.Auto: return InstrumentViewInterface.TraceDetectorEnum.Auto;
                case TraceDetectorEnum.Average: return InstrumentViewInterface.TraceDetectorEnum.Average;
                case TraceDetectorEnum.Negative: return InstrumentViewInterface.TraceDetectorEnum.Negative;
                case TraceDetectorEnum.Positive: return InstrumentViewInterface.TraceDetectorEnum.Positive;
                case TraceDetectorEnum.QPeak: return InstrumentViewInterface.TraceDetectorEnum.QPeak;
                case TraceDetectorEnum.RosePeak: return InstrumentViewInterface.TraceDetectorEnum.RosePeak;
                case TraceDetectorEnum.Sample: return InstrumentViewInterface.TraceDetectorEnum.Sample;
                default: return InstrumentViewInterface.TraceDetectorEnum.Auto;
            }
        }

        /// <summary>
        /// Converts the forward power-meter unit into the shared native UnitsEnum: Watt becomes W,
        /// dBm becomes dbm and mW stays mW.
        /// </summary>
        public static UnitsEnum PmFwdPowerUnitToCommonUnit(ManagedPmFwdPowerUnit unit)
        {
            switch(unit)
            {
                case ManagedPmFwdPowerUnit.Watt:
                    return UnitsEnum.W;
                case ManagedPmFwdPowerUnit.dBm:
                    return UnitsEnum.dbm;
                case ManagedPmFwdPowerUnit.mW:
                    return UnitsEnum.mW;
            }
            // Reached only by falling out of the switch, for any value without a case, e.g.
            // ManagedPmFwdPowerUnit.Null. Every case returns, so no case needs a break.
            return NorviRio.Helpers.UnitsEnum.Null;
        }
        /// <summary>
        /// Inverse of PmFwdPowerUnitToCommonUnit. Only W, dbm and mW have a forward-power
        /// counterpart, so VSWR or an amplitude unit such as db returns ManagedPmFwdPowerUnit.Null.
        /// </summary>
        public static ManagedPmFwdPowerUnit CommonUnitToPmFwdPowerUnit(UnitsEnum unit)
        {
            switch (unit)
            {
                case NorviRio.Helpers.UnitsEnum.W:
                    return ManagedPmFwdPowerUnit.Watt;
                case NorviRio.Helpers.UnitsEnum.dbm:
                    return ManagedPmFwdPowerUnit.dBm;
                case NorviRio.Helpers.UnitsEnum.mW:
                    return ManagedPmFwdPowerUnit.mW;
            }
            return ManagedPmFwdPowerUnit.Null;
        }

        /// <summary>
        /// Same pattern as the forward conversion, plus VSWR, which has a case only on the
        /// reflected side. For example, ManagedPmRflPowerUnit.VSWR gives UnitsEnum.VSWR, while
        /// CommonUnitToPmFwdPowerUnit would turn UnitsEnum.VSWR into its Null member.
        /// </summary>
        public static UnitsEnum PmRflPowerUnitToCommonUnit(ManagedPmRflPowerUnit unit)
        {
            switch (unit)
            {
                case ManagedPmRflPowerUnit.Watt:
                    return UnitsEnum.W;
                case ManagedPmRflPowerUnit.dBm:
                    return UnitsEnum.dbm;
                case ManagedPmRflPowerUnit.mW:
                    return UnitsEnum.mW;
                case ManagedPmRflPowerUnit.VSWR:
                    return UnitsEnum.VSWR;
            }
            return NorviRio.Helpers.UnitsEnum.Null;
        }
        /// <summary>
        /// Inverse of PmRflPowerUnitToCommonUnit over W, dbm, mW and VSWR; any other unit returns
        /// ManagedPmRflPowerUnit.Null.
        /// </summary>
        public static ManagedPmRflPowerUnit CommonUnitToPmRflPowerUnit(UnitsEnum unit)
        {
            switch (unit)
            {
                case NorviRio.Helpers.UnitsEnum.W:
                    return ManagedPmRflPowerUnit.Watt;
                case NorviRio.Helpers.UnitsEnum.dbm:
                    return ManagedPmRflPowerUnit.dBm;
                case NorviRio.Helpers.UnitsEnum.mW:
                    return ManagedPmRflPowerUnit.mW;
                case NorviRio.Helpers.UnitsEnum.VSWR:
                    return ManagedPmRflPowerUnit.VSWR;
            }
            return ManagedPmRflPowerUnit.Null;
        }

        /// <summary>
        /// The member names do not line up between the two types, so this table is the only link
        /// between them. Native refl becomes interface single, dual_refl becomes refl,
        /// dual_fwd_vswr becomes vswr and single_fwd becomes none. A native value without a case
        /// also yields none.
        /// </summary>
        public static InstrumentViewInterface.PMDisplayMode NativePmDisplaymodeToIface(ManagedPmDisplayMode mpd)
        {
            switch (mpd)
            {
                case ManagedPmDisplayMode.dual_fwd_refl: return InstrumentViewInterface.PMDisplayMode.dual;
                case ManagedPmDisplayMode.dual_fwd_vswr: return InstrumentViewInterface.PMDisplayMode.vswr;
                case ManagedPmDisplayMode.dual_refl: return InstrumentViewInterface.PMDisplayMode.refl;
                case ManagedPmDisplayMode.fwd: return InstrumentViewInterface.PMDisplayMode.fwd;
                case ManagedPmDisplayMode.refl: return InstrumentViewInterface.PMDisplayMode.single;
                case ManagedPmDisplayMode.single_fwd: return InstrumentViewInterface.PMDisplayMode.none;
            }
            return InstrumentViewInterface.PMDisplayMode.none;
        }
        /// <summary>
        /// Exact inverse of NativePmDisplaymodeToIface for all six pairs, so a value read and
        /// written back is unchanged. Interface none, and any value without a case, becomes
        /// single_fwd.
        /// </summary>
        public static ManagedPmDisplayMode IfacePmDisplaymodeToNative(InstrumentViewInterface.PMDisplayMode pdm)
        {
            switch (pdm)
            {
                case InstrumentViewInterface.PMDisplayMode.dual: return ManagedPmDisplayMode.dual_fwd_refl;
                case InstrumentViewInterface.PMDisplayMode.vswr: return ManagedPmDisplayMode.dual_fwd_vswr;
                case InstrumentViewInterface.PMDisplayMode.refl: return ManagedPmDisplayMode.dual_refl;
                case InstrumentViewInterface.PMDisplayMode.fwd: return ManagedPmDisplayMode.fwd;
                case InstrumentViewInterface.PMDisplayMode.single: return ManagedPmDisplayMode.refl;
                case InstrumentViewInterface.PMDisplayMode.none: return ManagedPmDisplayMode.single_fwd;   //pm none not possible
            }
            return ManagedPmDisplayMode.single_fwd;
        }

        /// <summary>
        /// One-way conversion; no reverse method sits in this class. Only fwd and refl have cases,
        /// and every other native value yields dual.
        /// </summary>
        public static InstrumentViewInterface.PmMeasMode NativePmMeasModeToIface(ManagedPmMeasMode mpm)
        {
            switch (mpm)
            {
                case ManagedPmMeasMode.fwd: return InstrumentViewInterface.PmMeasMode.fwd;
                case ManagedPmMeasMode.refl: return InstrumentViewInterface.PmMeasMode.refl;
            }
            return InstrumentViewInterface.PmMeasMode.dual;
        }
        /// <summary>
        /// Average and ModulatedPeak map by name. Every other native value returns Peak.
        /// </summary>
        public static InstrumentViewInterface.PmFwdMeasMode NativePmFwdMeasModeToIface(ManagedPmFwdMeasMode fmm)
        {
            switch(fmm)
            {
                case ManagedPmFwdMeasMode.Average: return InstrumentViewInterface.PmFwdMeasMode.Average;
                case ManagedPmFwdMeasMode.ModulatedPeak: return InstrumentViewInterface.PmFwdMeasMode.ModulatedPeak;
            }
            return InstrumentViewInterface.PmFwdMeasMode.Peak; // Peak
        }

        /// <summary>
        /// Converts the native calibration type to the interface type. Several names differ between
        /// the two: FullportZeroing becomes ZeroingCalibration, ManePortCalOffset becomes
        /// PortCalOffset, PtmPortCalOffset becomes PtmPortCalOffsetCalibration and
        /// PtmPortCalOffsetZeroing becomes PtmPortCalOffset. Values without a case fall back to
        /// FullPortCalibration.
        /// </summary>
        public static InstrumentViewInterface.CalibrationType NativeCalibrationTypeToIface(ManagedCalibrationType type)
        {
            switch (type)
            {
                case ManagedCalibrationType.Fullport: return InstrumentViewInterface.CalibrationType.FullPortCalibration;
                
                case ManagedCalibrationType.FullportOrMane: return InstrumentViewInterface.CalibrationType.FullPortOrMane;
                
                case ManagedCalibrationType.FullportZeroing: return InstrumentViewInterface.CalibrationType.ZeroingCalibration;
                
                case ManagedCalibrationType.Mane: return InstrumentViewInterface.CalibrationType.ManeCalibration;
                
                case ManagedCalibrationType.ManePortCalOffset: return InstrumentViewInterface.CalibrationType.PortCalOffset;
                
                case ManagedCalibrationType.ManeZeroing: return InstrumentViewInterface.CalibrationType.ManeZeroing;
                
                case ManagedCalibrationType.OnlyPM: return InstrumentViewInterface.CalibrationType.OnlyPmCalibration;
                
                case ManagedCalibrationType.PowerSensor: return InstrumentViewInterface.CalibrationType.PowerSensorCalibration;
                
                case ManagedCalibrationType.PowerSensorZeroing: return InstrumentViewInterface.CalibrationType.PowerSensorZeroing;
                
                case ManagedCalibrationType.PowerMeterOrMane: return InstrumentViewInterface.CalibrationType.PowerMeterOrMane;
                
                case ManagedCalibrationType.Ptm: return InstrumentViewInterface.CalibrationType.Ptm;
                
                case ManagedCalibrationType.PtmOrMane: return InstrumentViewInterface.CalibrationType.PtmOrMane;
                
                case ManagedCalibrationType.PtmOrManePortCalOffset: return InstrumentViewInterface.CalibrationType.PtmOrManePortCalOffset;
                
                case ManagedCalibrationType.PtmOrManeZeroing: return InstrumentViewInterface.CalibrationType.PtmOrManeZeroingCalibration;
                
                case ManagedCalibrationType.PtmPortCalOffset: return InstrumentViewInterface.CalibrationType.PtmPortCalOffsetCalibration;
                
                // Traced round trip: PtmPortCalOffsetZeroing goes to interface PtmPortCalOffset,
                // which IFaceCalibrationTypeToNative maps back to PtmPortCalOffset, not to
                // PtmPortCalOffsetZeroing.
                case ManagedCalibrationType.PtmPortCalOffsetZeroing: return InstrumentViewInterface.CalibrationType.PtmPortCalOffset;
                
                case ManagedCalibrationType.PtmOrPtmZeroing: return InstrumentViewInterface.CalibrationType.PtmOrPtmZeroingCalibration;
                
                case ManagedCalibrationType.PowerMeter: return InstrumentViewInterface.CalibrationType.PowerMeterCalibration;
                
                case ManagedCalibrationType.PowerMeterZeroing: return InstrumentViewInterface.CalibrationType.PowerMeterZeroing;
            }
            return InstrumentViewInterface.CalibrationType.FullPortCalibration;
        }
        /// <summary>
        /// The interface type has pairs of alias members, for example PowerMeter and
        /// PowerMeterCalibration, or PtmPortCalOffset and PtmPortCalOffsetCalibration. Each pair
        /// collapses onto one native value. No interface member maps to PtmPortCalOffsetZeroing.
        /// Values without a case fall back to Fullport, the same default the forward direction
        /// uses.
        /// </summary>
        public static ManagedCalibrationType IFaceCalibrationTypeToNative(InstrumentViewInterface.CalibrationType type)
        {
            switch (type)
            {
                case InstrumentViewInterface.CalibrationType.FullPortCalibration: return ManagedCalibrationType.Fullport;
                // FullPortOrManeCalibration and FullPortOrMane both map to FullportOrMane; the
                // forward direction only ever produces FullPortOrMane.
                case InstrumentViewInterface.CalibrationType.FullPortOrManeCalibration: return ManagedCalibrationType.FullportOrMane;
                case InstrumentViewInterface.CalibrationType.FullPortOrMane: return ManagedCalibrationType.FullportOrMane;
                case InstrumentViewInterface.CalibrationType.ZeroingCalibration: return ManagedCalibrationType.FullportZeroing;
                case InstrumentViewInterface.CalibrationType.ManeCalibration: return ManagedCalibrationType.Mane;
                case InstrumentViewInterface.CalibrationType.ManePortCalOffset: return ManagedCalibrationType.ManePortCalOffset;
                // PortCalOffset is what NativeCalibrationTypeToIface emits for ManePortCalOffset,
                // so both this name and ManePortCalOffset must map to the same native value.
                case InstrumentViewInterface.CalibrationType.PortCalOffset: return ManagedCalibrationType.ManePortCalOffset;
                case InstrumentViewInterface.CalibrationType.ManeZeroing: return ManagedCalibrationType.ManeZeroing;
                case InstrumentViewInterface.CalibrationType.OnlyPmCalibration: return ManagedCalibrationType.OnlyPM;
                case InstrumentViewInterface.CalibrationType.PowerSensor: return ManagedCalibrationType.PowerSensor;
                case InstrumentViewInterface.CalibrationType.PowerSensorCalibration: return ManagedCalibrationType.PowerSensor;
                case InstrumentViewInterface.CalibrationType.PowerSensorZeroing: return ManagedCalibrationType.PowerSensorZeroing;
                case InstrumentViewInterface.CalibrationType.PowerMeterOrMane: return ManagedCalibrationType.PowerMeterOrMane;
                case InstrumentViewInterface.CalibrationType.Ptm: return ManagedCalibrationType.Ptm;
                case InstrumentViewInterface.CalibrationType.PtmOrMane: return ManagedCalibrationType.PtmOrMane;
                case InstrumentViewInterface.CalibrationType.PtmOrManePortCalOffset: return ManagedCalibrationType.PtmOrManePortCalOffset;
                case InstrumentViewInterface.CalibrationType.PtmOrManeZeroing: return ManagedCalibrationType.PtmOrManeZeroing;
                case InstrumentViewInterface.CalibrationType.PtmOrManeZeroingCalibration: return ManagedCalibrationType.PtmOrManeZeroing;
                case InstrumentViewInterface.CalibrationType.PtmPortCalOffsetCalibration: return ManagedCalibrationType.PtmPortCalOffset;
                case InstrumentViewInterface.CalibrationType.PtmPortCalOffset: return ManagedCalibrationType.PtmPortCalOffset;
                case InstrumentViewInterface.CalibrationType.PtmOrPtmZeroing: return ManagedCalibrationType.PtmOrPtmZeroing;
                case InstrumentViewInterface.CalibrationType.PtmOrPtmZeroingCalibration: return ManagedCalibrationType.PtmOrPtmZeroing;
                case InstrumentViewInterface.CalibrationType.PowerMeter: return ManagedCalibrationType.PowerMeter;
                case InstrumentViewInterface.CalibrationType.PowerMeterCalibration: return ManagedCalibrationType.PowerMeter;
                case InstrumentViewInterface.CalibrationType.PowerMeterZeroing: return ManagedCalibrationType.PowerMeterZeroing;
            }
            return ManagedCalibrationType.Fullport;
        }

        /// <summary>
        /// Converts the Bnc1 connector mode from Instr_GenWrapper to the BiasTInterfaces type; the
        /// four modes have the same names on both sides. A value without a case falls back to
        /// output_sweep, the same default the reverse method uses.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode NativeBnc1ModeToIFace(Instr_GenWrapper.Bnc1Mode mode)
        {
            switch (mode)
            {
                case Instr_GenWrapper.Bnc1Mode.input: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.input;
                case Instr_GenWrapper.Bnc1Mode.output_10MHz: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.output_10MHz;
                case Instr_GenWrapper.Bnc1Mode.output_sweep: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.output_sweep;
                case Instr_GenWrapper.Bnc1Mode.output_general: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.output_general;
            }
            return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.output_sweep;
        }
        /// <summary>
        /// Reverse of NativeBnc1ModeToIFace with the same output_sweep fallback, so the four modes
        /// round-trip unchanged.
        /// </summary>
        public static Instr_GenWrapper.Bnc1Mode IFaceBnc1ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode mode)
        {
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.input: return Instr_GenWrapper.Bnc1Mode.input;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.output_10MHz: return Instr_GenWrapper.Bnc1Mode.output_10MHz;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.output_sweep: return Instr_GenWrapper.Bnc1Mode.output_sweep;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.output_general: return Instr_GenWrapper.Bnc1Mode.output_general;
            }
            return Instr_GenWrapper.Bnc1Mode.output_sweep;
        }

        /// <summary>
        /// The three Bnc2 modes map by name; any other value becomes trigger_in.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode NativeBnc2ModeToIFace(Instr_GenWrapper.Bnc2Mode mode)
        {
            switch (mode)
            {
                case Instr_GenWrapper.Bnc2Mode.ref_10MHz: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.ref_10MHz;
                case Instr_GenWrapper.Bnc2Mode.trigger_in: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.trigger_in;
                case Instr_GenWrapper.Bnc2Mode.trigger_out: return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.trigger_out;
            }
            return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.trigger_in;
        }
        /// <summary>
        /// Reverse direction over the same three modes, with the same trigger_in fallback.
        /// </summary>
        public static Instr_GenWrapper.Bnc2Mode IFaceBnc2ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode mode)
        {
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.ref_10MHz: return Instr_GenWrapper.Bnc2Mode.ref_10MHz;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.trigger_in: return Instr_GenWrapper.Bnc2Mode.trigger_in;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.trigger_out: return Instr_GenWrapper.Bnc2Mode.trigger_out;
            }
            return Instr_GenWrapper.Bnc2Mode.trigger_in;
        }
        /// <summary>
        /// BiasTMode comes from Instr_SpecWrapper rather than Instr_GenWrapper, but it converts
        /// into the same BiasTInterfaces namespace. Values without a case become Auto.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode NativeBiasTModeToIFace(Instr_SpecWrapper.BiasTMode mode)
        {
            switch (mode)
            {
                case Instr_SpecWrapper.BiasTMode.Auto: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Auto;
                case Instr_SpecWrapper.BiasTMode.Off: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off;
                case Instr_SpecWrapper.BiasTMode.On: return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.On;
            }
            return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Auto;
        }
        /// <summary>
        /// Reverse of NativeBiasTModeToIFace with the same Auto fallback, so On, Off and Auto
        /// round-trip unchanged.
        /// </summary>
        public static Instr_SpecWrapper.BiasTMode IFaceBiasTModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode mode)
        {
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Auto: return Instr_SpecWrapper.BiasTMode.Auto;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.Off: return Instr_SpecWrapper.BiasTMode.Off;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.On: return Instr_SpecWrapper.BiasTMode.On;
            }
            return Instr_SpecWrapper.BiasTMode.Auto;
        }

        /// <summary>
        /// Unlike most conversions here, limit-check modes have no fallback. A value outside the
        /// seven listed throws NotImplementedException, so callers must handle it if the source can
        /// hold other values.
        /// </summary>
        public static InstrumentViewInterface.SemLimitCheckModeEnum NativeSemLimitCheckModeToIFace(SemLimitCheckModeClass mode)
        {
            switch (mode)
            {
                case SemLimitCheckModeClass.ABS: return InstrumentViewInterface.SemLimitCheckModeEnum.ABS;
                case SemLimitCheckModeClass.COMP_AMPT_ABS: return InstrumentViewInterface.SemLimitCheckModeEnum.COMP_AMPT_ABS;
                case SemLimitCheckModeClass.COMP_REL_LOWER: return InstrumentViewInterface.SemLimitCheckModeEnum.COMP_REL_LOWER;
                case SemLimitCheckModeClass.COMP_REL_UPPER: return InstrumentViewInterface.SemLimitCheckModeEnum.COMP_REL_UPPER;
                case SemLimitCheckModeClass.NO_GRAPHIC: return InstrumentViewInterface.SemLimitCheckModeEnum.NO_GRAPHIC;
                case SemLimitCheckModeClass.REL_LOWER: return InstrumentViewInterface.SemLimitCheckModeEnum.REL_LOWER;
                case SemLimitCheckModeClass.REL_UPPER: return InstrumentViewInterface.SemLimitCheckModeEnum.REL_UPPER;
            }
            throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
        }
        /// <summary>
        /// Reverse of NativeSemLimitCheckModeToIFace. The same seven modes map by name, and any
        /// other value throws the same exception.
        /// </summary>
        public static SemLimitCheckModeClass IFaceSemLimitCheckModeToNative(InstrumentViewInterface.SemLimitCheckModeEnum mode)
        {
            switch (mode)
            {
                case InstrumentViewInterface.SemLimitCheckModeEnum.ABS: return SemLimitCheckModeClass.ABS;
                case InstrumentViewInterface.SemLimitCheckModeEnum.COMP_AMPT_ABS: return SemLimitCheckModeClass.COMP_AMPT_ABS;
                case InstrumentViewInterface.SemLimitCheckModeEnum.COMP_REL_LOWER: return SemLimitCheckModeClass.COMP_REL_LOWER;
                case InstrumentViewInterface.SemLimitCheckModeEnum.COMP_REL_UPPER: return SemLimitCheckModeClass.COMP_REL_UPPER;
                case InstrumentViewInterface.SemLimitCheckModeEnum.NO_GRAPHIC: return SemLimitCheckModeClass.NO_GRAPHIC;
                case InstrumentViewInterface.SemLimitCheckModeEnum.REL_LOWER: return SemLimitCheckModeClass.REL_LOWER;
                case InstrumentViewInterface.SemLimitCheckModeEnum.REL_UPPER: return SemLimitCheckModeClass.REL_UPPER;
            }
            throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
        }
        /// <summary>
        /// Builds a translation placeholder for a value, and src must not be null, because calling
        /// GetType() on a null reference throws NullReferenceException. The simple type name
        /// selects the EnumToEnum entry. For example, a TraceDetectorEnum value Auto gives
        /// {ENUM_TraceDetectorEnum_Auto}, whether it is the native or the interface type, since
        /// both have that simple name. A ResultEnum value gives a token beginning
        /// {ENUM_PassFailEnum_.
        /// </summary>
        public static string PrivateEnumToTranslatableEnum(object src)
        {
            string strRet = String.Empty;
            string tp = src.GetType().Name;
            if (EnumToEnum.ContainsKey(tp) == true)
            {
                // The doubled braces in the format string are escapes that produce a literal { and
                // }. For an enum, src.ToString() gives the member name, or the number if the value
                // matches no defined member.
                strRet = String.Format("{{ENUM_{0}_{1}}}", EnumToEnum[tp], src.ToString());
            }
            else
            {
                // Types without an entry, including objects that are not enums, return their plain
                // ToString() text with no token wrapping.
                strRet = src.ToString();
            }
            return strRet;
        }
    }
}
