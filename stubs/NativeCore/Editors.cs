// Stand-in for the native dataset core's editor objects on disk (limit lines, transducers, channel
// tables, quick name tables, the standards ACP, OBW, SEM and TDMA) and for the wizard's measurement
// set; that library is not in the repository.
//
// EDITOR FILE FORMAT (Save/Load of LimitLineWrapper, TransducerWrapper, ChannelTableWrapper,
// QuickNameTableWrapper, ACPStandard, OBWStandard, SEMStandard, TDMAStandard):
//
//   <KIND> <size>\n     one ASCII line. KIND: LIMITLINE, TRANSDUCER, CHANNELTABLE, QUICKNAMETABLE,
//                       ACP, OBW, SEM or TDMA; size: the byte count of <content>
//   <name>\n            UTF-8, one line
//   <description>\n     UTF-8, one line
//   <content>           the native object exactly as held in memory (little endian):
//                       Sys.SA.LimitLine, Sys.SA.Transducer, Osl.SA.ChannelTable,
//                       Osl.SA.QuickNameTableSetting, Osl.SA.ACPStandard, OBWStandard, SEMStandard
//                       or TDMAStandard
//
// A file of another kind, without the header or with content of another size is refused
// (InvalidDataException).
//
// MEASUREMENT SET FORMAT (WizardWrapper.MeasSetSaveFile/MeasSetLoadFile):
//
//   MEASSET plain\n  or  MEASSET encrypted\n
//   <body>              the Osl.SA.FphWizardMeasurementSet block as held in memory (counts,
//                       serial numbers, measurement summaries), then MeasurementSet.Write's
//                       BinaryWriter record (UTF-8 strings) of the set's texts, datasets and
//                       measurements. In an encrypted file every body byte is XOR-ed with 0xA5:
//                       the stand-in scrambles, it does not encrypt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace NativeCore
{
    /// <summary>Reads and writes editor files in the format above.</summary>
    public static unsafe class EditorFiles
    {
        public static void Save(string path, string kind, string name, string description, void* content, int size)
        {
            byte[] head = Encoding.UTF8.GetBytes(kind + " " + size + "\n" + Line(name) + "\n" + Line(description) + "\n");
            byte[] all = new byte[head.Length + size];
            Buffer.BlockCopy(head, 0, all, 0, head.Length);
            Marshal.Copy((IntPtr)content, all, head.Length, size);
            File.WriteAllBytes(path, all);
        }

        /// <summary>Fills <paramref name="content"/> from the file; the object is left as it was
        /// when the file is refused.</summary>
        public static void Load(string path, string kind, out string name, out string description, void* content, int size)
        {
            byte[] data = File.ReadAllBytes(path);
            int at = 0;
            string head = Next(data, ref at), n = Next(data, ref at), d = Next(data, ref at);
            if (head != kind + " " + size || d == null || data.Length - at != size)
                throw new InvalidDataException("not a " + kind + " file of " + size + " bytes");
            Marshal.Copy(data, at, (IntPtr)content, size);
            name = n;
            description = d;
        }

        public static void SaveLimitLine(string path, Sys.SA.LimitLine* l)
        {
            Save(path, "LIMITLINE", Mem.GetString(l->Name, 40), Mem.GetString(l->Description, 40), l, sizeof(Sys.SA.LimitLine));
        }

        public static void LoadLimitLine(string path, Sys.SA.LimitLine* l)
        {
            string name, description;
            Load(path, "LIMITLINE", out name, out description, l, sizeof(Sys.SA.LimitLine));
        }

        static string Line(string s) { return (s ?? "").Replace("\r", " ").Replace("\n", " "); }

        static string Next(byte[] data, ref int at)
        {
            int eol = Array.IndexOf(data, (byte)'\n', at);
            if (eol < 0) return null;
            string s = Encoding.UTF8.GetString(data, at, eol - at);
            at = eol + 1;
            return s;
        }
    }

    /// <summary>Interpolation of factor tables (X ascending): linear between the factors, the end
    /// factor's Y outside them.</summary>
    public static class Factors
    {
        public static double YAt(double[] xs, double[] ys, double x)
        {
            int n = xs.Length;
            if (n == 0) return 0;
            if (x <= xs[0]) return ys[0];
            if (x >= xs[n - 1]) return ys[n - 1];
            int i = 1;
            while (xs[i] < x) i++;
            return xs[i] == xs[i - 1] ? ys[i] : ys[i - 1] + (ys[i] - ys[i - 1]) * (x - xs[i - 1]) / (xs[i] - xs[i - 1]);
        }
    }

    /// <summary>The parts of a wizard measurement set that the fixed block
    /// (Osl.SA.FphWizardMeasurementSet) does not hold: the set's texts and settings, the datasets'
    /// bytes and each measurement's texts, modes and bitmaps. Dataset i is dataset id i.</summary>
    public sealed class MeasurementSet
    {
        public sealed class Measurement
        {
            public string DatasetFileName = "", Name = "", Instruction = "", BitmapName = "";
            public int Bnc1, Bnc2, BiasTMode, Calibration, StartLine, StopLine, TextHeight, NameHeight;
            public double BiasTLevel;
            public byte[] Bitmap = new byte[0], TextBitmap = new byte[0], NameBitmap = new byte[0];
        }

        public string Version = "", Name = "", Description = "", FontName = "", CableModel = "", Password = "";
        public bool VariableNumber, SkipAndFinish, ChangeCableEachMeasurement, HasCableLength;
        public double CableLength;
        public int DefaultCalibration;
        public List<byte[]> Datasets = new List<byte[]>();
        public List<Measurement> Measurements = new List<Measurement>();

        public Measurement this[uint measID]
        {
            get
            {
                if (measID >= Measurements.Count) throw new ArgumentOutOfRangeException(nameof(measID));
                return Measurements[(int)measID];
            }
        }

        public static unsafe void Save(string path, bool encrypted, Osl.SA.FphWizardMeasurementSet* block, MeasurementSet set)
        {
            var body = new MemoryStream();
            byte[] raw = new byte[sizeof(Osl.SA.FphWizardMeasurementSet)];
            Marshal.Copy((IntPtr)block, raw, 0, raw.Length);
            body.Write(raw, 0, raw.Length);
            set.Write(new BinaryWriter(body, Encoding.UTF8));
            byte[] b = body.ToArray();
            if (encrypted) Scramble(b);
            byte[] head = Encoding.ASCII.GetBytes("MEASSET " + (encrypted ? "encrypted" : "plain") + "\n");
            using (var f = File.Create(path)) { f.Write(head, 0, head.Length); f.Write(b, 0, b.Length); }
        }

        /// <summary>The set in the file, or null when the file is no measurement set saved with
        /// this encryption flag.</summary>
        public static unsafe MeasurementSet Load(string path, bool encrypted, Osl.SA.FphWizardMeasurementSet* block)
        {
            byte[] data = File.ReadAllBytes(path);
            byte[] head = Encoding.ASCII.GetBytes("MEASSET " + (encrypted ? "encrypted" : "plain") + "\n");
            int size = sizeof(Osl.SA.FphWizardMeasurementSet);
            if (data.Length < head.Length + size) return null;
            for (int i = 0; i < head.Length; i++) if (data[i] != head[i]) return null;
            byte[] b = new byte[data.Length - head.Length];
            Buffer.BlockCopy(data, head.Length, b, 0, b.Length);
            if (encrypted) Scramble(b);
            var set = new MeasurementSet();
            try { set.Read(new BinaryReader(new MemoryStream(b, size, b.Length - size), Encoding.UTF8)); }
            catch (EndOfStreamException) { return null; }
            var raw = (Osl.SA.FphWizardMeasurementSet*)Mem.Alloc(size);
            Marshal.Copy(b, 0, (IntPtr)raw, size);
            bool consistent = raw->NofDatasets == set.Datasets.Count && raw->NofMeasurements == set.Measurements.Count;
            if (consistent) *block = *raw;
            Mem.Free(raw);
            return consistent ? set : null;
        }

        static void Scramble(byte[] b) { for (int i = 0; i < b.Length; i++) b[i] ^= 0xA5; }

        void Write(BinaryWriter w)
        {
            foreach (string s in new[] { Version, Name, Description, FontName, CableModel, Password }) w.Write(s ?? "");
            w.Write(VariableNumber); w.Write(SkipAndFinish); w.Write(ChangeCableEachMeasurement); w.Write(HasCableLength);
            w.Write(CableLength); w.Write(DefaultCalibration);
            w.Write(Datasets.Count);
            foreach (byte[] d in Datasets) { w.Write(d.Length); w.Write(d); }
            w.Write(Measurements.Count);
            foreach (Measurement m in Measurements)
            {
                foreach (string s in new[] { m.DatasetFileName, m.Name, m.Instruction, m.BitmapName }) w.Write(s ?? "");
                foreach (int i in new[] { m.Bnc1, m.Bnc2, m.BiasTMode, m.Calibration, m.StartLine, m.StopLine, m.TextHeight, m.NameHeight }) w.Write(i);
                w.Write(m.BiasTLevel);
                foreach (byte[] d in new[] { m.Bitmap, m.TextBitmap, m.NameBitmap }) { w.Write(d.Length); w.Write(d); }
            }
            w.Flush();
        }

        void Read(BinaryReader r)
        {
            Version = r.ReadString(); Name = r.ReadString(); Description = r.ReadString();
            FontName = r.ReadString(); CableModel = r.ReadString(); Password = r.ReadString();
            VariableNumber = r.ReadBoolean(); SkipAndFinish = r.ReadBoolean();
            ChangeCableEachMeasurement = r.ReadBoolean(); HasCableLength = r.ReadBoolean();
            CableLength = r.ReadDouble(); DefaultCalibration = r.ReadInt32();
            for (int n = r.ReadInt32(); n > 0; n--) Datasets.Add(r.ReadBytes(r.ReadInt32()));
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                var m = new Measurement
                {
                    DatasetFileName = r.ReadString(), Name = r.ReadString(), Instruction = r.ReadString(), BitmapName = r.ReadString(),
                    Bnc1 = r.ReadInt32(), Bnc2 = r.ReadInt32(), BiasTMode = r.ReadInt32(), Calibration = r.ReadInt32(),
                    StartLine = r.ReadInt32(), StopLine = r.ReadInt32(), TextHeight = r.ReadInt32(), NameHeight = r.ReadInt32(),
                    BiasTLevel = r.ReadDouble(),
                };
                m.Bitmap = r.ReadBytes(r.ReadInt32()); m.TextBitmap = r.ReadBytes(r.ReadInt32()); m.NameBitmap = r.ReadBytes(r.ReadInt32());
                Measurements.Add(m);
            }
        }

        /// <summary>The instrument type in a dataset file's header line (Format.cs), or null when
        /// the file is no dataset.</summary>
        public static string DatasetInstrumentType(byte[] data)
        {
            int eol = Array.IndexOf(data, (byte)'\n');
            string[] head = eol < 0 ? null : Encoding.ASCII.GetString(data, 0, eol).Split(' ');
            return head != null && head.Length == 3 && head[0] == "DATASET" && head[1].Length > 0 ? head[1] : null;
        }
    }
}
