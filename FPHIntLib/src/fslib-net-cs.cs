using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

public partial class AmaFmResultsDOBWrapper : System.IDisposable
{
    /// <summary>
    /// Keeps the given pointer without copying or taking ownership. ReleaseResources is empty, so
    /// disposing this wrapper does not free the pointed-to data.
    /// </summary>
    public unsafe AmaFmResultsDOBWrapper(Sys.SA.AmaFmResultsDOB* amaFmDob)
    {
        refAmaFmDob = amaFmDob;
    }

    private unsafe Sys.SA.AmaFmResultsDOB* refAmaFmDob;

    private void ReleaseResources()
    {
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}

public partial class AmaFmLimitsWrapper : System.IDisposable
{
    public unsafe AmaFmLimitsWrapper()
    {
        Sys.SA.AmaFmLimits* pSem;

        pSem = (Sys.SA.AmaFmLimits*)Module1.@new(664);

        try
        {
            if (pSem != null)
            {
                pData = Module1.bxp(pSem);
            }
            else
            {
                pData = (Sys.SA.AmaFmLimits*)0;
            }
        }
        catch
        {
            Module1.delete(pSem);
            throw;
        }
    }

    private unsafe Sys.SA.AmaFmLimits* pData;

    public unsafe void Clear()
    {
        Module1.bxt((Sys.SA.dk*)pData);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsEnabled()
    {
        return Module1.bxu((Sys.SA.dk*)pData);
    }

    public unsafe void SetUpperLimit(ManagedAmaFmResults what, double value, UnitsEnum unit)
    {
        Sys.SA.AmaLimit* pLimit;

        // Upper limits form a table of AmaLimit entries starting 4 bytes into the block, indexed
        // by the enum value of what.
        pLimit = (Sys.SA.AmaLimit*)((int)what * (sizeof(Sys.SA.AmaLimit)) + (byte*)pData + 4);
        pLimit->Threshold = value;
        pLimit->Format = (int)unit;
    }

    public unsafe void SetLowerLimit(ManagedAmaFmResults what, double value, UnitsEnum unit)
    {
        Sys.SA.AmaLimit* pLimit;

        // Lower limits use the same layout but start 11 AmaLimit entries after the upper table, so
        // both tables share one indexing by what.
        pLimit = (Sys.SA.AmaLimit*)((int)what * (sizeof(Sys.SA.AmaLimit)) + (byte*)pData + (sizeof(Sys.SA.AmaLimit)) * 11 + 4);
        pLimit->Threshold = value;
        pLimit->Format = (int)unit;
    }

    /// <summary>
    /// The lower enabled flag sits at a fixed 20-byte stride, at (what + 12) * 20 bytes into the
    /// block. For example, what = 2 writes the byte at offset 280.
    /// </summary>
    public unsafe void SetLowerLimitEnabled(ManagedAmaFmResults what, [MarshalAs(UnmanagedType.U1)] bool enabled)
    {
        *(bool*)(((int)what + 12) * 20 + (byte*)pData) = enabled;
    }

    /// <summary>
    /// The upper enabled flag is at (what + 1) * 20 bytes into the block. For example, what = 2
    /// writes offset 60, and what = 0 writes offset 20.
    /// </summary>
    public unsafe void SetUpperLimitEnabled(ManagedAmaFmResults what, [MarshalAs(UnmanagedType.U1)] bool enabled)
    {
        *(bool*)(((int)what + 1) * 20 + (byte*)pData) = enabled;
    }

    /// <summary>
    /// Clearing pData after delete makes a second Dispose a no-op instead of freeing the same block
    /// twice.
    /// </summary>
    private void ReleaseResources()
    {
        unsafe
        {
            if (pData != null)
            {
                Module1.delete(pData);
                pData = (Sys.SA.AmaFmLimits*)0;
            }
        }
    }


    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}

public partial class AmaDatasetWrapper : System.IDisposable
{
    private unsafe Osl.SA.AmaDataset* pUnmanAmaDataset;
    public AmaSetupWrapper Setup;
    public AmaAmResultsDOBWrapper AmResultsDOB;
    public AmaFmResultsDOBWrapper FmResultsDOB;
    public FsmSpectrumDOBWrapper AmTrace;
    public FsmSpectrumDOBWrapper FmTrace;
    /// <summary>
    /// The five sub-wrappers are built from accessor results on ds at construction. They do not
    /// follow later changes that would make those accessors return other pointers.
    /// </summary>
    public unsafe AmaDatasetWrapper(Osl.SA.AmaDataset* ds)
    {
        pUnmanAmaDataset = ds;
        Setup = new AmaSetupWrapper(Module1.ctq(ds));
        AmResultsDOB = new AmaAmResultsDOBWrapper(Module1.ctt(ds));
        FmResultsDOB = new AmaFmResultsDOBWrapper(Module1.ctu(ds));
        AmTrace = new FsmSpectrumDOBWrapper(Module1.ctr(ds));
        FmTrace = new FsmSpectrumDOBWrapper(Module1.cts(ds));
    }
    private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;

    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
    {
        // Synchronized add and remove lock on this instance, so concurrent subscriptions cannot
        // lose a delegate while Combine or Remove rebuilds the list.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            PropertyChangedEvent = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(PropertyChangedEvent, value);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            PropertyChangedEvent = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(PropertyChangedEvent, value);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected virtual void raise_PropertyChanged(object value0, System.ComponentModel.PropertyChangedEventArgs value1)
    {
        // Copying the field first means a handler removed on another thread between the null check
        // and the call cannot make the invocation throw.
        var handler = PropertyChangedEvent;
        if ((handler != null))
        {
            handler(value0, value1);
        }
    }

    public AmaDatasetWrapper Clone()
    {
        // The copy is whatever FromMemory builds from the ToMemory buffer of this dataset.
        var semiPointerBuffer = ToMemory();
        return FromMemory(semiPointerBuffer);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool DirtyFlag()
    {
        // Returns false whatever the dataset holds.
        return false;
    }

    public unsafe uint GetYear()
    {
        // The timestamp getters read consecutive 4-byte ints at offsets 152 to 172, in the order
        // year, month, day, hour, minute, second. A negative stored value becomes a large uint;
        // for example, -1 reads as 4294967295.
        return (uint)*(int*)((byte*)pUnmanAmaDataset + 152);
    }

    public unsafe uint GetMonth()
    {
        return (uint)(*(int*)((byte*)pUnmanAmaDataset + 156));
    }

    public unsafe uint GetDay()
    {
        return (uint)(*(int*)((byte*)pUnmanAmaDataset + 160));
    }

    public unsafe uint GetHour()
    {
        return (uint)((*(int*)((byte*)pUnmanAmaDataset + 164)));
    }

    public unsafe uint GetMinute()
    {
        return (uint)((*(int*)((byte*)pUnmanAmaDataset + 168)));
    }

    public unsafe uint GetSecond()
    {
        return (uint)((*(int*)((byte*)pUnmanAmaDataset + 172)));
    }

    public void OnPropertyChanged()
    {
        // Raises the event with a single-space property name rather than naming a specific
        // property.
        raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(" "));
    }

    public InstrModeEnum GetApplicationType()
    {
        return InstrModeEnum.AmaAnalyzer;
    }

    /// <summary>
    /// Returns the raw pointer, which callers share with this wrapper and its sub-wrappers.
    /// </summary>
    public unsafe Osl.SA.AmaDataset* GetInternalDataPointer()
    {
        return pUnmanAmaDataset;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            dil();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
