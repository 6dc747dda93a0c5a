/*
 * Wraps a native LimitLine, either one it creates in unmanaged memory or one handed in by pointer,
 * and forwards each editing or query method to a matching native function, casting enum arguments
 * to native types. Points are addressed by int index and passed straight through, with no range
 * check in managed code. Points can come from DataPointWrapper objects, whose raw pointers are
 * handed over. GetInternalDataPointer lets LimitLineSettingWrapper pass this line back to native
 * code.
 */
using System;
using System.Runtime.InteropServices;
using Sys.SA;


    public partial class LimitLineWrapper
    {
        unsafe private LimitLine* pInternalData;
        
        /// <summary>
        /// Allocates unmanaged memory the size of LimitLine and lets the native constructor
        /// initialise it, keeping whatever pointer the constructor returns.
        /// </summary>
        unsafe public LimitLineWrapper()
        {
            LimitLine* pNew = (LimitLine*)Marshal.AllocHGlobal(sizeof(LimitLine));
            // If construction throws, the block is freed before the exception leaves, so a failed
            // constructor does not hold on to the memory.
            try
            {
                pInternalData = LimitLine_Construct(pNew);
            }
            catch
            {
                Marshal.FreeHGlobal((IntPtr)pNew);
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Adopts an existing line without allocating; LimitLineSettingWrapper.GetLimitLine takes
        /// this path.
        /// </summary>
        unsafe public LimitLineWrapper(LimitLine* pDOB)
        {
            pInternalData = pDOB;
        }

        unsafe public void Clear()
        {
	        LimitLine_Clear(pInternalData);
        }

        unsafe public void SetXUnit(UnitsEnum xUnit)
        {
	        LimitLine_Set_XUnit(pInternalData, (Sys.Unit.Type)xUnit);
        }

        unsafe public UnitsEnum GetXUnit()
        {
            // Casts the returned Unit_value, so UnitsEnum must keep the native unit numbering.
            return (UnitsEnum)(LimitLine_Get_XUnit(pInternalData).Unit_value);
        }

        unsafe public void SetYUnit(UnitsEnum yUnit)
        {
	        LimitLine_Set_YUnit(pInternalData, (Sys.Unit.Type)yUnit);
        }

        unsafe public UnitsEnum GetYUnit()
        {
            return (UnitsEnum)(LimitLine_Get_YUnit(pInternalData).Unit_value);
        }

        unsafe public void SetXScaling(XScalingEnum scaling)
        {
	        LimitLine_Set_XScaling(pInternalData, (XScaling.Type)scaling);
        }

        unsafe public XScalingEnum GetXScaling()
        {
            return (XScalingEnum)LimitLine_Get_XScaling(pInternalData).XScaling_value;
        }

        unsafe public void SetLimitType(LimitTypeEnum limitType)
        {
	        LimitLine_Set_LimitType(pInternalData, (LimitType.Type)limitType);
        }

        unsafe public LimitTypeEnum GetLimitType()
        {
            // Reads the SaLimitLineType_value field, not LimitType_value as
            // LimitLineSettingWrapper does for its own getter.
            return (LimitTypeEnum)LimitLine_Get_LimitType(pInternalData).SaLimitLineType_value;
        }

        unsafe public bool IsUpperLimitLine()
        {
	        return LimitLine_IsUpperLimitLine(pInternalData);
        }

        unsafe public bool IsLowerLimitLine()
        {
	        return LimitLine_IsLowerLimitLine(pInternalData);
        }

        unsafe public void SetAssignedTrace(TraceIdEnum traceId)
        {
	        LimitLine_Set_AssignedTrace(pInternalData, (TraceId.Type)traceId);
        }

        unsafe public TraceIdEnum GetAssignedTrace()
        {
            // The field read here is eTraceId_value, which differs from the TraceId_value name
            // used by LimitLineSettingWrapper.
            return (TraceIdEnum)LimitLine_Get_AssignedTrace(pInternalData).eTraceId_value;
        }

        /// <summary>
        /// Returns the native int result unchanged; no managed exception or check is added.
        /// </summary>
        unsafe public int CreateDataPoint()
        {
	        return LimitLine_CreateDataPoint(pInternalData);
        }

        unsafe public int CreateDataPointBefore(int index)
        {
	        return LimitLine_CreateDataPointBefore(pInternalData, index);
        }

        unsafe public int CreateDataPointBehind(int index)
        {
	        return LimitLine_CreateDataPointBehind(pInternalData, index);
        }

        /// <summary>
        /// Passes the DataPointWrapper's raw pointer, not its X and Y values; the overload below
        /// omits the index.
        /// </summary>
        unsafe public void InsertDataPoint(int index, DataPointWrapper dataPoint)
        {
	        LimitLine_InsertDataPoint(pInternalData, index, dataPoint.GetInternalPointer());
        }

        unsafe public void InsertDataPoint(DataPointWrapper dataPoint)
        {
	        LimitLine_InsertDataPoint(pInternalData, dataPoint.GetInternalPointer());
        }

        unsafe public void DeleteDataPoint(int index)
        {
	        LimitLine_DeleteDataPoint(pInternalData, index);
        }

        unsafe public void DeleteAllDataPoints()
        {
	        LimitLine_DeleteAllDataPoints(pInternalData);
        }

        unsafe public int GetNofDataPoints()
        {
	        return LimitLine_GetNofDataPoints(pInternalData);
        }

        unsafe public bool IsValidNofDataPoints()
        {
	        return LimitLine_IsValidNofDataPoints(pInternalData);
        }

        /// <summary>
        /// The index goes straight to native code; IsValidIndex can check it first, as nothing in
        /// this wrapper does.
        /// </summary>
        unsafe public void SetX(int index, double x)
        {
	        LimitLine_SetX(pInternalData, index, x);
        }

        unsafe public double GetX(int index)
        {
	        return LimitLine_GetX(pInternalData, index);
        }

        unsafe public void SetY(int index, double y)
        {
	        LimitLine_SetY(pInternalData, index, y);
        }
        
        unsafe public double GetY(int index)
        {
	        return LimitLine_GetY(pInternalData, index);
        }

        /// <summary>
        /// Sort, IsSorted and the bound and interpolation lookups below all act on the same native
        /// point list.
        /// </summary>
        unsafe public void Sort()
        {
	        LimitLine_Sort(pInternalData);
        }

        unsafe public bool IsEmpty()
        {
	        return LimitLine_IsEmpty(pInternalData);
        }

        unsafe public bool IsFull()
        {
	        return LimitLine_IsFull(pInternalData);
        }

        unsafe public bool IsSorted()
        {
	        return LimitLine_IsSorted(pInternalData);
        }

        unsafe public bool IsValid()
        {
	        return LimitLine_IsValid(pInternalData);
        }

        unsafe public double GetXMax()
        {
	        return LimitLine_GetXMax(pInternalData);
        }

        unsafe public double GetXMin()
        {
	        return LimitLine_GetXMin(pInternalData);
        }

        unsafe public bool IsInRange(double x)
        {
	        return LimitLine_IsInRange(pInternalData, x);
        }

        unsafe public bool IsValidIndex(int index)
        {
	        return LimitLine_IsValidIndex(pInternalData, index);
        }

        unsafe public int FindLowerBound(double x)
        {
	        return LimitLine_FindLowerBound(pInternalData, x);
        }

        unsafe public int FindUpperBound(double x)
        {
	        return LimitLine_FindUpperBound(pInternalData, x);
        }

        unsafe public double GetInterpolatedY(double x)
        {
	        return LimitLine_GetInterpolatedY(pInternalData, x);
        }

        unsafe public void Dump()
        {
	        LimitLine_Dump(pInternalData);
        }

        /// <summary>
        /// Threshold setup here is split into three calls: this one sets type and trace,
        /// SetThresHoldValues sets units, range and level, and SetThresHoldLevel sets the level
        /// alone.
        /// </summary>
        unsafe public void SetInThresHoldMode(LimitTypeEnum limitType, TraceIdEnum traceIdx)
        {
	        LimitLine_SetInThresHoldMode(pInternalData, (LimitType.Type)limitType, (TraceId.Type)traceIdx);
        }

        unsafe public void SetThresHoldValues(UnitsEnum xUnit, UnitsEnum yUnit, double xMin, double xMax, double yValueLimitLine)
        {
	        LimitLine_SetThresHoldValues(pInternalData, (Sys.Unit.Type)xUnit, (Sys.Unit.Type)yUnit, xMin, xMax, yValueLimitLine);
        }

        unsafe public void SetThresHoldLevel(double yValueLimitLine)
        {
	        LimitLine_SetThresHoldLevel(pInternalData, yValueLimitLine);
        }

        /// <summary>
        /// Exposes the raw pointer so other wrappers, such as LimitLineSettingWrapper.SetLimitLine,
        /// can pass this line to native code.
        /// </summary>
        unsafe public LimitLine* GetInternalDataPointer()
        {
            return pInternalData;
        }
    }
