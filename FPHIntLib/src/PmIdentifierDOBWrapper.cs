/*
 * Wraps native power-meter dataset objects by holding raw pointers and reading through them.
 * PmDatasetWrapper takes one native dataset pointer. Its constructor asks that dataset for its
 * trace, memory trace, setup, identifier, measurement and pulse-parameter objects and wraps each
 * one. The timestamp getters, the dirty flag and the application-data accessor also read through
 * that same pointer on every call. Disposal in these classes runs only managed cleanup, and
 * nothing here frees the native memory the pointers refer to.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using System.Runtime.InteropServices;


public unsafe partial class PmIdentifierDOBWrapper : IDisposable
{
    /// <summary>
    /// Points at native data supplied by the caller; this class neither allocates nor frees it, so
    /// the caller must keep it alive while the wrapper is used.
    /// </summary>
    private Osl.Sys.SA.PmIdentifierDOB* refDob;

    public PmIdentifierDOBWrapper(Osl.Sys.SA.PmIdentifierDOB* dob)
    {
        refDob = dob;
    } // PmIdentifierDOBWrapper

    private void DisposeManaged()
    { }

    /// <summary>
    /// Managed cleanup runs only when disposing is true; with false nothing happens.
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
} // PmIdentifierDOBWrapper

public unsafe partial class PmValueDOBWrapper : IDisposable
{
    private Osl.Sys.SA.PmValueDOBBase* refDob;

    public PmValueDOBWrapper(Osl.Sys.SA.PmValueDOBBase* dob)
    {
        refDob = dob;
    } // PmValueDOBWrapper

    private void DisposeManaged()
    { }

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
} // PmValueDOBWrapper

public unsafe partial class PmNrpPulseParamsDobWrapper : IDisposable
{
    private Osl.Sys.SA.PmNrpPulseParamsDOB* refDob;

    public PmNrpPulseParamsDobWrapper(Osl.Sys.SA.PmNrpPulseParamsDOB* dob)
    {
        refDob = dob;
    } // PmNrpPulseParamsDobWrapper

    private void DisposeManaged()
    { }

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
} // PmNrpPulseParamsDobWrapper

public unsafe partial class PmDatasetWrapper : IDisposable
{
    private Osl.SA.PmDataset* pUnmanPmDataset;
    public FsmSpectrumDOBWrapper[] Trace;
    public FsmMemoryDOBWrapper[] MemoryTrace;
    public PmSetupWrapper Setup;
    public PmIdentifierDOBWrapper Identifier;
    public PmValueDOBWrapper Measurement;
    public PmNrpPulseParamsDobWrapper PulseParams;

    public PmDatasetWrapper(Osl.SA.PmDataset* ds)
    {
        pUnmanPmDataset = ds;
        // Only one trace is wrapped, so Trace and MemoryTrace each hold a single element and only
        // index 0 is valid.
        Trace = new FsmSpectrumDOBWrapper[1];
        Trace[0] = new FsmSpectrumDOBWrapper(pUnmanPmDataset->refTrace());
        MemoryTrace = new FsmMemoryDOBWrapper[1];
        MemoryTrace[0] = new FsmMemoryDOBWrapper(pUnmanPmDataset->refMemoryTrace());
        Setup = new PmSetupWrapper(pUnmanPmDataset->refSetup());
        Identifier = new PmIdentifierDOBWrapper(pUnmanPmDataset->refIdentifierDOB());
        Measurement = new PmValueDOBWrapper(pUnmanPmDataset->refMeasurementDOB());
        PulseParams = new PmNrpPulseParamsDobWrapper(pUnmanPmDataset->refNrpPulseParamsDOB());

    } // PmDatasetWrapper

    public virtual event PropertyChangedEventHandler PropertyChanged;

    public PmDatasetWrapper Clone()
    {
        // The copy comes from writing this dataset out with ToMemory and rebuilding it with
        // FromMemory, so the clone is built from that result rather than from this wrapper's
        // pointer.
        return FromMemory(this.ToMemory());
    } // Clone

    [return: MarshalAs(UnmanagedType.U1)]
    public bool DirtyFlag()
    {
        bool b;
        b = pUnmanPmDataset->refDirtyFlag();
        return b;
    } // DirtyFlag

    public uint GetYear()
    {
        // Each time getter returns the C tm field as is, with no offset added. The year therefore
        // counts from 1900 and the month from 0, and the cast to uint turns a field of -1 into
        // 4294967295.
        return (uint)pUnmanPmDataset->refTimeStamp().tm_year;

    } // GetYear

    public uint GetMonth()
    {
        return (uint)pUnmanPmDataset->refTimeStamp().tm_mon;

    } // GetMonth

    public uint GetDay()
    {
        return (uint)pUnmanPmDataset->refTimeStamp().tm_mday;

    } // GetDay

    public uint GetHour()
    {
        return (uint)pUnmanPmDataset->refTimeStamp().tm_hour;

    } // GetHour

    public uint GetMinute()
    {
        return (uint)pUnmanPmDataset->refTimeStamp().tm_min;

    } // GetMinute

    public uint GetSecond()
    {
        return (uint)pUnmanPmDataset->refTimeStamp().tm_sec;

    } // GetSecond

    public void OnPropertyChanged()
    {
        // The handler is copied to a local so the null check and the call use the same delegate.
        // The property name sent is a single space, not a real name.
        PropertyChangedEventHandler handler = this.PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(" "));
    } // OnPropertyChanged

    public InstrModeEnum GetApplicationType()
    {
        // Fixed answer: the power-meter mode is reported whatever the native data holds.
        return InstrModeEnum.PowerMeter;
    } // GetApplicationType

    public Osl.SA.PmDataset* GetInternalDataPointer()
    {
        // Returns the raw native pointer without passing ownership; the caller must not use it
        // once the native dataset is released.
        return pUnmanPmDataset;
    } // GetInternalDataPointer


    public SystemApplicationDataWrapper GetSystemApplicationDataWrapper()
    {
        Osl.SA.SystemDataSet.SystemApplicationData* pSADataset;
        pSADataset = pUnmanPmDataset->refAppSpecificData();
        return new SystemApplicationDataWrapper(pSADataset);
    } // GetSystemApplicationDataWrapper ()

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

} // PmDatasetWrapper
