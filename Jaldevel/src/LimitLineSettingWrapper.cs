/*
 * Exposes a native LimitLineSetting through instance methods that forward the stored pointer to a
 * matching native function. Managed enums such as UnitsEnum, LimitTypeEnum and TraceIdEnum are
 * cast to and from the native Type values by their integer value. Getters read the value field of
 * the native return before casting. The wrapper neither allocates nor frees the setting, so the
 * pointer must stay valid for as long as the wrapper is used.
 */
using System;
using SpectrumAnalyzer;
using Sys.SA;
using Osl.SA;

    public partial class LimitLineSettingWrapper
    {
        /// <summary>
        /// Pointer supplied by the caller and passed unchanged to every native call.
        /// </summary>
        unsafe private LimitLineSetting* pInternalData;

        unsafe public LimitLineSettingWrapper(LimitLineSetting* pDOB)
        {
            pInternalData = pDOB;
        }
        
        unsafe public void Clear()
        {
	        LimitLineSetting_Clear(pInternalData);
        }

        unsafe public void SetEnabled(bool enabled)
        {
            LimitLineSetting_SetXable_Enabled(pInternalData, enabled);
        }

        unsafe public bool IsEnabled()
        {
	        return LimitLineSetting_IsEnabled(pInternalData);
        }

        /// <summary>
        /// Casts the Unit_value field of the returned struct, so UnitsEnum must keep the same
        /// numbering as the native unit type.
        /// </summary>
        unsafe public UnitsEnum GetXUnit()
        {
            return (UnitsEnum)(LimitLineSetting_Get_XUnit(pInternalData).Unit_value);
        }

        unsafe public UnitsEnum GetYUnit()
        {
            return (UnitsEnum)(LimitLineSetting_Get_YUnit(pInternalData).Unit_value);
        }

        unsafe public XScalingEnum GetXScaling()
        {
            return (XScalingEnum)LimitLineSetting_Get_XScaling(pInternalData).XScaling_value;
        }

        /// <summary>
        /// Uses the SetXable_ setter, while LimitLineWrapper uses plain Set_ functions on the line
        /// itself.
        /// </summary>
        unsafe public void SetLimitType(LimitTypeEnum limitType)
        {
            LimitLineSetting_SetXable_LimitType(pInternalData, (LimitType.Type)limitType);
        }

        unsafe public LimitTypeEnum GetLimitType()
        {
            return (LimitTypeEnum)LimitLineSetting_Get_LimitType(pInternalData).LimitType_value;
        }

        unsafe public bool IsUpperLimitLine()
        {
	        return LimitLineSetting_IsUpperLimitLine(pInternalData);
        }

        unsafe public bool IsLowerLimitLine()
        {
	        return LimitLineSetting_IsLowerLimitLine(pInternalData);
        }

        unsafe public void SetAssignedTrace(TraceIdEnum traceId)
        {
            LimitLineSetting_SetXable_AssignedTrace(pInternalData, (TraceId.Type)traceId);
        }

        unsafe public TraceIdEnum GetAssignedTrace()
        {
            return (TraceIdEnum)LimitLineSetting_Get_AssignedTrace(pInternalData).TraceId_value;
        }

        unsafe public bool IsValid()
        {
	        return LimitLineSetting_IsValid(pInternalData);
        }

        unsafe public bool IsEmpty()
        {
	        return LimitLineSetting_IsEmpty(pInternalData);
        }

        unsafe public double GetY(double x)
        {
	        return LimitLineSetting_GetY(pInternalData, x);
        }
        
        /// <summary>
        /// Each call builds a fresh LimitLineWrapper around the returned pointer, with no managed
        /// allocation of a line.
        /// </summary>
        unsafe public LimitLineWrapper GetLimitLine()
        {
            return new LimitLineWrapper(LimitLineSetting_Get_DerivedLimitLine(pInternalData));
        }

        /// <summary>
        /// Passes the other wrapper's raw pointer, so that wrapper must still hold a live line when
        /// this is called.
        /// </summary>
        unsafe public void SetLimitLine(LimitLineWrapper limitLine)
        {
	        LimitLineSetting_SetXable_DerivedLimitLine(pInternalData, limitLine.GetInternalDataPointer());
        }

        /// <summary>
        /// Casts the limit type, both units and the trace index, then makes one native call with
        /// all seven values plus the pointer; LimitLineWrapper splits the same setup across several
        /// calls.
        /// </summary>
        unsafe public void SetInThresHoldMode(LimitTypeEnum limitType, UnitsEnum xUnit, UnitsEnum yUnit, double xMin, double xMax, double yThresholdLevel, TraceIdEnum traceIdx)
        {
	        LimitLineSetting_SetInThresHoldMode(pInternalData, (LimitType.Type)limitType, (Sys.Unit.Type)xUnit, (Sys.Unit.Type)yUnit, xMin, xMax, yThresholdLevel, (TraceId.Type)traceIdx);
        }

        unsafe public LimitLineModeEnum GetLimitLineMode()
        {
            return (LimitLineModeEnum)LimitLineSetting_Get_LimitLineMode(pInternalData).SaLimitLineMode_value;
        }

        /// <summary>
        /// Sends only the level; its unit goes through SetThresHoldLevelYUnit.
        /// </summary>
        unsafe public void SetThresHoldLevel(double yThresholdLevel)
        {
	        LimitLineSetting_SetThresHoldLevel(pInternalData, yThresholdLevel);
        }

        unsafe public void SetThresHoldLevelYUnit(UnitsEnum yUnit)
        {
	        LimitLineSetting_SetThresHoldLevelYUnit(pInternalData, (Sys.Unit.Type)yUnit);
        }
    }
