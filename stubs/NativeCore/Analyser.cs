// Stand-in for the native dataset core (layout and format: Format.cs): the analyser settings that
// the wrappers read and write by slot, the default settings of a new analyser dataset, the dirty flag
// of the dataset that holds a changed value, marker positions on the trace, the noise marker,
// n-dB-down, the limit check of a trace, the ACP and OBW results and the spectrogram (waterfall)
// ring of a dataset. Recorder plays the instrument: it writes a sweep or spectrogram lines into a
// dataset, which is how datasets with measured data are made here.
using System;
using System.Runtime.InteropServices;
using Osl.SA;
using Sys.SA;

namespace Osl.SA
{
    /// <summary>Spectrogram settings: options from slot SaSlots.Spg of the sweep settings block.</summary>
    public struct SaSpgSettings { NativeCore.Option first; }
}

namespace NativeCore
{
    /// <summary>Option slots of the analyser settings, beside those of Slots (Module1.cs) and
    /// Osl.SA.Markers. Per channel or per trace settings take the index after the first slot.</summary>
    public static class SaSlots
    {
        // frequency settings
        public const int Center = 10, Span = 12, FrequencyOffset = 14;
        // amplitude settings
        public const int RefLevel = 20, ScaleRange = 24, RefPosition = 28, RfAttenuation = 32, RefOffset = 34;
        // bandwidth settings
        public const int Rbw = 4, Vbw = 6;
        // sweep settings; the spectrogram settings (reference level, range) follow from Spg
        public const int GateDelay = 12, GateLength = 14, TriggerDelay = 16, TriggerLevel = 18, Spg = 40;
        // trace settings
        public const int TraceMathPos = 68;
        // measurement settings; the standard's name is text in the option's bytes
        public const int BurstLength = 1, ChpStart = 2, ChpStop = 3, ChannelBandwidth = 4, PercentPower = 6,
            TdmaStart = 7, TdmaStop = 8, StandardName = 10;
        // marker settings: search ranges are start and stop of range 1, then of range 2
        public const int FreqCountFrequency = 70, SearchRangeFrequency = 71, SearchRangeTime = 75;
        public const int TextSize = Option.Size - 8;
    }

    /// <summary>Reads and writes options; a write marks the dataset that holds the block dirty.</summary>
    public static unsafe class Settings
    {
        public static double Get(void* block, int slot) { return Mem.Slot(block, slot)->Value; }
        public static double Get(void* block, int first, uint i, int count) { return Mem.Slot(block, first, i, count)->Value; }

        public static void Set(void* block, int slot, double value)
        {
            Mem.Slot(block, slot)->Value = value;
            Dirty.Mark(block);
        }

        public static void Set(void* block, int first, uint i, int count, double value)
        {
            Mem.Slot(block, first, i, count)->Value = value;
            Dirty.Mark(block);
        }

        public static string GetText(void* block, int slot) { return Mem.GetString((byte*)Mem.Slot(block, slot), SaSlots.TextSize); }
    }

    /// <summary>The dirty flag: set when a value of a dataset changes through a setter, cleared when
    /// the dataset is saved.</summary>
    public static unsafe class Dirty
    {
        /// <summary>The dataset block that holds p, null when p lies in no dataset.</summary>
        public static byte* DatasetOf(void* p)
        {
            int size;
            byte* block = Mem.BlockOf(p, out size);
            if (block == null) return null;
            int kind = *(int*)block;
            return kind >= DatasetLayout.SpectrumAnalyzer && kind <= DatasetLayout.InterferenceAnalyzer && DatasetLayout.Of(kind).Size == size ? block : null;
        }

        public static void Mark(void* p)
        {
            byte* ds = DatasetOf(p);
            if (ds != null) ((SaDataset*)ds)->refDirtyFlag(true);
        }

        public static void Clear(void* ds) { ((SaDataset*)ds)->refDirtyFlag(false); }
    }

    /// <summary>Settings of a new analyser dataset: a full span sweep of the first trace on a log
    /// scale, time stamped now.</summary>
    public static unsafe class SaDefaults
    {
        public static void Apply(byte* ds, int kind)
        {
            DateTime now = DateTime.Now;
            TimeStamp* t = (TimeStamp*)(ds + DatasetLayout.TimeStamp);
            t->tm_year = now.Year - 1900; t->tm_mon = now.Month - 1; t->tm_mday = now.Day;
            t->tm_hour = now.Hour; t->tm_min = now.Minute; t->tm_sec = now.Second;
            if (kind == DatasetLayout.SpectrumAnalyzer || kind == DatasetLayout.InterferenceAnalyzer)
            {
                SaSetup* setup = ((SaDataset*)ds)->refSetup();
                FsmSpectrumDOB* tr = ((SaDataset*)ds)->refTrace(Osl.TraceId.Type.Tra0);
                void* freq = Osl.eDIF.cah(setup), ampl = Osl.eDIF.cbr(setup), bw = Osl.eDIF.cai(setup);
                void* sweep = Osl.eDIF.cbs(setup), trace = Osl.eDIF.cbt(setup);
                for (uint c = 0; c < Slots.Channels; c++)
                {
                    Mem.Slot(freq, SaSlots.Center, c, Slots.Channels)->Value = (tr->StartX + tr->StopX) / 2;
                    Mem.Slot(freq, SaSlots.Span, c, Slots.Channels)->Value = tr->StopX - tr->StartX;
                    Mem.Slot(bw, SaSlots.Rbw, c, Slots.Channels)->Value = 3e6;
                    Mem.Slot(bw, SaSlots.Vbw, c, Slots.Channels)->Value = 3e6;
                    Mem.Slot(bw, Slots.AutoRbw, c, Slots.Channels)->OpMode = 1;
                    Mem.Slot(bw, Slots.AutoVbw, c, Slots.Channels)->OpMode = 1;
                    Slots.Channel(sweep, Slots.SweepTime, c)->Value = 0.1;
                    Slots.Channel(sweep, Slots.AutoSweepTime, c)->OpMode = 1;
                    Slots.Channel(sweep, Slots.SweepCount, c)->OpMode = 1;
                }
                for (uint i = 0; i < Slots.MaxTraces; i++)
                {
                    Mem.Slot(ampl, SaSlots.ScaleRange, i, Slots.MaxTraces)->Value = 100;
                    Mem.Slot(ampl, SaSlots.RefPosition, i, Slots.MaxTraces)->Value = 1;
                    Mem.Slot(ampl, Slots.Scale, i, Slots.MaxTraces)->OpMode = (int)ScaleType.Log;
                    Slots.Trace(trace, SaSlots.TraceMathPos, i)->Value = 50;
                }
                Mem.Slot(sweep, SaSlots.Spg + 1)->Value = 100;
                Slots.Trace(trace, Slots.ShowTraceEnabled, 0)->OpMode = 1;
                Slots.Trace(trace, Slots.ShowTrace, 0)->OpMode = 1;
            }
            Dirty.Clear(ds);
        }
    }

    /// <summary>Marker positions: the X of a marker (Value) and the trace point it sits on (OpMode).</summary>
    public static unsafe class MarkerPositions
    {
        /// <summary>Moves marker i to x: the point is the nearest point of the selected trace of the
        /// dataset that holds the marker settings.</summary>
        public static void Set(SaMarkerSettings* m, uint i, double x)
        {
            Option* pos = m->refMarkerPosition(i);
            pos->Value = x;
            byte* ds = Dirty.DatasetOf(m);
            if (ds != null)
            {
                uint selected = (uint)Mem.Slot(Osl.eDIF.cbt(((SaDataset*)ds)->refSetup()), Slots.SelectedTrace)->OpMode;
                FsmSpectrumDOB* tr = ((SaDataset*)ds)->refTrace(selected == 0 ? Osl.TraceId.Type.Tra0 : Osl.TraceId.Type.Tra1);
                double at = tr->StopX == tr->StartX ? 0 : (x - tr->StartX) / (tr->StopX - tr->StartX) * (tr->Count - 1);
                pos->OpMode = (int)Math.Max(0, Math.Min(tr->Count - 1, Math.Round(at)));
                m->refMarkerLevel(i)->Value = tr->Y[pos->OpMode];
            }
            Dirty.Mark(m);
        }
    }

    /// <summary>Level conversion with a reference: Percent gives the level as a share of the
    /// reference level (of its power, or of its voltage for a voltage reference unit); Hertz, a
    /// unit of any measured quantity, keeps the number (an FM trace holds its deviation); the other
    /// units convert as Levels does (numbers as UnitsEnum).</summary>
    public static class LevelRules
    {
        public const int Hertz = 16, Percent = 17;

        public static double Convert(double value, int from, int to, double impedance, double reference, int referenceUnit)
        {
            if (from == to || to == Hertz) return value;
            if (to == Percent)
            {
                bool voltage = referenceUnit == Levels.dBmV || referenceUnit == Levels.dBuV || referenceUnit == Levels.Volt;
                return 100 * Math.Pow(10, (value - reference) / (voltage ? 20 : 10));
            }
            return Levels.Convert(value, from, to, impedance);
        }
    }

    /// <summary>Trace computations of the markers and the limit check.</summary>
    public static class TraceRules
    {
        /// <summary>Noise density at a trace point: the level referred to a 1 Hz bandwidth, from
        /// the resolution bandwidth (level - 10 log10 RBW). False when the point or RBW is missing.</summary>
        public static bool NoiseDensity(double[] y, uint point, double rbw, out double density)
        {
            density = double.NaN;
            if (point >= y.Length || !(rbw > 0)) return false;
            density = y[point] - 10 * Math.Log10(rbw);
            return true;
        }

        /// <summary>n-dB-down: from the point at, the nearest point on each side whose level lies n dB
        /// below the level at the point, searched at most maxDistance points away.</summary>
        public static void NdbDown(double[] y, uint at, double ndb, double maxDistance, out uint left, out bool leftFound, out uint right, out bool rightFound)
        {
            left = right = at;
            leftFound = rightFound = false;
            if (at >= y.Length) return;
            double level = y[at] - Math.Abs(ndb);
            for (long i = (long)at - 1; i >= 0 && at - i <= maxDistance; i--)
                if (y[i] <= level) { left = (uint)i; leftFound = true; break; }
            for (long i = at + 1; i < y.Length && i - at <= maxDistance; i++)
                if (y[i] <= level) { right = (uint)i; rightFound = true; break; }
        }

        /// <summary>Pass, Fail or Unknown (Limits) of a trace against a line; Unknown for a trace
        /// without a sweep.</summary>
        public static unsafe int Check(LimitLine* line, FsmSpectrumDOB* trace)
        {
            return trace->Filled == 0 ? Limits.Unknown : Limits.Check(line, trace);
        }
    }

    /// <summary>Adjacent channel power result: the Tx channels and the lower and upper adjacent
    /// channels (start and stop frequency of each).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct AcpResult
    {
        public const int MaxChannels = 12;
        public int NofTx, NofAdj;
        public fixed double TxStart[MaxChannels], TxStop[MaxChannels];
        public fixed double LowerStart[MaxChannels], LowerStop[MaxChannels], UpperStart[MaxChannels], UpperStop[MaxChannels];
    }

    /// <summary>Occupied bandwidth result: the band that holds the power share.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ObwResult { public double Start, Stop; }

    /// <summary>The spectrogram of a dataset: a ring of up to MaxTraces sweeps, as many as a sweep
    /// file of a recording holds. NofTraces is the ring's length (0: the dataset holds no
    /// spectrogram), WritePtr the next line to be written, Cycle the number of wraps; each line has
    /// its time stamp (FILETIME) and a valid flag. Selected is unused: the wrapper keeps the line
    /// that sample reads take. The lines (Points levels each) follow the struct in the dataset
    /// block (LinesSize bytes, see Format.cs); Y points at them, so a Spectrogram is read through a
    /// pointer into its block.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Spectrogram
    {
        public const int MaxTraces = 1024, Points = FsmSpectrumDOB.Points, LinesSize = MaxTraces * Points * sizeof(double);
        public int NofTraces, WritePtr, Cycle, Selected;
        public fixed long Stamp[MaxTraces];
        public fixed int Valid[MaxTraces];

        public double* Y { get { fixed (Spectrogram* s = &this) return (double*)(s + 1); } }

        public bool IsValid(int line) { return line >= 0 && line < NofTraces && Valid[line] != 0; }

        public double[] Line(int line)
        {
            if (!IsValid(line)) return new double[0];
            var y = new double[Points];
            for (int i = 0; i < Points; i++) y[i] = Y[line * Points + i];
            return y;
        }
    }

    /// <summary>Plays the instrument: writes measured data into a dataset in the format of Format.cs.</summary>
    public static unsafe class Recorder
    {
        /// <summary>A sweep of trace (0 or 1) from start to stop (Hz, the span of both channels'
        /// frequency settings), shown; the points are spread evenly over the trace.</summary>
        public static byte[] Sweep(byte[] dataset, uint trace, double start, double stop, double[] y)
        {
            return Edit(dataset, ds =>
            {
                FsmSpectrumDOB* tr = ds->refTrace(trace == 0 ? Osl.TraceId.Type.Tra0 : Osl.TraceId.Type.Tra1);
                tr->StartX = start; tr->StopX = stop; tr->Count = FsmSpectrumDOB.Points;
                for (int i = 0; i < tr->Count; i++) tr->Y[i] = y[(int)((long)i * y.Length / tr->Count)];
                tr->Filled = 1; tr->Sweeps++;
                void* freq = Osl.eDIF.cah(ds->refSetup()), ts = Osl.eDIF.cbt(ds->refSetup());
                for (uint c = 0; c < Slots.Channels; c++)
                {
                    Mem.Slot(freq, SaSlots.Center, c, Slots.Channels)->Value = (start + stop) / 2;
                    Mem.Slot(freq, SaSlots.Span, c, Slots.Channels)->Value = stop - start;
                }
                Slots.Trace(ts, Slots.ShowTraceEnabled, trace)->OpMode = 1;
                Slots.Trace(ts, Slots.ShowTrace, trace)->OpMode = 1;
            });
        }

        /// <summary>A spectrogram line of the given length of ring, written at the write pointer.</summary>
        public static byte[] SpectrogramLine(byte[] dataset, int ringLength, double[] y, DateTime stamp)
        {
            return SpectrogramLines(dataset, ringLength, new[] { y }, new[] { stamp });
        }

        /// <summary>Spectrogram lines one after the other, each as SpectrogramLine writes it.</summary>
        public static byte[] SpectrogramLines(byte[] dataset, int ringLength, double[][] lines, DateTime[] stamps)
        {
            return Edit(dataset, ds =>
            {
                Spectrogram* s = DatasetLayout.Part<Spectrogram>(ds, l => l.Waterfall);
                s->NofTraces = Math.Min(ringLength, Spectrogram.MaxTraces);
                for (int n = 0; n < lines.Length; n++)
                {
                    int line = s->WritePtr;
                    double[] y = lines[n];
                    for (int i = 0; i < Spectrogram.Points; i++) s->Y[line * Spectrogram.Points + i] = y[(int)((long)i * y.Length / Spectrogram.Points)];
                    s->Stamp[line] = stamps[n].ToFileTimeUtc();
                    s->Valid[line] = 1;
                    s->WritePtr = (line + 1) % s->NofTraces;
                    if (s->WritePtr == 0) s->Cycle++;
                }
            });
        }

        /// <summary>Marker i switched on at x on the selected trace.</summary>
        public static byte[] Marker(byte[] dataset, uint marker, double x)
        {
            return Edit(dataset, ds =>
            {
                SaMarkerSettings* m = Osl.eDIF.caj(ds->refSetup());
                Osl.eDIF.cad(m, marker)->OpMode = 1;
                MarkerPositions.Set(m, marker, x);
            });
        }

        /// <summary>A sweep of trace (0 or 1) with two series, the minimum and the maximum of each
        /// point, as Sweep writes one.</summary>
        public static byte[] MinMaxSweep(byte[] dataset, uint trace, double start, double stop, double[] min, double[] max)
        {
            return Edit(Sweep(dataset, trace, start, stop, min), ds =>
            {
                FsmSpectrumDOB* tr = ds->refTrace(trace == 0 ? Osl.TraceId.Type.Tra0 : Osl.TraceId.Type.Tra1);
                tr->Series = 2;
                for (int i = 0; i < tr->Count; i++) tr->Y2[i] = max[(int)((long)i * max.Length / tr->Count)];
            });
        }

        /// <summary>The reference position of a trace: the height of the reference level on the
        /// screen, 0 at the bottom and 1 at the top.</summary>
        public static byte[] ReferencePosition(byte[] dataset, uint trace, double position)
        {
            return Edit(dataset, ds => Mem.Slot(Osl.eDIF.cbr(ds->refSetup()), SaSlots.RefPosition, trace, Slots.MaxTraces)->Value = position);
        }

        /// <summary>A trace (0 or 1) copied to its memory trace.</summary>
        public static byte[] TraceToMemory(byte[] dataset, uint trace)
        {
            Osl.TraceId.Type t = trace == 0 ? Osl.TraceId.Type.Tra0 : Osl.TraceId.Type.Tra1;
            return Edit(dataset, ds => ds->refMemoryTrace(t)->Trace = *ds->refTrace(t));
        }

        /// <summary>The amplitude unit (AmptUnit number) of a trace.</summary>
        public static byte[] AmplitudeUnit(byte[] dataset, uint trace, int unit)
        {
            return Edit(dataset, ds => Module1.cww(Osl.eDIF.cbr(ds->refSetup()), trace)->OpMode = unit);
        }

        /// <summary>The primary transducer switched on, in its unit (UnitsEnum number), which the
        /// traces are then measured in.</summary>
        public static byte[] Transducer(byte[] dataset, int unit)
        {
            return Edit(dataset, ds =>
            {
                TransducerSetting* t = Module1.cxa(Osl.eDIF.cbr(ds->refSetup()));
                t->Unit = unit; t->OpMode = 1;
                ds->refTrace(Osl.TraceId.Type.Tra0)->YUnit = ds->refTrace(Osl.TraceId.Type.Tra1)->YUnit = unit;
            });
        }

        delegate void Change(SaDataset* ds);

        static byte[] Edit(byte[] dataset, Change change)
        {
            int eol = Array.IndexOf(dataset, (byte)'\n');
            string mode = System.Text.Encoding.ASCII.GetString(dataset, 0, eol).Split(' ')[2];
            int kind = mode == DatasetLayout.Of(DatasetLayout.InterferenceAnalyzer).Mode ? DatasetLayout.InterferenceAnalyzer : DatasetLayout.SpectrumAnalyzer;
            byte* ds = Datasets.FromBytes(dataset, kind);
            try
            {
                change((SaDataset*)ds);
                Dirty.Clear(ds);
                return Datasets.ToBytes(ds);
            }
            finally { Mem.Free(ds); }
        }
    }
}
