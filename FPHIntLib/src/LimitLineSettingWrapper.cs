/*
 * Exposes a limit line setting held in native memory through managed methods, each forwarding the
 * stored pointer to one Module1 function and casting enum arguments and results between the
 * managed enums and the native Sys types. The wrapper only holds the pointer it is given and does
 * not allocate the setting. GetLimitLine hands out a LimitLineWrapper over the line returned for
 * this setting.
 */
using System;

public class LimitLineSettingWrapper {
    /// <summary>
    /// Set once by the constructor and passed to every call, so it must stay valid for as long as
    /// this wrapper is used.
    /// </summary>
    private unsafe Osl.SA.LimitLineSetting* pInternalData;
    public unsafe LimitLineSettingWrapper(Osl.SA.LimitLineSetting* pDOB)
    {
        pInternalData = pDOB;
    }
    public unsafe void Clear() { Module1.dav(pInternalData); }
    public unsafe void SetEnabled(bool enabled) { Module1.daw(pInternalData, enabled); }
    public unsafe bool IsEnabled() { return Module1.dax(pInternalData); }
    public unsafe UnitsEnum GetXUnit() { return (UnitsEnum) Module1.dba(pInternalData); }
    public unsafe UnitsEnum GetYUnit() { return (UnitsEnum) Module1.dbb(pInternalData); }
    public unsafe XScalingEnum GetXScaling() { return (XScalingEnum) Module1.dbc(pInternalData); }
    public unsafe void SetLimitType(LimitTypeEnum limitType) { Module1.dbd(pInternalData, (Sys.SA.LimitType.Type)limitType); }
    public unsafe LimitTypeEnum GetLimitType() { return (LimitTypeEnum)Module1.dbe(pInternalData); }
    public unsafe bool IsUpperLimitLine() { return Module1.dbf(pInternalData); }
    public unsafe bool IsLowerLimitLine() { return Module1.dbg(pInternalData); }
    public unsafe void SetAssignedTrace(TraceIdEnum traceId) { Module1.dbh(pInternalData, (Sys.SA.TraceId.Type)traceId); }
    public unsafe TraceIdEnum GetAssignedTrace() { return (TraceIdEnum) Module1.dbi(pInternalData); }
    public unsafe bool IsValid() { return Module1.dbj(pInternalData); }
    public unsafe bool IsEmpty() { return Module1.dbk(pInternalData); }
    public unsafe double GetY(double x) { return Module1.dbl(pInternalData, x); }
    public unsafe LimitLineWrapper GetLimitLine() { return new LimitLineWrapper(Module1.dbm(pInternalData)); }
    /// <summary>
    /// The native call also receives a trace id, which is fixed at 0 here rather than taken from a
    /// parameter.
    /// </summary>
    public unsafe void SetInThresHoldMode(LimitTypeEnum limitType, UnitsEnum xUnit, UnitsEnum yUnit, double xMin, double xMax, double yThresholdLevel) { Module1.dbp(pInternalData, (Sys.SA.LimitType.Type)limitType, (Sys.Unit.Type)xUnit, (Sys.Unit.Type)yUnit, xMin, xMax, yThresholdLevel, (Sys.SA.TraceId.Type) 0 ); }
    public unsafe LimitLineModeEnum GetLimitLineMode() { return (LimitLineModeEnum)Module1.dbq(pInternalData); }
    public unsafe void SetThresHoldLevel(double yThresholdLevel) { Module1.dbr(pInternalData, yThresholdLevel); }
    public unsafe void SetThresHoldLevelYUnit(UnitsEnum yUnit) { Module1.dbs(pInternalData, (Sys.Unit.Type)yUnit); }
}
