using System;

using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using System.Runtime.InteropServices;

/// <summary>
/// Holds only a pointer to native application data and exposes nothing from it yet.
/// </summary>
public partial class SystemApplicationDataWrapper
{
    private unsafe Osl.SA.SystemDataSet.SystemApplicationData* pInternalData;

    public unsafe SystemApplicationDataWrapper(Osl.SA.SystemDataSet.SystemApplicationData* dataset)
    {
        pInternalData = dataset;
    } // SystemApplicationDataWrapper
} // SystemApplicationDataWrapper

#if SA_DATASET_COPY_ALONE // the Jaldevel copy (SaSettingsWrapper.cs) is built; this copy adds GetSystemApplicationDataWrapper
public unsafe partial class SaDatasetWrapper : IDisposable
{
    private Osl.SA.SaDataset* pUnmanSaDataset;
    public SaSetupWrapper Setup;
    public FsmSpectrumDOBWrapper[] Trace;
    public FsmMemoryDOBWrapper[] MemoryTrace;
    public double ChannelPower;
    public double TDMAPower;

    /// <summary>
    /// The two power values are copied once, when the wrapper is built; later native changes do not
    /// update ChannelPower or TDMAPower.
    /// </summary>
    public SaDatasetWrapper(Osl.SA.SaDataset* ds)
    {
        Osl.Sys.ValueDOB * temp;
        temp = ds->refPmDataConvDob();
        ChannelPower = temp->refValue();
        temp = ds->refPmDataSweepDob();
        TDMAPower = temp->refValue();

        pUnmanSaDataset = ds;
        Setup = new SaSetupWrapper(pUnmanSaDataset->refSetup());
        // The spectrum analyser has two traces, and index 0 and 1 map to Tra0 and Tra1.
        Trace = new FsmSpectrumDOBWrapper[2];
        Trace[0] = new FsmSpectrumDOBWrapper(pUnmanSaDataset->refTrace(Osl.TraceId.Type.Tra0));
        Trace[1] = new FsmSpectrumDOBWrapper(pUnmanSaDataset->refTrace(Osl.TraceId.Type.Tra1));
        MemoryTrace = new FsmMemoryDOBWrapper[2];
        MemoryTrace[0] = new FsmMemoryDOBWrapper(pUnmanSaDataset->refMemoryTrace(Osl.TraceId.Type.Tra0));
        MemoryTrace[1] = new FsmMemoryDOBWrapper(pUnmanSaDataset->refMemoryTrace(Osl.TraceId.Type.Tra1));

    } // SaDatasetWrapper

    public virtual event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// A clone goes through a round trip via memory, so it gets its own native data rather than
    /// sharing this pointer.
    /// </summary>
    public SaDatasetWrapper Clone()
    {
        return FromMemory(this.ToMemory());
    } // Clone

    [return: MarshalAs(UnmanagedType.U1)]
    public bool DirtyFlag()
    {
        bool b;
        b = pUnmanSaDataset->refDirtyFlag();
        return b;
    } // DirtyFlag

    /// <summary>
    /// The fields come straight from a C tm struct, so the year counts from 1900 and the month runs
    /// from 0 to 11; for example, tm_year 124 with tm_mon 0 means January 2024.
    /// </summary>
    public uint GetYear()
    {
        return (uint)pUnmanSaDataset->refTimeStamp().tm_year;

    } // GetYear

    public uint GetMonth()
    {
        return (uint)pUnmanSaDataset->refTimeStamp().tm_mon;

    } // GetMonth

    public uint GetDay()
    {
        return (uint)pUnmanSaDataset->refTimeStamp().tm_mday;

    } // GetDay

    public uint GetHour()
    {
        return (uint)pUnmanSaDataset->refTimeStamp().tm_hour;

    } // GetHour

    public uint GetMinute()
    {
        return (uint)pUnmanSaDataset->refTimeStamp().tm_min;

    } // GetMinute

    public uint GetSecond()
    {
        return (uint)pUnmanSaDataset->refTimeStamp().tm_sec;

    } // GetSecond

    /// <summary>
    /// A name of " " is passed instead of a property name; listeners should treat it as "something
    /// changed".
    /// </summary>
    public void OnPropertyChanged()
    {
        PropertyChangedEventHandler handler = this.PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(" "));
    } // OnPropertyChanged

    public InstrModeEnum  GetApplicationType()
    {
        return InstrModeEnum.SpectrumAnalyzer;
    } // GetApplicationType

    /// <summary>
    /// Hands out the raw native pointer; the caller must not use it after the dataset is gone.
    /// </summary>
    public Osl.SA.SaDataset* GetInternalDataPointer()
    {
        return pUnmanSaDataset;
    } // GetInternalDataPointer

#else
public unsafe partial class SaDatasetWrapper
{
#endif
    public SystemApplicationDataWrapper GetSystemApplicationDataWrapper ()
    {
        Osl.SA.SystemDataSet.SystemApplicationData* pSADataset;
        pSADataset = pUnmanSaDataset->refAppSpecificData();
        return new SystemApplicationDataWrapper(pSADataset);
    } // GetSystemApplicationDataWrapper ()
#if SA_DATASET_COPY_ALONE

    /// <summary>
    /// Only managed cleanup runs, and only when disposing is true; the native dataset is not freed
    /// here.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.DisposeManaged();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
#endif
}
