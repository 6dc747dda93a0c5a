/*
 * Reads and sets display and math state for the traces in a native trace settings block that the
 * wrapper only points to and never allocates or frees. Each method passes the stored pointer,
 * viewed as TraceSettings, and usually a trace number straight to one native function. Native
 * Off/On values become bools by comparing against On, and native modes are cast to the managed
 * enums. Setters exist only for the selected trace, show trace enabled, show trace, show memory
 * trace and math mode; every other member is read-only.
 */
using SpectrumAnalyzer;
using Osl.SA;

    /// <summary>
    /// Every call views the SaTraceSettings pointer as a TraceSettings pointer, so the two native
    /// layouts must agree for the shared fields.
    /// </summary>
    public partial class SaTraceSettingsWrapper
    {
        /// <summary>
        /// The pointer is stored as given and reaches every native call with no null check on the
        /// managed side.
        /// </summary>
        unsafe private SaTraceSettings* pInternalData;

        /// <summary>
        /// The caller keeps the settings block alive for as long as this wrapper is used, since no
        /// copy of its contents is made.
        /// </summary>
        unsafe public SaTraceSettingsWrapper(SaTraceSettings* pDOB)
        {
            pInternalData = pDOB;
        }

        /// <summary>
        /// Trace numbers go to native code unchecked.
        /// </summary>
        unsafe public void SelectedTrace(uint newValue)
        {
            TraceSettings_SetXable_SelectedTrace((TraceSettings*)pInternalData, newValue);
        }

        unsafe public uint SelectedTrace()
        {
            // The native getter wraps the trace number, and its value field holds the plain uint
            // returned here.
            return TraceSettings_Get_SelectedTrace((TraceSettings*)pInternalData).value;
        }

        unsafe public bool MemoryProcessActive()
        {
            return TraceSettings_Get_MemoryProcessActive((TraceSettings*)pInternalData).value == OffOnType.On;
        }

        unsafe public TraceModeEnum TraceMode(uint trace)
        {
            // Cast straight from the native value, so TraceModeEnum must keep the native
            // numbering; a native value with no matching member still casts without error.
            return (TraceModeEnum)TraceSettings_Get_TraceMode((TraceSettings*)pInternalData, trace).value;
        }

        unsafe public bool ViewMode()
        {
            // Takes no trace argument, so this is one shared state rather than a per-trace one.
            return TraceSettings_Get_ViewMode((TraceSettings*)pInternalData).value == OffOnType.On;
        }

        unsafe public TraceDetectorEnum TraceDetector(uint trace)
        {
            // Same direct cast as TraceMode, so TraceDetectorEnum must stay aligned with the
            // native detector values.
            return (TraceDetectorEnum)TraceSettings_Get_TraceDetector((TraceSettings*)pInternalData, trace).value;
        }

        unsafe public bool AutoTraceDetector(uint trace)
        {
            return TraceSettings_Get_AutoTraceDetector((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        /// <summary>
        /// This native value is returned as it is, unlike the Off/On fields, which are compared
        /// against On.
        /// </summary>
        unsafe public bool TraceDetectorIndicator(uint trace)
        {
            return TraceSettings_Get_TraceDetectorIndicator((TraceSettings*)pInternalData, trace).value;
        }

        unsafe public bool MeasureTrace(uint trace)
        {
            return TraceSettings_Get_MeasureTrace((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        /// <summary>
        /// Bool is mapped to Off/On before the call; values other than On read back as false.
        /// </summary>
        unsafe public void ShowTraceEnabled(uint trace, bool newValue)
        {
            OffOnType newPropVal = newValue ? OffOnType.On : OffOnType.Off;
            // The Off/On value is passed by value here, unlike the line settings setter, which
            // passes the address of a local.
            TraceSettings_SetXable_ShowTraceEnabled((TraceSettings*)pInternalData, trace, newPropVal);
        }

        unsafe public bool ShowTraceEnabled(uint trace)
        {
            return TraceSettings_Get_ShowTraceEnabled((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        unsafe public void ShowTrace(uint trace, bool newValue)
        {
            OffOnType newPropVal = newValue ? OffOnType.On : OffOnType.Off;
            // Example: ShowTrace(1, true) sends On for trace 1, and ShowTrace(1) then returns true
            // only if the native side stores On.
            TraceSettings_SetXable_ShowTrace((TraceSettings*)pInternalData, trace, newPropVal);
        }

        unsafe public bool ShowTrace(uint trace)
        {
            return TraceSettings_Get_ShowTrace((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        unsafe public bool ShowSecondaryTrace(uint trace)
        {
            // There is no matching setter, so the secondary trace can only be read through this
            // wrapper.
            return TraceSettings_Get_ShowSecondaryTrace((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        unsafe public void ShowMemoryTrace(uint trace, bool newValue)
        {
            OffOnType newPropVal = newValue ? OffOnType.On : OffOnType.Off;
            TraceSettings_SetXable_ShowMemoryTrace((TraceSettings*)pInternalData, trace, newPropVal);
        }

        unsafe public bool ShowMemoryTrace(uint trace)
        {
            return TraceSettings_Get_ShowMemoryTrace((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        /// <summary>
        /// Returned as it is, with no Off/On comparison.
        /// </summary>
        unsafe public bool TraceToMemory(uint trace)
        {
            return TraceSettings_Get_TraceToMemory((TraceSettings*)pInternalData, trace).value;
        }

        unsafe public void TraceMathMode(uint trace, TraceMathModeEnum newValue)
        {
            // The managed math mode is cast straight to the native type, so the two enums must
            // keep matching values.
            TraceSettings_SetXable_TraceMathMode((TraceSettings*)pInternalData, trace, (Osl.SA.TraceMathMode)newValue);
        }

        unsafe public TraceMathModeEnum TraceMathMode(uint trace)
        {
            // Uses the reverse of the setter's cast, so a written mode reads back unchanged if the
            // native side keeps it as given.
            return (TraceMathModeEnum)TraceSettings_Get_TraceMathMode((TraceSettings*)pInternalData, trace).value;
        }

        unsafe public bool TraceMathState(uint trace)
        {
            return TraceSettings_Get_TraceMathState((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        unsafe public TraceMathExpressionEnum TraceMathExpression(uint trace)
        {
            // The expression is cast directly as well, so TraceMathExpressionEnum depends on the
            // native numbering.
            return (TraceMathExpressionEnum)TraceSettings_Get_TraceMathExpression((TraceSettings*)pInternalData, trace).value;
        }

        unsafe public bool IsMemoryTraceFilled(uint trace)
        {
            // The filled state is reported as Off/On, so any native value other than On reads as
            // false.
            return TraceSettings_Get_IsMemoryTraceFilled((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }

        unsafe public bool TraceMathPosLineState(uint trace)
        {
            return TraceSettings_Get_TraceMathPosLineState((TraceSettings*)pInternalData, trace).value == OffOnType.On;
        }
    }
