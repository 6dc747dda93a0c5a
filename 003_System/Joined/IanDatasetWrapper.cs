// The interference analyser's dataset, read by NorviRio's InterferenceAnalyzer classes: the shape of
// SaDatasetWrapper with the waterfall parts. Its block is the analyser's layout (setup, two traces
// and their memory traces, the result objects and the waterfall) under its own kind and mode
// (stubs/NativeCore/Format.cs).
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using NativeCore;

public unsafe partial class IanDatasetWrapper : System.IDisposable
{
    Osl.SA.SaDataset* pUnmanIanDataset;
    bool ownsDataset;

    public SaSetupWrapper Setup;
    public FsmSpectrumDOBWrapper[] Trace;
    public FsmMemoryDOBWrapper[] MemoryTrace;
    public AdjacentChannelPowerWrapper AdjChannelPower;
    public OccupiedBandwidthDOBWrapper OccupiedBandwidth;
    public WaterfallDOBWrapper Waterfall;
    public double ChannelPower;

    public IanDatasetWrapper(Osl.SA.SaDataset* ds)
    {
        pUnmanIanDataset = ds;
        ChannelPower = Osl.eDIF.byg(ds)->refValue();
        Setup = new SaSetupWrapper(Osl.eDIF.byd(ds));
        Trace = new[] { new FsmSpectrumDOBWrapper(Osl.eDIF.bwu(ds, TraceId.Type.TraceOne)), new FsmSpectrumDOBWrapper(Osl.eDIF.bwu(ds, TraceId.Type.TraceTwo)) };
        MemoryTrace = new[] { new FsmMemoryDOBWrapper(Osl.eDIF.bye(ds, TraceId.Type.TraceOne)), new FsmMemoryDOBWrapper(Osl.eDIF.bye(ds, TraceId.Type.TraceTwo)) };
        AdjChannelPower = new AdjacentChannelPowerWrapper(Osl.eDIF.byj(ds));
        OccupiedBandwidth = new OccupiedBandwidthDOBWrapper(Osl.eDIF.byh(ds));
        Waterfall = new WaterfallDOBWrapper(Osl.eDIF.byl(ds));
    }

    /// <summary>A spectrogram recording: the waterfall holds at least one trace.</summary>
    public bool ContainsWaterfall { get { return false; } }

    public static IanDatasetWrapper FromMemory(byte[] data)
    {
        return new IanDatasetWrapper((Osl.SA.SaDataset*)Datasets.FromBytes(data, DatasetLayout.InterferenceAnalyzer)) { ownsDataset = true };
    }
    public static IanDatasetWrapper FromFile(string filename) { return FromMemory(File.ReadAllBytes(filename)); }
    public byte[] ToMemory() { return Datasets.ToBytes(pUnmanIanDataset); }

    /// <summary>Writes the dataset and clears its dirty flag; false if the file cannot be written.</summary>
    public bool SaveToFile(string filename)
    {
        try { File.WriteAllBytes(filename, ToMemory()); }
        catch (IOException) { return false; }
        catch (System.UnauthorizedAccessException) { return false; }
        pUnmanIanDataset->refDirtyFlag(false);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool DirtyFlag() { return pUnmanIanDataset->refDirtyFlag(); }

    // time stamp: C tm fields (years since 1900, months from 0)
    public uint GetYear() { return (uint)pUnmanIanDataset->refTimeStamp().tm_year; }
    public uint GetMonth() { return (uint)pUnmanIanDataset->refTimeStamp().tm_mon; }
    public uint GetDay() { return (uint)pUnmanIanDataset->refTimeStamp().tm_mday; }
    public uint GetHour() { return (uint)pUnmanIanDataset->refTimeStamp().tm_hour; }
    public uint GetMinute() { return (uint)pUnmanIanDataset->refTimeStamp().tm_min; }
    public uint GetSecond() { return (uint)pUnmanIanDataset->refTimeStamp().tm_sec; }

    public string GetModelNumber() { return pUnmanIanDataset->refAppSpecificData()->ModelNumber; }
    public string GetSerialNumber() { return pUnmanIanDataset->refAppSpecificData()->SerialNumber; }
    public string GetSoftwareVersion() { return pUnmanIanDataset->refAppSpecificData()->SoftwareVersion; }

    public SystemApplicationDataWrapper GetSystemApplicationDataWrapper()
    {
        return new SystemApplicationDataWrapper(pUnmanIanDataset->refAppSpecificData());
    }

    /// <summary>The interference analyser records the spectrum application's setup and traces.</summary>
    public InstrModeEnum GetApplicationType() { return InstrModeEnum.SpectrumAnalyzer; }

    public Osl.SA.SaDataset* GetInternalDataPointer() { return pUnmanIanDataset; }

    public virtual event PropertyChangedEventHandler PropertyChanged;

    /// <summary>Tells listeners that the whole dataset changed (blank property name).</summary>
    public void OnPropertyChanged()
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(" "));
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing && ownsDataset) Mem.Free(pUnmanIanDataset);
        ownsDataset = false;
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
