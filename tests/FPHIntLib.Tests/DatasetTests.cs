/*
 * Dataset wrappers of each kind are built from a bare header buffer, changed through their setup
 * wrappers and the native data pointer, then checked after a SaveToFile/FromFile trip, a
 * ToMemory/FromMemory trip and cloning. FromMemory is also fed buffers it must refuse with
 * InvalidDataException. The helpers here build the header, run the file trip and set or assert the
 * analyser values, so each test is a short chain of these calls.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

/// <summary>Datasets of each kind: values set through the wrappers survive the file and memory
/// round trips, and a clone is independent.</summary>
public unsafe class DatasetTests
{
    /// <summary>
    /// The tests pass this header alone to FromMemory to get a default dataset of that instrument
    /// and mode.
    /// </summary>
    static byte[] Header(string type, string mode) { return Encoding.ASCII.GetBytes("DATASET " + type + " " + mode + "\n"); }

    /// <summary>
    /// Path.GetTempFileName already creates an empty file, so save writes over it; the finally
    /// deletes it even when save fails the assertion or load throws.
    /// </summary>
    static T ThroughFile<T>(Func<string, bool> save, Func<string, T> load)
    {
        string file = Path.GetTempFileName();
        try { Assert.True(save(file)); return load(file); }
        finally { File.Delete(file); }
    }

    static void SetSa(SaDatasetWrapper ds)
    {
        ds.Setup.MarkerSettings.MarkerEnabled(2, true);
        ds.Setup.MarkerSettings.MarkerType(2, Instr_GenWrapper.MarkerType.Delta);
        ds.Setup.AmplitudeSettings.ScaleType(1, ScaleTypeEnum.Log);
        ds.Setup.AmplitudeSettings.AmplitudeUnit(0, AmptUnitEnum.dBuV);
        ds.Setup.TraceSettings.ShowTrace(1, true);
        ds.Setup.LineSettings.DisplayLineState(1, true);
        // A lower threshold of -40 dBm from 1e6 to 2e6 Hz on trace 2; CheckSa reads GetY(1.5e6),
        // inside that range.
        ds.Setup.LineSettings.LimitLine(3).SetInThresHoldMode(LimitTypeEnum.Lower, UnitsEnum.Hertz, UnitsEnum.dBm, 1e6, 2e6, -40, TraceIdEnum.Trace2);
        // Written through the native data pointer rather than a wrapper, so the raw trace buffer
        // is checked to survive the trips too.
        ds.GetInternalDataPointer()->refTrace(Osl.TraceId.Type.Tra1)->Y[700] = -12.5;
        ds.GetInternalDataPointer()->refTimeStamp().tm_year = 124;
    }

    static void CheckSa(SaDatasetWrapper ds)
    {
        Assert.True(ds.Setup.MarkerSettings.MarkerEnabled(2));
        Assert.False(ds.Setup.MarkerSettings.MarkerEnabled(1));
        Assert.Equal(Instr_GenWrapper.MarkerType.Delta, ds.Setup.MarkerSettings.MarkerType(2));
        Assert.Equal(ScaleTypeEnum.Log, ds.Setup.AmplitudeSettings.ScaleType(1));
        Assert.Equal(AmptUnitEnum.dBuV, ds.Setup.AmplitudeSettings.AmplitudeUnit(0));
        Assert.True(ds.Setup.TraceSettings.ShowTrace(1));
        Assert.True(ds.Setup.LineSettings.DisplayLineState(1));
        LimitLineSettingWrapper line = ds.Setup.GetLimitLine(3);
        Assert.Equal(LimitLineModeEnum.Threshold, line.GetLimitLineMode());
        Assert.Equal(TraceIdEnum.Trace2, line.GetAssignedTrace());
        Assert.Equal(-40, line.GetY(1.5e6));
        Assert.Equal(-12.5, ds.GetInternalDataPointer()->refTrace(Osl.TraceId.Type.Tra1)->Y[700]);
        // GetYear is expected to return the stored tm_year of 124 as it is.
        Assert.Equal(124u, ds.GetYear());
    }

    [Fact]
    public void AnalyserValuesSurviveFileAndMemory()
    {
        SaDatasetWrapper ds = SaDatasetWrapper.FromMemory(Header("FSH8", "SpectrumAnalyzer"));
        Assert.Equal(2, ds.Trace.Length);
        SetSa(ds);
        CheckSa(ThroughFile(ds.SaveToFile, SaDatasetWrapper.FromFile));
        byte[] data = ds.ToMemory();
        // The header is 30 bytes, and 40 are decoded, so this also fails if ToMemory gives fewer
        // than 40 bytes: GetString would throw.
        Assert.StartsWith("DATASET FSH8 SpectrumAnalyzer\n", Encoding.ASCII.GetString(data, 0, 40));
        CheckSa(SaDatasetWrapper.FromMemory(data));
    }

    [Fact]
    public void AnalyserCloneChangesIndependently()
    {
        SaDatasetWrapper ds = SaDatasetWrapper.FromMemory(Header("FSH4", "SpectrumAnalyzer"));
        SetSa(ds);
        SaDatasetWrapper clone = ds.Clone();
        clone.Setup.MarkerSettings.MarkerEnabled(2, false);
        clone.GetInternalDataPointer()->refTrace(Osl.TraceId.Type.Tra1)->Y[700] = 0;
        // The clone changed both a setup flag and a trace point, so the original keeping both
        // means neither part is shared.
        CheckSa(ds);
        Assert.False(clone.Setup.MarkerSettings.MarkerEnabled(2));
    }

    [Fact]
    public void PowerMeterValuesSurviveAndCloneIsIndependent()
    {
        PmDatasetWrapper ds = PmDatasetWrapper.FromMemory(Header("FSH4", "PowerMeter"));
        Assert.Single(ds.Trace);
        ds.Setup.ForwardedPowerUnit(ManagedPmFwdPowerUnit.Power_Watt);
        ds.Setup.ReflectedPowerUnit(ManagedPmRflPowerUnit.VSWR);
        ds.Setup.TraceSettings.ShowMemoryTrace(0, true);
        // The power meter dataset has a single trace, so refTrace takes no trace id.
        ds.GetInternalDataPointer()->refTrace()->Y[0] = 3.5;
        Action<PmDatasetWrapper> check = d =>
        {
            Assert.Equal(ManagedPmFwdPowerUnit.Power_Watt, d.Setup.ForwardedPowerUnit());
            Assert.Equal(ManagedPmRflPowerUnit.VSWR, d.Setup.ReflectedPowerUnit());
            Assert.True(d.Setup.TraceSettings.ShowMemoryTrace(0));
            Assert.Equal(3.5, d.GetInternalDataPointer()->refTrace()->Y[0]);
        };
        check(ThroughFile(ds.SaveToFile, PmDatasetWrapper.FromFile));
        check(PmDatasetWrapper.FromMemory(ds.ToMemory()));
        PmDatasetWrapper clone = ds.Clone();
        clone.Setup.ReflectedPowerUnit(ManagedPmRflPowerUnit.ReturnLoss_dB);
        check(ds);
        Assert.Equal(ManagedPmRflPowerUnit.ReturnLoss_dB, clone.Setup.ReflectedPowerUnit());
    }

    [Fact]
    public void ModulationAnalyserValuesSurviveAndCloneIsIndependent()
    {
        AmaDatasetWrapper ds = AmaDatasetWrapper.FromMemory(Header("FPH", "AmaAnalyzer"));
        ds.Setup.TraceSettings.SelectedTrace(1);
        ds.Setup.TraceSettings.TraceMathMode(1, TraceMathModeEnum.MemMinMeas);
        ds.Setup.TraceSettings.ShowTraceEnabled(0, true);
        Action<AmaDatasetWrapper> check = d =>
        {
            Assert.Equal(1u, d.Setup.TraceSettings.SelectedTrace());
            Assert.Equal(TraceMathModeEnum.MemMinMeas, d.Setup.TraceSettings.TraceMathMode(1));
            Assert.True(d.Setup.TraceSettings.ShowTraceEnabled(0));
        };
        check(ThroughFile(ds.SaveToFile, AmaDatasetWrapper.FromFile));
        check(AmaDatasetWrapper.FromMemory(ds.ToMemory()));
        AmaDatasetWrapper clone = ds.Clone();
        clone.Setup.TraceSettings.SelectedTrace(0);
        check(ds);
        Assert.Equal(0u, clone.Setup.TraceSettings.SelectedTrace());
    }

    [Fact]
    public void BufferWithoutHeaderOrOfAnotherModeIsRejected()
    {
        // A valid analyser buffer from ToMemory, used below as input of the wrong mode.
        byte[] sa = SaDatasetWrapper.FromMemory(Header("FSH4", "SpectrumAnalyzer")).ToMemory();
        // 64 zero bytes: no header at all.
        Assert.Throws<InvalidDataException>(() => SaDatasetWrapper.FromMemory(new byte[64]));
        Assert.Throws<InvalidDataException>(() => PmDatasetWrapper.FromMemory(sa));
        // A header alone gives a default dataset, as above, but a header followed by 10 zero bytes
        // is refused.
        Assert.Throws<InvalidDataException>(() => SaDatasetWrapper.FromMemory(Header("FSH4", "SpectrumAnalyzer").Concat(new byte[10])));
    }
}

/// <summary>
/// Declared in the global namespace and without System.Linq imported, so Concat in the test binds
/// to this extension and returns a byte array.
/// </summary>
static class Bytes
{
    /// <summary>
    /// Example: a 30-byte header and 10 zero bytes give a 40-byte array with the header first.
    /// </summary>
    public static byte[] Concat(this byte[] a, byte[] b) { var r = new byte[a.Length + b.Length]; a.CopyTo(r, 0); b.CopyTo(r, a.Length); return r; }
}
