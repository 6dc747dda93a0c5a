/*
 * Exposes managed accessors over unmanaged instrument setup objects that are reached through raw
 * pointers. AmaSetupWrapper takes one setup pointer and, in its constructor, builds six
 * sub-wrappers from pointers returned by Module1 accessor functions, so every sub-wrapper views
 * memory inside that one setup. Most getters first fetch a setting object from Module1, usually by
 * trace index, and then read the 32-bit int at element offset 11 from it; a few pass the object to
 * Module1.csm or cuj instead. Setters go through Module1 setter functions. The trace, measurement
 * and setup wrappers store the pointers they receive and never copy, check or free them.
 */
using Sys.SA;
using Osl.SA;
using FPHIntLib;
using Sys.S;
using Sys.Rte;

/// <summary>
/// Every method reinterprets the stored AmaTraceSettings pointer as TraceSettings* before calling
/// Module1, so that pointer must stay valid and usable as that type for as long as the wrapper is
/// used.
/// </summary>
public class AmaTraceSettingsWrapper
{
    // Pointer to the unmanaged DOB
    unsafe AmaTraceSettings* pInternalData;
    /// <summary>
    /// Keeps the pointer as given, with no null check and no ownership.
    /// </summary>
    public unsafe AmaTraceSettingsWrapper(AmaTraceSettings* pDOB)
    {
        pInternalData = pDOB;

    }
    /// <summary>
    /// The setter and the getter both reach the object through Module1.cuo on the same pointer,
    /// writing with cun and reading with cuj.
    /// </summary>
    unsafe public void SelectedTrace(uint newValue)
    {
        Module1.cun(Module1.cuo((TraceSettings*)pInternalData), newValue);
    }
    unsafe public uint SelectedTrace()
    {
        return Module1.cuj(Module1.cuo((TraceSettings*)pInternalData));
    }
    unsafe public bool MemoryProcessActive()
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cup(ts);
        // Reads element 11 of the object as an int, which is byte offset 44. Only the number 1
        // yields true; 0 or any other number yields false.
        return *((int*)ti + 11) == 1;
    }

    unsafe public TraceModeEnum TraceMode(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cuq(ts, trace);
        // The raw int is cast straight to the enum, so a number with no matching TraceModeEnum
        // member comes back as an undefined enum value rather than an error.
        return (TraceModeEnum)(*((int*)ti + 11));
    }

    unsafe public bool ViewMode()
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cur(ts);
        return *((int*)ti + 11) == 1;
    }
    unsafe public TraceDetectorEnum TraceDetector(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cus(ts, trace);
        return (TraceDetectorEnum)(*((int*)ti + 11));
    }
    unsafe public bool AutoTraceDetector(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cut(ts, trace);
        return (int)(*((int*)ti + 11)) == 1;
    }
    unsafe public bool TraceDetectorIndicator(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        // Unlike the neighbouring getters, this result comes from Module1.csm applied to the
        // detector object, not from an offset read.
        VideoDetector vd = Module1.cuu(ts, trace);
        return Module1.csm(vd);
    }
    unsafe public bool MeasureTrace(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cuv(ts, trace);
        return *((int*)ti + 11) == 1;
    }
    unsafe public void ShowTraceEnabled(uint trace, bool newValue)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cuw(ts, trace);
        // The bool is mapped to OffOnType before Module1.byz. The getter below reads back through
        // the same cuw accessor and compares offset 11 with 1.
        OffOnType v = newValue ? OffOnType.On : OffOnType.Off;
        Module1.byz(ti, v);
    }
    unsafe public bool ShowTraceEnabled(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cuw(ts, trace);
        return *((int*)ti + 11) == 1;
    }
    unsafe public void ShowTrace(uint trace, bool newValue)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cux(ts, trace);
        OffOnType v = newValue ? OffOnType.On : OffOnType.Off;
        Module1.byz(ti, v);
    }
    unsafe public bool ShowTrace(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cux(ts, trace);
        return *((int*)ti + 11) == 1;
    }
    unsafe public void ShowMemoryTrace(uint trace, bool newValue)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cuy(ts, trace);
        OffOnType v = newValue ? OffOnType.On : OffOnType.Off;
        Module1.byz(ti, v);
    }
    unsafe public bool ShowMemoryTrace(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cuy(ts, trace);
        return *((int*)ti + 11) == 1;
    }
    unsafe public bool TraceToMemory(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceToMemory ttm = Module1.cuz(ts, trace);
        return Module1.csm(ttm);
    }
    unsafe public void TraceMathMode(uint trace, TraceMathModeEnum newValue)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceMathSetting* tms = Module1.cva(ts, trace);
        // The cast keeps the underlying number, so TraceMathModeEnum and TraceMathMode must give
        // each mode the same numeric value.
        Module1.bza(tms, (TraceMathMode)newValue);
    }
    unsafe public TraceMathModeEnum TraceMathMode(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceMathSetting* tms = Module1.cva(ts, trace);
        return (TraceMathModeEnum)(*((int*)tms + 11));
    }
    unsafe public bool TraceMathState(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceMathSetting* tms = Module1.cvb(ts, trace);
        return (int)(*((int*)tms + 11)) == 1;
    }
    unsafe public TraceMathExpressionEnum TraceMathExpression(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceMathSetting* tms = Module1.cvc(ts, trace);
        return (TraceMathExpressionEnum)(*((int*)tms + 11));
    }
    unsafe public bool IsMemoryTraceFilled(uint trace)
    {
        TraceSettings* ts = (TraceSettings*)pInternalData;
        TraceInterface* ti = Module1.cvd(ts, trace);
        return *((int*)ti + 11) == 1;
    }
}

public class AmaMeasurementSettingsWrapper
{
    unsafe AmaMeasurementSettings* pInternalData;
    public unsafe AmaMeasurementSettingsWrapper(AmaMeasurementSettings* pDOB)
    {
        pInternalData = (AmaMeasurementSettings*)pDOB;
    }
    unsafe public ManagedAmaMeasurementMode MeasurementMode()
    {
        AmaMeasurementSettings* ms = pInternalData;
        // Reads element 11 of the object returned by Module1.cuc and casts it, unchecked, to
        // ManagedAmaMeasurementMode.
        return (ManagedAmaMeasurementMode)(*((int*)Module1.cuc(ms) + 11));
    }
}

public class AmaSetupWrapper
{
    unsafe AmaSetup* refSetup;

    public AmaFrequencySettingsWrapper FrequencySettings;
    public AmaAmplitudeSettingsWrapper AmplitudeSettings;
    public AmaBandwidthSettingsWrapper BandwidthSettings;
    public AmaSweepSettingsWrapper SweepSettings;
    public AmaTraceSettingsWrapper TraceSettings;
    public AmaMeasurementSettingsWrapper MeasurementSettings;
    /// <summary>
    /// Every sub-wrapper is built eagerly from its own Module1 accessor on the same setup pointer.
    /// The wrappers therefore stop being usable once that setup is released.
    /// </summary>
    public unsafe AmaSetupWrapper(AmaSetup* setup)
    {
        refSetup = setup;
        FrequencySettings = new AmaFrequencySettingsWrapper(Module1.cuf(setup));
        AmplitudeSettings = new AmaAmplitudeSettingsWrapper(Module1.cud(setup));
        BandwidthSettings = new AmaBandwidthSettingsWrapper(Module1.cue(setup));
        SweepSettings = new AmaSweepSettingsWrapper(Module1.cuh(setup));
        TraceSettings = new AmaTraceSettingsWrapper(Module1.cui(setup));
        MeasurementSettings = new AmaMeasurementSettingsWrapper(Module1.cug(setup));
    }
}
