/*
 * Wraps a native limit line made of indexed data points with X and Y values, units, scaling, a
 * limit type and an assigned trace, and forwards every operation on it to a Module1 function. An
 * instance either builds its own line in native memory through the parameterless constructor or
 * wraps a pointer supplied by a caller, such as LimitLineSettingWrapper.GetLimitLine. Callers
 * address points by int index to create, insert, delete, sort and look them up, and can query
 * bounds and interpolated Y. GetInternalDataPointer exposes the pointer so other native calls can
 * work on the same line.
 */
using System;

public class LimitLineWrapper {
    private unsafe Sys.SA.LimitLine* pInternalData;
    /// <summary>
    /// Allocates 116 bytes with Module1.@new and runs Module1.dbt on that block to construct the
    /// line. If dbt throws, constructed is still false, so the finally block deletes the block
    /// before the exception propagates; if dbt returns normally the block is kept. When the
    /// allocation returns null, dbt is skipped and the wrapper ends up holding a null pointer.
    /// </summary>
    public unsafe LimitLineWrapper()
    {
        Sys.SA.LimitLine* memory = (Sys.SA.LimitLine*)Module1.@new(116U);
        bool constructed = false;
        Sys.SA.LimitLine* created = null;
        try
        {
            if (memory != null)
            {
                created = Module1.dbt(memory);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete((void*)memory);
            }
        }
        pInternalData = created;
    }
    /// <summary>
    /// Stores the given pointer as is, so changes made through this wrapper act on the caller's
    /// line.
    /// </summary>
    public unsafe LimitLineWrapper(Sys.SA.LimitLine* pDOB)
    {
        pInternalData = pDOB;
    }
    public unsafe void Clear() { Module1.dbv(pInternalData); }
    public unsafe void SetXUnit(UnitsEnum xUnit) { Module1.dcf(pInternalData, (Sys.Unit.Type)xUnit); }
    public unsafe UnitsEnum GetXUnit() { return (UnitsEnum)Module1.cxi(pInternalData); }
    public unsafe void SetYUnit(UnitsEnum yUnit) { Module1.dch(pInternalData, (Sys.Unit.Type)yUnit); }
    public unsafe UnitsEnum GetYUnit() { return (UnitsEnum)Module1.cxj(pInternalData); }
    public unsafe void SetXScaling(XScalingEnum scaling) { Module1.dcj(pInternalData, (Sys.SA.XScaling.Type)scaling); }
    public unsafe XScalingEnum GetXScaling() { return (XScalingEnum)Module1.dck(pInternalData); }
    public unsafe void SetLimitType(LimitTypeEnum limitType) { Module1.dcm(pInternalData, (Sys.SA.LimitType.Type)limitType); }
    public unsafe LimitTypeEnum GetLimitType() { return (LimitTypeEnum)Module1.cxk(pInternalData); }
    public unsafe bool IsUpperLimitLine() { return Module1.dcn(pInternalData); }
    public unsafe bool IsLowerLimitLine() { return Module1.dco(pInternalData); }
    public unsafe void SetAssignedTrace(TraceIdEnum traceId) { Module1.dcq(pInternalData, (Sys.SA.TraceId.Type)traceId); }
    public unsafe TraceIdEnum GetAssignedTrace() { return (TraceIdEnum)Module1.cxl(pInternalData); }
    public unsafe int CreateDataPoint() { return Module1.dcr(pInternalData); }
    public unsafe int CreateDataPointBefore(int index) { return Module1.dcs(pInternalData, index); }
    public unsafe int CreateDataPointBehind(int index) { return Module1.dct(pInternalData, index); }
    
    /// <summary>
    /// Both overloads pass the point's native pointer from GetInternalPointer; this one places it
    /// at the given index, and the other leaves the position to the native call.
    /// </summary>
    public unsafe void InsertDataPoint(int index, DataPointWrapper dataPoint) { Module1.dcu(pInternalData, index, dataPoint.GetInternalPointer()); }
    public unsafe void InsertDataPoint(DataPointWrapper dataPoint) { Module1.dcu(pInternalData, dataPoint.GetInternalPointer()); }
    public unsafe void DeleteDataPoint(int index) { Module1.dcv(pInternalData, index); }
    public unsafe void DeleteAllDataPoints() { Module1.dcw(pInternalData); }
    public unsafe int GetNofDataPoints() { return Module1.dcy(pInternalData); }
    public unsafe bool IsValidNofDataPoints() { return Module1.dcz(pInternalData); }
    public unsafe void SetX(int index, double x) { Module1.dda(pInternalData, index, x); }
    public unsafe double GetX(int index) { return Module1.ddb(pInternalData, index); }
    public unsafe void SetY(int index, double y) { Module1.ddc(pInternalData, index, y); }
    public unsafe double GetY(int index) { return Module1.ddd(pInternalData, index); }
    public unsafe void Sort() { Module1.dde(pInternalData); }
    public unsafe bool IsEmpty() { return Module1.ddf(pInternalData); }
    public unsafe bool IsFull() { return Module1.ddg(pInternalData); }
    public unsafe bool IsSorted() { return Module1.ddh(pInternalData); }
    public unsafe bool IsValid() { return Module1.ddi(pInternalData); }
    public unsafe double GetXMax() { return Module1.ddj(pInternalData); }
    public unsafe double GetXMin() { return Module1.ddk(pInternalData); }
    public unsafe bool IsInRange(double x) { return Module1.ddl(pInternalData, x); }
    public unsafe bool IsValidIndex(int index) { return Module1.ddm(pInternalData, index); }
    public unsafe int FindLowerBound(double x) { return Module1.ddn(pInternalData, x); }
    public unsafe int FindUpperBound(double x) { return Module1.ddo(pInternalData, x); }
    public unsafe double GetInterpolatedY(double x) { return Module1.cxm(pInternalData, x); }
    public unsafe void Dump() { Module1.ddp(pInternalData); }
    public unsafe void SetInThresHoldMode(LimitTypeEnum limitType) { Module1.dds(pInternalData, (Sys.SA.LimitType.Type)limitType, (Sys.SA.TraceId.Type) 0 ); }
    public unsafe void SetThresHoldValues(UnitsEnum xUnit, UnitsEnum yUnit, double xMin, double xMax, double yValueLimitLine) { Module1.ddt(pInternalData, (Sys.Unit.Type)xUnit, (Sys.Unit.Type)yUnit, xMin, xMax, yValueLimitLine); }
    public unsafe void SetThresHoldLevel(double yValueLimitLine) { Module1.ddu(pInternalData, yValueLimitLine); }
    /// <summary>
    /// Returns the same pointer this wrapper uses, so native calls made with it see and change the
    /// same line.
    /// </summary>
    public unsafe Sys.SA.LimitLine* GetInternalDataPointer() { return pInternalData; }
}
