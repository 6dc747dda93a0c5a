/// <summary>
/// Reads and writes trace settings held in a native block, forwarding each request to a Module1
/// function. Every call casts the stored Osl.SA.SaTraceSettings pointer to Osl.SA.TraceSettings
/// before passing it on. Most getters either compare a settings object's OpMode with 1 to yield a
/// bool or cast OpMode to a managed enum. The bool setters turn the value into OffOnType 0 or 1 and
/// hand it to Module1.byz together with the object for that trace. The per-trace methods pass the
/// trace number through unchanged.
/// </summary>
public class SaTraceSettingsWrapper {
    private unsafe Osl.SA.SaTraceSettings* pInternalData;
    public unsafe SaTraceSettingsWrapper(Osl.SA.SaTraceSettings* pDOB)
    {
        pInternalData = pDOB;
    }
    /// <summary>
    /// Both SelectedTrace overloads work on the same object returned by Module1.cuo, writing it
    /// with cun and reading it with cuj.
    /// </summary>
    public unsafe void SelectedTrace(uint newValue) { Module1.cun(Module1.cuo((Osl.SA.TraceSettings*)pInternalData), newValue); }
    public unsafe uint SelectedTrace() { return Module1.cuj(Module1.cuo((Osl.SA.TraceSettings*)pInternalData)); }
    public unsafe bool MemoryProcessActive() { return Module1.cup((Osl.SA.TraceSettings*)pInternalData)->OpMode == 1; }
    public unsafe TraceModeEnum TraceMode(uint trace) { return (TraceModeEnum)Module1.cuq((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode; }
    public unsafe bool ViewMode() { return Module1.cur((Osl.SA.TraceSettings*)pInternalData)->OpMode == 1; }
    public unsafe TraceDetectorEnum TraceDetector(uint trace) { return (TraceDetectorEnum)Module1.cus((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode; }
    public unsafe bool AutoTraceDetector(uint trace) { return Module1.cut((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
    /// <summary>
    /// Unlike the OpMode checks, this result and the one from TraceToMemory come from Module1.csm
    /// applied to the object for the trace.
    /// </summary>
    public unsafe bool TraceDetectorIndicator(uint trace) { return Module1.csm(Module1.cuu((Osl.SA.TraceSettings*)pInternalData, trace)); }
    public unsafe bool MeasureTrace(uint trace) { return Module1.cuv((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
    public unsafe void ShowTraceEnabled(uint trace, bool newValue) { Instr_GenWrapper.OffOnType i = (Instr_GenWrapper.OffOnType)(newValue ? 1 : 0); Module1.byz(Module1.cuw((Osl.SA.TraceSettings*)pInternalData, trace), i); }
    public unsafe bool ShowTraceEnabled(uint trace) { return Module1.cuw((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
    public unsafe void ShowTrace(uint trace, bool newValue) { Instr_GenWrapper.OffOnType i = (Instr_GenWrapper.OffOnType)(newValue ? 1 : 0); Module1.byz(Module1.cux((Osl.SA.TraceSettings*)pInternalData, trace), i); }
    public unsafe bool ShowTrace(uint trace) { return Module1.cux((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
    public unsafe void ShowMemoryTrace(uint trace, bool newValue) { Instr_GenWrapper.OffOnType i = (Instr_GenWrapper.OffOnType)(newValue ? 1 : 0); Module1.byz(Module1.cuy((Osl.SA.TraceSettings*)pInternalData, trace), i); }
    public unsafe bool ShowMemoryTrace(uint trace) { return Module1.cuy((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
    public unsafe bool TraceToMemory(uint trace) { return Module1.csm(Module1.cuz((Osl.SA.TraceSettings*)pInternalData, trace)); }
    /// <summary>
    /// The managed value is cast to Sys.Maths.TraceMathMode, so the members of TraceMathModeEnum
    /// must share its numbering; the getter below casts OpMode back the same way.
    /// </summary>
    public unsafe void TraceMathMode(uint trace, TraceMathModeEnum newValue) { Module1.bza(Module1.cva((Osl.SA.TraceSettings*)pInternalData, trace), (Sys.Maths.TraceMathMode)newValue); }
    public unsafe TraceMathModeEnum TraceMathMode(uint trace) { return (TraceMathModeEnum)Module1.cva((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode; }
    public unsafe bool TraceMathState(uint trace) { return Module1.cvb((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
    public unsafe TraceMathExpressionEnum TraceMathExpression(uint trace) { return (TraceMathExpressionEnum)Module1.cvc((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode; }
    public unsafe bool IsMemoryTraceFilled(uint trace) { return Module1.cvd((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
    public unsafe bool TraceMathPosLineState(uint trace) { return Module1.dat((Osl.SA.TraceSettings*)pInternalData, trace)->OpMode == 1; }
}
