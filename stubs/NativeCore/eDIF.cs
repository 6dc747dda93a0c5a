// Stand-in for the native dataset core's accessor functions (Osl.eDIF) that the Jaldevel wrappers call;
// that library is not in the repository. Accessors return the part or option at its place in the
// dataset block (Format.cs); the wrappers read an option's state at byte 44.
using NativeCore;
using Osl.SA;
using Gsys = global::Sys;

namespace Osl
{
    public static unsafe class eDIF
    {
        public static void* @new(uint size) { return Mem.Alloc((int)size); }
        public static void delete(void* p) { Mem.Free(p); }
        public static Gsys.ed* bli(Gsys.ed* p)
        {
            p = Mem.Fit<Gsys.ed>(p);
            p->Converter = new Osl.Sys.LevelConverter(Levels.dBm, Levels.dBm, 50);
            return p;
        }

        // option setters and uint options
        public static void bix(Option* o, OffOnType v) { o->OpMode = (int)v; Dirty.Mark(o); }
        public static void bjm(Option* o, MarkerType v) { o->OpMode = (int)v; Dirty.Mark(o); }
        public static void bjn(Option* o, MarkerSearchRangeType v) { o->OpMode = (int)v; Dirty.Mark(o); }
        public static void bjo(Option* o, MarkerDispMode v) { o->OpMode = (int)v; Dirty.Mark(o); }
        public static void cal(Option* o, uint v) { o->OpMode = (int)v; Dirty.Mark(o); }
        public static uint byz(Option* o) { return (uint)o->OpMode; }

        // analyser dataset
        public static Gsys.SA.FsmSpectrumDOB* bwu(SaDataset* ds, global::TraceId.Type t) { return ds->refTrace((TraceId.Type)t); }
        public static Gsys.SA.FsmMemoryDOB* bye(SaDataset* ds, global::TraceId.Type t) { return ds->refMemoryTrace((TraceId.Type)t); }
        public static SaSetup* byd(SaDataset* ds) { return ds->refSetup(); }
        public static Osl.Sys.ValueDOB* byf(SaDataset* ds) { return DatasetLayout.Part<Osl.Sys.ValueDOB>(ds, l => l.Dirty); }
        public static Osl.Sys.ValueDOB* byg(SaDataset* ds) { return ds->refPmDataConvDob(); }
        public static Osl.Sys.ValueDOB* byi(SaDataset* ds) { return ds->refPmDataSweepDob(); }
        public static COccupiedBandwidthDOBBase* byh(SaDataset* ds) { return DatasetLayout.Part<COccupiedBandwidthDOBBase>(ds, l => l.Obw); }
        public static AdjacentChannelPowerDOB* byj(SaDataset* ds) { return DatasetLayout.Part<AdjacentChannelPowerDOB>(ds, l => l.Acp); }
        public static AdjacentChannelPowerLimitsDOB* byk(SaDataset* ds) { return DatasetLayout.Part<AdjacentChannelPowerLimitsDOB>(ds, l => l.AcpLimits); }
        public static Gsys.SA.ar* byl(SaDataset* ds) { return DatasetLayout.Part<Gsys.SA.ar>(ds, l => l.Waterfall); }

        // analyser setup
        public static SaFrequencySettings* cah(SaSetup* s) { return Mem.At<SaFrequencySettings>(s, SetupLayout.Freq); }
        public static SaAmplitudeSettings* cbr(SaSetup* s) { return Mem.At<SaAmplitudeSettings>(s, SetupLayout.Ampl); }
        public static SaBandwidthSettings* cai(SaSetup* s) { return Mem.At<SaBandwidthSettings>(s, SetupLayout.Bw); }
        public static SaSweepSettings* cbs(SaSetup* s) { return Mem.At<SaSweepSettings>(s, SetupLayout.Sweep); }
        public static SaTraceSettings* cbt(SaSetup* s) { return Mem.At<SaTraceSettings>(s, SetupLayout.Trace); }
        public static SaLineSettings* cbu(SaSetup* s) { return Mem.At<SaLineSettings>(s, SetupLayout.Line); }
        public static SaMeasurementSettings* cbv(SaSetup* s) { return Mem.At<SaMeasurementSettings>(s, SetupLayout.Meas); }
        public static SaMarkerSettings* caj(SaSetup* s) { return Mem.At<SaMarkerSettings>(s, SetupLayout.Marker); }
        public static SaSpurEmSettings* cbw(SaSetup* s) { return Mem.At<SaSpurEmSettings>(s, SetupLayout.SpurEm); }

        // power meter setup (same layout)
        public static SaFrequencySettings* chc(PmSetup* s) { return cah((SaSetup*)s); }
        public static SaAmplitudeSettings* cgz(PmSetup* s) { return cbr((SaSetup*)s); }
        public static SaBandwidthSettings* chd(PmSetup* s) { return cai((SaSetup*)s); }
        public static SaSweepSettings* chb(PmSetup* s) { return cbs((SaSetup*)s); }
        public static SaTraceSettings* che(PmSetup* s) { return cbt((SaSetup*)s); }
        public static SaLineSettings* cha(PmSetup* s) { return cbu((SaSetup*)s); }
        public static SaMeasurementSettings* chf(PmSetup* s) { return cbv((SaSetup*)s); }
        public static SaMarkerSettings* chg(PmSetup* s) { return caj((SaSetup*)s); }

        // marker settings (slots: Osl.SA.Markers)
        static Option* M(SaMarkerSettings* p, int slot) { return Mem.Slot(p, slot); }
        static Option* M(SaMarkerSettings* p, int first, uint i) { return Mem.Slot(p, first, i, Markers.Count); }
        public static Option* cam(SaMarkerSettings* p) { return M(p, Markers.List); }
        public static Option* bzw(SaMarkerSettings* p) { return M(p, Markers.SearchRanges); }
        public static Option* cab(SaMarkerSettings* p) { return M(p, Markers.PeakThreshold); }
        public static Option* cat(SaMarkerSettings* p) { return M(p, Markers.Selected); }
        public static Option* cau(SaMarkerSettings* p) { return M(p, Markers.DisplayMode); }
        public static Option* cav(SaMarkerSettings* p) { return M(p, Markers.AudioDemodMode); }
        public static Option* caw(SaMarkerSettings* p) { return M(p, Markers.AudioDemodSelect); }
        public static Option* caz(SaMarkerSettings* p) { return M(p, Markers.AudioDemodEnabled); }
        public static Option* cba(SaMarkerSettings* p) { return M(p, Markers.FreqCountEnabled); }
        public static Option* cad(SaMarkerSettings* p, uint i) { return M(p, Markers.Enabled, i); }
        public static Option* car(SaMarkerSettings* p, uint i) { return M(p, Markers.Type, i); }
        public static Option* cag(SaMarkerSettings* p, uint i) { return M(p, Markers.ActiveSearchRange, i); }
        public static Option* cbc(SaMarkerSettings* p, uint i) { return M(p, Markers.Noise, i); }
        public static Option* cbd(SaMarkerSettings* p, uint i) { return M(p, Markers.FreqCount, i); }
        public static Option* cbe(SaMarkerSettings* p, uint i) { return M(p, Markers.NdbDown, i); }
        public static Option* cbg(SaMarkerSettings* p, uint i) { return M(p, Markers.ChannelNr, i); }

        // spurious emission settings: its limit line follows the options
        public static LimitLineSetting* cbx(SaSpurEmSettings* p) { return Mem.At<LimitLineSetting>(p, SetupLayout.Payload); }
        public static Option* cby(SaSpurEmSettings* p) { return Mem.Slot(p, Slots.SpurLimitEnabled); }
    }
}
