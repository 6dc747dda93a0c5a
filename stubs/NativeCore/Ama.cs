// Stand-in for the native dataset core's modulation analyser objects; that library is not in the
// repository. The modulation analyser dataset (kind 3, Format.cs) holds two 512-byte result
// objects, AM (DatasetLayout.AmaAm) and FM (DatasetLayout.AmaFm), each with 11 entries of 32 bytes
// in the order of ManagedAmaAmResults / ManagedAmaFmResults (carrier frequency, carrier power,
// carrier offset, modulation index or frequency deviation, +peak, -peak, +-peak/2, RMS, modulation
// frequency, SINAD, THD):
//
//   doubles: value 0, upper limit 8, lower limit 16; int unit 24 (UnitsEnum number);
//   bytes: upper limit unit 28, lower limit unit 29, upper limit on 30, lower limit on 31
//
// A limit check is computed from the value: an upper limit passes when the value is not above it, a
// lower limit when the value is not below it, a limit that is off is untested (PassFailEnum numbers
// Pass 1, Fail 2, Unknown 0). A new dataset gives each result and limit the unit of Ranges below.
//
// The setup's settings blocks (SetupLayout) hold the modulation analyser's settings as options
// (value at byte 0, state at byte 44), one per channel (trace 0 or 1) where the wrappers pass one:
//   frequency  Value: center 0..1, span 2..3, frequency offset 4 (Hz)
//   amplitude  Value: reference level 0..1, reference position 2..3 (0..1 of the height), RF
//              attenuation 4..5 (dB), reference offset 6 (dB), AM scale range 7 (%), FM scale
//              range 8 (Hz); OpMode: RF input 9 (RFInputEnum), automatic RF attenuation 10..11
//              (AutoRFAttnEnum), amplitude unit 12..13 (AmptUnitEnum)
//   bandwidth  Value: RBW 0..1, VBW 2..3 (Hz)          sweep  Value: sweep time 0..1 (s)
//
// The demodulated AM and FM signals are the dataset's traces 0 and 1 (FsmSpectrumDOB), 631 points
// over the sweep time in zero span. AmaRecorder writes measurements into a dataset.
//
// AM and FM limits files (*.amlim, *.fmlim) are text in invariant number format: a first line
// AMLIMITS or FMLIMITS, then one line per result in the order above:
//   <upper value> <upper unit> <upper on 0|1> <lower value> <lower unit> <lower on 0|1>
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace NativeCore
{
    [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 32)]
    public struct AmaResult
    {
        public double Value, Upper, Lower;
        public int Unit;
        public byte UpperUnit, LowerUnit, UpperOn, LowerOn;
    }

    /// <summary>One limit of a limits file.</summary>
    public struct AmaFileLimit { public double Value; public int Unit; public bool On; }

    public static unsafe class AmaResults
    {
        public const int Count = 11;
        public const int Unknown = 0, Pass = 1, Fail = 2;
        const int Hz = 16, dBm = 1, dB = 4, Percent = 17;

        /// <summary>Unit, minimum and maximum of each result (and of its limits), AM then FM.</summary>
        static readonly int[][] units =
        {
            new[] { Hz, dBm, Hz, Percent, Percent, Percent, Percent, Percent, Hz, dB, Percent },
            new[] { Hz, dBm, Hz, Hz, Hz, Hz, Hz, Hz, Hz, dB, Percent },
        };
        static readonly double[][] minimum =
        {
            new[] { 0, -200, -1e9, 0, 0, 0, 0, 0, 0, 0, 0.0 },
            new[] { 0, -200, -1e9, 0, 0, 0, 0, 0, 0, 0, 0.0 },
        };
        static readonly double[][] maximum =
        {
            new[] { 44e9, 30, 1e9, 100, 100, 100, 100, 100, 1e6, 100, 100 },
            new[] { 44e9, 30, 1e9, 1e6, 1e6, 1e6, 1e6, 1e6, 1e6, 100, 100 },
        };

        static void Check(int result) { if (result < 0 || result >= Count) throw new ArgumentOutOfRangeException(nameof(result)); }
        public static int Unit(bool fm, int result) { Check(result); return units[fm ? 1 : 0][result]; }
        public static double Minimum(bool fm, int result) { Check(result); return minimum[fm ? 1 : 0][result]; }
        public static double Maximum(bool fm, int result) { Check(result); return maximum[fm ? 1 : 0][result]; }

        public static AmaResult* At(void* dob, int result) { Check(result); return (AmaResult*)dob + result; }

        public static int UpperCheck(AmaResult* r) { return r->UpperOn == 0 ? Unknown : r->Value <= r->Upper ? Pass : Fail; }
        public static int LowerCheck(AmaResult* r) { return r->LowerOn == 0 ? Unknown : r->Value >= r->Lower ? Pass : Fail; }

        /// <summary>Gives a new dataset's results their units.</summary>
        public static void Init(void* am, void* fm)
        {
            for (int i = 0; i < Count; i++)
            {
                AmaResult* a = At(am, i), f = At(fm, i);
                a->Unit = a->UpperUnit = a->LowerUnit = (byte)units[0][i];
                f->Unit = f->UpperUnit = f->LowerUnit = (byte)units[1][i];
            }
        }
    }

    /// <summary>Option numbers of the modulation analyser's settings blocks.</summary>
    public static unsafe class AmaSlots
    {
        public const int Center = 0, Span = 2, FrequencyOffset = 4;
        public const int RefLevel = 0, RefPosition = 2, RfAttenuation = 4, RefOffset = 6, AmScaleRange = 7, FmScaleRange = 8,
            RfInput = 9, AutoRfAttenuation = 10, AmptUnit = 12;
        public const int Rbw = 0, Vbw = 2;
        public const int SweepTime = 0;

        public static Option* Get(void* block, int slot) { return Mem.Slot(block, slot); }
        public static Option* Get(void* block, int slot, uint channel) { return Slots.Channel(block, slot, channel); }
    }

    /// <summary>Reads and writes the AM and FM limits files.</summary>
    public static class AmaLimitsFile
    {
        public static void Save(string file, bool fm, AmaFileLimit[] upper, AmaFileLimit[] lower)
        {
            using (var w = new StreamWriter(file))
            {
                w.WriteLine(fm ? "FMLIMITS" : "AMLIMITS");
                for (int i = 0; i < AmaResults.Count; i++)
                    w.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:R} {1} {2} {3:R} {4} {5}",
                        upper[i].Value, upper[i].Unit, upper[i].On ? 1 : 0, lower[i].Value, lower[i].Unit, lower[i].On ? 1 : 0));
            }
        }

        /// <summary>Fills upper and lower from the file; a file that is not an AM (or FM) limits
        /// file is refused (InvalidDataException) and leaves them as they were.</summary>
        public static void Load(string file, bool fm, AmaFileLimit[] upper, AmaFileLimit[] lower)
        {
            string[] lines = File.ReadAllLines(file);
            if (lines.Length != AmaResults.Count + 1 || lines[0] != (fm ? "FMLIMITS" : "AMLIMITS"))
                throw new InvalidDataException("not an " + (fm ? "FM" : "AM") + " limits file: " + file);
            var up = new AmaFileLimit[AmaResults.Count];
            var lo = new AmaFileLimit[AmaResults.Count];
            for (int i = 0; i < AmaResults.Count; i++)
            {
                string[] f = lines[i + 1].Split(' ');
                if (f.Length != 6) throw new InvalidDataException("bad limits line " + (i + 2) + ": " + file);
                up[i] = Limit(f, 0);
                lo[i] = Limit(f, 3);
            }
            up.CopyTo(upper, 0);
            lo.CopyTo(lower, 0);
        }

        static AmaFileLimit Limit(string[] f, int at)
        {
            try
            {
                return new AmaFileLimit
                {
                    Value = double.Parse(f[at], CultureInfo.InvariantCulture),
                    Unit = int.Parse(f[at + 1], CultureInfo.InvariantCulture),
                    On = f[at + 2] == "1",
                };
            }
            catch (FormatException e) { throw new InvalidDataException("bad limits value", e); }
        }
    }

    /// <summary>Plays the modulation analyser: writes a measurement into a dataset in the format of
    /// Format.cs.</summary>
    public static unsafe class AmaRecorder
    {
        public const int TracePoints = 631;

        /// <summary>A measurement in the given mode (ManagedAmaMeasurementMode number; even modes
        /// are AM, odd ones FM): the 11 results of that family and, in zero span over the sweep
        /// time, its demodulated signal.</summary>
        public static byte[] Measure(byte[] dataset, int mode, double sweepTime, double[] results, double[] signal)
        {
            return Edit(dataset, (ds, l) =>
            {
                bool fm = mode % 2 == 1;
                byte* setup = ds + l.Setup;
                Mem.Slot(setup + SetupLayout.Meas, Slots.MeasurementMode)->OpMode = mode;
                for (uint c = 0; c < Slots.Channels; c++)
                {
                    AmaSlots.Get(setup + SetupLayout.Freq, AmaSlots.Span, c)->Value = 0;
                    AmaSlots.Get(setup + SetupLayout.Sweep, AmaSlots.SweepTime, c)->Value = sweepTime;
                }
                for (int i = 0; i < AmaResults.Count; i++) AmaResults.At(ds + (fm ? l.AmaFm : l.AmaAm), i)->Value = results[i];
                Sys.SA.FsmSpectrumDOB* tr = (Sys.SA.FsmSpectrumDOB*)(ds + l.Trace[fm ? 1 : 0]);
                tr->StartX = 0; tr->StopX = sweepTime; tr->Count = TracePoints;
                for (int i = 0; i < TracePoints; i++) tr->Y[i] = signal[(int)((long)i * signal.Length / TracePoints)];
                tr->Filled = 1; tr->Sweeps++;
            });
        }

        /// <summary>An upper or lower limit switched on for a result, in the result's unit.</summary>
        public static byte[] Limit(byte[] dataset, bool fm, int result, bool upper, double value)
        {
            return Edit(dataset, (ds, l) =>
            {
                AmaResult* r = AmaResults.At(ds + (fm ? l.AmaFm : l.AmaAm), result);
                if (upper) { r->Upper = value; r->UpperUnit = (byte)r->Unit; r->UpperOn = 1; }
                else { r->Lower = value; r->LowerUnit = (byte)r->Unit; r->LowerOn = 1; }
            });
        }

        delegate void Change(byte* ds, DatasetLayout l);

        static byte[] Edit(byte[] dataset, Change change)
        {
            byte* ds = Datasets.FromBytes(dataset, DatasetLayout.AmaAnalyzer);
            try
            {
                change(ds, DatasetLayout.Of(DatasetLayout.AmaAnalyzer));
                return Datasets.ToBytes(ds);
            }
            finally { Mem.Free(ds); }
        }
    }
}
