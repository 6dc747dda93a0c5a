// Stand-in for the native dataset core's global functions (Module1) and the global value types
// the wrappers of FPHIntLib/src use; that library is not in the repository. Each accessor returns
// the option or object at its place in the dataset block (Format.cs); getters and setters work on
// it.
using System;
using System.Runtime.InteropServices;
using NativeCore;
using Osl.SA;

/// <summary>
/// Module1's functions hand out pointers to options inside a settings block, reached through
/// Mem.Slot or Mem.At with the slot numbers in Slots and the offsets in SetupLayout and
/// DatasetLayout; per-trace options go through Slots.Trace (up to 4 traces) and per-channel ones
/// through Slots.Channel (2 channels). Setters write OpMode and then call Dirty.Mark on the option,
/// while the indicator structs get a copy of that option's OpMode in State. Channel-table band
/// getters give 0, and setters do nothing, when the band is outside 0 to NofBands - 1.
/// </summary>
public enum AmptUnit { dBm = 0, dBmV = 1, dBuV = 2, V = 3, W = 4, dBuV_m = 5, dBuA_m = 6, V_m = 7, W_m2 = 8 }
public enum ScaleType { Lin = 0, Log = 1 }
public enum UnitType { NoUnit = 0 }
public enum TOleEnum { NoUnit = 0 }
public enum TraceDetector { AutoPeak = 0, MinPeak = 1, MaxPeak = 2, RMS = 3, Average = 4, Sample = 5, QuasiPeak = 6 }
public enum SemLimitCheckMode { None = 0, ReferenceChannelPower, ReferencePeakPower, Absolute, Relative, AbsAndRel, Max }
public static class TraceId { public enum Type { TraceOne = 0, TraceTwo = 1 } }
public static class Nested_Instr_Gen { public enum OffOnType { Off = 0, On = 1 } }

[StructLayout(LayoutKind.Explicit, Size = 48)] public struct TraceInterface { [FieldOffset(0)] public double Value; [FieldOffset(44)] public int OpMode; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public struct TraceMathSetting { [FieldOffset(0)] public double Value; [FieldOffset(44)] public int OpMode; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public struct ScaleSetting { [FieldOffset(0)] public double Value; [FieldOffset(44)] public int OpMode; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public struct AmptUnitSetting { [FieldOffset(0)] public double Value; [FieldOffset(44)] public int OpMode; }
[StructLayout(LayoutKind.Explicit, Size = 48)] public struct AutoRfAtt { [FieldOffset(0)] public double Value; [FieldOffset(44)] public int OpMode; }

/// <summary>Indicators handed out by value: the state of an option.</summary>
public struct VideoDetector { public int State; }
public struct TraceToMemory { public int State; }
public struct FsmRFAttenuation { public int State; }
public struct FsmReferenceLevel { public int State; }

namespace NativeCore
{
    /// <summary>Slots of the settings blocks (option numbers).</summary>
    public static unsafe class Slots
    {
        public const int MaxTraces = 4, Channels = 2;
        // trace settings: per trace option = field + trace
        public const int SelectedTrace = 0, MemoryProcessActive = 1, ViewMode = 2,
            TraceMode = 8, Detector = 12, AutoDetector = 16, DetectorIndicator = 20, MeasureTrace = 24,
            ShowTraceEnabled = 28, ShowTrace = 32, ShowMemoryTrace = 36, TraceToMemory = 40, MathMode = 44,
            MathState = 48, MathExpression = 52, MemoryFilled = 56, ShowSecondary = 60, MathPosLine = 64;
        // amplitude settings: per channel or per trace
        public const int RfInput = 0, AutoRfAtt = 2, RfAttIndicator = 4, PreAmp = 6, RefLevelIndicator = 8,
            AmptUnit = 10, Scale = 14, PrimaryTransducer = 18, SecondaryTransducer = 19;
        // bandwidth, sweep, frequency, measurement, line and spurious emission settings
        public const int AutoRbw = 0, AutoVbw = 2;
        public const int AutoSweepTime = 0, SweepCount = 2, TriggerMode = 4, GatedTrigger = 6, GateMode = 8, SweepTime = 10;
        public const int SelectedTable = 0, TableChannelNr = 1;
        public const int MeasurementMode = 0;
        public const int LimitBeep = 0, LimitLinesEnabled = 1, DisplayLineEnabled = 2, DisplayLinePosition = 4;
        public const int SpurLimitEnabled = 0;

        public static Option* Trace(void* ts, int field, uint trace) { return Mem.Slot(ts, field, trace, MaxTraces); }
        public static Option* Channel(void* block, int field, uint channel) { return Mem.Slot(block, field, channel, Channels); }
    }
}

public static unsafe class Module1
{
    public static void* @new(uint size) { return Mem.Alloc((int)size); }
    public static void delete(void* p) { Mem.Free(p); }

    public static bool csm(VideoDetector v) { return v.State != 0; }
    public static bool csm(TraceToMemory v) { return v.State != 0; }
    public static bool csm(FsmRFAttenuation v) { return v.State != 0; }
    public static bool csm(FsmReferenceLevel v) { return v.State != 0; }
    public static uint cuj(Option* o) { return (uint)o->OpMode; }
    public static void cun(Option* o, uint v) { o->OpMode = (int)v; Dirty.Mark(o); }
    public static void byz(TraceInterface* o, Osl.SA.OffOnType v) { o->OpMode = (int)v; Dirty.Mark(o); }
    public static void bza(TraceMathSetting* o, TraceMathMode v) { o->OpMode = (int)v; Dirty.Mark(o); }
    public static void cay(ScaleSetting* o, ScaleType v) { o->OpMode = (int)v; Dirty.Mark(o); }
    public static void bvz(AmptUnitSetting* o, AmptUnit v) { o->OpMode = (int)v; Dirty.Mark(o); }

    // modulation analyser dataset and setup
    public static AmaSetup* ctq(AmaDataset* ds) { return DatasetLayout.Part<AmaSetup>(ds, l => l.Setup); }
    public static Sys.SA.FsmSpectrumDOB* ctr(AmaDataset* ds) { return DatasetLayout.Part<Sys.SA.FsmSpectrumDOB>(ds, l => l.Trace[0]); }
    public static Sys.SA.FsmSpectrumDOB* cts(AmaDataset* ds) { return DatasetLayout.Part<Sys.SA.FsmSpectrumDOB>(ds, l => l.Trace[1]); }
    public static Sys.SA.AmaAmResultsDOB* ctt(AmaDataset* ds) { return DatasetLayout.Part<Sys.SA.AmaAmResultsDOB>(ds, l => l.AmaAm); }
    public static Sys.SA.AmaFmResultsDOB* ctu(AmaDataset* ds) { return DatasetLayout.Part<Sys.SA.AmaFmResultsDOB>(ds, l => l.AmaFm); }
    public static Option* cuc(AmaMeasurementSettings* ms) { return Mem.Slot(ms, Slots.MeasurementMode); }
    public static AmaAmplitudeSettings* cud(AmaSetup* s) { return Mem.At<AmaAmplitudeSettings>(s, SetupLayout.Ampl); }
    public static AmaBandwidthSettings* cue(AmaSetup* s) { return Mem.At<AmaBandwidthSettings>(s, SetupLayout.Bw); }
    public static AmaFrequencySettings* cuf(AmaSetup* s) { return Mem.At<AmaFrequencySettings>(s, SetupLayout.Freq); }
    public static AmaMeasurementSettings* cug(AmaSetup* s) { return Mem.At<AmaMeasurementSettings>(s, SetupLayout.Meas); }
    public static AmaSweepSettings* cuh(AmaSetup* s) { return Mem.At<AmaSweepSettings>(s, SetupLayout.Sweep); }
    public static AmaTraceSettings* cui(AmaSetup* s) { return Mem.At<AmaTraceSettings>(s, SetupLayout.Trace); }

    // trace settings
    public static Option* cuo(TraceSettings* ts) { return Mem.Slot(ts, Slots.SelectedTrace); }
    public static TraceInterface* cup(TraceSettings* ts) { return Mem.Slot<TraceInterface>(ts, Slots.MemoryProcessActive); }
    public static TraceInterface* cuq(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.TraceMode, t); }
    public static TraceInterface* cur(TraceSettings* ts) { return Mem.Slot<TraceInterface>(ts, Slots.ViewMode); }
    public static TraceInterface* cus(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.Detector, t); }
    public static TraceInterface* cut(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.AutoDetector, t); }
    public static VideoDetector cuu(TraceSettings* ts, uint t) { return new VideoDetector { State = Slots.Trace(ts, Slots.DetectorIndicator, t)->OpMode }; }
    public static TraceInterface* cuv(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.MeasureTrace, t); }
    public static TraceInterface* cuw(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.ShowTraceEnabled, t); }
    public static TraceInterface* cux(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.ShowTrace, t); }
    public static TraceInterface* cuy(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.ShowMemoryTrace, t); }
    public static TraceToMemory cuz(TraceSettings* ts, uint t) { return new TraceToMemory { State = Slots.Trace(ts, Slots.TraceToMemory, t)->OpMode }; }
    public static TraceMathSetting* cva(TraceSettings* ts, uint t) { return (TraceMathSetting*)Slots.Trace(ts, Slots.MathMode, t); }
    public static TraceMathSetting* cvb(TraceSettings* ts, uint t) { return (TraceMathSetting*)Slots.Trace(ts, Slots.MathState, t); }
    public static TraceMathSetting* cvc(TraceSettings* ts, uint t) { return (TraceMathSetting*)Slots.Trace(ts, Slots.MathExpression, t); }
    public static TraceInterface* cvd(TraceSettings* ts, uint t) { return (TraceInterface*)Slots.Trace(ts, Slots.MemoryFilled, t); }

    // channel tables
    public static bool cvf(ChannelTableSetting* s, int channelNr) { return cwk(&s->Table, channelNr); }
    public static ChannelTable* cvh(ChannelTable* t) { t = Mem.Fit<ChannelTable>(t); return t; }
    public static void cvi(ChannelTable* t) { *t = new ChannelTable(); }
    public static int cvn(ChannelTable* t) { return ChannelTables.Insert(t, t->NofBands); }
    public static int cvo(ChannelTable* t, int band) { return ChannelTables.Insert(t, band); }
    public static int cvp(ChannelTable* t, int band) { return ChannelTables.Insert(t, band + 1); }
    public static void cvq(ChannelTable* t, int band) { ChannelTables.Delete(t, band); }
    public static void cvr(ChannelTable* t) { t->NofBands = 0; }
    public static int cvs(ChannelTable* t) { return ChannelTable.MaxBands; }
    public static int cvt(ChannelTable* t) { return t->NofBands; }
    public static void cvw(ChannelTable* t, int band, int v) { if (cwj(t, band)) t->FirstChannel[band] = v; }
    public static int cvx(ChannelTable* t, int band) { return cwj(t, band) ? t->FirstChannel[band] : 0; }
    public static void cvy(ChannelTable* t, int band, int v) { if (cwj(t, band)) t->NofChannels[band] = v; }
    public static int cvz(ChannelTable* t, int band) { return cwj(t, band) ? t->NofChannels[band] : 0; }
    public static void cwa(ChannelTable* t, int band, double v) { if (cwj(t, band)) t->FirstCenter[band] = v; }
    public static double cwb(ChannelTable* t, int band) { return cwj(t, band) ? t->FirstCenter[band] : 0; }
    public static void cwc(ChannelTable* t, int band, double v) { if (cwj(t, band)) t->Spacing[band] = v; }
    public static double cwd(ChannelTable* t, int band) { return cwj(t, band) ? t->Spacing[band] : 0; }
    public static void cwe(ChannelTable* t) { ChannelTables.Sort(t, false); }
    public static void cwf(ChannelTable* t) { ChannelTables.Sort(t, true); }
    public static bool cwg(ChannelTable* t) { return ChannelTables.IsInterleaved(t); }
    public static void cwh(ChannelTable* t) { ChannelTables.Verify(t); }
    public static bool cwi(ChannelTable* t) { return ChannelTables.Check(t); }
    public static bool cwj(ChannelTable* t, int band) { return band >= 0 && band < t->NofBands; }
    public static bool cwk(ChannelTable* t, int channelNr) { return ChannelTables.BandOf(t, channelNr) >= 0; }

    // amplitude settings
    public static Option* cwn(SaAmplitudeSettings* s) { return Mem.Slot(s, Slots.RfInput); }
    public static AutoRfAtt* cwp(SaAmplitudeSettings* s, uint ch) { return (AutoRfAtt*)Slots.Channel(s, Slots.AutoRfAtt, ch); }
    public static FsmRFAttenuation cwr(SaAmplitudeSettings* s, uint ch) { return new FsmRFAttenuation { State = Slots.Channel(s, Slots.RfAttIndicator, ch)->OpMode }; }
    public static PreAmplifier* cws(SaAmplitudeSettings* s, uint ch) { return (PreAmplifier*)Slots.Channel(s, Slots.PreAmp, ch); }
    public static FsmReferenceLevel cwv(SaAmplitudeSettings* s, uint ch) { return new FsmReferenceLevel { State = Slots.Channel(s, Slots.RefLevelIndicator, ch)->OpMode }; }
    public static AmptUnitSetting* cww(SaAmplitudeSettings* s, uint t) { return (AmptUnitSetting*)Mem.Slot(s, Slots.AmptUnit, t, Slots.MaxTraces); }
    public static ScaleSetting* cwx(SaAmplitudeSettings* s, uint t) { return (ScaleSetting*)Mem.Slot(s, Slots.Scale, t, Slots.MaxTraces); }
    public static TransducerSetting* cxa(SaAmplitudeSettings* s) { return Mem.Slot<TransducerSetting>(s, Slots.PrimaryTransducer); }
    public static TransducerSetting* cxb(SaAmplitudeSettings* s) { return Mem.Slot<TransducerSetting>(s, Slots.SecondaryTransducer); }
    public static bool dfm(TransducerSetting* s) { return s->OpMode == 1; }
    public static UnitType dfn(TransducerSetting* s) { return (UnitType)s->Unit; }

    // bandwidth, frequency and sweep settings
    public static Option* cxd(SaBandwidthSettings* s, uint ch) { return Slots.Channel(s, Slots.AutoRbw, ch); }
    public static Option* cxf(SaBandwidthSettings* s, uint ch) { return Slots.Channel(s, Slots.AutoVbw, ch); }
    public static ChannelTableSetting* cxx(SaFrequencySettings* s, uint table)
    {
        if (table >= 2) throw new ArgumentOutOfRangeException(nameof(table));
        return Mem.At<ChannelTableSetting>(s, SetupLayout.Payload) + table;
    }
    public static ChannelTableSetting* cxy(SaFrequencySettings* s) { return cxx(s, (uint)cxz(s)->OpMode); }
    public static Option* cxz(SaFrequencySettings* s) { return Mem.Slot(s, Slots.SelectedTable); }
    public static Option* cye(SaFrequencySettings* s, uint table, uint channel) { return Mem.Slot(s, Slots.TableChannelNr, table, 2); }
    public static Option* cyf(SaFrequencySettings* s, uint channel) { return cye(s, (uint)cxz(s)->OpMode, channel); }
    public static Option* dah(SaSweepSettings* s, uint ch) { return Slots.Channel(s, Slots.AutoSweepTime, ch); }
    public static Option* dai(SaSweepSettings* s, uint ch) { return Slots.Channel(s, Slots.SweepCount, ch); }
    public static Option* daj(SaSweepSettings* s, uint ch) { return Slots.Channel(s, Slots.TriggerMode, ch); }
    public static Option* dal(SaSweepSettings* s, uint ch) { return Slots.Channel(s, Slots.GatedTrigger, ch); }
    public static Option* dam(SaSweepSettings* s, uint ch) { return Slots.Channel(s, Slots.GateMode, ch); }
    /// <summary>Sweep time of a channel, in seconds (Value).</summary>
    public static Option* SweepTime(SaSweepSettings* s, uint ch) { return Slots.Channel(s, Slots.SweepTime, ch); }

    // FM limits (see Sys.SA.AmaFmLimits)
    public static Sys.SA.AmaFmLimits* bxp(Sys.SA.AmaFmLimits* p) { return Mem.Fit<Sys.SA.AmaFmLimits>(p); }
    public static void bxt(Sys.SA.dk* p) { for (int i = 4; i < sizeof(Sys.SA.AmaFmLimits); i++) ((byte*)p)[i] = 0; }
    public static bool bxu(Sys.SA.dk* p)
    {
        Sys.SA.AmaLimit* l = (Sys.SA.AmaLimit*)((byte*)p + 4);
        for (int i = 0; i < 22; i++) if (l[i].Enabled) return true;
        return false;
    }
}
