// Stand-in for the Osl part of the native dataset core (datasets, setups, settings blocks and the
// value types the wrappers pass across); that library is not in the repository. Layout: Format.cs.
using System;
using System.Runtime.InteropServices;
using NativeCore;

namespace Osl
{
    /// <summary>
    /// The dataset structs hold one int and reach their parts by taking their own address and
    /// handing it to DatasetLayout.Part, so they work only when they sit at the start of a full
    /// dataset block. PmDataset reads its own address as an SaDataset and always uses trace 0 of
    /// that layout. The dirty flag is the byte at offset 108 of the Dirty value object. Text fields
    /// are fixed byte buffers read and written through Mem.GetString and Mem.SetString with the
    /// buffer's length. Marker accessors add the marker index to the slot base in Markers.
    /// </summary>
    public enum OffOnType { Off = 0, On = 1 }
    public enum MarkerType { Main = 0, Delta = 1 }
    public enum MarkerSearchRangeType { Off = 0, Range1 = 1, Range2 = 2 }
    public enum MarkerDispMode { Frequency = 0, ChannelNr = 1 }
    public static class TraceId { public enum Type { Tra0 = 0, Tra1 = 1 } }
}

namespace Osl.Sys
{
    /// <summary>A value object: its value (or the dirty flag, as a byte) at byte 108.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 120)]
    public struct ValueDOB
    {
        [FieldOffset(108)] public double Value;
        public double refValue() { return Value; }
    }

    /// <summary>Level converter: converts levels between units at an impedance.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LevelConverter
    {
        public int From, To;
        public double Impedance;
        public LevelConverter(int from, int to, double impedance) { From = from; To = to; Impedance = impedance; }
        public double Convert(double value) { return Levels.Convert(value, From, To, Impedance); }
    }
}

namespace Osl.Sys.SA
{
    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct PmIdentifierDOB { }
    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct PmValueDOBBase { }
    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct PmNrpPulseParamsDOB { }
}

namespace Osl.SA
{
    public enum OffOnType { Off = 0, On = 1 }
    public enum TraceMathMode { Off = 0, MeasMinMem = 1, MemMinMeas = 2 }

    /// <summary>A C tm: the dataset's timestamp at byte 152.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TimeStamp { public int tm_year, tm_mon, tm_mday, tm_hour, tm_min, tm_sec; }

    /// <summary>The dataset block; its parts are found through DatasetLayout.</summary>
    public unsafe struct SaDataset
    {
        int kind;
        byte* Self() { fixed (SaDataset* p = &this) return (byte*)p; }
        public Osl.Sys.ValueDOB* refPmDataConvDob() { return DatasetLayout.Part<Osl.Sys.ValueDOB>(Self(), l => l.Conv); }
        public Osl.Sys.ValueDOB* refPmDataSweepDob() { return DatasetLayout.Part<Osl.Sys.ValueDOB>(Self(), l => l.Sweep); }
        public SaSetup* refSetup() { return DatasetLayout.Part<SaSetup>(Self(), l => l.Setup); }
        public global::Sys.SA.FsmSpectrumDOB* refTrace(TraceId.Type t) { return DatasetLayout.Part<global::Sys.SA.FsmSpectrumDOB>(Self(), l => l.Trace[(int)t]); }
        public global::Sys.SA.FsmMemoryDOB* refMemoryTrace(TraceId.Type t) { return DatasetLayout.Part<global::Sys.SA.FsmMemoryDOB>(Self(), l => l.Memory[(int)t]); }
        public bool refDirtyFlag() { return *((byte*)DatasetLayout.Part<Osl.Sys.ValueDOB>(Self(), l => l.Dirty) + 108) != 0; }
        public void refDirtyFlag(bool dirty) { *((byte*)DatasetLayout.Part<Osl.Sys.ValueDOB>(Self(), l => l.Dirty) + 108) = (byte)(dirty ? 1 : 0); }
        public ref TimeStamp refTimeStamp() { return ref *(TimeStamp*)(Self() + DatasetLayout.TimeStamp); }
        public SystemDataSet.SystemApplicationData* refAppSpecificData() { return DatasetLayout.Part<SystemDataSet.SystemApplicationData>(Self(), l => l.App); }
    }

    public unsafe struct PmDataset
    {
        int kind;
        SaDataset* Sa() { fixed (PmDataset* p = &this) return (SaDataset*)p; }
        public global::Sys.SA.FsmSpectrumDOB* refTrace() { return Sa()->refTrace(TraceId.Type.Tra0); }
        public global::Sys.SA.FsmMemoryDOB* refMemoryTrace() { return Sa()->refMemoryTrace(TraceId.Type.Tra0); }
        public PmSetup* refSetup() { return (PmSetup*)Sa()->refSetup(); }
        public Osl.Sys.SA.PmIdentifierDOB* refIdentifierDOB() { return DatasetLayout.Part<Osl.Sys.SA.PmIdentifierDOB>(Sa(), l => l.PmIdentifier); }
        public Osl.Sys.SA.PmValueDOBBase* refMeasurementDOB() { return DatasetLayout.Part<Osl.Sys.SA.PmValueDOBBase>(Sa(), l => l.PmValue); }
        public Osl.Sys.SA.PmNrpPulseParamsDOB* refNrpPulseParamsDOB() { return DatasetLayout.Part<Osl.Sys.SA.PmNrpPulseParamsDOB>(Sa(), l => l.PmPulse); }
        public bool refDirtyFlag() { return Sa()->refDirtyFlag(); }
        public ref TimeStamp refTimeStamp() { return ref Sa()->refTimeStamp(); }
        public SystemDataSet.SystemApplicationData* refAppSpecificData() { return Sa()->refAppSpecificData(); }
    }

    public struct AmaDataset { int kind; }

    public static class SystemDataSet
    {
        /// <summary>What the dataset records about the instrument.</summary>
        public unsafe struct SystemApplicationData
        {
            fixed byte type[32], model[32], serial[32], software[32];
            public string InstrumentType { get { fixed (byte* p = type) return Mem.GetString(p, 32); } set { fixed (byte* p = type) Mem.SetString(p, 32, value); } }
            public string ModelNumber { get { fixed (byte* p = model) return Mem.GetString(p, 32); } set { fixed (byte* p = model) Mem.SetString(p, 32, value); } }
            public string SerialNumber { get { fixed (byte* p = serial) return Mem.GetString(p, 32); } set { fixed (byte* p = serial) Mem.SetString(p, 32, value); } }
            public string SoftwareVersion { get { fixed (byte* p = software) return Mem.GetString(p, 32); } set { fixed (byte* p = software) Mem.SetString(p, 32, value); } }
            fixed byte comments[256], site[64], user[64];
            public string Comments { get { fixed (byte* p = comments) return Mem.GetString(p, 256); } set { fixed (byte* p = comments) Mem.SetString(p, 256, value); } }
            public string SiteName { get { fixed (byte* p = site) return Mem.GetString(p, 64); } set { fixed (byte* p = site) Mem.SetString(p, 64, value); } }
            public string UserName { get { fixed (byte* p = user) return Mem.GetString(p, 64); } set { fixed (byte* p = user) Mem.SetString(p, 64, value); } }
        }
    }

    /// <summary>A setup: the power meter's ints first, then the settings blocks (SetupLayout).</summary>
    public unsafe struct SaSetup
    {
        int header;
        public SaMarkerSettings* refMarkerSettings() { fixed (SaSetup* p = &this) return Mem.At<SaMarkerSettings>(p, SetupLayout.Marker); }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PmSetup
    {
        public int powerUnit, fwdPowerUnit, reflPowerUnit, fwdMeasMode, measMode, measurementTime, standard, trcAlgorithm, triggerMode, displayMode;
        public int triggerLevelUnit, triggerDelayUnit;
        public double frequency, reference, refOffset, trcTime, triggerLevel, triggerDelay;
    }

    public struct AmaSetup { int header; }

    // Settings blocks: arrays of options (slot numbers in Module1.cs / eDIF.cs / Swig.cs).
    public struct SaFrequencySettings { Option first; }
    public struct SaAmplitudeSettings { Option first; }
    public struct SaBandwidthSettings { Option first; }
    public struct SaSweepSettings { Option first; }
    public struct SaTraceSettings { Option first; }
    public struct TraceSettings { Option first; }
    public struct SaLineSettings { Option first; }
    public struct SaMeasurementSettings { Option first; }
    public struct SaSpurEmSettings { Option first; }
    public unsafe struct SaMarkerSettings
    {
        Option first;
        Option* Opt(int slot) { fixed (SaMarkerSettings* p = &this) return Mem.Slot(p, slot); }
        public global::Nested_Instr_Gen.OffOnType refMarkerEnabled(uint i) { return (global::Nested_Instr_Gen.OffOnType)Opt(Markers.Enabled + (int)i)->OpMode; }
        /// <summary>Marker position: X in Value, trace point index in OpMode.</summary>
        public Option* refMarkerPosition(uint i) { return Opt(Markers.Position + (int)i); }
        public Option* refMarkerLevel(uint i) { return Opt(Markers.Level + (int)i); }
    }
    public struct AmaFrequencySettings { Option first; }
    public struct AmaAmplitudeSettings { Option first; }
    public struct AmaBandwidthSettings { Option first; }
    public struct AmaSweepSettings { Option first; }
    public struct AmaTraceSettings { Option first; }
    public struct AmaMeasurementSettings { Option first; }

    /// <summary>Slots of the marker settings block.</summary>
    public static class Markers
    {
        public const int Count = 6;
        public const int List = 0, SearchRanges = 1, PeakThreshold = 2, Selected = 3, DisplayMode = 4,
            AudioDemodMode = 5, AudioDemodSelect = 6, AudioDemodEnabled = 7, FreqCountEnabled = 8,
            Enabled = 10, Type = 16, ActiveSearchRange = 22, Noise = 28, FreqCount = 34, NdbDown = 40,
            ChannelNr = 46, Position = 52, Level = 58, NdbDownValue = 64;
    }

    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public struct PreAmplifier { [FieldOffset(0)] public double Value; [FieldOffset(44)] public int OpMode; }

    /// <summary>Transducer setting: enabled state at 44, unit at 40.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public struct TransducerSetting { [FieldOffset(40)] public int Unit; [FieldOffset(44)] public int OpMode; }

    public unsafe struct ChannelTableSetting { public int Enabled, pad; public ChannelTable Table; }

    /// <summary>Channel table: bands of consecutive channels.</summary>
    public unsafe struct ChannelTable
    {
        public const int MaxBands = 32;
        public int NofBands, pad;
        public fixed byte Name[40];
        public fixed byte Description[40];
        public fixed int FirstChannel[MaxBands];
        public fixed int NofChannels[MaxBands];
        public fixed double FirstCenter[MaxBands];
        public fixed double Spacing[MaxBands];
        public fixed byte BandName[MaxBands * BandNameSize];
        public const int BandNameSize = 16;
    }

    /// <summary>Quick name table: column count at 40, row range at 44/48 (12 bytes a row), cells
    /// of 16 bytes after the header.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct QuickNameTableSetting
    {
        public const int MaxRows = 100, MaxColumns = 4, CellSize = 16;
        public fixed byte Name[40];
        public uint Columns;
        public int Start, End;
        public fixed byte Reserved[16];
        public fixed byte Cells[MaxRows * MaxColumns * CellSize];
    }

    public struct AdjacentChannelPowerDOB { }
    public struct AdjacentChannelPowerLimitsDOB { }
    public struct COccupiedBandwidthDOBBase { }

    /// <summary>Wizard measurement set: dataset count at 0x70, measurement count at 0x74, the
    /// serial number view (begin, end as ints, 24 bytes a serial number) at 0x78, serial numbers
    /// from 0x80, measurement summaries (first uint: dataset id) after them.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct FphWizardMeasurementSet
    {
        public const int MaxSerials = 16, MaxMeasurements = 64, SummarySize = 16;
        public fixed byte Head[0x70];
        public uint NofDatasets, NofMeasurements;
        public int SerialBegin, SerialEnd;
        public fixed byte Serials[MaxSerials * 24];
        public fixed byte Summaries[MaxMeasurements * SummarySize];
    }

    /// <summary>Searches peaks of a dataset's traces and moves its markers there.</summary>
    public unsafe struct MarkerPeakSearcherFrequency
    {
        public SaDataset* Dataset;
        public MarkerPeakSearcherFrequency(SaDataset* ds) { Dataset = ds; }
        public bool refMarkerToPeak(uint i, TraceId.Type t) { return Peaks.ToPeak(Dataset, i, t); }
        public bool refNewMarkerToNextPeak(uint i, TraceId.Type t) { return Peaks.NewToNextPeak(Dataset, i, t); }
        public bool refMoveMarkerToNextPeak(uint i, TraceId.Type t) { return Peaks.MoveToNextPeak(Dataset, i, t); }
        public bool refMarkerToMinimum(uint i, TraceId.Type t) { return Peaks.ToMinimum(Dataset, i, t); }
        public bool refAllMarkersToPeak(TraceId.Type t) { return Peaks.AllToPeak(Dataset, t); }
    }
}
