/*
 * Wraps a native power-meter dataset in managed objects. PmDatasetWrapper takes the raw dataset
 * pointer and builds trace, memory-trace, setup, identifier, measurement and pulse-parameter
 * wrappers from Osl.eDIF accessors. PmSetupWrapper in turn builds its settings wrappers and reads
 * its enum settings as an int at byte offset 44 of the object each accessor returns. Only the
 * child wrappers are kept; every getter dereferences a stored pointer when called, so the native
 * dataset must stay alive while any wrapper is in use.
 */
using System.Runtime.InteropServices;
using System;

public unsafe class PmSetupWrapper
{
    /// <summary>
    /// Kept so the enum getters below can query the setup on every call; their results show the
    /// native state at call time, not at construction.
    /// </summary>
    Osl.SA.PmSetup* refSetup;

    public SaAmplitudeSettingsWrapper AmplitudeSettings;
    public SaLineSettingsWrapper LineSettings;
    public SaSweepSettingsWrapper SweepSettings;
    public SaFrequencySettingsWrapper FrequencySettings;
    public SaBandwidthSettingsWrapper BandwidthSettings;
    public SaTraceSettingsWrapper TraceSettings;
    public SaMeasurementSettingsWrapper MeasurementSettings;
    public SaMarkerSettingsWrapper MarkerSettings;

    /// <summary>
    /// Each settings wrapper is created once from its accessor, so they all point into the same
    /// setup as refSetup; a different setup needs a new PmSetupWrapper.
    /// </summary>
    public PmSetupWrapper(Osl.SA.PmSetup* setup)
    {
        refSetup = setup;
        FrequencySettings = new SaFrequencySettingsWrapper(Osl.eDIF.chc(setup));
        AmplitudeSettings = new SaAmplitudeSettingsWrapper(Osl.eDIF.cgz(setup));
        BandwidthSettings = new SaBandwidthSettingsWrapper(Osl.eDIF.chd(setup));
        SweepSettings = new SaSweepSettingsWrapper(Osl.eDIF.chb(setup));
        TraceSettings = new SaTraceSettingsWrapper(Osl.eDIF.che(setup));
        LineSettings = new SaLineSettingsWrapper(Osl.eDIF.cha(setup));
        MeasurementSettings = new SaMeasurementSettingsWrapper(Osl.eDIF.chf(setup));
        MarkerSettings = new SaMarkerSettingsWrapper(Osl.eDIF.chg(setup));
    }
    /// <summary>
    /// The int at byte 44 of the accessor's result is cast directly to the managed enum with no
    /// range check, so a native value with no matching member comes back as an unnamed enum value,
    /// not an error. The other getters follow the same pattern with different accessors.
    /// </summary>
    public ManagedPmFwdPowerUnit ForwardedPowerUnit()
    {
        return (ManagedPmFwdPowerUnit)(*(int*)((byte*)(Osl.eDIF.cgv(refSetup)) + 44));

    }
    public ManagedPmFwdMeasMode ForwardedMeasMode()
    {
        return (ManagedPmFwdMeasMode)(*(int*)((byte*)(Osl.eDIF.cgs(refSetup)) + 44));

    }
    public ManagedPmRflPowerUnit ReflectedPowerUnit()
    {
        return (ManagedPmRflPowerUnit)(*(int*)((byte*)(Osl.eDIF.cgt(refSetup)) + 44));

    }
    public ManagedPmDisplayMode DisplayMode()
    {
        return (ManagedPmDisplayMode)(*(int*)((byte*)(Osl.eDIF.cgw(refSetup)) + 44));

    }
    public ManagedPmMeasMode MeasMode()
    {
        return (ManagedPmMeasMode)(*(int*)((byte*)(Osl.eDIF.cgx(refSetup)) + 44));

    }
    public ManagedPmMeasTime MeasurementTime()
    {
        return (ManagedPmMeasTime)(*(int*)((byte*)(Osl.eDIF.cgr(refSetup)) + 44));

    }
    public ManagedPmStandard Standard()
    {
        return (ManagedPmStandard)(*(int*)((byte*)(Osl.eDIF.cgu(refSetup)) + 44));

    }
    public ManagedPmTrcAlgorithm TrcAlgorithm()
    {
        return (ManagedPmTrcAlgorithm)(*(int*)((byte*)(Osl.eDIF.cgy(refSetup)) + 44));

    }
}

/// <summary>
/// Holds only the identifier pointer; Dispose runs the empty __Dispose and suppresses finalization,
/// so the native object is not freed here.
/// </summary>
public unsafe class PmIdentifierDOBWrapper : System.IDisposable
{
    Sys.SA.PmIdentifierDOB* refDob;

    public PmIdentifierDOBWrapper(Sys.SA.PmIdentifierDOB* dob)
    {
        refDob = dob;
    }
    private void __Dispose()
    {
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

/// <summary>
/// Same shape as PmIdentifierDOBWrapper: it stores the measurement pointer and frees nothing on
/// Dispose.
/// </summary>
public unsafe class PmValueDOBWrapper : System.IDisposable
{
    Sys.SA.PmValueDOBBase* refDob;

    public PmValueDOBWrapper(Sys.SA.PmValueDOBBase* dob)
    {
        refDob = dob;
    }
    private void __Dispose()
    {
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

public unsafe class PmNrpPulseParamsDobWrapper : System.IDisposable
{
    Sys.SA.PmNrpPulseParamsDOB* refDob;

    public PmNrpPulseParamsDobWrapper(Sys.SA.PmNrpPulseParamsDOB* dob)
    {
        refDob = dob;
    }
    private void __Dispose()
    {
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

public unsafe partial class PmDatasetWrapper : System.IDisposable
{
    /// <summary>
    /// The timestamp getters also read this pointer directly at fixed byte offsets, so it must be
    /// non-null for them to work.
    /// </summary>
    Osl.SA.PmDataset* pUnmanPmDataset;

    public FsmSpectrumDOBWrapper[] Trace;
    public FsmMemoryDOBWrapper[] MemoryTrace;
    public PmSetupWrapper Setup;
    public PmIdentifierDOBWrapper Identifier;
    public PmValueDOBWrapper Measurement;
    public PmNrpPulseParamsDobWrapper PulseParams;

    public PmDatasetWrapper(Osl.SA.PmDataset* ds)
    {
        pUnmanPmDataset = ds;

        // Single-element arrays: 0 is the only valid index for Trace and MemoryTrace, whereas
        // SaDatasetWrapper holds two of each.
        Trace = new FsmSpectrumDOBWrapper[1];
        Trace[0] = new FsmSpectrumDOBWrapper(Osl.eDIF.cgj(ds));
        MemoryTrace = new FsmMemoryDOBWrapper[1];
        MemoryTrace[0] = new FsmMemoryDOBWrapper(Osl.eDIF.cgk(ds));
        Setup = new PmSetupWrapper(Osl.eDIF.cgg(ds));
        Identifier = new PmIdentifierDOBWrapper(Osl.eDIF.cgh(ds));
        Measurement = new PmValueDOBWrapper(Osl.eDIF.cgi(ds));
        PulseParams = new PmNrpPulseParamsDobWrapper(Osl.eDIF.cgl(ds));
    }
    /// <summary>
    /// Builds the result through ToMemory and FromMemory rather than by copying pUnmanPmDataset.
    /// </summary>
    public PmDatasetWrapper Clone()
    {
        return FromMemory(ToMemory());
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public bool DirtyFlag()
    {
        // Always false here; the spectrum-analyser dataset below reads an actual flag byte
        // instead.
        return false;

    }

    // Dataset timestamp
    public uint GetYear()
    {
        // The six timestamp fields are consecutive 4-byte ints starting at offset 152: year at
        // 152, then month 156, day 160, hour 164 and minute 168, with second at 152 + 5 × 4 = 172.
        // Each is read as an int and cast to uint, so a stored −1 would come back as 4294967295.
        return (uint)(*(int*)((byte*)(pUnmanPmDataset)+152));
    }
    public uint GetMonth()
    {
        return (uint)(*(int*)((byte*)(pUnmanPmDataset) + 156));

    }
    public uint GetDay()
    {
        return (uint)(*(int*)((byte*)(pUnmanPmDataset) + 160));

    }
    public uint GetHour()
    {
        return (uint)(*(int*)((byte*)(pUnmanPmDataset) + 164));

    }
    public uint GetMinute()
    {
        return (uint)(*(int*)((byte*)(pUnmanPmDataset) + 168));

    }
    public uint GetSecond()
    {
        return (uint)(*(int*)((byte*)(pUnmanPmDataset) + 172));

    }


    public void OnPropertyChanged()
    {
        // Raises PropertyChanged with a single space as the property name, so handlers that filter
        // on a particular property name will not match it.
        raise_PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(" "));
    }
    public virtual event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    protected virtual void raise_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Copying the delegate into a local before the null check stops a handler that
        // unsubscribes on another thread, between the check and the call, from causing a
        // NullReferenceException.
        System.ComponentModel.PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
            handler(sender, e);
    }
    public InstrModeEnum GetApplicationType()
    {
        // Constant. SaDatasetWrapper returns SpectrumAnalyzer, so this method tells the two
        // dataset kinds apart.
        return InstrModeEnum.PowerMeter;
    }
    public Osl.SA.PmDataset* GetInternalDataPointer()
    {
        return pUnmanPmDataset;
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
