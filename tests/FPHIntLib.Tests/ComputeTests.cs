using System;
using System.Text;
using NativeCore;
using Xunit;

/// <summary>What the native core stand-in computes, one test each.</summary>
public unsafe class ComputeTests
{
    static SaDatasetWrapper Analyser(params (int index, double level)[] peaks)
    {
        var ds = SaDatasetWrapper.FromMemory(Encoding.ASCII.GetBytes("DATASET FSH4 SpectrumAnalyzer\n"));
        Sys.SA.FsmSpectrumDOB* tr = ds.GetInternalDataPointer()->refTrace(Osl.TraceId.Type.Tra0);
        tr->StartX = 1e6; tr->StopX = 711e6;
        for (int i = 0; i < 711; i++) tr->Y[i] = -90;
        foreach (var p in peaks)
            for (int d = -3; d <= 3; d++) tr->Y[p.index + d] = p.level - 10 * Math.Abs(d);
        return ds;
    }

    [Fact]
    public void LevelConversion()
    {
        Assert.Equal(30, new Osl.Sys.LevelConverter(Levels.Watt, Levels.dBm, 50).Convert(1), 9);
        Assert.Equal(106.99, new Osl.Sys.LevelConverter(Levels.dBm, Levels.dBuV, 50).Convert(0), 2);
        Assert.Equal(48.75, new Osl.Sys.LevelConverter(Levels.dBm, Levels.dBmV, 75).Convert(0), 2);
    }

    [Fact]
    public void PeakNextPeakMinimumAndAllPeaks()
    {
        SaDatasetWrapper ds = Analyser((100, -20), (400, -10), (600, -30));
        var search = new Osl.SA.MarkerPeakSearcherFrequency(ds.GetInternalDataPointer());
        Osl.SA.SaMarkerSettings* m = ds.GetInternalDataPointer()->refSetup()->refMarkerSettings();
        Assert.True(search.refMarkerToPeak(0, Osl.TraceId.Type.Tra0));
        Assert.Equal(400, m->refMarkerPosition(0)->OpMode);
        Assert.Equal(401e6, m->refMarkerPosition(0)->Value, 3);
        Assert.True(ds.Setup.MarkerSettings.MarkerEnabled(0));
        Assert.True(search.refMoveMarkerToNextPeak(0, Osl.TraceId.Type.Tra0));
        Assert.Equal(100, m->refMarkerPosition(0)->OpMode);
        Assert.True(search.refNewMarkerToNextPeak(0, Osl.TraceId.Type.Tra0));
        Assert.Equal(600, m->refMarkerPosition(1)->OpMode);
        Assert.True(search.refMarkerToMinimum(2, Osl.TraceId.Type.Tra0));
        Assert.Equal(-90, m->refMarkerLevel(2)->Value);
        Assert.True(search.refAllMarkersToPeak(Osl.TraceId.Type.Tra0));
        Assert.Equal(new[] { 400, 100, 600 }, new[] { m->refMarkerPosition(0)->OpMode, m->refMarkerPosition(1)->OpMode, m->refMarkerPosition(2)->OpMode });
    }

    [Fact]
    public void NdbDownFindsBothCrossings()
    {
        SaDatasetWrapper ds = Analyser((400, -10));
        new Osl.SA.MarkerPeakSearcherFrequency(ds.GetInternalDataPointer()).refMarkerToPeak(0, Osl.TraceId.Type.Tra0);
        Assert.True(Peaks.NdbDown(ds.GetInternalDataPointer(), 0, Osl.TraceId.Type.Tra0, 15, out double left, out double right));
        Assert.Equal(399.5e6, left, 0);
        Assert.Equal(402.5e6, right, 0);
        Assert.False(Peaks.NdbDown(ds.GetInternalDataPointer(), 0, Osl.TraceId.Type.Tra0, 100, out left, out right));
    }

    [Fact]
    public void LimitCheckOfTraceAgainstLine()
    {
        SaDatasetWrapper ds = Analyser((400, -10));
        LimitLineSettingWrapper setting = ds.Setup.LineSettings.LimitLine(0);
        LimitLineWrapper line = new LimitLineWrapper();
        foreach (var (x, y) in new[] { (0.0, -5.0), (800e6, -5.0) }) { int i = line.CreateDataPoint(); line.SetX(i, x); line.SetY(i, y); }
        setting.SetLimitLine(line);
        Sys.SA.FsmSpectrumDOB* tr = ds.GetInternalDataPointer()->refTrace(Osl.TraceId.Type.Tra0);
        Assert.Equal(Limits.Pass, Limits.Check(setting.GetLimitLine().GetInternalDataPointer(), tr));
        setting.GetLimitLine().SetY(1, -25);
        Assert.Equal(Limits.Fail, Limits.Check(setting.GetLimitLine().GetInternalDataPointer(), tr));
        setting.SetLimitType(LimitTypeEnum.Lower);
        Assert.Equal(Limits.Fail, Limits.Check(setting.GetLimitLine().GetInternalDataPointer(), tr));
    }

    [Fact]
    public void LimitLineInterpolatesAndKeepsXOrder()
    {
        var line = new LimitLineWrapper();
        line.InsertDataPoint(Point(300, -30));
        line.InsertDataPoint(Point(100, -10));
        Assert.Equal(-20, line.GetInterpolatedY(200), 9);
        Assert.True(line.IsValid());
        line.SetX(0, 400);
        Assert.False(line.IsSorted());
        line.Sort();
        Assert.Equal(0, line.FindLowerBound(350));
    }

    static DataPointWrapper Point(double x, double y)
    {
        var p = (Sys.DataPoint*)Mem.Alloc(sizeof(Sys.DataPoint));
        var w = new DataPointWrapper(p);
        w.SetX(x); w.SetY(y);
        return w;
    }

    [Fact]
    public void ChannelTableFindsOverlapAndSortsBands()
    {
        var table = new ChannelTableWrapper();
        int a = table.CreateBand(); table.SetFirstChannelNr(a, 100); table.SetNofChannels(a, 50); table.SetChannelSpacing(a, 200e3);
        int b = table.CreateBandBefore(a); table.SetFirstChannelNr(b, 1); table.SetNofChannels(b, 124); table.SetChannelSpacing(b, 200e3);
        Assert.True(table.IsInterleaved());
        Assert.False(table.Check());
        table.SetNofChannels(0, 99);
        table.Sort();
        Assert.Equal(1, table.GetFirstChannelNr(0));
        Assert.True(table.Check());
        Assert.True(table.IsValidChannelNr(149));
        Assert.False(table.IsValidChannelNr(150));
    }

    [Fact]
    public void PowerMeterDisplayModeAndForwardUnitRules()
    {
        Assert.Equal(ManagedPmDisplayMode.ChannelPower, System.PmUtilWrapper.GetDisplayMode(true, ManagedPmModel.FshZ1, ManagedPmMeasMode.Numeric));
        Assert.Equal(ManagedPmDisplayMode.Directional, System.PmUtilWrapper.GetDisplayMode(false, ManagedPmModel.FshZ44, ManagedPmMeasMode.Numeric));
        Assert.Equal(ManagedPmDisplayMode.PulseTrace, System.PmUtilWrapper.GetDisplayMode(false, ManagedPmModel.NrpZ11, ManagedPmMeasMode.Trace));
        var ds = PmDatasetWrapper.FromMemory(Encoding.ASCII.GetBytes("DATASET FSH4 PowerMeter\n"));
        ds.Setup.ForwardedPowerUnit(ManagedPmFwdPowerUnit.Power_dB);
        ds.GetInternalDataPointer()->refSetup()->displayMode = (int)ManagedPmDisplayMode.Directional;
        ds.Setup.ForwardedPowerUnit(ManagedPmFwdPowerUnit.Power_Watt);
        Assert.Equal(ManagedPmFwdPowerUnit.Power_Watt, ds.Setup.ForwardedPowerUnit());
        ds.GetInternalDataPointer()->refSetup()->displayMode = (int)ManagedPmDisplayMode.Single;
        Assert.Equal(ManagedPmFwdPowerUnit.Power_dB, ds.Setup.ForwardedPowerUnit());
    }

    [Fact]
    public void StandardsCheckTheirValues()
    {
        var acp = new ACPStandard();
        Assert.True(acp.IsValidAdjChannelSpacing(0));
        acp.SetAdjChannelSpacing(1, 1e6);
        Assert.False(acp.IsValidAdjChannelSpacing(1));
        var tdma = new Jaldevel.Orion.Core.HostAPI.TDMAStandard();
        tdma.SetBurstLength(1e-3);
        Assert.Equal(1000, tdma.GetResolutionBandwidth(), 6);
        tdma.SetAutoSweepTime(false);
        tdma.SetSweepTime(1e-4);
        Assert.False(tdma.IsValidBurstLength());
    }

    [Fact]
    public void SpectrumEmissionMaskChecksSegments()
    {
        var sem = new SEMStandard();
        sem.SetNrOfSegments(2);
        sem.SetRangeStart(0, -5e6); sem.SetRangeStop(0, -2.5e6);
        sem.SetRangeStart(1, -2.5e6); sem.SetRangeStop(1, 2.5e6);
        Assert.True(sem.AreSegmentsConsistent());
        Assert.True(sem.SizeChecksOk());
        sem.SetLimitStartAbs(1, 500);
        Assert.False(sem.SizeChecksOk());
        sem.SetRangeStart(1, -2e6);
        Assert.False(sem.AreSegmentsConsistent());
    }

    [Fact]
    public void TransducerVerifiesItsFactorTables()
    {
        Sys.SA.Transducer* t = libvcrt.MakeTransducerObject();
        t->AddFactor(0, 1e9, 20); t->AddFactor(0, 1e6, 30);
        Assert.False(libvcrt.TransducerVerifyData(t));
        libvcrt.TransducerSortFactorTable(t, 0);
        Assert.True(libvcrt.TransducerVerifyData(t));
        Assert.Equal(1e6, libvcrt.TransducerGetFirstXVal(t, 0));
        Assert.Equal(30, libvcrt.TransducerGetMaxY(t, 0));
        libvcrt.TransducerSetNrOfFactorTables(t, 3);
        Assert.True(libvcrt.TransducerIsIsotropicAntenna(t));
        Assert.False(libvcrt.TransducerVerifyNrOfFactors(t));
        libvcrt.TransducerDelete(t);
    }
}
