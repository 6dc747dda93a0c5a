/*
 * Converts values between the instrument's native enums and the viewer interface's enums, and
 * builds braced translation keys for enum values. The converters mostly come in pairs, one per
 * direction, and each is a switch on the source value that returns the matching target member.
 * They differ mainly in what a value with no case yields: a fixed default member, an end marker
 * such as Max, or an exception. Where two source members map to one target, the reverse converter
 * can give back only one of them, so a value read back may differ from the value written. No
 * method keeps state; the one shared field is a private table of type names that only
 * PrivateEnumToTranslatableEnum reads, so the calls need no order.
 */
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
            // The switch compares enum values numerically. A value cast from an integer that names
            // no member therefore also lands in default and becomes UnknownUnit, the same as a
            // member without a case.
            switch (native)
            {
                // The unqualified UnitsEnum in these labels must be the native global type. A case
                // label has to convert to the type of the switch operand, and one enum never
                // converts implicitly to another. Every return here names the interface type in
                // full.
                case UnitsEnum.dBm:
                    return InstrumentViewInterface.UnitsEnum.dBm;
                case UnitsEnum.dBuV:
                    return InstrumentViewInterface.UnitsEnum.dBuV;
                case UnitsEnum.dBuVPerMeter:
                    return InstrumentViewInterface.UnitsEnum.dBuVPerMeter;
                // NoUnit is an explicit member on both sides and maps across. UnknownUnit is never
                // matched by a case and comes only from default.
                case UnitsEnum.NoUnit:
                    return InstrumentViewInterface.UnitsEnum.NoUnit;
                case UnitsEnum.dBmV:
                    return InstrumentViewInterface.UnitsEnum.dBmV;
                case UnitsEnum.Degree:
                    return InstrumentViewInterface.UnitsEnum.Degree;
                // Each case returns at once, so there is no fall-through between members, and the
                // order of the cases has no effect on the result.
                case UnitsEnum.Hertz:
                    return InstrumentViewInterface.UnitsEnum.Hertz;
                case UnitsEnum.Ampere:
                    return InstrumentViewInterface.UnitsEnum.Ampere;
                case UnitsEnum.dBuAPerMeter:
                    return InstrumentViewInterface.UnitsEnum.dBuAPerMeter;
                case UnitsEnum.Meter:
                    return InstrumentViewInterface.UnitsEnum.Meter;
                case UnitsEnum.Percent:
                    return InstrumentViewInterface.UnitsEnum.Percent;
                case UnitsEnum.WattPerSquaredMeter:
                    return InstrumentViewInterface.UnitsEnum.WattPerSquaredMeter;
                case UnitsEnum.Second:
                    return InstrumentViewInterface.UnitsEnum.Second;
                case UnitsEnum.Feet:
                    return InstrumentViewInterface.UnitsEnum.Feet;
                case UnitsEnum.VoltPerMeter:
                    return InstrumentViewInterface.UnitsEnum.VoltPerMeter;
                case UnitsEnum.LinesPerSecond:
                    return InstrumentViewInterface.UnitsEnum.LinesPerSecond;
                case UnitsEnum.Watt:
                    return InstrumentViewInterface.UnitsEnum.Watt;
                case UnitsEnum.Siemens:
                    return InstrumentViewInterface.UnitsEnum.Siemens;
                case UnitsEnum.Rho:
                    return InstrumentViewInterface.UnitsEnum.Rho;
                case UnitsEnum.mRho:
                    return InstrumentViewInterface.UnitsEnum.mRho;
                // dB maps here as an ordinary unit, but IfaceAmptUnitToNative rejects it. A dB
                // level therefore converts through this pair of methods and not through the
                // amplitude pair.
                case UnitsEnum.dB:
                    return InstrumentViewInterface.UnitsEnum.dB;
                // VSWR, Rho and mRho pass through as general units. Among the power meter
                // converters below, only the reflected pair accepts VSWR.
                case UnitsEnum.VSWR:
                    return InstrumentViewInterface.UnitsEnum.VSWR;
                case UnitsEnum.Henry:
                    return InstrumentViewInterface.UnitsEnum.Henry;
                case UnitsEnum.Farad:
                    return InstrumentViewInterface.UnitsEnum.Farad;
                case UnitsEnum.Volt:
                    return InstrumentViewInterface.UnitsEnum.Volt;
                case UnitsEnum.Ohm:
                    return InstrumentViewInterface.UnitsEnum.Ohm;
                case UnitsEnum.Mile:
                    return InstrumentViewInterface.UnitsEnum.Mile;
                case UnitsEnum.dBPerMeter:
                    return InstrumentViewInterface.UnitsEnum.dBPerMeter;
                case UnitsEnum.ppm:
                    return InstrumentViewInterface.UnitsEnum.ppm;
                // dBuW appears in this table, in both amplitude tables and in both power meter
                // tables, so every unit converter in the class accepts it in both directions.
                case UnitsEnum.dBuW:
                    return InstrumentViewInterface.UnitsEnum.dBuW;
                case UnitsEnum.dBV:
                    return InstrumentViewInterface.UnitsEnum.dBV;
                case UnitsEnum.Kelvin:
                    return InstrumentViewInterface.UnitsEnum.Kelvin;
                case UnitsEnum.Radian:
                    return InstrumentViewInterface.UnitsEnum.Radian;
                case UnitsEnum.Tesla:
                    return InstrumentViewInterface.UnitsEnum.Tesla;
                case UnitsEnum.LinearW:
                    return InstrumentViewInterface.UnitsEnum.LinearW;
                case UnitsEnum.dBuWPerMHz:
                    return InstrumentViewInterface.UnitsEnum.dBuWPerMHz;
                // ComplexIQ, Count and LSB pass through the same way as physical units. This
                // method does no grouping, so whether a unit counts as an amplitude unit is
                // decided only by the amplitude converters.
                case UnitsEnum.ComplexIQ:
                    return InstrumentViewInterface.UnitsEnum.ComplexIQ;
                case UnitsEnum.Count:
                    return InstrumentViewInterface.UnitsEnum.Count;
                // Percent and PercentX100 stay separate members here. The reflected power meter
                // converters below carry their percent unit only through PercentX100.
                case UnitsEnum.PercentX100:
                    return InstrumentViewInterface.UnitsEnum.PercentX100;
                case UnitsEnum.LSB:
                    return InstrumentViewInterface.UnitsEnum.LSB;
                case UnitsEnum.dBpW:
                    return InstrumentViewInterface.UnitsEnum.dBpW;
                case UnitsEnum.dBpT:
                    return InstrumentViewInterface.UnitsEnum.dBpT;
                // The four micro- and millivolt units are the last explicit cases, and they also
                // appear in both amplitude converters.
                case UnitsEnum.MicroVoltPerMeter:
                    return InstrumentViewInterface.UnitsEnum.MicroVoltPerMeter;
                case UnitsEnum.MilliVoltPerMeter:
                    return InstrumentViewInterface.UnitsEnum.MilliVoltPerMeter;
                case UnitsEnum.MicroVolt:
                    return InstrumentViewInterface.UnitsEnum.MicroVolt;
                case UnitsEnum.MilliVolt:
                    return InstrumentViewInterface.UnitsEnum.MilliVolt;
                // For example, a native member with no case, or an integer with no member, returns
                // UnknownUnit. IfaceUnitToNative then turns that into the native UnknownUnit, so
                // the original value is lost on a round trip.
                default:
                    return InstrumentViewInterface.UnitsEnum.UnknownUnit;
            }
        }

        /// <summary>
        /// This mirrors NativeUnitToIface case for case. Both methods must stay in step, or a unit
        /// will not survive a round trip.
        /// </summary>
        public static global::UnitsEnum IfaceUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            // The interface UnknownUnit has no case. It takes the default branch and becomes the
            // native UnknownUnit, the same result as for any other value without a case.
            switch (iface)
            {
                // The case labels spell out the interface type. The returns use the unqualified
                // name, which resolves to the native type that the declared return type requires.
                case InstrumentViewInterface.UnitsEnum.dBm:
                    return UnitsEnum.dBm;
                case InstrumentViewInterface.UnitsEnum.dBuV:
                    return UnitsEnum.dBuV;
                case InstrumentViewInterface.UnitsEnum.dBuVPerMeter:
                    return UnitsEnum.dBuVPerMeter;
                case InstrumentViewInterface.UnitsEnum.NoUnit:
                    return UnitsEnum.NoUnit;
                case InstrumentViewInterface.UnitsEnum.dBmV:
                    return UnitsEnum.dBmV;
                case InstrumentViewInterface.UnitsEnum.Degree:
                    return UnitsEnum.Degree;
                case InstrumentViewInterface.UnitsEnum.Hertz:
                    return UnitsEnum.Hertz;
                case InstrumentViewInterface.UnitsEnum.Ampere:
                    return UnitsEnum.Ampere;
                case InstrumentViewInterface.UnitsEnum.dBuAPerMeter:
                    return UnitsEnum.dBuAPerMeter;
                case InstrumentViewInterface.UnitsEnum.Meter:
                    return UnitsEnum.Meter;
                case InstrumentViewInterface.UnitsEnum.Percent:
                    return UnitsEnum.Percent;
                case InstrumentViewInterface.UnitsEnum.WattPerSquaredMeter:
                    return UnitsEnum.WattPerSquaredMeter;
                case InstrumentViewInterface.UnitsEnum.Second:
                    return UnitsEnum.Second;
                case InstrumentViewInterface.UnitsEnum.Feet:
                    return UnitsEnum.Feet;
                case InstrumentViewInterface.UnitsEnum.VoltPerMeter:
                    return UnitsEnum.VoltPerMeter;
                case InstrumentViewInterface.UnitsEnum.LinesPerSecond:
                    return UnitsEnum.LinesPerSecond;
                case InstrumentViewInterface.UnitsEnum.Watt:
                    return UnitsEnum.Watt;
                case InstrumentViewInterface.UnitsEnum.Siemens:
                    return UnitsEnum.Siemens;
                case InstrumentViewInterface.UnitsEnum.Rho:
                    return UnitsEnum.Rho;
                case InstrumentViewInterface.UnitsEnum.mRho:
                    return UnitsEnum.mRho;
                // Interface dB becomes native dB here. CommonUnitToPmRflPowerUnit reads that same
                // native dB as a return loss, while CommonUnitToPmFwdPowerUnit reads it as a power
                // in dB.
                case InstrumentViewInterface.UnitsEnum.dB:
                    return UnitsEnum.dB;
                case InstrumentViewInterface.UnitsEnum.VSWR:
                    return UnitsEnum.VSWR;
                case InstrumentViewInterface.UnitsEnum.Henry:
                    return UnitsEnum.Henry;
                case InstrumentViewInterface.UnitsEnum.Farad:
                    return UnitsEnum.Farad;
                case InstrumentViewInterface.UnitsEnum.Volt:
                    return UnitsEnum.Volt;
                case InstrumentViewInterface.UnitsEnum.Ohm:
                    return UnitsEnum.Ohm;
                // Meter, Feet and Mile pass through unchanged. No converter in the class scales
                // one length unit into another.
                case InstrumentViewInterface.UnitsEnum.Mile:
                    return UnitsEnum.Mile;
                case InstrumentViewInterface.UnitsEnum.dBPerMeter:
                    return UnitsEnum.dBPerMeter;
                case InstrumentViewInterface.UnitsEnum.ppm:
                    return UnitsEnum.ppm;
                case InstrumentViewInterface.UnitsEnum.dBuW:
                    return UnitsEnum.dBuW;
                case InstrumentViewInterface.UnitsEnum.dBV:
                    return UnitsEnum.dBV;
                case InstrumentViewInterface.UnitsEnum.Kelvin:
                    return UnitsEnum.Kelvin;
                case InstrumentViewInterface.UnitsEnum.Radian:
                    return UnitsEnum.Radian;
                case InstrumentViewInterface.UnitsEnum.Tesla:
                    return UnitsEnum.Tesla;
                case InstrumentViewInterface.UnitsEnum.LinearW:
                    return UnitsEnum.LinearW;
                case InstrumentViewInterface.UnitsEnum.dBuWPerMHz:
                    return UnitsEnum.dBuWPerMHz;
                case InstrumentViewInterface.UnitsEnum.ComplexIQ:
                    return UnitsEnum.ComplexIQ;
                case InstrumentViewInterface.UnitsEnum.Count:
                    return UnitsEnum.Count;
                case InstrumentViewInterface.UnitsEnum.PercentX100:
                    return UnitsEnum.PercentX100;
                case InstrumentViewInterface.UnitsEnum.LSB:
                    return UnitsEnum.LSB;
                case InstrumentViewInterface.UnitsEnum.dBpW:
                    return UnitsEnum.dBpW;
                case InstrumentViewInterface.UnitsEnum.dBpT:
                    return UnitsEnum.dBpT;
                case InstrumentViewInterface.UnitsEnum.MicroVoltPerMeter:
                    return UnitsEnum.MicroVoltPerMeter;
                case InstrumentViewInterface.UnitsEnum.MilliVoltPerMeter:
                    return UnitsEnum.MilliVoltPerMeter;
                case InstrumentViewInterface.UnitsEnum.MicroVolt:
                    return UnitsEnum.MicroVolt;
                case InstrumentViewInterface.UnitsEnum.MilliVolt:
                    return UnitsEnum.MilliVolt;
                default:
                    return UnitsEnum.UnknownUnit;
            }
        }

        /// <summary>
        /// Only the eighteen amplitude units below have a native counterpart. Any other interface
        /// unit, including dB and UnknownUnit, reaches the throw. Callers must only pass
        /// amplitude units.
        /// </summary>
        public static global::AmptUnitEnum IfaceAmptUnitToNative(InstrumentViewInterface.UnitsEnum iface)
        {
            // A unit outside the listed ones leaves the switch through the break in default and
            // reaches the throw below. Apart from an amplitude member, the exception is the only
            // possible outcome, so a caller that may hold a general unit must check it first or
            // catch NotImplementedException.
            switch (iface)
            {
                case InstrumentViewInterface.UnitsEnum.dBm:
                    return AmptUnitEnum.dBm;
                case InstrumentViewInterface.UnitsEnum.dBmV:
                    return AmptUnitEnum.dBmV;
                case InstrumentViewInterface.UnitsEnum.dBuV:
                    return AmptUnitEnum.dBuV;
                // The native names are shortened. Volt becomes V, Watt becomes W, and the
                // per-meter forms use underscores, so VoltPerMeter becomes V_m, dBuVPerMeter
                // becomes dBuV_m and WattPerSquaredMeter becomes W_m2.
                case InstrumentViewInterface.UnitsEnum.Volt:
                    return AmptUnitEnum.V;
                case InstrumentViewInterface.UnitsEnum.Watt:
                    return AmptUnitEnum.W;
                case InstrumentViewInterface.UnitsEnum.dBuAPerMeter:
                    return AmptUnitEnum.dBuA_m;
                case InstrumentViewInterface.UnitsEnum.dBuVPerMeter:
                    return AmptUnitEnum.dBuV_m;
                case InstrumentViewInterface.UnitsEnum.VoltPerMeter:
                    return AmptUnitEnum.V_m;
                case InstrumentViewInterface.UnitsEnum.WattPerSquaredMeter:
                    return AmptUnitEnum.W_m2;
                case InstrumentViewInterface.UnitsEnum.dBuW:
                    return AmptUnitEnum.dBuW;
                case InstrumentViewInterface.UnitsEnum.dBV:
                    return AmptUnitEnum.dBV;
                // LinearW stays LinearW and is kept apart from Watt, which maps to W. The two
                // linear power units therefore remain distinct in both directions.
                case InstrumentViewInterface.UnitsEnum.LinearW:
                    return AmptUnitEnum.LinearW;
                case InstrumentViewInterface.UnitsEnum.dBpW:
                    return AmptUnitEnum.dBpW;
                case InstrumentViewInterface.UnitsEnum.dBpT:
                    return AmptUnitEnum.dBpT;
                case InstrumentViewInterface.UnitsEnum.MicroVoltPerMeter:
                    return AmptUnitEnum.MicroVoltPerMeter;
                case InstrumentViewInterface.UnitsEnum.MilliVoltPerMeter:
                    return AmptUnitEnum.MilliVoltPerMeter;
                case InstrumentViewInterface.UnitsEnum.MicroVolt:
                    return AmptUnitEnum.MicroVolt;
                case InstrumentViewInterface.UnitsEnum.MilliVolt:
                    return AmptUnitEnum.MilliVolt;
                default:
                    break;
            }

            // Only the break in default reaches this line, because every listed unit has already
            // returned above.
            throw new NotImplementedException("IfaceAmptUnitToNative");
        }

        /// <summary>
        /// This is the reverse of IfaceAmptUnitToNative and covers the same eighteen units. Any other
        /// native value throws rather than returning UnitUnknown.
        /// </summary>
        public static InstrumentViewInterface.UnitsEnum NativeAmpUnitToIface(global::AmptUnitEnum native)
        {
            // The cases are listed in a different order from IfaceAmptUnitToNative, but each one
            // returns directly, so the order does not affect the mapping.
            switch (native)
            {
                case AmptUnitEnum.dBm:
                    return InstrumentViewInterface.UnitsEnum.dBm;
                case AmptUnitEnum.dBmV:
                    return InstrumentViewInterface.UnitsEnum.dBmV;
                case AmptUnitEnum.dBuV:
                    return InstrumentViewInterface.UnitsEnum.dBuV;
                // dBuA_m is the native counterpart of dBuAPerMeter. For example, dBuAPerMeter goes
                // to dBuA_m and comes back as dBuAPerMeter. This holds for all eighteen units,
                // because both directions list the same eighteen with one case each.
                case AmptUnitEnum.dBuA_m:
                    return InstrumentViewInterface.UnitsEnum.dBuAPerMeter;
                case AmptUnitEnum.V:
                    return InstrumentViewInterface.UnitsEnum.Volt;
                case AmptUnitEnum.W:
                    return InstrumentViewInterface.UnitsEnum.Watt;
                case AmptUnitEnum.dBuV_m:
                    return InstrumentViewInterface.UnitsEnum.dBuVPerMeter;
                case AmptUnitEnum.V_m:
                    return InstrumentViewInterface.UnitsEnum.VoltPerMeter;
                case AmptUnitEnum.W_m2:
                    return InstrumentViewInterface.UnitsEnum.WattPerSquaredMeter;
                case AmptUnitEnum.dBuW:
                    return InstrumentViewInterface.UnitsEnum.dBuW;
                case AmptUnitEnum.dBV:
                    return InstrumentViewInterface.UnitsEnum.dBV;
                case AmptUnitEnum.LinearW:
                    return InstrumentViewInterface.UnitsEnum.LinearW;
                case AmptUnitEnum.dBpW:
                    return InstrumentViewInterface.UnitsEnum.dBpW;
                case AmptUnitEnum.dBpT:
                    return InstrumentViewInterface.UnitsEnum.dBpT;
                case AmptUnitEnum.MicroVoltPerMeter:
                    return InstrumentViewInterface.UnitsEnum.MicroVoltPerMeter;
                case AmptUnitEnum.MilliVoltPerMeter:
                    return InstrumentViewInterface.UnitsEnum.MilliVoltPerMeter;
                case AmptUnitEnum.MicroVolt:
                    return InstrumentViewInterface.UnitsEnum.MicroVolt;
                case AmptUnitEnum.MilliVolt:
                    return InstrumentViewInterface.UnitsEnum.MilliVolt;
                default:
                    break;
            }

            // Any native amplitude value without a case reaches this line, for instance a value
            // cast from an integer that names no member.
            throw new NotImplementedException("NativeAmpUnitToIface");
        }

        /// <summary>
        /// Any detector not listed becomes AutoPeak without any error. A newly added detector is
        /// shown as AutoPeak until a case is added here.
        /// </summary>
        public static global::TraceDetectorEnum IfaceTraceDetectroToNative(InstrumentViewInterface.TraceDetectorEnum det)
        {
            // Eight detectors are listed, and each maps to the native member of the same name.
            switch (det)
            {
                case InstrumentViewInterface.TraceDetectorEnum.AutoPeak:
                    return TraceDetectorEnum.AutoPeak;
                case InstrumentViewInterface.TraceDetectorEnum.MaxPeak:
                    return TraceDetectorEnum.MaxPeak;
                case InstrumentViewInterface.TraceDetectorEnum.Average:
                    return TraceDetectorEnum.Average;
                case InstrumentViewInterface.TraceDetectorEnum.Sample:
                    return TraceDetectorEnum.Sample;
                case InstrumentViewInterface.TraceDetectorEnum.RMS:
                    return TraceDetectorEnum.RMS;
                // QuasiPeak and FinalAverage map like the others. Nothing here checks whether the
                // current mode supports a given detector.
                case InstrumentViewInterface.TraceDetectorEnum.QuasiPeak:
                    return TraceDetectorEnum.QuasiPeak;
                case InstrumentViewInterface.TraceDetectorEnum.MinPeak:
                    return TraceDetectorEnum.MinPeak;
                case InstrumentViewInterface.TraceDetectorEnum.FinalAverage:
                    return TraceDetectorEnum.FinalAverage;

                // AutoPeak also has its own case above, so the result alone does not show whether
                // the input was AutoPeak or a detector without a case.
                default:
                    return TraceDetectorEnum.AutoPeak;
            }
        }

        /// <summary>
        /// This mirrors IfaceTraceDetectroToNative, including the silent AutoPeak fallback.
        /// </summary>
        public static InstrumentViewInterface.TraceDetectorEnum NativeTraceDetectroToIFace(global::TraceDetectorEnum det)
        {
            // Eight detectors map one to one, so each listed detector survives a round trip
            // through IfaceTraceDetectroToNative unchanged.
            switch (det)
            {
                case TraceDetectorEnum.AutoPeak:
                    return InstrumentViewInterface.TraceDetectorEnum.AutoPeak;
                case TraceDetectorEnum.MaxPeak:
                    return InstrumentViewInterface.TraceDetectorEnum.MaxPeak;
                case TraceDetectorEnum.Average:
                    return InstrumentViewInterface.TraceDetectorEnum.Average;
                case TraceDetectorEnum.Sample:
                    return InstrumentViewInterface.TraceDetectorEnum.Sample;
                case TraceDetectorEnum.RMS:
                    return InstrumentViewInterface.TraceDetectorEnum.RMS;
                case TraceDetectorEnum.QuasiPeak:
                    return InstrumentViewInterface.TraceDetectorEnum.QuasiPeak;
                case TraceDetectorEnum.MinPeak:
                    return InstrumentViewInterface.TraceDetectorEnum.MinPeak;
                case TraceDetectorEnum.FinalAverage:
                    return InstrumentViewInterface.TraceDetectorEnum.FinalAverage;

                // Together with the forward method, a value without a case in either direction
                // becomes AutoPeak after one step, and AutoPeak then survives any number of
                // further round trips.
                default:
                    return InstrumentViewInterface.TraceDetectorEnum.AutoPeak;
            }
        }

        /// <summary>
        /// Builds a translation key for an enum value, keyed on the value's short type name. For a
        /// value Pass of type ResultEnum, the format gives "{ENUM_PassFailEnum_Pass}", because the
        /// doubled braces are written out as literal braces.
        /// </summary>
        public static string PrivateEnumToTranslatableEnum(object src)
        {
            // Both branches below replace this empty value, so the method never returns an empty
            // string unless ToString itself does.
            string result = string.Empty;

            // GetType().Name has no namespace. Two enums with the same short name from different
            // namespaces therefore share one entry. A null src throws here.
            string clname = src.GetType().Name;
            // The lookup uses the dictionary's default string comparer, which is ordinal and
            // case-sensitive. A type name must match a key exactly, including case.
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

            // For example, a value RMS of either TraceDetectorEnum gives
            // "{ENUM_TraceDetectorEnum_RMS}", while a type missing from the table gives plain text
            // such as "RMS". The return type does not show which form a caller received.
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
        /// Power_Watt maps to Watt and Power_dB to dB. The reverse method accepts only these four, so
        /// the two must be changed together.
        /// </summary>
        public static UnitsEnum PmFwdPowerUnitToCommonUnit(ManagedPmFwdPowerUnit unit)
        {
            // The unqualified UnitsEnum in this method and the power meter converters below
            // resolves the same way as in the case labels above. The common unit is therefore the
            // native global enum, not the interface enum.
            switch (unit)
            {
                case ManagedPmFwdPowerUnit.Power_Watt:
                    return UnitsEnum.Watt;
                case ManagedPmFwdPowerUnit.Power_dBm:
                    return UnitsEnum.dBm;
                // Power_dB becomes the general dB unit. The reflected converter maps its
                // ReturnLoss_dB to the same native dB, so one unit value stands for both meanings.
                case ManagedPmFwdPowerUnit.Power_dB:
                    return UnitsEnum.dB;
                case ManagedPmFwdPowerUnit.Power_dBuW:
                    return UnitsEnum.dBuW;
                // A forward unit without a case, including Max, returns UnknownUnit.
                // CommonUnitToPmFwdPowerUnit turns that into Max, so Max survives a round trip,
                // and any other member without a case also ends as Max.
                default:
                    return UnitsEnum.UnknownUnit;
            }
        }

        /// <summary>
        /// Every unit other than the four below becomes Max, the end marker, rather than
        /// throwing.
        /// </summary>
        public static ManagedPmFwdPowerUnit CommonUnitToPmFwdPowerUnit(UnitsEnum unit)
        {
            // For example, dBuV is a valid native unit but has no case here and returns Max. A
            // caller has to check for Max before it applies the result to the meter.
            switch (unit)
            {
                case UnitsEnum.Watt:
                    return ManagedPmFwdPowerUnit.Power_Watt;
                case UnitsEnum.dBm:
                    return ManagedPmFwdPowerUnit.Power_dBm;
                case UnitsEnum.dB:
                    return ManagedPmFwdPowerUnit.Power_dB;
                case UnitsEnum.dBuW:
                    return ManagedPmFwdPowerUnit.Power_dBuW;
                default:
                    return ManagedPmFwdPowerUnit.Max;
            }
        }

        /// <summary>
        /// Percent maps to PercentX100, not Percent, and ReturnLoss_dB to dB. In the reverse
        /// direction, Percent gives Max.
        /// </summary>
        public static UnitsEnum PmRflPowerUnitToCommonUnit(ManagedPmRflPowerUnit unit)
        {
            // VSWR has no forward power counterpart but is accepted here and maps to the native
            // VSWR member.
            switch (unit)
            {
                case ManagedPmRflPowerUnit.Power_Watt:
                    return UnitsEnum.Watt;
                case ManagedPmRflPowerUnit.Power_dBm:
                    return UnitsEnum.dBm;
                case ManagedPmRflPowerUnit.ReturnLoss_dB:
                    return UnitsEnum.dB;
                case ManagedPmRflPowerUnit.VSWR:
                    return UnitsEnum.VSWR;
                case ManagedPmRflPowerUnit.Power_dBuW:
                    return UnitsEnum.dBuW;
                case ManagedPmRflPowerUnit.Percent:
                    return UnitsEnum.PercentX100;
                // A reflected unit without a case, including Max, returns UnknownUnit. The reverse
                // converter then turns that into Max.
                default:
                    return UnitsEnum.UnknownUnit;
            }
        }

        /// <summary>
        /// Only these six units are recognised. Everything else, including Percent and
        /// Ampere, becomes Max.
        /// </summary>
        public static ManagedPmRflPowerUnit CommonUnitToPmRflPowerUnit(UnitsEnum unit)
        {
            // This accepts two more units than CommonUnitToPmFwdPowerUnit, VSWR and PercentX100.
            // It maps dB to ReturnLoss_dB rather than to a power in dB.
            switch (unit)
            {
                case UnitsEnum.Watt:
                    return ManagedPmRflPowerUnit.Power_Watt;
                case UnitsEnum.dBm:
                    return ManagedPmRflPowerUnit.Power_dBm;
                case UnitsEnum.dB:
                    return ManagedPmRflPowerUnit.ReturnLoss_dB;
                case UnitsEnum.VSWR:
                    return ManagedPmRflPowerUnit.VSWR;
                case UnitsEnum.dBuW:
                    return ManagedPmRflPowerUnit.Power_dBuW;
                case UnitsEnum.PercentX100:
                    return ManagedPmRflPowerUnit.Percent;
                default:
                    return ManagedPmRflPowerUnit.Max;
            }
        }

        /// <summary>
        /// An unlisted mode falls through the switch to Single.
        /// </summary>
        public static InstrumentViewInterface.PMDisplayMode NativePmDisplaymodeToIface(ManagedPmDisplayMode mpd)
        {
            // The switch has no default label, so any value without a case leaves the switch and
            // reaches the return after it.
            switch (mpd)
            {
                case ManagedPmDisplayMode.Single:
                    return PMDisplayMode.Single;
                case ManagedPmDisplayMode.Directional:
                    return PMDisplayMode.Directional;
                case ManagedPmDisplayMode.ChannelPower:
                    return PMDisplayMode.ChannelPower;
                case ManagedPmDisplayMode.PulseNumeric:
                    return PMDisplayMode.PulseNumeric;
                case ManagedPmDisplayMode.PulseTrace:
                    return PMDisplayMode.PulseTrace;
                // Unknown is an explicit case and passes through as Unknown. Only values with no
                // case at all are replaced by Single.
                case ManagedPmDisplayMode.Unknown:
                    return PMDisplayMode.Unknown;
            }
            // Single is also the fallback, so a result of Single may come from Single or from a
            // value without a case.
            return PMDisplayMode.Single;
        }

        /// <summary>
        /// An unlisted mode falls through the switch to Single, as in the opposite direction.
        /// </summary>
        public static ManagedPmDisplayMode IfacePmDisplaymodeToNative(InstrumentViewInterface.PMDisplayMode pdm)
        {
            // Six members map one to one, so each of these six returns unchanged after a round
            // trip through NativePmDisplaymodeToIface.
            switch (pdm)
            {
                case PMDisplayMode.Single:
                    return ManagedPmDisplayMode.Single;
                case PMDisplayMode.Directional:
                    return ManagedPmDisplayMode.Directional;
                case PMDisplayMode.ChannelPower:
                    return ManagedPmDisplayMode.ChannelPower;
                case PMDisplayMode.PulseNumeric:
                    return ManagedPmDisplayMode.PulseNumeric;
                case PMDisplayMode.PulseTrace:
                    return ManagedPmDisplayMode.PulseTrace;
                case PMDisplayMode.Unknown:
                    return ManagedPmDisplayMode.Unknown;
            }
            return ManagedPmDisplayMode.Single;
        }

        /// <summary>
        /// Max shares its branch with default. Any unlisted value is therefore reported as
        /// Max.
        /// </summary>
        public static InstrumentViewInterface.PmMeasMode NativePmMeasModeToIface(ManagedPmMeasMode mpm)
        {
            switch (mpm)
            {
                // Numeric and Trace are the only modes kept. A native Max, for example, reaches
                // the shared branch below and returns the interface Max.
                case ManagedPmMeasMode.Numeric:
                    return PmMeasMode.Numeric;
                case ManagedPmMeasMode.Trace:
                    return PmMeasMode.Trace;
                case ManagedPmMeasMode.Max:
                default:
                    return PmMeasMode.Max;
            }
        }

        /// <summary>
        /// Everything other than Average and PeakEnvelope, known or not, becomes Max.
        /// </summary>
        public static InstrumentViewInterface.PmFwdMeasMode NativePmFwdMeasModeToIface(ManagedPmFwdMeasMode fmm)
        {
            // Every path through the switch returns, so the only possible results are Average,
            // PeakEnvelope and Max.
            switch (fmm)
            {
                case ManagedPmFwdMeasMode.Average:
                    return PmFwdMeasMode.Average;
                case ManagedPmFwdMeasMode.PeakEnvelope:
                    return PmFwdMeasMode.PeakEnvelope;
                default:
                    return PmFwdMeasMode.Max;
            }
        }

        /// <summary>
        /// None and any unlisted type break out of the switch and return Factory.
        /// The open and short normalizations are both reported as Normalize_S11 or Normalize_S22.
        /// </summary>
        public static InstrumentViewInterface.CalibrationType NativeCalibrationTypeToIface(ManagedCalibrationType type)
        {
            // Native kinds map to interface kinds by meaning, though the spellings differ. For
            // example, CalibrateFull2Port becomes Full_2_Port and CalibrateFull2PortExact becomes
            // Full_2_Port_High_Accuracy.
            switch (type)
            {
                case ManagedCalibrationType.CalibrateS11:
                    return CalibrationType.Calibrate_S11;
                case ManagedCalibrationType.CalibrateS12:
                    return CalibrationType.Calibrate_S12;
                case ManagedCalibrationType.CalibrateS21:
                    return CalibrationType.Calibrate_S21;
                case ManagedCalibrationType.CalibrateS22:
                    return CalibrationType.Calibrate_S22;
                // NormalizeS11Short here and NormalizeS11Open further down both give
                // Normalize_S11, so the interface value does not show which of the two
                // normalizations was used.
                case ManagedCalibrationType.NormalizeS11Short:
                    return CalibrationType.Normalize_S11;
                case ManagedCalibrationType.NormalizeS12:
                    return CalibrationType.Normalize_S12;
                case ManagedCalibrationType.NormalizeS21:
                    return CalibrationType.Normalize_S21;
                case ManagedCalibrationType.NormalizeS22Short:
                    return CalibrationType.Normalize_S22;
                // The full two-port kinds map to Full_2_Port and Normalize_Full_2_Port. The
                // transmission full two-port kinds below have their own members and are not folded
                // into these.
                case ManagedCalibrationType.CalibrateFull2Port:
                    return CalibrationType.Full_2_Port;
                case ManagedCalibrationType.NormalizeFull2Port:
                    return CalibrationType.Normalize_Full_2_Port;
                // SelfAlignment and CalibrateFull1Port keep the same name on both sides.
                case ManagedCalibrationType.SelfAlignment:
                    return CalibrationType.SelfAlignment;
                case ManagedCalibrationType.CalibrateFull1Port:
                    return CalibrationType.CalibrateFull1Port;
                // None breaks out of the switch just as default does and ends at the Factory
                // return below. IFaceCalibrationTypeToNative turns Factory back into None, so None
                // survives a round trip.
                case ManagedCalibrationType.None:
                    break;
                // CalibrateFull2PortExact always comes back as Full_2_Port_High_Accuracy, never as
                // Full_2_Port_High_Acc, although both interface members map to it.
                case ManagedCalibrationType.CalibrateFull2PortExact:
                    return CalibrationType.Full_2_Port_High_Accuracy;
                case ManagedCalibrationType.NormalizeTransmissionFull2Port:
                    return CalibrationType.NormalizeTransmissionFull2Port;
                case ManagedCalibrationType.NormalizeS11Open:
                    return CalibrationType.Normalize_S11;
                case ManagedCalibrationType.NormalizeS22Open:
                    return CalibrationType.Normalize_S22;
                case ManagedCalibrationType.CalibrateTransmissionFull2Port:
                    return CalibrationType.CalibrateTransmissionFull2Port;
                // The TG-port kind pairs with CalibrateFullTGPort in both directions, so it
                // survives a round trip despite the differing names.
                case ManagedCalibrationType.CalibrateFullTGPortFSH20_13:
                    return CalibrationType.CalibrateFullTGPort;
                default:
                    break;
            }
            // For example, a native value cast from an integer that names no member returns
            // Factory, the same as None. Factory alone does not show whether no calibration was
            // set or whether the value had no case.
            return CalibrationType.Factory;
        }

        /// <summary>
        /// Normalize_S11 and Normalize_S22 map to the short normalizations, so
        /// NormalizeS11Open and NormalizeS22Open, read as these, come back as the short ones and
        /// do not round-trip. The one-port kinds of each port share that port's native kind.
        /// </summary>
        public static ManagedCalibrationType IFaceCalibrationTypeToNative(InstrumentViewInterface.CalibrationType type)
        {
            // Several interface kinds share one native kind. Converting the result back gives the
            // kind that NativeCalibrationTypeToIface returns: Easy_1_Port_S11, for example,
            // becomes CalibrateS11 and then Calibrate_S11.
            switch (type)
            {
                // Factory is the only listed interface kind that maps to None, and None in turn
                // reads back as Factory.
                case CalibrationType.Factory:
                    return ManagedCalibrationType.None;
                case CalibrationType.Calibrate_S11:
                    return ManagedCalibrationType.CalibrateS11;
                case CalibrationType.Calibrate_S12:
                    return ManagedCalibrationType.CalibrateS12;
                case CalibrationType.Calibrate_S21:
                    return ManagedCalibrationType.CalibrateS21;
                case CalibrationType.Calibrate_S22:
                    return ManagedCalibrationType.CalibrateS22;
                case CalibrationType.Normalize_S11:
                    return ManagedCalibrationType.NormalizeS11Short;
                case CalibrationType.Normalize_S12:
                    return ManagedCalibrationType.NormalizeS12;
                case CalibrationType.Normalize_S21:
                    return ManagedCalibrationType.NormalizeS21;
                case CalibrationType.Normalize_S22:
                    return ManagedCalibrationType.NormalizeS22Short;
                case CalibrationType.Full_2_Port:
                    return ManagedCalibrationType.CalibrateFull2Port;
                case CalibrationType.Normalize_Full_2_Port:
                    return ManagedCalibrationType.NormalizeFull2Port;
                case CalibrationType.SelfAlignment:
                    return ManagedCalibrationType.SelfAlignment;
                case CalibrationType.CalibrateFull1Port:
                    return ManagedCalibrationType.CalibrateFull1Port;
                case CalibrationType.Full_2_Port_High_Accuracy:
                    return ManagedCalibrationType.CalibrateFull2PortExact;
                case CalibrationType.NormalizeTransmissionFull2Port:
                    return ManagedCalibrationType.NormalizeTransmissionFull2Port;
                // Full_2_Port_High_Acc therefore reads back from NativeCalibrationTypeToIface as
                // Full_2_Port_High_Accuracy. Code that compares a stored kind with a read-back
                // kind must treat the two as equal.
                case CalibrationType.Full_2_Port_High_Acc:
                    return ManagedCalibrationType.CalibrateFull2PortExact;
                // Both full one-port kinds go to CalibrateFull1Port, which reads back as
                // CalibrateFull1Port, so the native kind does not keep the port.
                case CalibrationType.Full_1_Port_S11:
                case CalibrationType.Full_1_Port_S22:
                    return ManagedCalibrationType.CalibrateFull1Port;
                // After a round trip, each of these Easy kinds reads as Calibrate_S11 or
                // Calibrate_S22 rather than under its own name.
                case CalibrationType.Easy_1_Port_Calibration_Port_1:
                case CalibrationType.Easy_1_Port_S11:
                    return ManagedCalibrationType.CalibrateS11;
                case CalibrationType.Easy_1_Port_Calibration_Port_2:
                case CalibrationType.Easy_1_Port_S22:
                    return ManagedCalibrationType.CalibrateS22;
                // Normalize_Transmission is stored as NormalizeS21 and reads back as
                // Normalize_S21.
                case CalibrationType.Normalize_Transmission:
                    return ManagedCalibrationType.NormalizeS21;
                case CalibrationType.CalibrateTransmissionFull2Port:
                    return ManagedCalibrationType.CalibrateTransmissionFull2Port;
                case CalibrationType.CalibrateFullTGPort:
                    return ManagedCalibrationType.CalibrateFullTGPortFSH20_13;
                // An interface kind without a case becomes None and therefore reads back as
                // Factory.
                default:
                    return ManagedCalibrationType.None;
            }
        }

        /// <summary>
        /// An unlisted BNC 1 mode is reported as BNC1MODE_EXT_TRIG.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode NativeBnc1ModeToIFace(Instr_GenWrapper.Bnc1Mode mode)
        {
            // Four modes map one to one by meaning, though the spellings differ, for example
            // ExtTrigg and BNC1MODE_EXT_TRIG.
            switch (mode)
            {
                case Instr_GenWrapper.Bnc1Mode.ExtRef:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_REF;
                case Instr_GenWrapper.Bnc1Mode.BiasTG:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_BIAS_TG;
                case Instr_GenWrapper.Bnc1Mode.ExtTrigg:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG;
                case Instr_GenWrapper.Bnc1Mode.InternalBias:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_INTERNAL_BIAS;
                // BNC1MODE_EXT_TRIG is both a real mapping and the fallback, so in the result a
                // native mode without a case looks the same as external trigger.
                default:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG;
            }
        }

        /// <summary>
        /// An unlisted BNC 1 mode is sent as ExtTrigg.
        /// </summary>
        public static Instr_GenWrapper.Bnc1Mode IFaceBnc1ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode mode)
        {
            // With NativeBnc1ModeToIFace, the four listed modes survive a round trip unchanged.
            // Any value without a case becomes external trigger after one conversion in either
            // direction.
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_REF:
                    return Instr_GenWrapper.Bnc1Mode.ExtRef;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_BIAS_TG:
                    return Instr_GenWrapper.Bnc1Mode.BiasTG;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_TRIG:
                    return Instr_GenWrapper.Bnc1Mode.ExtTrigg;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode.BNC1MODE_INTERNAL_BIAS:
                    return Instr_GenWrapper.Bnc1Mode.InternalBias;
                default:
                    return Instr_GenWrapper.Bnc1Mode.ExtTrigg;
            }
        }

        /// <summary>
        /// An unlisted BNC 2 mode is sent as IF3.
        /// </summary>
        public static Instr_GenWrapper.Bnc2Mode IFaceBnc2ModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode mode)
        {
            // Three modes map one to one. IF3 is both its own case and the fallback, so a result
            // of IF3 does not show whether the input had a case.
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_IF3:
                    return Instr_GenWrapper.Bnc2Mode.IF3;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_BIAS_RF:
                    return Instr_GenWrapper.Bnc2Mode.BiasRF;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_INTERNAL_BIAS:
                    return Instr_GenWrapper.Bnc2Mode.InternalBias;
                default:
                    return Instr_GenWrapper.Bnc2Mode.IF3;

            }
        }

        /// <summary>
        /// An unlisted BNC 2 mode is reported as BNC2MODE_IF3.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode NativeBnc2ModeToIFace(Instr_GenWrapper.Bnc2Mode mode)
        {
            // Only IF3, BiasRF and InternalBias are converted, the same three as in
            // IFaceBnc2ModeToNative, so these three survive a round trip unchanged.
            switch (mode)
            {
                case Instr_GenWrapper.Bnc2Mode.IF3:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_IF3;
                case Instr_GenWrapper.Bnc2Mode.BiasRF:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_BIAS_RF;
                case Instr_GenWrapper.Bnc2Mode.InternalBias:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_INTERNAL_BIAS;
                default:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode.BNC2MODE_IF3;
            }
        }

        /// <summary>
        /// An unlisted bias-T mode is reported as Off, the same as an explicit Off.
        /// </summary>
        public static InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode NativeBiasTModeToIFace(Instr_SpecWrapper.BiasTMode mode)
        {
            // Port1 and Port2 map to the two port modes. Off and every other value give
            // BIAS_T_MODE_OFF, so the result names a port only when the input named one.
            switch (mode)
            {
                case Instr_SpecWrapper.BiasTMode.Port1:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_1;
                case Instr_SpecWrapper.BiasTMode.Port2:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_2;
                case Instr_SpecWrapper.BiasTMode.Off:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_OFF;
                default:
                    return InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_OFF;
            }
        }

        /// <summary>
        /// An unlisted bias-T mode is sent as Off.
        /// </summary>
        public static Instr_SpecWrapper.BiasTMode IFaceBiasTModeToNative(InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode mode)
        {
            // With Off as the fallback, a value without a case can only give Off, never a port
            // mode.
            switch (mode)
            {
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_1:
                    return Instr_SpecWrapper.BiasTMode.Port1;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_2:
                    return Instr_SpecWrapper.BiasTMode.Port2;
                case InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode.BIAS_T_MODE_OFF:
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
            // SEM_LIM_CHECK_MAX maps like any other mode, so the end member passes through in both
            // directions. Only values that name no member, such as an integer cast to the enum,
            // throw.
            switch (mode)
            {
                case SemLimitCheckModeClass.SEM_LIM_CHECK_NONE:
                    return SemLimitCheckModeEnum.SEM_LIM_CHECK_NONE;
                case SemLimitCheckModeClass.SEM_LIM_CHECK_REFERENCE_CHANNEL_POWER:
                    return SemLimitCheckModeEnum.SEM_LIM_CHECK_REFERENCE_CHANNEL_POWER;
                case SemLimitCheckModeClass.SEM_LIM_CHECK_REFERENCE_PEAK_POWER:
                    return SemLimitCheckModeEnum.SEM_LIM_CHECK_REFERENCE_PEAK_POWER;
                case SemLimitCheckModeClass.SEM_LIM_CHECK_ABSOLUTE:
                    return SemLimitCheckModeEnum.SEM_LIM_CHECK_ABSOLUTE;
                case SemLimitCheckModeClass.SEM_LIM_CHECK_RELATIVE:
                    return SemLimitCheckModeEnum.SEM_LIM_CHECK_RELATIVE;
                case SemLimitCheckModeClass.SEM_LIM_CHECK_ABS_AND_REL:
                    return SemLimitCheckModeEnum.SEM_LIM_CHECK_ABS_AND_REL;
                case SemLimitCheckModeClass.SEM_LIM_CHECK_MAX:
                    return SemLimitCheckModeEnum.SEM_LIM_CHECK_MAX;
                default:
                    // The message names both enum types, so it reads the same whichever direction
                    // failed. Only the stack trace shows which method threw.
                    throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
            }
        }

        /// <summary>
        /// Throws on an unlisted mode, matching NativeSemLimitCheckModeToIFace.
        /// </summary>
        public static SemLimitCheckModeClass IFaceSemLimitCheckModeToNative(InstrumentViewInterface.SemLimitCheckModeEnum mode)
        {
            // Seven modes with identical names are listed in both directions, so every listed
            // value survives a round trip. A member added to either enum needs a case here and in
            // NativeSemLimitCheckModeToIFace, or its conversion throws.
            switch (mode)
            {
                case SemLimitCheckModeEnum.SEM_LIM_CHECK_NONE:
                    return SemLimitCheckModeClass.SEM_LIM_CHECK_NONE;
                case SemLimitCheckModeEnum.SEM_LIM_CHECK_REFERENCE_CHANNEL_POWER:
                    return SemLimitCheckModeClass.SEM_LIM_CHECK_REFERENCE_CHANNEL_POWER;
                case SemLimitCheckModeEnum.SEM_LIM_CHECK_REFERENCE_PEAK_POWER:
                    return SemLimitCheckModeClass.SEM_LIM_CHECK_REFERENCE_PEAK_POWER;
                case SemLimitCheckModeEnum.SEM_LIM_CHECK_ABSOLUTE:
                    return SemLimitCheckModeClass.SEM_LIM_CHECK_ABSOLUTE;
                case SemLimitCheckModeEnum.SEM_LIM_CHECK_RELATIVE:
                    return SemLimitCheckModeClass.SEM_LIM_CHECK_RELATIVE;
                case SemLimitCheckModeEnum.SEM_LIM_CHECK_ABS_AND_REL:
                    return SemLimitCheckModeClass.SEM_LIM_CHECK_ABS_AND_REL;
                case SemLimitCheckModeEnum.SEM_LIM_CHECK_MAX:
                    return SemLimitCheckModeClass.SEM_LIM_CHECK_MAX;
                default:
                    throw new NotImplementedException("Invalid SemLimitCheckModeClass / SemLimitCheckModeEnum");
            }
        }
    }
}
