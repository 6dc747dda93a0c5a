// Stand-in for the native dataset core that the wrapper assembly (FPHIntLib) was built over; that
// library is not in the repository. This file holds its memory model, the layout of a dataset and
// the dataset format.
//
// MEMORY. Every native object lives in unmanaged memory. A dataset is one contiguous block; its
// parts (setup, settings, traces, result objects) sit at fixed offsets inside it and hold no
// pointers, so a dataset is copied, saved and loaded as its bytes. A setting value object
// ("option") is 48 bytes and keeps its current state as an int at byte 44 (OpMode) and a number
// as a double at byte 0, the offsets the wrappers read. Settings blocks are arrays of options.
// The spectrogram (Analyser.cs) keeps its line stamps and valid flags in its struct and the lines
// themselves (up to 1024 of 711 levels) in the room the layout reserves right behind the struct
// in the blocks that hold a spectrogram (the analyser's and the interference analyser's);
// its Y pointer is not stored but computed from the struct's own address (its end), so it holds
// wherever the block is placed (created, copied, loaded), and the block keeps no pointer.
//
// DATASET FORMAT (files from SaveToFile/FromFile, buffers from ToMemory/FromMemory):
//
//   DATASET <instrumentType> <instrumentMode>\n        one ASCII line
//   <content>                                          optional
//
//   <instrumentType>  the instrument type the dataset records (FSH4, FSH8, FPH, ...), no spaces
//   <instrumentMode>  the InstrModeEnum member name: SpectrumAnalyzer, PowerMeter, AmaAnalyzer or
//                     InterferenceAnalyzer
//   <content>         either nothing, which gives a dataset of that mode with default settings,
//                     or the dataset block exactly as it is held in memory (little endian,
//                     DatasetLayout.Of(kind).Size bytes, laid out as DatasetLayout/SetupLayout
//                     below; byte 0 holds the kind: 1 analyser, 2 power meter, 3 modulation
//                     analyser, 4 interference analyser, laid out as the analyser with its
//                     traces in volts). A buffer without the header line, with another mode
//                     than the reader expects, or with content of another size is rejected
//                     (InvalidDataException).
//
//   So "DATASET FSH4 SpectrumAnalyzer\n" alone is a valid analyser dataset file.
//   The modulation analyser's result objects and settings are laid out as Ama.cs describes.
//
// Timestamp: six ints at bytes 152..172 of the dataset block (C tm fields: year since 1900,
// month 0..11, day, hour, minute, second). Dirty flag: byte 108 of the dirty object, set by a change
// through a setter and cleared by a save (Analyser.cs). Channel and TDMA power: double at byte 108
// of their value objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NativeCore
{
    /// <summary>Unmanaged memory of the stand-in.</summary>
    public static unsafe class Mem
    {
        static readonly Dictionary<IntPtr, int> sizes = new Dictionary<IntPtr, int>();

        public static byte* Alloc(int size)
        {
            byte* p = (byte*)Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++) p[i] = 0;
            lock (sizes) sizes[(IntPtr)p] = size;
            return p;
        }

        public static void Free(void* p)
        {
            if (p == null) return;
            lock (sizes) sizes.Remove((IntPtr)p);
            Marshal.FreeHGlobal((IntPtr)p);
        }

        /// <summary>Constructs a T in a block from Alloc: a block too small for T is replaced by a
        /// new one (the wrappers keep the pointer the constructor returns).</summary>
        public static T* Fit<T>(void* p) where T : unmanaged
        {
            if (p == null) return null;
            int have;
            lock (sizes) if (!sizes.TryGetValue((IntPtr)p, out have)) have = sizeof(T);
            if (have < sizeof(T)) { Free(p); return (T*)Alloc(sizeof(T)); }
            for (int i = 0; i < sizeof(T); i++) ((byte*)p)[i] = 0;
            return (T*)p;
        }

        public static T* At<T>(void* p, int offset) where T : unmanaged { return (T*)((byte*)p + offset); }

        /// <summary>Start and size of the block from Alloc that holds p; null when none does.</summary>
        public static byte* BlockOf(void* p, out int size)
        {
            lock (sizes)
                foreach (var block in sizes)
                    if ((byte*)p >= (byte*)block.Key && (byte*)p < (byte*)block.Key + block.Value) { size = block.Value; return (byte*)block.Key; }
            size = 0;
            return null;
        }

        /// <summary>Option number <paramref name="slot"/> of a settings block.</summary>
        public static T* Slot<T>(void* block, int slot) where T : unmanaged { return (T*)((byte*)block + slot * Option.Size); }
        public static Option* Slot(void* block, int slot) { return Slot<Option>(block, slot); }

        /// <summary>Option of an indexed setting; an index past the count is refused.</summary>
        public static Option* Slot(void* block, int first, uint index, int count)
        {
            if (index >= count) throw new ArgumentOutOfRangeException(nameof(index));
            return Slot(block, first + (int)index);
        }

        public static string GetString(byte* p, int max)
        {
            int n = 0;
            while (n < max && p[n] != 0) n++;
            return Encoding.ASCII.GetString(p, n);
        }

        public static void SetString(byte* p, int max, string s)
        {
            for (int i = 0; i < max; i++) p[i] = 0;
            byte[] b = Encoding.ASCII.GetBytes(s ?? "");
            for (int i = 0; i < b.Length && i < max - 1; i++) p[i] = b[i];
        }
    }

    /// <summary>A setting value object: state at byte 44, number at byte 0.</summary>
    [StructLayout(LayoutKind.Explicit, Size = 48)]
    public struct Option
    {
        public const int Size = 48;
        [FieldOffset(0)] public double Value;
        [FieldOffset(44)] public int OpMode;
    }

    /// <summary>Places parts one after the other.</summary>
    sealed class Placer
    {
        public int Next;
        public Placer(int start) { Next = start; }
        public int Add(int size) { int at = Next; Next += (size + 7) & ~7; return at; }
    }

    /// <summary>Layout of a setup: a header (Osl.SA.PmSetup: the power meter's units, modes and
    /// values), then the settings blocks. The same layout serves the analyser, power meter and
    /// modulation analyser setups.</summary>
    public static unsafe class SetupLayout
    {
        public const int OptionsPerBlock = 96;
        public const int BlockBytes = OptionsPerBlock * Option.Size;
        /// <summary>Where a block's own objects (limit lines, channel tables) start.</summary>
        public const int Payload = BlockBytes;
        public static readonly int Freq, Ampl, Bw, Sweep, Trace, Line, Meas, Marker, SpurEm, Size;

        static SetupLayout()
        {
            var p = new Placer(128);
            Freq = p.Add(BlockBytes + 2 * sizeof(Osl.SA.ChannelTableSetting));
            Ampl = p.Add(BlockBytes);
            Bw = p.Add(BlockBytes);
            Sweep = p.Add(BlockBytes);
            Trace = p.Add(BlockBytes);
            Line = p.Add(BlockBytes + 4 * sizeof(Osl.SA.LimitLineSetting));
            Meas = p.Add(BlockBytes);
            Marker = p.Add(BlockBytes);
            SpurEm = p.Add(BlockBytes + sizeof(Osl.SA.LimitLineSetting));
            Size = p.Next;
        }
    }

    /// <summary>Layout of a dataset block of one kind.</summary>
    public sealed unsafe class DatasetLayout
    {
        public const int SpectrumAnalyzer = 1, PowerMeter = 2, AmaAnalyzer = 3, InterferenceAnalyzer = 4;
        public const int TimeStamp = 152;
        public const int DobSize = 512;

        public readonly int Kind, Dirty, Conv, Sweep, App, Setup, Acp, AcpLimits, Obw, Waterfall,
            PmIdentifier, PmValue, PmPulse, AmaAm, AmaFm, Size;
        public readonly int[] Trace, Memory;
        public readonly string Mode, DefaultType;

        DatasetLayout(int kind, string mode, string defaultType, int traces)
        {
            Kind = kind; Mode = mode; DefaultType = defaultType;
            var p = new Placer(256);
            Dirty = p.Add(sizeof(Osl.Sys.ValueDOB));
            Conv = p.Add(sizeof(Osl.Sys.ValueDOB));
            Sweep = p.Add(sizeof(Osl.Sys.ValueDOB));
            App = p.Add(sizeof(Osl.SA.SystemDataSet.SystemApplicationData));
            Setup = p.Add(SetupLayout.Size);
            Trace = new int[traces];
            Memory = new int[traces];
            for (int i = 0; i < traces; i++) Trace[i] = p.Add(sizeof(Sys.SA.FsmSpectrumDOB));
            for (int i = 0; i < traces; i++) Memory[i] = p.Add(sizeof(Sys.SA.FsmMemoryDOB));
            Acp = p.Add(sizeof(AcpResult)); AcpLimits = p.Add(DobSize); Obw = p.Add(DobSize);
            Waterfall = p.Add(sizeof(Spectrogram) + (kind == SpectrumAnalyzer || kind == InterferenceAnalyzer ? Spectrogram.LinesSize : 0));
            PmIdentifier = p.Add(DobSize); PmValue = p.Add(DobSize); PmPulse = p.Add(DobSize);
            AmaAm = p.Add(DobSize); AmaFm = p.Add(DobSize);
            Size = p.Next;
        }

        static readonly DatasetLayout[] kinds =
        {
            null,
            new DatasetLayout(SpectrumAnalyzer, "SpectrumAnalyzer", "FSH4", 2),
            new DatasetLayout(PowerMeter, "PowerMeter", "FSH4", 1),
            new DatasetLayout(AmaAnalyzer, "AmaAnalyzer", "FPH", 2),
            new DatasetLayout(InterferenceAnalyzer, "InterferenceAnalyzer", "FSH4", 2),
        };

        public static DatasetLayout Of(int kind) { return kinds[kind]; }
        public static DatasetLayout Of(void* dataset) { return kinds[*(int*)dataset]; }

        public static T* Part<T>(void* dataset, Func<DatasetLayout, int> part) where T : unmanaged
        {
            return Mem.At<T>(dataset, part(Of(dataset)));
        }
    }

    /// <summary>Creates, copies, reads and writes dataset blocks.</summary>
    public static unsafe class Datasets
    {
        public static byte* Create(int kind, string instrumentType)
        {
            DatasetLayout l = DatasetLayout.Of(kind);
            byte* ds = Mem.Alloc(l.Size);
            *(int*)ds = kind;
            var app = Mem.At<Osl.SA.SystemDataSet.SystemApplicationData>(ds, l.App);
            app->InstrumentType = instrumentType;
            for (int i = 0; i < l.Trace.Length; i++)
            {
                Mem.At<Sys.SA.FsmSpectrumDOB>(ds, l.Trace[i])->Init(kind);
                Mem.At<Sys.SA.FsmSpectrumDOB>(ds, l.Memory[i])->Init(kind);
            }
            byte* setup = ds + l.Setup;
            for (uint i = 0; i < 4; i++) SpectrumAnalyzer.Native.LimitLineSetting_Clear(
                SpectrumAnalyzer.Native.SaLineSettings_Get_LimitLine((Osl.SA.SaLineSettings*)(setup + SetupLayout.Line), i));
            SpectrumAnalyzer.Native.LimitLineSetting_Clear(Osl.eDIF.cbx((Osl.SA.SaSpurEmSettings*)(setup + SetupLayout.SpurEm)));
            if (kind == DatasetLayout.AmaAnalyzer) AmaResults.Init(ds + l.AmaAm, ds + l.AmaFm);
            SaDefaults.Apply(ds, kind);
            return ds;
        }

        /// <summary>The dataset as the format above describes it.</summary>
        public static byte[] ToBytes(void* ds)
        {
            DatasetLayout l = DatasetLayout.Of(ds);
            string type = Mem.At<Osl.SA.SystemDataSet.SystemApplicationData>(ds, l.App)->InstrumentType;
            if (type.Length == 0) type = l.DefaultType;
            byte[] head = Encoding.ASCII.GetBytes("DATASET " + type.Replace(' ', '_') + " " + l.Mode + "\n");
            byte[] all = new byte[head.Length + l.Size];
            Buffer.BlockCopy(head, 0, all, 0, head.Length);
            Marshal.Copy((IntPtr)ds, all, head.Length, l.Size);
            return all;
        }

        /// <summary>A new dataset block of the given kind from a buffer in the format above.</summary>
        public static byte* FromBytes(byte[] data, int kind)
        {
            DatasetLayout l = DatasetLayout.Of(kind);
            int eol = data == null ? -1 : Array.IndexOf(data, (byte)'\n');
            string[] head = eol < 0 ? null : Encoding.ASCII.GetString(data, 0, eol).Split(' ');
            if (head == null || head.Length != 3 || head[0] != "DATASET" || head[1].Length == 0)
                throw new InvalidDataException("not a dataset: the DATASET header line is missing");
            if (head[2] != l.Mode)
                throw new InvalidDataException("dataset of mode " + head[2] + ", not " + l.Mode);
            int length = data.Length - eol - 1;
            if (length != 0 && length != l.Size)
                throw new InvalidDataException("dataset content of " + length + " bytes, not " + l.Size);
            if (length != 0 && BitConverter.ToInt32(data, eol + 1) != kind)
                throw new InvalidDataException("dataset content of another kind");
            byte* ds = Create(kind, head[1]);
            if (length != 0) Marshal.Copy(data, eol + 1, (IntPtr)ds, l.Size);
            return ds;
        }

        public static byte* Copy(void* ds) { return FromBytes(ToBytes(ds), *(int*)ds); }
    }
}
