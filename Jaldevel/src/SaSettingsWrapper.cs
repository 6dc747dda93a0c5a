/*
 * Wraps native spectrum-analyser settings and datasets. SaDatasetWrapper builds a SaSetupWrapper
 * plus trace, memory-trace, adjacent-channel, occupied-bandwidth and waterfall wrappers from
 * accessors on the dataset pointer, and copies the channel and TDMA power once. SaSetupWrapper
 * builds its settings wrappers and sends limit-line queries either to the spurious-emission
 * settings or to the general line settings, according to the measurement mode read on each call.
 * SaMarkerSettingsWrapper getters read the value at byte offset 44 of the parameter object an
 * accessor returns, and its setters pass the new value to a typed setter on that same object.
 */
using System.Runtime.InteropServices;
public unsafe partial class SaMarkerSettingsWrapper
{
    Osl.SA.SaMarkerSettings* pInternalData;

    public SaMarkerSettingsWrapper(Osl.SA.SaMarkerSettings* pDOB)
    {
        pInternalData = pDOB;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerList()
    {
        // Compares with On, so any stored value other than On reads as false, not only Off. The
        // other on/off getters in this class work the same way.
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cam(pInternalData)) + 44) == Osl.OffOnType.On;
    }
    /// <summary>
    /// Maps the bool to On or Off and writes it with bix into the object bzw returns, which is the
    /// same object the getter below reads at offset 44.
    /// </summary>
    public void SearchRangesEnabled([MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Osl.OffOnType i;
        i = newval ? Osl.OffOnType.On : Osl.OffOnType.Off;
        Osl.eDIF.bix(Osl.eDIF.bzw(pInternalData), i);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool SearchRangesEnabled()
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.bzw(pInternalData)) + 44) == Osl.OffOnType.On;
    }

    public void PeakThresholdEnabled([MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Osl.OffOnType i;
        i = newval ? Osl.OffOnType.On : Osl.OffOnType.Off;
        Osl.eDIF.bix(Osl.eDIF.cab(pInternalData), i);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool PeakThresholdEnabled()
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cab(pInternalData)) + 44) == Osl.OffOnType.On;
    }

    /// <summary>
    /// i selects the marker and is passed directly to cad; no range check is made here.
    /// </summary>
    public void MarkerEnabled(uint i, [MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Osl.OffOnType P;
        P = newval ? Osl.OffOnType.On : Osl.OffOnType.Off;
        Osl.eDIF.bix(Osl.eDIF.cad(pInternalData, i), P);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerEnabled(uint i)
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cad(pInternalData, i)) + 44) == Osl.OffOnType.On;
    }

    /// <summary>
    /// The casts between Instr_GenWrapper.MarkerType and Osl.MarkerType keep the numeric value, so
    /// the two enums must number their members alike. The same holds for the search-range and
    /// display-mode pairs below.
    /// </summary>
    public void MarkerType(uint i, Instr_GenWrapper.MarkerType newval)
    {
        Osl.eDIF.bjm(Osl.eDIF.car(pInternalData, i), (Osl.MarkerType)newval);

    }
    public Instr_GenWrapper.MarkerType MarkerType(uint i)
    {
        return (Instr_GenWrapper.MarkerType) (*(int*)((byte*)(Osl.eDIF.car(pInternalData, i)) + 44));

    }
    public void MarkerActiveSearchRange(uint i, Instr_SpecWrapper.MarkerSearchRangeType newval)
    {
        Osl.eDIF.bjn(Osl.eDIF.cag(pInternalData, i), (Osl.MarkerSearchRangeType)newval);

    }
    public Instr_SpecWrapper.MarkerSearchRangeType MarkerActiveSearchRange(uint i)
    {
        return (Instr_SpecWrapper.MarkerSearchRangeType) (*(int*)((byte*)(Osl.eDIF.cag(pInternalData, i)) + 44));

    }
    /// <summary>
    /// Unsigned values go through the cal setter and the byz getter on the object cat returns, not
    /// through an offset read.
    /// </summary>
    public void MarkerSelected(uint newval)
    {
        Osl.eDIF.cal(Osl.eDIF.cat(pInternalData), newval);

    }
    public uint MarkerSelected()
    {
        return (Osl.eDIF.byz(Osl.eDIF.cat(pInternalData)));

    }
    public void DisplayMode(Instr_SpecWrapper.MarkerDispMode newval)
    {
        Osl.eDIF.bjo(Osl.eDIF.cau(pInternalData), (Osl.MarkerDispMode)newval);

    }
    public Instr_SpecWrapper.MarkerDispMode DisplayMode()
    {
        return (Instr_SpecWrapper.MarkerDispMode) (*(int*)((byte*)(Osl.eDIF.cau(pInternalData)) + 44));

    }
    /// <summary>
    /// Read-only in this class, like AudioDemodulationSelect, AudioDemodulationEnabled,
    /// FrequencyCountEnabled and MarkerFreqCountState; none of them has a setter here.
    /// </summary>
    public Instr_SpecWrapper.AudioDemodMode AudioDemodulationMode()
    {
        return (Instr_SpecWrapper.AudioDemodMode) (*(int*)((byte*)(Osl.eDIF.cav(pInternalData)) + 44));

    }
    public Instr_SpecWrapper.AudioDemodSelect AudioDemodulationSelect()
    {
        return (Instr_SpecWrapper.AudioDemodSelect) (*(int*)((byte*)(Osl.eDIF.caw(pInternalData)) + 44));

    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool AudioDemodulationEnabled()
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.caz(pInternalData)) + 44) == Osl.OffOnType.On;

    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool FrequencyCountEnabled()
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cba(pInternalData)) + 44) == Osl.OffOnType.On;

    }
    public void MarkerNoiseState(uint i, [MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Osl.OffOnType P;
        P = newval ? Osl.OffOnType.On : Osl.OffOnType.Off;
        Osl.eDIF.bix(Osl.eDIF.cbc(pInternalData, i), P);

    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerNoiseState(uint i)
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cbc(pInternalData, i)) + 44) == Osl.OffOnType.On;

    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerFreqCountState(uint i)
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cbd(pInternalData, i)) + 44) == Osl.OffOnType.On;

    }
    public void MarkerNdbDownState(uint i, [MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Osl.OffOnType P;
        P = newval ? Osl.OffOnType.On : Osl.OffOnType.Off;
        Osl.eDIF.bix(Osl.eDIF.cbe(pInternalData, i), P);

    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerNdbDownState(uint i)
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cbe(pInternalData, i)) + 44) == Osl.OffOnType.On;

    }
    /// <summary>
    /// Uses the same cal/byz pair as MarkerSelected, but on the per-marker object cbg returns for
    /// index i.
    /// </summary>
    public void MarkerChannelNr(uint i, uint newval)
    {
        Osl.eDIF.cal(Osl.eDIF.cbg(pInternalData, i), newval);

    }
    public uint MarkerChannelNr(uint i)
    {
        return (Osl.eDIF.byz(Osl.eDIF.cbg(pInternalData, i)));

    }
}

public unsafe class SaSpurEmSettingsWrapper
{
    Osl.SA.SaSpurEmSettings* pInternalData;

    public SaSpurEmSettingsWrapper(Osl.SA.SaSpurEmSettings* pDOB)
    {
        pInternalData = pDOB;
    }

    /// <summary>
    /// Builds a new LimitLineSettingWrapper on every call, so two calls give two distinct wrapper
    /// objects.
    /// </summary>
    public LimitLineSettingWrapper LimitLine()
    {
        return new LimitLineSettingWrapper(Osl.eDIF.cbx(pInternalData));

    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool LimitLineEnabled()
    {
        return *(Osl.OffOnType*)((byte*)(Osl.eDIF.cby(pInternalData)) + 44) == Osl.OffOnType.On;

    }
}

public unsafe partial class SaSetupWrapper
{
    Osl.SA.SaSetup* refSaSetup;

    public SaFrequencySettingsWrapper FrequencySettings;
    public SaAmplitudeSettingsWrapper AmplitudeSettings;
    public SaBandwidthSettingsWrapper BandwidthSettings;
    public SaSweepSettingsWrapper SweepSettings;
    public SaTraceSettingsWrapper TraceSettings;
    public SaLineSettingsWrapper LineSettings;
    public SaMeasurementSettingsWrapper MeasurementSettings;
    public SaMarkerSettingsWrapper MarkerSettings;
    public SaSpurEmSettingsWrapper SpurEmSettings;

    /// <summary>
    /// The accessors differ from PmSetupWrapper's, but the resulting wrappers are the same types;
    /// SpurEmSettings is extra here.
    /// </summary>
    public SaSetupWrapper(Osl.SA.SaSetup* sasetup)
    {
        refSaSetup = sasetup;
        FrequencySettings = new SaFrequencySettingsWrapper(Osl.eDIF.cah(sasetup));
        AmplitudeSettings = new SaAmplitudeSettingsWrapper(Osl.eDIF.cbr(sasetup));
        BandwidthSettings = new SaBandwidthSettingsWrapper(Osl.eDIF.cai(sasetup));
        SweepSettings = new SaSweepSettingsWrapper(Osl.eDIF.cbs(sasetup));
        TraceSettings = new SaTraceSettingsWrapper(Osl.eDIF.cbt(sasetup));
        LineSettings = new SaLineSettingsWrapper(Osl.eDIF.cbu(sasetup));
        MeasurementSettings = new SaMeasurementSettingsWrapper(Osl.eDIF.cbv(sasetup));
        MarkerSettings = new SaMarkerSettingsWrapper(Osl.eDIF.caj(sasetup));
        SpurEmSettings = new SaSpurEmSettingsWrapper(Osl.eDIF.cbw(sasetup));
    }

    /// <summary>
    /// In spurious-emission mode, index 0 returns the spur-em limit line. Any other index in that
    /// mode, and every index in other modes, goes to LineSettings.LimitLine(i). For example, with
    /// that mode active, i = 0 gives SpurEmSettings.LimitLine() and i = 2 gives
    /// LineSettings.LimitLine(2).
    /// </summary>
    public LimitLineSettingWrapper GetLimitLine(uint i)
    {
        if (MeasurementSettings.MeasurementMode() == SaMeasModeEnum.SpuriousEmissionMeasurement) {
            if (i == 0)
                return SpurEmSettings.LimitLine();
        }
        return LineSettings.LimitLine(i);

    }
    /// <summary>
    /// Reports exactly one limit line in spurious-emission mode, whatever LineSettings holds.
    /// GetLimitLine and LimitLinesEnabled use the same mode check, so the three agree only if the
    /// mode does not change between calls.
    /// </summary>
    public uint GetNrOfLimitLines()
    {
        if (MeasurementSettings.MeasurementMode() == SaMeasModeEnum.SpuriousEmissionMeasurement)
            return 1;
        return LineSettings.NumberOfLimitLines();

    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool LimitLinesEnabled()
    {
        if (MeasurementSettings.MeasurementMode() == SaMeasModeEnum.SpuriousEmissionMeasurement)
            return SpurEmSettings.LimitLineEnabled();
        return LineSettings.LimitLinesEnabled();
    }
}

public unsafe partial class WaterfallDOBWrapper : System.IDisposable
{
    /// <summary>
    /// Raw pointer to the waterfall object; iTraceNumber is 0 until SetTraceNumber is called.
    /// </summary>
    Sys.SA.ar* pUnmanSaDataset;
    int iTraceNumber;

    public WaterfallDOBWrapper(Sys.SA.ar* ds)
    {
        pUnmanSaDataset = ds;
    }
    public void SetTraceNumber(int traceNr)
    {
        iTraceNumber = traceNr;
    }
    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
            handler(sender, e);
    }
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing) {
            __Dispose();
        }

    }
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}

public unsafe partial class SaDatasetWrapper : System.IDisposable
{
    Osl.SA.SaDataset* pUnmanSaDataset;
    /// <summary>
    /// Computed at the end of construction from Waterfall.GetNumTraces() &gt; 0; later changes to
    /// the waterfall do not update it.
    /// </summary>
    public bool ContainsWaterfall;

    public SaSetupWrapper Setup;
    public FsmSpectrumDOBWrapper[] Trace;
    public FsmMemoryDOBWrapper[] MemoryTrace;
    public AdjacentChannelPowerWrapper AdjChannelPower;
    public AdjacentChannelPowerLimitsWrapper AdjChannelPowerLimits;
    public OccupiedBandwidthDOBWrapper OccupiedBandwidth;
    public WaterfallDOBWrapper Waterfall;
    public double ChannelPower;
    public double TDMAPower;

    public SaDatasetWrapper(Osl.SA.SaDataset* ds)
    {
        ContainsWaterfall = false;
        // ChannelPower and TDMAPower are copied as doubles from byte offset 108 of their
        // accessors' objects, so they are snapshots and do not follow later native changes. Both
        // read from ds, so their order relative to assigning pUnmanSaDataset does not matter.
        ChannelPower = *(double*)((byte*)(Osl.eDIF.byg(ds)) + 108);
        TDMAPower = *(double*)((byte*)(Osl.eDIF.byi(ds)) + 108);

        pUnmanSaDataset = ds;

        Setup = new SaSetupWrapper(Osl.eDIF.byd(ds));
        // Index 0 maps to TraceOne and index 1 to TraceTwo, in both Trace and MemoryTrace.
        Trace = new FsmSpectrumDOBWrapper[2];
        Trace[0] = new FsmSpectrumDOBWrapper(Osl.eDIF.bwu(ds, TraceId.Type.TraceOne));
        Trace[1] = new FsmSpectrumDOBWrapper(Osl.eDIF.bwu(ds, TraceId.Type.TraceTwo));
        MemoryTrace = new FsmMemoryDOBWrapper[2];
        MemoryTrace[0] = new FsmMemoryDOBWrapper(Osl.eDIF.bye(ds, TraceId.Type.TraceOne));
        MemoryTrace[1] = new FsmMemoryDOBWrapper(Osl.eDIF.bye(ds, TraceId.Type.TraceTwo));

        AdjChannelPower = new AdjacentChannelPowerWrapper(Osl.eDIF.byj(ds));
        AdjChannelPowerLimits = new AdjacentChannelPowerLimitsWrapper(Osl.eDIF.byk(ds));

        OccupiedBandwidth = new OccupiedBandwidthDOBWrapper(Osl.eDIF.byh(ds));
        Waterfall = new WaterfallDOBWrapper(Osl.eDIF.byl(ds));
        // Must come after Waterfall is assigned, because it calls into that wrapper.
        ContainsWaterfall = Waterfall.GetNumTraces() > 0;
    }
    public SaDatasetWrapper Clone()
    {
        return FromMemory(ToMemory());
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool DirtyFlag()
    {
        // Any nonzero byte at offset 108 of the object byf returns counts as dirty: 0 gives false,
        // and 1 or 255 give true.
        return *(byte*)((byte*)(Osl.eDIF.byf(pUnmanSaDataset)) + 108) != 0;
    }

    // Dataset timestamp
    public uint GetYear()
    {
        // Uses the same timestamp layout as PmDatasetWrapper: consecutive ints from offset 152 to
        // 172, each cast to uint.
        return (uint)(*(int*)((byte*)(pUnmanSaDataset)+152));
    }
    public uint GetMonth()
    {
        return (uint)(*(int*)((byte*)(pUnmanSaDataset) + 156));

    }
    public uint GetDay()
    {
        return (uint)(*(int*)((byte*)(pUnmanSaDataset) + 160));

    }
    public uint GetHour()
    {
        return (uint)(*(int*)((byte*)(pUnmanSaDataset) + 164));

    }
    public uint GetMinute()
    {
        return (uint)(*(int*)((byte*)(pUnmanSaDataset) + 168));

    }
    public uint GetSecond()
    {
        return (uint)(*(int*)((byte*)(pUnmanSaDataset) + 172));

    }


    public void OnPropertyChanged()
    {
        raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(" "));
    }
    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
            handler(sender, e);
    }
    public InstrModeEnum GetApplicationType()
    {
        return InstrModeEnum.SpectrumAnalyzer;
    }
    /// <summary>
    /// Returns the raw pointer itself, which stays usable only as long as the native dataset does.
    /// </summary>
    public Osl.SA.SaDataset* GetInternalDataPointer()
    {
        return pUnmanSaDataset;
    }
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            __Dispose();
        }

    }
    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
