// Stand-in for the Sys part of the native dataset core (traces, limit lines, transducers, the
// modulation analyser's limits and results, value types); that library is not in the repository.
using System;
using System.Runtime.InteropServices;
using NativeCore;

namespace Sys
{
    /// <summary>Units; numbered as UnitsEnum.</summary>
    public static class Unit { public enum Type { eUNIT_CFAC_LOG_mag = 4 } }

    /// <summary>Level converter object (40 bytes).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    public struct ed { public Osl.Sys.LevelConverter Converter; }

    [StructLayout(LayoutKind.Sequential)] public struct DataPoint { public double X, Y; }
    [StructLayout(LayoutKind.Sequential)] public struct DobXy { public double X, Y; }
}

namespace Sys.SA
{
    /// <summary>A trace: 711 points (Instr_SpecWrapper.NumberOfSamples) from StartX to StopX, in
    /// Series series (1 or 2): Y, and with two, Y the minimum and Y2 the maximum of each point.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct FsmSpectrumDOB
    {
        public const int Points = 711;
        public int Count, YUnit;
        public double StartX, StopX;
        public int XUnit, Sweeps, Filled, Series;
        public fixed double Reserved[3];
        public fixed double Y[Points];
        public fixed double Y2[Points];

        public void Init(int kind)
        {
            Count = Points;
            Series = 1;
            YUnit = kind == DatasetLayout.InterferenceAnalyzer ? 5 : 1; // Volt; dBm
            bool spectrum = kind == DatasetLayout.SpectrumAnalyzer || kind == DatasetLayout.InterferenceAnalyzer;
            XUnit = spectrum ? 16 : 13; // Hertz; Second
            StartX = 0;
            StopX = spectrum ? 3.6e9 : 1.0;
        }

        public double X(int i) { return Count < 2 ? StartX : StartX + i * (StopX - StartX) / (Count - 1); }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct FsmMemoryDOB { public FsmSpectrumDOB Trace; }

    public static class LimitType { public enum Type { Upper = 0, Lower = 1 } }
    public static class XScaling { public enum Type { Absolute = 0, Relative = 1 } }

    /// <summary>A limit line: up to MaxPoints points, or a threshold in threshold mode (carried
    /// also as two points, at XMin and XMax).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct LimitLine
    {
        public const int MaxPoints = 100;
        public const int ThresholdMode = 0, NormalMode = 1;
        public int XUnit, YUnit, XScaling, LimitType, AssignedTrace, Mode, Count, pad;
        public double Threshold, XMin, XMax;
        public fixed double X[MaxPoints];
        public fixed double Y[MaxPoints];
        public fixed byte Name[40];
        public fixed byte Description[40];
    }

    public struct ar { }

    /// <summary>Base of the modulation analyser's limit objects.</summary>
    public struct dk { int header; }

    [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 20)]
    public struct AmaLimit { public double Threshold; public int Format; public int pad; public bool Enabled; }

    /// <summary>FM limits (664 bytes): upper limits from byte 4, lower after 11 of them; the
    /// enabled flag of each is its byte 16.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4, Size = 664)]
    public struct AmaFmLimits { public int header; }

    public struct AmaAmLimit { public double value; public TOleEnum unit; }

    public unsafe struct AmaAmLimitArray
    {
        AmaAmLimit l0, l1, l2, l3, l4, l5, l6, l7, l8, l9, l10;
        public ref AmaAmLimit this[int i]
        {
            get
            {
                if (i < 0 || i > 10) throw new IndexOutOfRangeException();
                fixed (AmaAmLimit* p = &l0) return ref p[i];
            }
        }
    }

    public unsafe struct AmaAmLimits
    {
        public AmaAmLimitArray upperLimits, lowerLimits;
        public fixed bool upperLimitsEnabled[11];
        public fixed bool lowerLimitsEnabled[11];
        public void Clear() { this = new AmaAmLimits(); }
        public bool isEnabled()
        {
            for (int i = 0; i < 11; i++) if (upperLimitsEnabled[i] || lowerLimitsEnabled[i]) return true;
            return false;
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct AmaAmResultsDOB { }
    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct AmaFmResultsDOB { }
    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct PmIdentifierDOB { }
    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct PmValueDOBBase { }
    [StructLayout(LayoutKind.Sequential, Size = DatasetLayout.DobSize)] public struct PmNrpPulseParamsDOB { }

    /// <summary>Transducer: factor tables (X ascending, Y the factor), one per direction.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Transducer
    {
        public const int MaxFactors = 100, MinFactors = 2, MaxDirections = 3;
        public int Unit, NofDirections;
        public fixed int Count[MaxDirections];
        public int pad;
        public fixed double X[MaxDirections * MaxFactors];
        public fixed double Y[MaxDirections * MaxFactors];

        Transducer* Self() { fixed (Transducer* p = &this) return p; }
        public Transducer* Clk(uint directions) { this = new Transducer(); SetNrOfDirections(directions); return Self(); }
        public void Clear() { uint n = (uint)NofDirections; int u = Unit; this = new Transducer(); Unit = u; NofDirections = (int)n; }
        public void SetUnit(global::Sys.Unit.Type u) { Unit = (int)u; }
        public global::Sys.Unit.Type GetUnit() { return (global::Sys.Unit.Type)Unit; }
        double* Xs(uint d) { fixed (double* p = X) return p + Dir(d) * MaxFactors; }
        double* Ys(uint d) { fixed (double* p = Y) return p + Dir(d) * MaxFactors; }
        int Dir(uint d) { if (d >= NofDirections) throw new ArgumentOutOfRangeException(nameof(d)); return (int)d; }
        int N(uint d) { fixed (int* c = Count) return c[Dir(d)]; }

        /// <summary>Appends a factor; false when the table is full.</summary>
        public bool AddFactor(uint d, double x, double y)
        {
            int n = N(d);
            if (n >= MaxFactors) return false;
            Xs(d)[n] = x; Ys(d)[n] = y;
            fixed (int* c = Count) c[d] = n + 1;
            return true;
        }
        public double GetFactorX(uint d, uint i) { return Xs(d)[i]; }
        public double GetFactorY(uint d, uint i) { return Ys(d)[i]; }
        public double GetFirstXVal(uint d) { return N(d) == 0 ? 0 : Xs(d)[0]; }
        public double GetLastXVal(uint d) { return N(d) == 0 ? 0 : Xs(d)[N(d) - 1]; }
        public double GetYMax(uint d)
        {
            double m = double.NegativeInfinity;
            for (int i = 0; i < N(d); i++) m = Math.Max(m, Ys(d)[i]);
            return N(d) == 0 ? 0 : m;
        }
        public double GetYMaxOfAllDirections()
        {
            double m = double.NegativeInfinity;
            for (uint d = 0; d < NofDirections; d++) if (N(d) > 0) m = Math.Max(m, GetYMax(d));
            return double.IsNegativeInfinity(m) ? 0 : m;
        }
        public void Sort(uint d)
        {
            double* x = Xs(d), y = Ys(d);
            for (int i = 1; i < N(d); i++)
                for (int j = i; j > 0 && x[j - 1] > x[j]; j--)
                {
                    double t = x[j]; x[j] = x[j - 1]; x[j - 1] = t;
                    t = y[j]; y[j] = y[j - 1]; y[j - 1] = t;
                }
        }
        public void DeleteFactor(uint idx, uint d)
        {
            int n = N(d);
            if (idx >= n) return;
            double* x = Xs(d), y = Ys(d);
            for (int i = (int)idx; i < n - 1; i++) { x[i] = x[i + 1]; y[i] = y[i + 1]; }
            fixed (int* c = Count) c[d] = n - 1;
        }
        public void SetNrOfDirections(uint n)
        {
            if (n < 1 || n > MaxDirections) throw new ArgumentOutOfRangeException(nameof(n));
            for (uint d = n; d < MaxDirections; d++) fixed (int* c = Count) c[d] = 0;
            NofDirections = (int)n;
        }
        public bool IsLoaded() { for (uint d = 0; d < NofDirections; d++) if (N(d) > 0) return true; return false; }
        public bool IsIsotropicAntenna() { return NofDirections == MaxDirections; }
        public uint GetMaxNrOfFactors() { return MaxFactors; }
        public uint GetMinNrOfFactors() { return MinFactors; }
        public int GetNrOfFactors() { return NofDirections == 0 ? 0 : N(0); }
        public uint GetNrOfDirections() { return (uint)NofDirections; }
        /// <summary>Every direction holds as many factors as the first, within the limits.</summary>
        public bool VerifyNrOfFactors()
        {
            for (uint d = 0; d < NofDirections; d++)
                if (N(d) < MinFactors || N(d) > MaxFactors || N(d) != N(0)) return false;
            return true;
        }
        public bool VerifyFactors()
        {
            for (uint d = 0; d < NofDirections; d++)
                for (int i = 0; i < N(d); i++)
                    if (double.IsNaN(Ys(d)[i]) || double.IsInfinity(Ys(d)[i]) || double.IsNaN(Xs(d)[i])) return false;
            return true;
        }
        public bool VerifyAscendingOrder()
        {
            for (uint d = 0; d < NofDirections; d++)
                for (int i = 1; i < N(d); i++) if (Xs(d)[i] <= Xs(d)[i - 1]) return false;
            return true;
        }
        public bool VerifyNrOfDirections() { return NofDirections == 1 || NofDirections == MaxDirections; }
        public bool Verify() { return VerifyNrOfDirections() && VerifyNrOfFactors() && VerifyFactors() && VerifyAscendingOrder(); }
        public void DeleteVector() { Mem.Free(Self()); }
    }
}
