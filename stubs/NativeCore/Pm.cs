// Stand-in for the native dataset core's power meter objects and computations; that library is not
// in the repository. The power meter dataset (kind 2, Format.cs) holds three 512-byte objects:
//
//   identifier       int model (ManagedPmModel) at byte 0
//   measured values  doubles: raw forward power 0, raw reflected power 8, forward bar 16 (dBm);
//                    ints: forward unit 24, reflected unit 28 (UnitsEnum numbers of the raw values);
//                    bytes: forward valid 32, raw forward valid 33, reflected valid 34
//   pulse parameters 17 entries of 16 bytes (double value, int unit, int valid) in the order of
//                    PmPulse: pulse width, pulse period, pulse separation, rise time, fall time,
//                    duty cycle, start time, stop time, pulse top, pulse base, trace average,
//                    trace peak, trace minimum, positive overshoot (%, dB), negative overshoot (%, dB)
//
// The setup values (frequency, reference level and offset, trace time, trigger level and delay with
// their units) are fields of Osl.SA.PmSetup, the setup's header.
using System;
using System.Runtime.InteropServices;

namespace Osl.SA
{
    [StructLayout(LayoutKind.Sequential)]
    public struct PmIdentifier { public int Model; }

    [StructLayout(LayoutKind.Sequential)]
    public struct PmValues
    {
        public double RawForward, RawReflected, ForwardBar;
        public int ForwardUnit, ReflectedUnit;
        public byte ForwardValid, RawForwardValid, ReflectedValid;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PmPulseValue { public double Value; public int Unit, Valid; }

    public static class PmPulse
    {
        public const int PulseWidth = 0, PulsePeriod = 1, PulseSeparation = 2, RiseTime = 3, FallTime = 4,
            DutyCycle = 5, StartTime = 6, StopTime = 7, PulseTop = 8, PulseBase = 9, TrcAvg = 10,
            TrcPeak = 11, TrcMin = 12, PosOvsht = 13, PosOvsht_dB = 14, NegOvsht = 15, NegOvsht_dB = 16;
        public static unsafe PmPulseValue* Get(void* dob, int which) { return (PmPulseValue*)dob + which; }
    }

    /// <summary>Power computations of the power meter's gauge. Units are UnitsEnum numbers.</summary>
    public static class PmCalc
    {
        public const int dBm = 1, dB = 4, Watt = 7, VSWR = 23, dBuW = 38, PercentX100 = 47;

        /// <summary>A power in dBm from a value in dBm or W.</summary>
        public static double ToDbm(double value, int unit)
        {
            return unit == Watt ? 10 * Math.Log10(value * 1000) : value;
        }

        /// <summary>Forward power: the raw reading plus the reference offset, shown in dBm, dBµW, W or
        /// dB relative to the reference level; the bar shows it in dBm.</summary>
        public static void Power(double raw, int rawUnit, int unit, double reference, double refOffset, out double value, out double bar)
        {
            bar = ToDbm(raw, rawUnit) + refOffset;
            value = unit == Watt ? Math.Pow(10, bar / 10) / 1000 : unit == dB ? bar - reference : unit == dBuW ? bar + 30 : bar;
        }

        /// <summary>Reflected power of a directional sensor, shown in dBm, dBµW or W (bar in dBm), as
        /// return loss in dB, as VSWR or as a percentage of the forward power (bar in the same
        /// unit).</summary>
        public static void Reflected(double fwdDbm, double raw, int rawUnit, int unit, double refOffset, out double value, out double bar, out int barUnit)
        {
            double rfl = ToDbm(raw, rawUnit) + refOffset;
            double returnLoss = fwdDbm - rfl;
            double gamma = Math.Pow(10, -returnLoss / 20);
            bar = rfl;
            barUnit = dBm;
            switch (unit)
            {
                case Watt: value = Math.Pow(10, rfl / 10) / 1000; return;
                case dBuW: value = rfl + 30; return;
                case PercentX100: value = 100 * Math.Pow(10, -returnLoss / 10); break;
                case dB: value = returnLoss; break;
                case VSWR: value = gamma >= 1 ? double.PositiveInfinity : (1 + gamma) / (1 - gamma); break;
                default: value = rfl; return;
            }
            bar = value;
            barUnit = unit;
        }

        /// <summary>Forward scale in dBm: 0 to 50 dBm (100 W) for the directional sensors, -70 to
        /// 30 dBm for the terminating ones; ten steps.</summary>
        public static void ForwardScale(PmDisplayMode.Type mode, out double min, out double max, out uint steps)
        {
            bool directional = mode == PmDisplayMode.Type.Directional;
            min = directional ? 0 : -70;
            max = directional ? 50 : 30;
            steps = 10;
        }

        /// <summary>Reflected scale by the reflected unit: power 0 to 50 dBm in ten steps, VSWR 1 to
        /// 10 in nine, return loss 0 to 40 dB in eight, percent 0 to 100 in ten.</summary>
        public static void ReflectedScale(PmRflPowerUnit.Type unit, out double min, out double max, out uint steps)
        {
            switch (unit)
            {
                case PmRflPowerUnit.Type.VSWR: min = 1; max = 10; steps = 9; break;
                case PmRflPowerUnit.Type.ReturnLoss: min = 0; max = 40; steps = 8; break;
                case PmRflPowerUnit.Type.Percent: min = 0; max = 100; steps = 10; break;
                default: min = 0; max = 50; steps = 10; break;
            }
        }
    }

    /// <summary>Plays the power sensor: writes a reading into a power meter dataset in the format of
    /// Format.cs (sensor model, display and measurement mode, frequency, reference level and
    /// offset, forward and reflected power in dBm, all valid).</summary>
    public static unsafe class PmRecorder
    {
        public static byte[] Reading(byte[] dataset, int model, int displayMode, int measMode, double frequency,
            double reference, double refOffset, double forwardDbm, double reflectedDbm)
        {
            byte* ds = NativeCore.Datasets.FromBytes(dataset, NativeCore.DatasetLayout.PowerMeter);
            try
            {
                var pm = (PmDataset*)ds;
                ((PmIdentifier*)pm->refIdentifierDOB())->Model = model;
                PmSetup* setup = pm->refSetup();
                setup->displayMode = displayMode; setup->measMode = measMode; setup->frequency = frequency;
                setup->reference = reference; setup->refOffset = refOffset;
                var v = (PmValues*)pm->refMeasurementDOB();
                v->RawForward = forwardDbm; v->RawReflected = reflectedDbm; v->ForwardBar = forwardDbm + refOffset;
                v->ForwardUnit = v->ReflectedUnit = PmCalc.dBm;
                v->ForwardValid = v->RawForwardValid = v->ReflectedValid = 1;
                return NativeCore.Datasets.ToBytes(ds);
            }
            finally { NativeCore.Mem.Free(ds); }
        }

        /// <summary>Sets limit line <paramref name="index"/> (0..3) of the setup to an enabled
        /// threshold at <paramref name="level"/> dBm, upper or lower.</summary>
        public static byte[] Limit(byte[] dataset, uint index, bool upper, double level)
        {
            byte* ds = NativeCore.Datasets.FromBytes(dataset, NativeCore.DatasetLayout.PowerMeter);
            try
            {
                var line = SpectrumAnalyzer.Native.SaLineSettings_Get_LimitLine(Osl.eDIF.cha(((PmDataset*)ds)->refSetup()), index);
                SpectrumAnalyzer.Native.LimitLineSetting_SetInThresHoldMode(line, upper ? global::Sys.SA.LimitType.Type.Upper : global::Sys.SA.LimitType.Type.Lower,
                    (global::Sys.Unit.Type)16, (global::Sys.Unit.Type)PmCalc.dBm, 0, 0, level, global::TraceId.Type.TraceOne);
                SpectrumAnalyzer.Native.LimitLineSetting_SetXable_Enabled(line, true);
                return NativeCore.Datasets.ToBytes(ds);
            }
            finally { NativeCore.Mem.Free(ds); }
        }
    }
}
