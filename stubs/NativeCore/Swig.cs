// Stand-in for the native dataset core's free functions that the Jaldevel wrappers call unqualified
// (LimitLine_*, LimitLineSetting_*, TraceSettings_*, SaLineSettings_*, SaMeasurementSettings_*),
// and the small value structs they return; that library is not in the repository.
using System;
using NativeCore;
using Osl.SA;
using Sys.SA;

namespace Osl.SA
{
    /// <summary>A limit line setting: enabled flag and its own limit line.</summary>
    public struct LimitLineSetting { public int Enabled, pad; public global::Sys.SA.LimitLine Line; }
}

namespace SpectrumAnalyzer
{
    public struct OnOffValue { public OffOnType value; }
    public struct UIntValue { public uint value; }
    public struct BoolValue { public bool value; }
    /// <summary>An int result, under the names the wrappers read it by.</summary>
    public struct IntValue
    {
        public int value;
        public int Unit_value { get { return value; } }
        public int XScaling_value { get { return value; } }
        public int LimitType_value { get { return value; } }
        public int SaLimitLineType_value { get { return value; } }
        public int TraceId_value { get { return value; } }
        public int eTraceId_value { get { return value; } }
        public int SaLimitLineMode_value { get { return value; } }
        public int SaMeasurementMode_value { get { return value; } }
    }

    public static unsafe class Native
    {
        static OnOffValue OnOff(Option* o) { return new OnOffValue { value = (OffOnType)o->OpMode }; }
        static IntValue Int(int v) { return new IntValue { value = v }; }
        static Option* T(TraceSettings* ts, int field, uint trace) { return Slots.Trace(ts, field, trace); }

        // trace settings (slots: NativeCore.Slots)
        public static UIntValue TraceSettings_Get_SelectedTrace(TraceSettings* ts) { return new UIntValue { value = (uint)Mem.Slot(ts, Slots.SelectedTrace)->OpMode }; }
        public static void TraceSettings_SetXable_SelectedTrace(TraceSettings* ts, uint v) { Mem.Slot(ts, Slots.SelectedTrace)->OpMode = (int)v; Dirty.Mark(ts); }
        public static OnOffValue TraceSettings_Get_MemoryProcessActive(TraceSettings* ts) { return OnOff(Mem.Slot(ts, Slots.MemoryProcessActive)); }
        public static OnOffValue TraceSettings_Get_ViewMode(TraceSettings* ts) { return OnOff(Mem.Slot(ts, Slots.ViewMode)); }
        public static IntValue TraceSettings_Get_TraceMode(TraceSettings* ts, uint t) { return Int(T(ts, Slots.TraceMode, t)->OpMode); }
        public static IntValue TraceSettings_Get_TraceDetector(TraceSettings* ts, uint t) { return Int(T(ts, Slots.Detector, t)->OpMode); }
        public static OnOffValue TraceSettings_Get_AutoTraceDetector(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.AutoDetector, t)); }
        public static BoolValue TraceSettings_Get_TraceDetectorIndicator(TraceSettings* ts, uint t) { return new BoolValue { value = T(ts, Slots.DetectorIndicator, t)->OpMode != 0 }; }
        public static OnOffValue TraceSettings_Get_MeasureTrace(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.MeasureTrace, t)); }
        public static OnOffValue TraceSettings_Get_ShowTraceEnabled(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.ShowTraceEnabled, t)); }
        public static void TraceSettings_SetXable_ShowTraceEnabled(TraceSettings* ts, uint t, OffOnType v) { T(ts, Slots.ShowTraceEnabled, t)->OpMode = (int)v; Dirty.Mark(ts); }
        public static OnOffValue TraceSettings_Get_ShowTrace(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.ShowTrace, t)); }
        public static void TraceSettings_SetXable_ShowTrace(TraceSettings* ts, uint t, OffOnType v) { T(ts, Slots.ShowTrace, t)->OpMode = (int)v; Dirty.Mark(ts); }
        public static OnOffValue TraceSettings_Get_ShowSecondaryTrace(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.ShowSecondary, t)); }
        public static OnOffValue TraceSettings_Get_ShowMemoryTrace(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.ShowMemoryTrace, t)); }
        public static void TraceSettings_SetXable_ShowMemoryTrace(TraceSettings* ts, uint t, OffOnType v) { T(ts, Slots.ShowMemoryTrace, t)->OpMode = (int)v; Dirty.Mark(ts); }
        public static BoolValue TraceSettings_Get_TraceToMemory(TraceSettings* ts, uint t) { return new BoolValue { value = T(ts, Slots.TraceToMemory, t)->OpMode != 0 }; }
        public static IntValue TraceSettings_Get_TraceMathMode(TraceSettings* ts, uint t) { return Int(T(ts, Slots.MathMode, t)->OpMode); }
        public static void TraceSettings_SetXable_TraceMathMode(TraceSettings* ts, uint t, TraceMathMode v) { T(ts, Slots.MathMode, t)->OpMode = (int)v; Dirty.Mark(ts); }
        public static OnOffValue TraceSettings_Get_TraceMathState(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.MathState, t)); }
        public static IntValue TraceSettings_Get_TraceMathExpression(TraceSettings* ts, uint t) { return Int(T(ts, Slots.MathExpression, t)->OpMode); }
        public static OnOffValue TraceSettings_Get_IsMemoryTraceFilled(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.MemoryFilled, t)); }
        public static OnOffValue TraceSettings_Get_TraceMathPosLineState(TraceSettings* ts, uint t) { return OnOff(T(ts, Slots.MathPosLine, t)); }

        // line and measurement settings: 4 limit line settings follow the line options
        public static LimitLineSetting* SaLineSettings_Get_LimitLine(SaLineSettings* p, uint i)
        {
            if (i >= 4) throw new ArgumentOutOfRangeException(nameof(i));
            return Mem.At<LimitLineSetting>(p, SetupLayout.Payload) + i;
        }
        public static OnOffValue SaLineSettings_Get_LimitLineBeepState(SaLineSettings* p) { return OnOff(Mem.Slot(p, Slots.LimitBeep)); }
        public static OnOffValue SaLineSettings_Get_LimitLinesEnabled(SaLineSettings* p) { return OnOff(Mem.Slot(p, Slots.LimitLinesEnabled)); }
        public static OnOffValue SaLineSettings_Get_DisplayLineEnabled(SaLineSettings* p, uint i) { return OnOff(Mem.Slot(p, Slots.DisplayLineEnabled, i, 2)); }
        public static void SaLineSettings_SetXable_DisplayLineEnabled(SaLineSettings* p, uint i, OffOnType* v) { Mem.Slot(p, Slots.DisplayLineEnabled, i, 2)->OpMode = (int)*v; Dirty.Mark(p); }
        public static IntValue SaMeasurementSettings_Get_MeasurementMode(SaMeasurementSettings* p) { return Int(Mem.Slot(p, Slots.MeasurementMode)->OpMode); }

        // limit line settings
        public static void LimitLineSetting_Clear(LimitLineSetting* s) { s->Enabled = 0; LimitLine_Clear(&s->Line); }
        public static void LimitLineSetting_SetXable_Enabled(LimitLineSetting* s, bool on) { s->Enabled = on ? 1 : 0; Dirty.Mark(s); }
        public static bool LimitLineSetting_IsEnabled(LimitLineSetting* s) { return s->Enabled != 0; }
        public static IntValue LimitLineSetting_Get_XUnit(LimitLineSetting* s) { return LimitLine_Get_XUnit(&s->Line); }
        public static IntValue LimitLineSetting_Get_YUnit(LimitLineSetting* s) { return LimitLine_Get_YUnit(&s->Line); }
        public static IntValue LimitLineSetting_Get_XScaling(LimitLineSetting* s) { return LimitLine_Get_XScaling(&s->Line); }
        public static void LimitLineSetting_SetXable_LimitType(LimitLineSetting* s, LimitType.Type t) { LimitLine_Set_LimitType(&s->Line, t); Dirty.Mark(s); }
        public static IntValue LimitLineSetting_Get_LimitType(LimitLineSetting* s) { return LimitLine_Get_LimitType(&s->Line); }
        public static bool LimitLineSetting_IsUpperLimitLine(LimitLineSetting* s) { return LimitLine_IsUpperLimitLine(&s->Line); }
        public static bool LimitLineSetting_IsLowerLimitLine(LimitLineSetting* s) { return LimitLine_IsLowerLimitLine(&s->Line); }
        public static void LimitLineSetting_SetXable_AssignedTrace(LimitLineSetting* s, TraceId.Type t) { LimitLine_Set_AssignedTrace(&s->Line, t); Dirty.Mark(s); }
        public static IntValue LimitLineSetting_Get_AssignedTrace(LimitLineSetting* s) { return LimitLine_Get_AssignedTrace(&s->Line); }
        public static bool LimitLineSetting_IsValid(LimitLineSetting* s) { return LimitLine_IsValid(&s->Line); }
        public static bool LimitLineSetting_IsEmpty(LimitLineSetting* s) { return LimitLine_IsEmpty(&s->Line); }
        public static double LimitLineSetting_GetY(LimitLineSetting* s, double x) { return LimitLine_GetInterpolatedY(&s->Line, x); }
        public static LimitLine* LimitLineSetting_Get_DerivedLimitLine(LimitLineSetting* s) { return &s->Line; }
        public static void LimitLineSetting_SetXable_DerivedLimitLine(LimitLineSetting* s, LimitLine* l) { s->Line = *l; Dirty.Mark(s); }
        public static void LimitLineSetting_SetInThresHoldMode(LimitLineSetting* s, LimitType.Type t, global::Sys.Unit.Type xUnit, global::Sys.Unit.Type yUnit, double xMin, double xMax, double y, TraceId.Type trace)
        {
            LimitLine_SetInThresHoldMode(&s->Line, t, trace);
            LimitLine_SetThresHoldValues(&s->Line, xUnit, yUnit, xMin, xMax, y);
            Dirty.Mark(s);
        }
        public static IntValue LimitLineSetting_Get_LimitLineMode(LimitLineSetting* s) { return Int(s->Line.Mode); }
        public static void LimitLineSetting_SetThresHoldLevel(LimitLineSetting* s, double y) { LimitLine_SetThresHoldLevel(&s->Line, y); Dirty.Mark(s); }
        public static void LimitLineSetting_SetThresHoldLevelYUnit(LimitLineSetting* s, global::Sys.Unit.Type u) { s->Line.YUnit = (int)u; Dirty.Mark(s); }

        // limit lines
        public static LimitLine* LimitLine_Construct(LimitLine* l) { LimitLine_Clear(l); return l; }
        public static void LimitLine_Clear(LimitLine* l) { *l = new LimitLine { XUnit = 16, YUnit = 1, Mode = LimitLine.NormalMode }; }
        public static void LimitLine_Set_XUnit(LimitLine* l, global::Sys.Unit.Type u) { l->XUnit = (int)u; }
        public static IntValue LimitLine_Get_XUnit(LimitLine* l) { return Int(l->XUnit); }
        public static void LimitLine_Set_YUnit(LimitLine* l, global::Sys.Unit.Type u) { l->YUnit = (int)u; }
        public static IntValue LimitLine_Get_YUnit(LimitLine* l) { return Int(l->YUnit); }
        public static void LimitLine_Set_XScaling(LimitLine* l, XScaling.Type v) { l->XScaling = (int)v; }
        public static IntValue LimitLine_Get_XScaling(LimitLine* l) { return Int(l->XScaling); }
        public static void LimitLine_Set_LimitType(LimitLine* l, LimitType.Type v) { l->LimitType = (int)v; }
        public static IntValue LimitLine_Get_LimitType(LimitLine* l) { return Int(l->LimitType); }
        public static bool LimitLine_IsUpperLimitLine(LimitLine* l) { return l->LimitType == (int)LimitType.Type.Upper; }
        public static bool LimitLine_IsLowerLimitLine(LimitLine* l) { return l->LimitType == (int)LimitType.Type.Lower; }
        public static void LimitLine_Set_AssignedTrace(LimitLine* l, TraceId.Type t) { l->AssignedTrace = (int)t; }
        public static IntValue LimitLine_Get_AssignedTrace(LimitLine* l) { return Int(l->AssignedTrace); }
        public static int LimitLine_CreateDataPoint(LimitLine* l) { return Insert(l, l->Count, 0, 0); }
        public static int LimitLine_CreateDataPointBefore(LimitLine* l, int i) { return Insert(l, i, 0, 0); }
        public static int LimitLine_CreateDataPointBehind(LimitLine* l, int i) { return Insert(l, i + 1, 0, 0); }
        public static void LimitLine_InsertDataPoint(LimitLine* l, int i, global::Sys.DataPoint* p) { Insert(l, i, p->X, p->Y); }
        /// <summary>Inserts a point in X order.</summary>
        public static void LimitLine_InsertDataPoint(LimitLine* l, global::Sys.DataPoint* p)
        {
            int i = 0;
            while (i < l->Count && l->X[i] <= p->X) i++;
            Insert(l, i, p->X, p->Y);
        }
        public static void LimitLine_DeleteDataPoint(LimitLine* l, int i)
        {
            if (!LimitLine_IsValidIndex(l, i)) return;
            for (int k = i; k < l->Count - 1; k++) { l->X[k] = l->X[k + 1]; l->Y[k] = l->Y[k + 1]; }
            l->Count--;
        }
        public static void LimitLine_DeleteAllDataPoints(LimitLine* l) { l->Count = 0; }
        public static int LimitLine_GetNofDataPoints(LimitLine* l) { return l->Count; }
        public static bool LimitLine_IsValidNofDataPoints(LimitLine* l) { return l->Count >= 2 && l->Count <= LimitLine.MaxPoints; }
        public static void LimitLine_SetX(LimitLine* l, int i, double x) { if (LimitLine_IsValidIndex(l, i)) l->X[i] = x; }
        public static double LimitLine_GetX(LimitLine* l, int i) { return LimitLine_IsValidIndex(l, i) ? l->X[i] : 0; }
        public static void LimitLine_SetY(LimitLine* l, int i, double y) { if (LimitLine_IsValidIndex(l, i)) l->Y[i] = y; }
        public static double LimitLine_GetY(LimitLine* l, int i) { return LimitLine_IsValidIndex(l, i) ? l->Y[i] : 0; }
        public static void LimitLine_Sort(LimitLine* l)
        {
            for (int i = 1; i < l->Count; i++)
                for (int j = i; j > 0 && l->X[j - 1] > l->X[j]; j--)
                {
                    double t = l->X[j]; l->X[j] = l->X[j - 1]; l->X[j - 1] = t;
                    t = l->Y[j]; l->Y[j] = l->Y[j - 1]; l->Y[j - 1] = t;
                }
        }
        public static bool LimitLine_IsEmpty(LimitLine* l) { return l->Count == 0 && l->Mode != LimitLine.ThresholdMode; }
        public static bool LimitLine_IsFull(LimitLine* l) { return l->Count >= LimitLine.MaxPoints; }
        public static bool LimitLine_IsSorted(LimitLine* l)
        {
            for (int i = 1; i < l->Count; i++) if (l->X[i] < l->X[i - 1]) return false;
            return true;
        }
        /// <summary>A threshold line, or enough points in X order.</summary>
        public static bool LimitLine_IsValid(LimitLine* l)
        {
            return l->Mode == LimitLine.ThresholdMode || (LimitLine_IsValidNofDataPoints(l) && LimitLine_IsSorted(l));
        }
        public static double LimitLine_GetXMax(LimitLine* l)
        {
            if (l->Mode == LimitLine.ThresholdMode) return l->XMax;
            double m = double.NegativeInfinity;
            for (int i = 0; i < l->Count; i++) m = Math.Max(m, l->X[i]);
            return l->Count == 0 ? 0 : m;
        }
        public static double LimitLine_GetXMin(LimitLine* l)
        {
            if (l->Mode == LimitLine.ThresholdMode) return l->XMin;
            double m = double.PositiveInfinity;
            for (int i = 0; i < l->Count; i++) m = Math.Min(m, l->X[i]);
            return l->Count == 0 ? 0 : m;
        }
        public static bool LimitLine_IsInRange(LimitLine* l, double x) { return x >= LimitLine_GetXMin(l) && x <= LimitLine_GetXMax(l); }
        public static bool LimitLine_IsValidIndex(LimitLine* l, int i) { return i >= 0 && i < l->Count; }
        /// <summary>Index of the last point with X at or below x, -1 if none.</summary>
        public static int LimitLine_FindLowerBound(LimitLine* l, double x)
        {
            int found = -1;
            for (int i = 0; i < l->Count; i++) if (l->X[i] <= x) found = i;
            return found;
        }
        /// <summary>Index of the first point with X at or above x, -1 if none.</summary>
        public static int LimitLine_FindUpperBound(LimitLine* l, double x)
        {
            for (int i = 0; i < l->Count; i++) if (l->X[i] >= x) return i;
            return -1;
        }
        public static double LimitLine_GetInterpolatedY(LimitLine* l, double x) { return Limits.YAt(l, x); }
        public static void LimitLine_Dump(LimitLine* l)
        {
            Console.WriteLine("LimitLine type {0} mode {1} points {2}", l->LimitType, l->Mode, l->Count);
            for (int i = 0; i < l->Count; i++) Console.WriteLine("  {0}: {1} {2}", i, l->X[i], l->Y[i]);
        }
        public static void LimitLine_SetInThresHoldMode(LimitLine* l, LimitType.Type t, TraceId.Type trace)
        {
            l->Mode = LimitLine.ThresholdMode; l->LimitType = (int)t; l->AssignedTrace = (int)trace;
        }
        public static void LimitLine_SetThresHoldValues(LimitLine* l, global::Sys.Unit.Type xUnit, global::Sys.Unit.Type yUnit, double xMin, double xMax, double y)
        {
            l->XUnit = (int)xUnit; l->YUnit = (int)yUnit; l->XMin = xMin; l->XMax = xMax;
            LimitLine_SetThresHoldLevel(l, y);
        }
        /// <summary>The threshold; a line in threshold mode carries it as its points, at XMin and XMax.</summary>
        public static void LimitLine_SetThresHoldLevel(LimitLine* l, double y)
        {
            l->Threshold = y;
            if (l->Mode != LimitLine.ThresholdMode) return;
            l->Count = 0;
            Insert(l, 0, l->XMin, y);
            Insert(l, 1, l->XMax, y);
        }

        static int Insert(LimitLine* l, int at, double x, double y)
        {
            if (l->Count >= LimitLine.MaxPoints || at < 0 || at > l->Count) return -1;
            for (int k = l->Count; k > at; k--) { l->X[k] = l->X[k - 1]; l->Y[k] = l->Y[k - 1]; }
            l->X[at] = x; l->Y[at] = y;
            l->Count++;
            return at;
        }
    }
}
