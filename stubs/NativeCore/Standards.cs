// Stand-in for the native dataset core's measurement standards (channel power, ACP, OBW, SEM,
// TDMA) and the NativeMethods functions over them and the quick name table; that library is not in
// the repository. Each standard keeps what is set; the IsValid checks test the stored values.
using System;
using System.Runtime.InteropServices;
using NativeCore;
using Osl.SA;
using OffOnType = Tmf.OffOnType;

namespace Tmf
{
    public enum OffOnType { TMF_OFF = 0, TMF_ON = 1 }
}

namespace Jaldevel.Orion.Core
{
    public enum OffOnType { eOFF = 0, eON = 1 }
}

namespace Jaldevel.Orion.Core.Foundation.Enums
{
    public enum TraceDetector { AutoPeak = 0, MinPeak = 1, MaxPeak = 2, RMS = 3, Average = 4, Sample = 5, QuasiPeak = 6 }
}

namespace Osl.SA
{
    /// <summary>Sweep parameters shared by the standards.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CHPStandard
    {
        public int AutoSpan, AutoRbw, AutoVbw, AutoSweepTime, TraceDetector, PowerUnit;
        public double Span, Rbw, Vbw, SweepTime, ChannelBandwidth;
    }

    /// <summary>Adjacent channel power: the channel power standard followed by the channels.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct ACPStandard
    {
        public const int MaxTx = 12, MaxAdj = 12;
        public CHPStandard Chp;
        public double TxBandwidth;
        public int NofAdj, pad;
        public fixed double TxSpacing[MaxTx];
        public fixed double AdjBandwidth[MaxAdj];
        public fixed double AdjSpacing[MaxAdj];
        public fixed int AbsLimitEnabled[MaxAdj];
        public fixed double AbsLimit[MaxAdj];
        public fixed int RelLimitEnabled[MaxAdj];
        public fixed double RelLimit[MaxAdj];
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OBWStandard { public CHPStandard Chp; }

    /// <summary>Spectrum emission mask: segments of a range, RBW and start/stop limits.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct SEMStandard
    {
        public const int MaxSegments = 20;
        public uint NofSegments;
        public int pad;
        public fixed double RangeStart[MaxSegments];
        public fixed double RangeStop[MaxSegments];
        public fixed double Rbw[MaxSegments];
        public fixed int CheckMode[MaxSegments];
        public fixed double StartAbs[MaxSegments];
        public fixed double StopAbs[MaxSegments];
        public fixed double StartRel[MaxSegments];
        public fixed double StopRel[MaxSegments];
    }

    /// <summary>TDMA power: sweep parameters and the burst length. With auto coupling the
    /// bandwidths follow the burst: RBW = 1 / burst length, VBW = 3 x RBW, sweep time = burst.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct TDMAStandard
    {
        int autoRes, autoVid, autoSwt, detector;
        double res, vid, sweepTime, burst;
        TDMAStandard* Self() { fixed (TDMAStandard* p = &this) return p; }
        public TDMAStandard* Clk() { this = new TDMAStandard { autoRes = 1, autoVid = 1, autoSwt = 1, detector = (int)global::TraceDetector.RMS, burst = 577e-6 }; return Self(); }
        public void SetAutoRes(Jaldevel.Orion.Core.OffOnType v) { autoRes = (int)v; }
        public void SetAutoVid(Jaldevel.Orion.Core.OffOnType v) { autoVid = (int)v; }
        public void SetAutoSweepTime(Jaldevel.Orion.Core.OffOnType v) { autoSwt = (int)v; }
        public void SetSweepTime(double v) { sweepTime = v; }
        public void SetTraceDetector(Jaldevel.Orion.Core.Foundation.Enums.TraceDetector v) { detector = (int)v; }
        public void SetBurstLength(double v) { burst = v; }
        public void SetRes(double v) { res = v; }
        public void SetVid(double v) { vid = v; }
        public Jaldevel.Orion.Core.OffOnType GetAutoRes() { return (Jaldevel.Orion.Core.OffOnType)autoRes; }
        public Jaldevel.Orion.Core.OffOnType GetAutoVid() { return (Jaldevel.Orion.Core.OffOnType)autoVid; }
        public Jaldevel.Orion.Core.OffOnType GetAutoSweepTime() { return (Jaldevel.Orion.Core.OffOnType)autoSwt; }
        public double GetRes() { return autoRes != 0 && burst > 0 ? 1 / burst : res; }
        public double GetVid() { return autoVid != 0 ? 3 * GetRes() : vid; }
        public double GetSweepTime() { return autoSwt != 0 ? burst : sweepTime; }
        public Jaldevel.Orion.Core.Foundation.Enums.TraceDetector GetTraceDetector() { return (Jaldevel.Orion.Core.Foundation.Enums.TraceDetector)detector; }
        public double GetBurstLength() { return burst; }
        public bool HasValidRes() { return GetRes() >= 1 && GetRes() <= 20e6; }
        public bool HasValidVid() { return GetVid() >= 1 && GetVid() <= 20e6; }
        public bool HasValidSweepTime() { return GetSweepTime() >= burst && GetSweepTime() <= 1000; }
        public bool HasValidTraceDetector() { return detector >= 0 && detector <= (int)global::TraceDetector.QuasiPeak; }
        public bool HasValidBurstLength() { return burst > 0 && burst <= GetSweepTime(); }
    }
}

public static unsafe class NativeMethods
{
    public const double TMF_SEM_MIN_SEGMENT_FREQ_RANGE = 100;
    public const uint TMF_SEM_MIN_NO_OF_SEGMENTS = 1;
    public const uint TMF_SEM_MAX_NO_OF_SEGMENTS = SEMStandard.MaxSegments;
    public const double TMF_SEM_MIN_REL_LIMIT = -200, TMF_SEM_MAX_REL_LIMIT = 200;
    public const double TMF_SEM_MIN_ABS_LIMIT = -200, TMF_SEM_MAX_ABS_LIMIT = 200;
    const double MinHz = 100, MaxHz = 20e9;

    public static void* New(uint size) { return Mem.Alloc((int)size); }
    public static void Delete(void* p) { Mem.Free(p); }
    public static QuickNameTableSetting* ConstructQuickNameTableSetting(QuickNameTableSetting* p) { return Mem.Fit<QuickNameTableSetting>(p); }
    public static CHPStandard* ConstructCHPStandard(CHPStandard* p) { return Defaults(Mem.Fit<CHPStandard>(p)); }
    public static ACPStandard* ConstructACPStandard(ACPStandard* p) { p = Mem.Fit<ACPStandard>(p); Defaults(&p->Chp); return p; }
    public static OBWStandard* ConstructOBWStandard(OBWStandard* p) { p = Mem.Fit<OBWStandard>(p); Defaults(&p->Chp); return p; }
    public static SEMStandard* ConstructSEMStandard(SEMStandard* p) { p = Mem.Fit<SEMStandard>(p); p->NofSegments = TMF_SEM_MIN_NO_OF_SEGMENTS; return p; }
    static CHPStandard* Defaults(CHPStandard* c) { c->AutoSpan = c->AutoRbw = c->AutoVbw = c->AutoSweepTime = 1; c->TraceDetector = (int)TraceDetector.RMS; return c; }

    // quick name table: rows span Start..End, 12 bytes a row
    public static void ClearQuickNameTable(QuickNameTableSetting* p) { uint c = p->Columns; *p = new QuickNameTableSetting(); p->Columns = c; }
    public static uint GetQuickNameTableColumnCount(byte* columns) { return *(uint*)columns; }
    public static void QuickNameTableSetSize(QuickNameTableSetting* p, uint rows, uint columns)
    {
        if (rows > QuickNameTableSetting.MaxRows || columns > QuickNameTableSetting.MaxColumns) throw new ArgumentOutOfRangeException(nameof(rows));
        p->Columns = columns; p->Start = 0; p->End = (int)rows * 12;
    }
    public static string QuickNameTableGetValue(QuickNameTableSetting* p, uint row, uint col) { return Mem.GetString(Cell(p, row, col), QuickNameTableSetting.CellSize); }
    public static void QuickNameTableSetValue(QuickNameTableSetting* p, uint row, uint col, string v) { Mem.SetString(Cell(p, row, col), QuickNameTableSetting.CellSize, v); }
    static byte* Cell(QuickNameTableSetting* p, uint row, uint col)
    {
        if (row >= (p->End - p->Start) / 12 || col >= p->Columns) throw new ArgumentOutOfRangeException(nameof(row));
        return p->Cells + (row * QuickNameTableSetting.MaxColumns + col) * QuickNameTableSetting.CellSize;
    }

    // channel power (and the sweep part of the other standards)
    static bool Hz(double v) { return v >= MinHz && v <= MaxHz; }
    public static void CHPSetAutoSpan(CHPStandard* p, OffOnType v) { p->AutoSpan = (int)v; }
    public static void CHPSetAutoResolutionBandwidth(CHPStandard* p, OffOnType v) { p->AutoRbw = (int)v; }
    public static void CHPSetAutoVideoBandwidth(CHPStandard* p, OffOnType v) { p->AutoVbw = (int)v; }
    public static void CHPSetAutoSweepTime(CHPStandard* p, OffOnType v) { p->AutoSweepTime = (int)v; }
    public static OffOnType CHPGetAutoSpan(CHPStandard* p) { return (OffOnType)p->AutoSpan; }
    public static OffOnType CHPGetAutoResolutionBandwidth(CHPStandard* p) { return (OffOnType)p->AutoRbw; }
    public static OffOnType CHPGetAutoVideoBandwidth(CHPStandard* p) { return (OffOnType)p->AutoVbw; }
    public static OffOnType CHPGetAutoSweepTime(CHPStandard* p) { return (OffOnType)p->AutoSweepTime; }
    public static void CHPSetSpan(CHPStandard* p, double v) { p->Span = v; }
    public static void CHPSetResolutionBandwidth(CHPStandard* p, double v) { p->Rbw = v; }
    public static void CHPSetVideoBandwidth(CHPStandard* p, double v) { p->Vbw = v; }
    public static void CHPSetSweepTime(CHPStandard* p, double v) { p->SweepTime = v; }
    public static void CHPSetTraceDetector(CHPStandard* p, TraceDetector v) { p->TraceDetector = (int)v; }
    public static void CHPSetChannelBandwidth(CHPStandard* p, double v) { p->ChannelBandwidth = v; }
    public static void CHPSetPowerUnit(CHPStandard* p, AmptUnit v) { p->PowerUnit = (int)v; }
    public static double CHPGetSpan(CHPStandard* p) { return p->Span; }
    public static double CHPGetResolutionBandWidth(CHPStandard* p) { return p->Rbw; }
    public static double CHPGetVideoBandWidth(CHPStandard* p) { return p->Vbw; }
    public static double CHPGetSweepTime(CHPStandard* p) { return p->SweepTime; }
    public static TraceDetector CHPGetTraceDetector(CHPStandard* p) { return (TraceDetector)p->TraceDetector; }
    public static double CHPGetChannelBandwidth(CHPStandard* p) { return p->ChannelBandwidth; }
    public static AmptUnit CHPGetPowerUnit(CHPStandard* p) { return (AmptUnit)p->PowerUnit; }
    /// <summary>Span within 100 Hz..20 GHz and at least the channel bandwidth.</summary>
    public static bool CHPIsValidSpan(CHPStandard* p) { return p->AutoSpan != 0 || (Hz(p->Span) && p->Span >= p->ChannelBandwidth); }
    public static bool CHPIsValidResolutionBandwidth(CHPStandard* p) { return p->AutoRbw != 0 || (p->Rbw >= 1 && p->Rbw <= 20e6); }
    public static bool CHPIsValidVideoBandwidth(CHPStandard* p) { return p->AutoVbw != 0 || (p->Vbw >= 1 && p->Vbw <= 20e6); }
    public static bool CHPIsValidSweepTime(CHPStandard* p) { return p->AutoSweepTime != 0 || (p->SweepTime > 0 && p->SweepTime <= 1000); }
    public static bool CHPIsValidTraceDetector(CHPStandard* p) { return p->TraceDetector >= 0 && p->TraceDetector <= (int)TraceDetector.QuasiPeak; }
    public static bool CHPIsValidChannelBandwidth(CHPStandard* p) { return Hz(p->ChannelBandwidth); }

    // adjacent channel power
    static int Tx(uint i) { if (i >= ACPStandard.MaxTx - 1) throw new ArgumentOutOfRangeException(nameof(i)); return (int)i; }
    static int Adj(uint i) { if (i >= ACPStandard.MaxAdj) throw new ArgumentOutOfRangeException(nameof(i)); return (int)i; }
    public static void ACPSetTxChannelBandwidth(ACPStandard* p, double v) { p->TxBandwidth = v; }
    public static double ACPGetTxChannelBandwidth(ACPStandard* p) { return p->TxBandwidth; }
    public static void ACPSetTxChannelSpacing(ACPStandard* p, uint i, double v) { p->TxSpacing[Tx(i)] = v; }
    public static double ACPGetTxChannelSpacing(ACPStandard* p, uint i) { return p->TxSpacing[Tx(i)]; }
    public static void ACPSetNofAdjChannels(ACPStandard* p, uint n) { p->NofAdj = (int)n; }
    public static uint ACPGetNofAdjChannels(ACPStandard* p) { return (uint)p->NofAdj; }
    public static void ACPSetAdjChannelBandwidth(ACPStandard* p, uint i, double v) { p->AdjBandwidth[Adj(i)] = v; }
    public static double ACPGetAdjChannelBandwidth(ACPStandard* p, uint i) { return p->AdjBandwidth[Adj(i)]; }
    public static void ACPSetAdjChannelSpacing(ACPStandard* p, uint i, double v) { p->AdjSpacing[Adj(i)] = v; }
    public static double ACPGetAdjChannelSpacing(ACPStandard* p, uint i) { return p->AdjSpacing[Adj(i)]; }
    public static void ACPSetAdjChannelAbsLimitEnabled(ACPStandard* p, uint i, OffOnType v) { p->AbsLimitEnabled[Adj(i)] = (int)v; }
    public static OffOnType ACPGetAdjChannelAbsLimitEnabled(ACPStandard* p, uint i) { return (OffOnType)p->AbsLimitEnabled[Adj(i)]; }
    public static void ACPSetAdjChannelAbsLimit(ACPStandard* p, uint i, double v) { p->AbsLimit[Adj(i)] = v; }
    public static double ACPGetAdjChannelAbsLimit(ACPStandard* p, uint i) { return p->AbsLimit[Adj(i)]; }
    public static void ACPSetAdjChannelRelLimitEnabled(ACPStandard* p, uint i, OffOnType v) { p->RelLimitEnabled[Adj(i)] = (int)v; }
    public static OffOnType ACPGetAdjChannelRelLimitEnabled(ACPStandard* p, uint i) { return (OffOnType)p->RelLimitEnabled[Adj(i)]; }
    public static void ACPSetAdjChannelRelLimit(ACPStandard* p, uint i, double v) { p->RelLimit[Adj(i)] = v; }
    public static double ACPGetAdjChannelRelLimit(ACPStandard* p, uint i) { return p->RelLimit[Adj(i)]; }
    public static bool ACPIsValidTxChannelBandwidth(ACPStandard* p) { return Hz(p->TxBandwidth); }
    public static bool ACPIsValidNofAdjChannels(ACPStandard* p) { return p->NofAdj >= 0 && p->NofAdj <= ACPStandard.MaxAdj; }
    /// <summary>A tx spacing is valid in range and not below the tx bandwidth.</summary>
    public static bool ACPIsValidTxChannelSpacing(ACPStandard* p, uint i) { return Hz(p->TxSpacing[Tx(i)]) && p->TxSpacing[Tx(i)] >= p->TxBandwidth; }
    public static bool ACPIsValidAdjChannelBandwidth(ACPStandard* p, uint i) { return Hz(p->AdjBandwidth[Adj(i)]); }
    /// <summary>Adjacent spacings grow with the channel index and are not below the bandwidth.</summary>
    public static bool ACPIsValidAdjChannelSpacing(ACPStandard* p, uint i)
    {
        int k = Adj(i);
        return Hz(p->AdjSpacing[k]) && p->AdjSpacing[k] >= p->AdjBandwidth[k] && (k == 0 || p->AdjSpacing[k] > p->AdjSpacing[k - 1]);
    }
    public static bool ACPIsValidAbsLimit(ACPStandard* p, uint i) { return p->AbsLimit[Adj(i)] >= TMF_SEM_MIN_ABS_LIMIT && p->AbsLimit[Adj(i)] <= TMF_SEM_MAX_ABS_LIMIT; }
    public static bool ACPIsValidRelLimit(ACPStandard* p, uint i) { return p->RelLimit[Adj(i)] >= TMF_SEM_MIN_REL_LIMIT && p->RelLimit[Adj(i)] <= TMF_SEM_MAX_REL_LIMIT; }

    // occupied bandwidth
    public static void OBWSetAutoSpan(OBWStandard* p, OffOnType v) { CHPSetAutoSpan(&p->Chp, v); }
    public static void OBWSetAutoResolutionBandwidth(OBWStandard* p, OffOnType v) { CHPSetAutoResolutionBandwidth(&p->Chp, v); }
    public static void OBWSetAutoVideoBandwidth(OBWStandard* p, OffOnType v) { CHPSetAutoVideoBandwidth(&p->Chp, v); }
    public static void OBWSetAutoSweepTime(OBWStandard* p, OffOnType v) { CHPSetAutoSweepTime(&p->Chp, v); }
    public static OffOnType OBWGetAutoSpan(OBWStandard* p) { return CHPGetAutoSpan(&p->Chp); }
    public static OffOnType OBWGetAutoResolutionBandwidth(OBWStandard* p) { return CHPGetAutoResolutionBandwidth(&p->Chp); }
    public static OffOnType OBWGetAutoVideoBandwidth(OBWStandard* p) { return CHPGetAutoVideoBandwidth(&p->Chp); }
    public static OffOnType OBWGetAutoSweepTime(OBWStandard* p) { return CHPGetAutoSweepTime(&p->Chp); }
    public static void OBWSetSpan(OBWStandard* p, double v) { p->Chp.Span = v; }
    public static void OBWSetSweepTime(OBWStandard* p, double v) { p->Chp.SweepTime = v; }
    public static void OBWSetTraceDetector(OBWStandard* p, TraceDetector v) { p->Chp.TraceDetector = (int)v; }
    public static void OBWSetChannelBandwidth(OBWStandard* p, double v) { p->Chp.ChannelBandwidth = v; }
    public static double OBWGetSpan(OBWStandard* p) { return p->Chp.Span; }
    public static double OBWGetResolutionBandWidth(OBWStandard* p) { return p->Chp.Rbw; }
    public static double OBWGetVideoBandWidth(OBWStandard* p) { return p->Chp.Vbw; }
    public static double OBWGetSweepTime(OBWStandard* p) { return p->Chp.SweepTime; }
    public static TraceDetector OBWGetTraceDetector(OBWStandard* p) { return (TraceDetector)p->Chp.TraceDetector; }
    public static double OBWGetChannelBandwidth(OBWStandard* p) { return p->Chp.ChannelBandwidth; }

    // spectrum emission mask
    static int Seg(uint i) { if (i >= SEMStandard.MaxSegments) throw new ArgumentOutOfRangeException(nameof(i)); return (int)i; }
    public static void SEMSetRangeStart(SEMStandard* p, uint i, double v) { p->RangeStart[Seg(i)] = v; }
    public static void SEMSetRangeStop(SEMStandard* p, uint i, double v) { p->RangeStop[Seg(i)] = v; }
    public static void SEMSetRBW(SEMStandard* p, uint i, double v) { p->Rbw[Seg(i)] = v; }
    public static void SEMSetLimitCheckMode(SEMStandard* p, uint i, SemLimitCheckMode v) { p->CheckMode[Seg(i)] = (int)v; }
    public static void SEMSetLimitStartAbs(SEMStandard* p, uint i, double v) { p->StartAbs[Seg(i)] = v; }
    public static void SEMSetLimitStopAbs(SEMStandard* p, uint i, double v) { p->StopAbs[Seg(i)] = v; }
    public static void SEMSetLimitStartRel(SEMStandard* p, uint i, double v) { p->StartRel[Seg(i)] = v; }
    public static void SEMSetLimitStopRel(SEMStandard* p, uint i, double v) { p->StopRel[Seg(i)] = v; }
    public static void SEMSetNrOfSegments(SEMStandard* p, uint n) { p->NofSegments = n; }
    public static double SEMGetRangeStart(SEMStandard* p, uint i) { return p->RangeStart[Seg(i)]; }
    public static double SEMGetRangeStop(SEMStandard* p, uint i) { return p->RangeStop[Seg(i)]; }
    public static double SEMGetRBW(SEMStandard* p, uint i) { return p->Rbw[Seg(i)]; }
    public static SemLimitCheckMode SEMGetLimitCheckMode(SEMStandard* p, uint i) { return (SemLimitCheckMode)p->CheckMode[Seg(i)]; }
    public static double SEMGetLimitStartAbs(SEMStandard* p, uint i) { return p->StartAbs[Seg(i)]; }
    public static double SEMGetLimitStopAbs(SEMStandard* p, uint i) { return p->StopAbs[Seg(i)]; }
    public static double SEMGetLimitStartRel(SEMStandard* p, uint i) { return p->StartRel[Seg(i)]; }
    public static double SEMGetLimitStopRel(SEMStandard* p, uint i) { return p->StopRel[Seg(i)]; }
    public static uint SEMGetNrOfSegments(SEMStandard* p) { return p->NofSegments; }
    /// <summary>The segment count and every used segment's limits lie within the TMF_SEM bounds.</summary>
    public static bool SEMSizeChecksOk(SEMStandard* p)
    {
        if (p->NofSegments < TMF_SEM_MIN_NO_OF_SEGMENTS || p->NofSegments > TMF_SEM_MAX_NO_OF_SEGMENTS) return false;
        for (int i = 0; i < p->NofSegments; i++)
            if (p->RangeStop[i] - p->RangeStart[i] < TMF_SEM_MIN_SEGMENT_FREQ_RANGE
                || !Within(p->StartAbs[i], TMF_SEM_MIN_ABS_LIMIT, TMF_SEM_MAX_ABS_LIMIT) || !Within(p->StopAbs[i], TMF_SEM_MIN_ABS_LIMIT, TMF_SEM_MAX_ABS_LIMIT)
                || !Within(p->StartRel[i], TMF_SEM_MIN_REL_LIMIT, TMF_SEM_MAX_REL_LIMIT) || !Within(p->StopRel[i], TMF_SEM_MIN_REL_LIMIT, TMF_SEM_MAX_REL_LIMIT))
                return false;
        return true;
    }
    static bool Within(double v, double min, double max) { return v >= min && v <= max; }
    /// <summary>Segments follow each other without gap or overlap.</summary>
    public static bool SEMAreSegmentsConsistent(SEMStandard* p)
    {
        for (int i = 1; i < p->NofSegments && i < SEMStandard.MaxSegments; i++)
            if (p->RangeStart[i] != p->RangeStop[i - 1]) return false;
        return true;
    }
}
