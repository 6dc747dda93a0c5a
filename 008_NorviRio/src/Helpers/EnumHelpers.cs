/*
 * Converts values between the native enums used by the instrument wrappers and the
 * InstrumentViewInterface enums exposed to callers. It covers units, amplitude units, trace
 * detectors, power-meter settings and SEM limit-check modes. Each method is a single switch with
 * no shared state, so the methods can be called in any order. Unknown inputs are handled per
 * method: some fall back to a default value and some throw NotImplementedException. A caller must
 * therefore know which kind of method it is calling before passing a value that has no case.
 */
using System;
using InstrumentViewInterface;
using System.Diagnostics.Contracts;
namespace NorviRio.Helpers
{
    /// <summary>
    /// Holds only static methods and no fields. In each method the unqualified enum name is the
    /// native type, and the InstrumentViewInterface-qualified name is the public type.
    /// </summary>
    public class EnumHelpers
    {
        /// <summary>
        /// Maps a native unit to the public unit with the same member name. Any native value
        /// without a case becomes U_INVALID_UNIT instead of throwing, so a caller must test for
        /// that value to detect an unmapped unit.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativeUnitToIface(UnitsEnum native)
        {
            switch (native)
            {
                // These cases cover the same members as IfaceUnitToNative below, so a listed unit
                // converted one way and back is unchanged. Keep both lists in step when a unit is
                // added.
                case UnitsEnum.U_NOUNITU:
                    return InstrumentViewInterface.UnitsEnum.U_NOUNITU;
                case UnitsEnum.U_DBUV:
                    return InstrumentViewInterface.UnitsEnum.U_DBUV;
                case UnitsEnum.U_DBUVAPM:
                    return InstrumentViewInterface.UnitsEnum.U_DBUVAPM;
                case UnitsEnum.U_DBUVAPERM:
                    return InstrumentViewInterface.UnitsEnum.U_DBUVAPERM;
                case UnitsEnum.U_DBM:
                    return InstrumentViewInterface.UnitsEnum.U_DBM;
                case UnitsEnum.U_DBA:
                    return InstrumentViewInterface.UnitsEnum.U_DBA;
                case UnitsEnum.U_DBMV:
                    return InstrumentViewInterface.UnitsEnum.U_DBMV;
                case UnitsEnum.U_DBUW:
                    return InstrumentViewInterface.UnitsEnum.U_DBUW;
                case UnitsEnum.U_DBPWS:
                    return InstrumentViewInterface.UnitsEnum.U_DBPWS;
                case UnitsEnum.U_DBUWHZ:
                    return InstrumentViewInterface.UnitsEnum.U_DBUWHZ;
                case UnitsEnum.U_DBUE:
                    return InstrumentViewInterface.UnitsEnum.U_DBUE;
                case UnitsEnum.U_DBPT:
                    return InstrumentViewInterface.UnitsEnum.U_DBPT;
                case UnitsEnum.U_ATTENUATION:
                    return InstrumentViewInterface.UnitsEnum.U_ATTENUATION;
                case UnitsEnum.U_AVER_POWER:
                    return InstrumentViewInterface.UnitsEnum.U_AVER_POWER;
                case UnitsEnum.U_DB:
                    return InstrumentViewInterface.UnitsEnum.U_DB;
                case UnitsEnum.U_DBPC:
                    return InstrumentViewInterface.UnitsEnum.U_DBPC;
                case UnitsEnum.U_DBPW:
                    return InstrumentViewInterface.UnitsEnum.U_DBPW;
                case UnitsEnum.U_VOLT:
                    return InstrumentViewInterface.UnitsEnum.U_VOLT;
                case UnitsEnum.U_DBUHZ:
                    return InstrumentViewInterface.UnitsEnum.U_DBUHZ;
                case UnitsEnum.U_DBV:
                    return InstrumentViewInterface.UnitsEnum.U_DBV;
                case UnitsEnum.U_FV:
                    return InstrumentViewInterface.UnitsEnum.U_FV;
                case UnitsEnum.U_FW:
                    return InstrumentViewInterface.UnitsEnum.U_FW;
                case UnitsEnum.U_KWH:
                    return InstrumentViewInterface.UnitsEnum.U_KWH;
                case UnitsEnum.U_PARTOFUNIT:
                    return InstrumentViewInterface.UnitsEnum.U_PARTOFUNIT;
                case UnitsEnum.U_MIN:
                    return InstrumentViewInterface.UnitsEnum.U_MIN;
                case UnitsEnum.U_NOUNITDB:
                    return InstrumentViewInterface.UnitsEnum.U_NOUNITDB;
                case UnitsEnum.U_UE:
                    return InstrumentViewInterface.UnitsEnum.U_UE;
                case UnitsEnum.U_UOHM:
                    return InstrumentViewInterface.UnitsEnum.U_UOHM;
                case UnitsEnum.U_USEC:
                    return InstrumentViewInterface.UnitsEnum.U_USEC;
                // Any native value not listed above ends up here. No exception is raised, so an
                // unmapped unit reaches the caller as U_INVALID_UNIT.
                default:
                    return InstrumentViewInterface.UnitsEnum.U_INVALID_UNIT;
            }
        }

        /// <summary>
        /// The reverse of NativeUnitToIface: maps a public unit to the native unit with the same
        /// member name.
        /// </summary>
        public static UnitsEnum IfaceUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            switch (iface)
            {
                case InstrumentViewInterface.UnitsEnum.U_NOUNITU:
                    return UnitsEnum.U_NOUNITU;
                case InstrumentViewInterface.UnitsEnum.U_DBUV:
                    return UnitsEnum.U_DBUV;
                case InstrumentViewInterface.UnitsEnum.U_DBUVAPM:
                    return UnitsEnum.U_DBUVAPM;
                case InstrumentViewInterface.UnitsEnum.U_DBUVAPERM:
                    return UnitsEnum.U_DBUVAPERM;
                case InstrumentViewInterface.UnitsEnum.U_DBM:
                    return UnitsEnum.U_DBM;
                case InstrumentViewInterface.UnitsEnum.U_DBA:
                    return UnitsEnum.U_DBA;
                case InstrumentViewInterface.UnitsEnum.U_DBMV:
                    return UnitsEnum.U_DBMV;
                case InstrumentViewInterface.UnitsEnum.U_DBUW:
                    return UnitsEnum.U_DBUW;
                case InstrumentViewInterface.UnitsEnum.U_DBPWS:
                    return UnitsEnum.U_DBPWS;
                case InstrumentViewInterface.UnitsEnum.U_DBUWHZ:
                    return UnitsEnum.U_DBUWHZ;
                case InstrumentViewInterface.UnitsEnum.U_DBUE:
                    return UnitsEnum.U_DBUE;
                case InstrumentViewInterface.UnitsEnum.U_DBPT:
                    return UnitsEnum.U_DBPT;
                case InstrumentViewInterface.UnitsEnum.U_ATTENUATION:
                    return UnitsEnum.U_ATTENUATION;
                case InstrumentViewInterface.UnitsEnum.U_AVER_POWER:
                    return UnitsEnum.U_AVER_POWER;
                case InstrumentViewInterface.UnitsEnum.U_DB:
                    return UnitsEnum.U_DB;
                case InstrumentViewInterface.UnitsEnum.U_DBPC:
                    return UnitsEnum.U_DBPC;
                case InstrumentViewInterface.UnitsEnum.U_DBPW:
                    return UnitsEnum.U_DBPW;
                case InstrumentViewInterface.UnitsEnum.U_VOLT:
                    return UnitsEnum.U_VOLT;
                case InstrumentViewInterface.UnitsEnum.U_DBUHZ:
                    return UnitsEnum.U_DBUHZ;
                case InstrumentViewInterface.UnitsEnum.U_DBV:
                    return UnitsEnum.U_DBV;
                case InstrumentViewInterface.UnitsEnum.U_FV:
                    return UnitsEnum.U_FV;
                case InstrumentViewInterface.UnitsEnum.U_FW:
                    return UnitsEnum.U_FW;
                case InstrumentViewInterface.UnitsEnum.U_KWH:
                    return UnitsEnum.U_KWH;
                case InstrumentViewInterface.UnitsEnum.U_PARTOFUNIT:
                    return UnitsEnum.U_PARTOFUNIT;
                case InstrumentViewInterface.UnitsEnum.U_MIN:
                    return UnitsEnum.U_MIN;
                case InstrumentViewInterface.UnitsEnum.U_NOUNITDB:
                    return UnitsEnum.U_NOUNITDB;
                case InstrumentViewInterface.UnitsEnum.U_UE:
                    return UnitsEnum.U_UE;
                case InstrumentViewInterface.UnitsEnum.U_UOHM:
                    return UnitsEnum.U_UOHM;
                case InstrumentViewInterface.UnitsEnum.U_USEC:
                    return UnitsEnum.U_USEC;
                // U_INVALID_UNIT is listed explicitly and shares the default branch. An invalid
                // public unit and any unlisted public value both map to the native U_INVALID_UNIT.
                case InstrumentViewInterface.UnitsEnum.U_INVALID_UNIT:
                default:
                    return UnitsEnum.U_INVALID_UNIT;
            }
        }

        /// <summary>
        /// Maps a public unit to the narrower native amplitude-unit enum, which has counterparts
        /// for only nine units. Units such as U_DBM, U_VOLT or U_DB have no case and throw
        /// NotImplementedException, so callers must pass only these nine amplitude units.
        /// </summary>
        public static AmptUnitEnum IfaceAmptUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            switch (iface)
            {
                // Native amplitude member names differ from the public ones: for example,
                // U_DBUVAPM becomes DBUVM and U_DBA becomes DBUA. The pairing here is the exact
                // reverse of NativeAmpUnitToIface and must stay that way.
                case InstrumentViewInterface.UnitsEnum.U_DBUV:
                    return AmptUnitEnum.DBUV;
                case InstrumentViewInterface.UnitsEnum.U_DBUVAPM:
                    return AmptUnitEnum.DBUVM;
                case InstrumentViewInterface.UnitsEnum.U_DBUVAPERM:
                    return AmptUnitEnum.DBUVDPM;
                case InstrumentViewInterface.UnitsEnum.U_DBA:
                    return AmptUnitEnum.DBUA;
                case InstrumentViewInterface.UnitsEnum.U_DBUW:
                    return AmptUnitEnum.DBUW;
                // U_DBPWS pairs with DBUWGS, and U_DBUE pairs with DBUVGE. These pairings do not
                // follow from the member names; they are defined only by this switch and its
                // reverse in NativeAmpUnitToIface.
                case InstrumentViewInterface.UnitsEnum.U_DBPWS:
                    return AmptUnitEnum.DBUWGS;
                case InstrumentViewInterface.UnitsEnum.U_DBUWHZ:
                    return AmptUnitEnum.DBUWHZ;
                case InstrumentViewInterface.UnitsEnum.U_DBUE:
                    return AmptUnitEnum.DBUVGE;
                case InstrumentViewInterface.UnitsEnum.U_DBPT:
                    return AmptUnitEnum.DBPT;
                default:
                    // Any public unit without a native amplitude counterpart ends here. The
                    // message names only this method, not the value that was passed.
                    throw new NotImplementedException("IfaceAmptUnitToNative");
            }
        }

        /// <summary>
        /// The reverse of IfaceAmptUnitToNative. The nine native amplitude units map back to the
        /// same public units, so a value converted one way and back is unchanged. Any other native
        /// value throws.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativeAmpUnitToIface(AmptUnitEnum native)
        {
            switch (native)
            {
                case AmptUnitEnum.DBUV:
                    return InstrumentViewInterface.UnitsEnum.U_DBUV;
                case AmptUnitEnum.DBUVM:
                    return InstrumentViewInterface.UnitsEnum.U_DBUVAPM;
                case AmptUnitEnum.DBUVDPM:
                    return InstrumentViewInterface.UnitsEnum.U_DBUVAPERM;
                case AmptUnitEnum.DBUA:
                    return InstrumentViewInterface.UnitsEnum.U_DBA;
                case AmptUnitEnum.DBUW:
                    return InstrumentViewInterface.UnitsEnum.U_DBUW;
                case AmptUnitEnum.DBUWGS:
                    return InstrumentViewInterface.UnitsEnum.U_DBPWS;
                case AmptUnitEnum.DBUWHZ:
                    return InstrumentViewInterface.UnitsEnum.U_DBUWHZ;
                case AmptUnitEnum.DBUVGE:
                    return InstrumentViewInterface.UnitsEnum.U_DBUE;
                case AmptUnitEnum.DBPT:
                    return InstrumentViewInterface.UnitsEnum.U_DBPT;
                default:
                    throw new NotImplementedException("NativeAmpUnitToIface");
            }
        }

        /// <summary>
        /// Maps a public detector to the native detector with the same member name. Unlike the
        /// amplitude-unit converters, an unlisted detector does not throw; it becomes TC_PEAK.
        /// </summary>
        public static TraceDetectorEnum IfaceTraceDetectroToNative(InstrumentViewInterface.TraceDetectorEnum det)
        {
            switch (det)
            {
                case InstrumentViewInterface.TraceDetectorEnum.TC_PEAK:
                    return TraceDetectorEnum.TC_PEAK;
                case InstrumentViewInterface.TraceDetectorEnum.TC_RMS:
                    return TraceDetectorEnum.TC_RMS;
                case InstrumentViewInterface.TraceDetectorEnum.TC_AVG:
                    return TraceDetectorEnum.TC_AVG;
                case InstrumentViewInterface.TraceDetectorEnum.TC_NEG_PEAK:
                    return TraceDetectorEnum.TC_NEG_PEAK;
                case InstrumentViewInterface.TraceDetectorEnum.TC_SAMPLE:
                    return TraceDetectorEnum.TC_SAMPLE;
                case InstrumentViewInterface.TraceDetectorEnum.TC_QUASI_PEAK:
                    return TraceDetectorEnum.TC_QUASI_PEAK;
                case InstrumentViewInterface.TraceDetectorEnum.TC_CISPR_QUASI_PEAK:
                    return TraceDetectorEnum.TC_CISPR_QUASI_PEAK;
                // TC_PEAK is also a real mapped value. The result alone therefore cannot show
                // whether the input was unmapped.
                default:
                    return TraceDetectorEnum.TC_PEAK;
            }
        }

        /// <summary>
        /// Mirrors IfaceTraceDetectroToNative, with the same seven detectors and the same TC_PEAK
        /// fallback for anything else.
        /// </summary>
        public static InstrumentViewInterface.TraceDetectorEnum NativeTraceDetectroToIFace(TraceDetectorEnum det)
        {
            switch (det)
            {
                case TraceDetectorEnum.TC_PEAK:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_PEAK;
                case TraceDetectorEnum.TC_RMS:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_RMS;
                case TraceDetectorEnum.TC_AVG:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_AVG;
                case TraceDetectorEnum.TC_NEG_PEAK:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_NEG_PEAK;
                case TraceDetectorEnum.TC_SAMPLE:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_SAMPLE;
                case TraceDetectorEnum.TC_QUASI_PEAK:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_QUASI_PEAK;
                case TraceDetectorEnum.TC_CISPR_QUASI_PEAK:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_CISPR_QUASI_PEAK;
                default:
                    return InstrumentViewInterface.TraceDetectorEnum.TC_PEAK;
            }
        }

        /// <summary>
        /// Maps the power meter's forward-power unit to a public unit. MPM_WATT gives U_DBUW,
        /// MPM_DBM gives U_DBM and MPM_DY gives U_DBUV. This class has no reverse converter for it.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativePmFwdPowerUnitToIface(ManagedPmFwdPowerUnit mfp)
        {
            switch (mfp)
            {
                case ManagedPmFwdPowerUnit.MPM_WATT:
                    return InstrumentViewInterface.UnitsEnum.U_DBUW;
                case ManagedPmFwdPowerUnit.MPM_DBM:
                    return InstrumentViewInterface.UnitsEnum.U_DBM;
                case ManagedPmFwdPowerUnit.MPM_DY:
                    return InstrumentViewInterface.UnitsEnum.U_DBUV;
                // MPM_END and any unlisted value yield U_NOUNITU, a unit-less result rather than
                // an error.
                case ManagedPmFwdPowerUnit.MPM_END:
                default:
                    return InstrumentViewInterface.UnitsEnum.U_NOUNITU;
            }
        }

        /// <summary>
        /// Follows the same scheme for reflected power, with one extra member: MPM_PERCENT maps to
        /// U_PARTOFUNIT. MPM_END and unlisted values give U_NOUNITU.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativePmRflPowerUnitToIface(ManagedPmRflPowerUnit mrp)
        {
            switch (mrp)
            {
                case ManagedPmRflPowerUnit.MPM_WATT:
                    return InstrumentViewInterface.UnitsEnum.U_DBUW;
                case ManagedPmRflPowerUnit.MPM_DBM:
                    return InstrumentViewInterface.UnitsEnum.U_DBM;
                case ManagedPmRflPowerUnit.MPM_DY:
                    return InstrumentViewInterface.UnitsEnum.U_DBUV;
                case ManagedPmRflPowerUnit.MPM_PERCENT:
                    return InstrumentViewInterface.UnitsEnum.U_PARTOFUNIT;
                case ManagedPmRflPowerUnit.MPM_END:
                default:
                    return InstrumentViewInterface.UnitsEnum.U_NOUNITU;
            }
        }

        /// <summary>
        /// Maps the native power-meter display mode to the public one, with differing names. For
        /// example, MPM_FWD_SYSTEM_EFFICIENCY becomes PM_MODE_PASS_THRUPUT_EFFICIENCY.
        /// </summary>
        public static PMDisplayMode NativePmDisplaymodeToIface(ManagedPmDisplayMode mpd)
        {
            switch (mpd)
            {
                case ManagedPmDisplayMode.MPM_FWD_PWR:
                    return PMDisplayMode.PM_MODE_FWD;
                case ManagedPmDisplayMode.MPM_RFL_PWR:
                    return PMDisplayMode.PM_MODE_RFL;
                case ManagedPmDisplayMode.MPM_VSWR:
                    return PMDisplayMode.PM_MODE_VSWR;
                case ManagedPmDisplayMode.MPM_RATIO:
                    return PMDisplayMode.PM_MODE_RATIO;
                case ManagedPmDisplayMode.MPM_TOTAL:
                    return PMDisplayMode.PM_MODE_TOTAL;
                case ManagedPmDisplayMode.MPM_FWD_SYSTEM_EFFICIENCY:
                    return PMDisplayMode.PM_MODE_PASS_THRUPUT_EFFICIENCY;
                // MPM_END and any unlisted mode also give PM_MODE_PASS_THRUPUT_EFFICIENCY. That
                // result can come from either the efficiency mode or an unmapped value.
                case ManagedPmDisplayMode.MPM_END:
                default:
                    return PMDisplayMode.PM_MODE_PASS_THRUPUT_EFFICIENCY;
            }
        }
        /// <summary>
        /// Only the two level-calibration modes have public counterparts. Every other native
        /// forward measurement mode becomes PM_FMM_INVALID, which callers can test for instead of
        /// catching an exception.
        /// </summary>
        public static PmFwdMeasMode NativePmFwdMeasModeToIface(ManagedPmFwdMeasMode fmm)
        {
            switch (fmm)
            {
                case ManagedPmFwdMeasMode.MPM_LEVEL_CAL:
                    return PmFwdMeasMode.PM_FMM_LEVEL_CAL;
                case ManagedPmFwdMeasMode.MPM_DIFFERENTIAL_LEVEL_CAL:
                    return PmFwdMeasMode.PM_FMM_DIFFERENTIAL_LEVEL_CAL;
                default:
                    return PmFwdMeasMode.PM_FMM_INVALID;
            }

        }

        /// <summary>
        /// Maps the native SEM limit-check class to the public enum by member name across seven
        /// modes. Any other value throws, so a new mode must be added both here and in
        /// IFaceSemLimitCheckModeToNative.
        /// </summary>
        public static SemLimitCheckModeEnum NativeSemLimitCheckModeToIFace(SemLimitCheckModeClass mode)
        {
            switch (mode)
            {
                case SemLimitCheckModeClass.SEM_LIMIT_OFF:
                    return SemLimitCheckModeEnum.SEM_LIMIT_OFF;
                case SemLimitCheckModeClass.SEM_LIMIT_FAIL:
                    return SemLimitCheckModeEnum.SEM_LIMIT_FAIL;
                case SemLimitCheckModeClass.SEM_LIMIT_ABSOLUTE_FLATNESS_LIMITS:
                    return SemLimitCheckModeEnum.SEM_LIMIT_ABSOLUTE_FLATNESS_LIMITS;
                case SemLimitCheckModeClass.SEM_LIMIT_DELTA_ALL:
                    return SemLimitCheckModeEnum.SEM_LIMIT_DELTA_ALL;
                case SemLimitCheckModeClass.SEM_LIMIT_DELTA_TIME:
                    return SemLimitCheckModeEnum.SEM_LIMIT_DELTA_TIME;
                case SemLimitCheckModeClass.SEM_LIMIT_DELTA_LIMIT_PTS:
                    return SemLimitCheckModeEnum.SEM_LIMIT_DELTA_LIMIT_PTS;
                case SemLimitCheckModeClass.SEM_LIMIT_DELTA_MAX_LIMITS:
                    return SemLimitCheckModeEnum.SEM_LIMIT_DELTA_MAX_LIMITS;
                default:
                    throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
            }
        }

        /// <summary>
        /// The exact reverse of NativeSemLimitCheckModeToIFace over the same seven modes, so a
        /// listed mode converted one way and back is unchanged. Both methods throw with the same
        /// message for anything else.
        /// </summary>
        public static SemLimitCheckModeClass IFaceSemLimitCheckModeToNative(SemLimitCheckModeEnum mode)
        {
            switch (mode)
            {
                case SemLimitCheckModeEnum.SEM_LIMIT_OFF:
                    return SemLimitCheckModeClass.SEM_LIMIT_OFF;
                case SemLimitCheckModeEnum.SEM_LIMIT_FAIL:
                    return SemLimitCheckModeClass.SEM_LIMIT_FAIL;
                case SemLimitCheckModeEnum.SEM_LIMIT_ABSOLUTE_FLATNESS_LIMITS:
                    return SemLimitCheckModeClass.SEM_LIMIT_ABSOLUTE_FLATNESS_LIMITS;
                case SemLimitCheckModeEnum.SEM_LIMIT_DELTA_ALL:
                    return SemLimitCheckModeClass.SEM_LIMIT_DELTA_ALL;
                case SemLimitCheckModeEnum.SEM_LIMIT_DELTA_TIME:
                    return SemLimitCheckModeClass.SEM_LIMIT_DELTA_TIME;
                case SemLimitCheckModeEnum.SEM_LIMIT_DELTA_LIMIT_PTS:
                    return SemLimitCheckModeClass.SEM_LIMIT_DELTA_LIMIT_PTS;
                case SemLimitCheckModeEnum.SEM_LIMIT_DELTA_MAX_LIMITS:
                    return SemLimitCheckModeClass.SEM_LIMIT_DELTA_MAX_LIMITS;
                default:
                    throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
            }
        }
    }
}
