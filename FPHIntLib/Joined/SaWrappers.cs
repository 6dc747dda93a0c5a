// Members of the spectrum analyser wrappers that NorviRio calls and no wrapper file holds: the
// settings values (read and written through the native core, stubs/NativeCore/Analyser.cs, whose
// setters mark the dataset dirty), the traces' series, the level converter, the marker searches and
// calculations, the waterfall, and the names and results the reports show.
using System;
using System.Runtime.InteropServices;
using NativeCore;
using Osl.SA;
using Sys.SA;

/// <summary>The analyser's two real-time traces, as the native trace type numbers them (the
/// values the trace settings take as a trace index).</summary>
public static class fsh_TRACE_TYPE_ENUM
{
    public const uint fsh_TRACE_TYPE_RBW_RTA = 0;
    public const uint fsh_TRACE_TYPE_DET_RTA = 1;
}

public unsafe partial class SaDatasetWrapper
{
    public string GetModelNumber() { return pUnmanSaDataset->refAppSpecificData()->ModelNumber; }
    public string GetSerialNumber() { return pUnmanSaDataset->refAppSpecificData()->SerialNumber; }
    public string GetSoftwareVersion() { return pUnmanSaDataset->refAppSpecificData()->SoftwareVersion; }
}

public unsafe partial class SystemApplicationDataWrapper
{
    public string GetComments() { return pInternalData->Comments; }
    public string GetSiteName() { return pInternalData->SiteName; }
    public string GetUserName() { return pInternalData->UserName; }
}

public unsafe partial class SaSetupWrapper
{
    public SaSpgSettingsWrapper SpgSettings
    {
        get { return new SaSpgSettingsWrapper((SaSpgSettings*)Mem.Slot(Osl.eDIF.cbs(refSaSetup), SaSlots.Spg)); }
    }
}

/// <summary>The spectrogram's display settings.</summary>
public unsafe class SaSpgSettingsWrapper
{
    SaSpgSettings* pInternalData;

    public SaSpgSettingsWrapper(SaSpgSettings* pDOB) { pInternalData = pDOB; }

    public double ReferenceLevel() { return Settings.Get(pInternalData, 0); }
    public double ReferenceRange() { return Settings.Get(pInternalData, 1); }
}

public unsafe partial class SaFrequencySettingsWrapper
{
    public double Center(uint channel) { return Settings.Get(pUnmanSaFrequencySettings, SaSlots.Center, channel, Slots.Channels); }
    public double Span(uint channel) { return Settings.Get(pUnmanSaFrequencySettings, SaSlots.Span, channel, Slots.Channels); }
    public double Start(uint channel) { return Center(channel) - Span(channel) / 2; }
    public double Stop(uint channel) { return Center(channel) + Span(channel) / 2; }
    public double FrequencyOffset() { return Settings.Get(pUnmanSaFrequencySettings, SaSlots.FrequencyOffset); }
}

public unsafe partial class SaAmplitudeSettingsWrapper
{
    /// <summary>Reference level in dBm, as the traces hold their levels.</summary>
    public double ReferenceLevel(uint trace) { return Settings.Get(pAmplSet, SaSlots.RefLevel, trace, Slots.MaxTraces); }
    public double ReferenceOffset() { return Settings.Get(pAmplSet, SaSlots.RefOffset); }
    /// <summary>Height of the reference level on the screen, as a share of it (1: the top).</summary>
    public double ReferencePosition(uint trace) { return Settings.Get(pAmplSet, SaSlots.RefPosition, trace, Slots.MaxTraces); }
    public double RfAttenuation(uint channel) { return Settings.Get(pAmplSet, SaSlots.RfAttenuation, channel, Slots.Channels); }
    /// <summary>Input impedance in ohm: 50 for the 50 ohm input, 75 with a matching pad.</summary>
    public double RfImpedance() { return RfInput() == RFInputEnum.R50_ohm ? 50 : 75; }
    public double ScaleRange(uint trace) { return Settings.Get(pAmplSet, SaSlots.ScaleRange, trace, Slots.MaxTraces); }
    public void ScaleRange(uint trace, double range) { Settings.Set(pAmplSet, SaSlots.ScaleRange, trace, Slots.MaxTraces, range); }
}

public unsafe partial class TransducerSettingWrapper
{
    /// <summary>Name of the transducer in use, held in the setting's first bytes.</summary>
    public string GetTransducerName() { return pInternalData == null ? "" : Mem.GetString((byte*)pInternalData, 40); }
}

public unsafe partial class SaBandwidthSettingsWrapper
{
    public double Rbw(uint channel) { return Settings.Get(pInternalData, SaSlots.Rbw, channel, Slots.Channels); }
    public double Vbw(uint channel) { return Settings.Get(pInternalData, SaSlots.Vbw, channel, Slots.Channels); }
}

public unsafe partial class SaSweepSettingsWrapper
{
    public double GateDelay(uint channel) { return Settings.Get(pInternalData, SaSlots.GateDelay, channel, Slots.Channels); }
    public double GateLength(uint channel) { return Settings.Get(pInternalData, SaSlots.GateLength, channel, Slots.Channels); }
    public double TriggerDelay(uint channel) { return Settings.Get(pInternalData, SaSlots.TriggerDelay, channel, Slots.Channels); }
    public double TriggerLevelPercent(uint channel) { return Settings.Get(pInternalData, SaSlots.TriggerLevel, channel, Slots.Channels); }
}

public unsafe partial class SaTraceSettingsWrapper
{
    /// <summary>Height of the trace math reference line, in percent of the screen from the bottom.</summary>
    public double TraceMathPos(uint trace) { return Settings.Get(pInternalData, SaSlots.TraceMathPos, trace, Slots.MaxTraces); }
    public void TraceMathPos(uint trace, double position) { Settings.Set(pInternalData, SaSlots.TraceMathPos, trace, Slots.MaxTraces, position); }
}

public unsafe partial class SaLineSettingsWrapper
{
    /// <summary>Level of display line i, in dBm.</summary>
    public double DisplayLinePosition(uint i) { return Settings.Get(pInternalData, Slots.DisplayLinePosition, i, 2); }
    public void DisplayLinePosition(uint i, double level) { Settings.Set(pInternalData, Slots.DisplayLinePosition, i, 2, level); }
}

public unsafe partial class SaMeasurementSettingsWrapper
{
    public double BurstLength() { return Settings.Get(pInternalData, SaSlots.BurstLength); }
    public double CHPStartFrequency() { return Settings.Get(pInternalData, SaSlots.ChpStart); }
    public double CHPStopFrequency() { return Settings.Get(pInternalData, SaSlots.ChpStop); }
    public double ChannelBandwidth(uint channel) { return Settings.Get(pInternalData, SaSlots.ChannelBandwidth, channel, Slots.Channels); }
    public double PercentPowerBandwidth() { return Settings.Get(pInternalData, SaSlots.PercentPower); }
    public double TDMAStartTime() { return Settings.Get(pInternalData, SaSlots.TdmaStart); }
    public double TDMAStopTime() { return Settings.Get(pInternalData, SaSlots.TdmaStop); }
    public string CurrentStandardName() { return Settings.GetText(pInternalData, SaSlots.StandardName); }
}

public unsafe partial class SaMarkerSettingsWrapper
{
    double Get(int slot) { return Settings.Get(pInternalData, slot); }
    void Set(int slot, double value) { Settings.Set(pInternalData, slot, value); }

    public double FrequencyCountFrequency() { return Get(SaSlots.FreqCountFrequency); }

    /// <summary>X of marker i on the frequency axis; setting it moves the marker to the nearest
    /// trace point.</summary>
    public double MarkerFrequencyAbsPosition(uint i) { return pInternalData->refMarkerPosition(i)->Value; }
    public void MarkerFrequencyAbsPosition(uint i, double x) { MarkerPositions.Set(pInternalData, i, x); }
    /// <summary>X of marker i on the time axis of a zero span sweep.</summary>
    public double MarkerTimeAbsPosition(uint i) { return MarkerFrequencyAbsPosition(i); }
    public void MarkerTimeAbsPosition(uint i, double x) { MarkerPositions.Set(pInternalData, i, x); }
    /// <summary>Trace point the marker sits on.</summary>
    public uint MarkerPosition(uint i) { return (uint)pInternalData->refMarkerPosition(i)->OpMode; }

    public double MarkerNdbDownValue(uint i) { return Settings.Get(pInternalData, Markers.NdbDownValue, i, Markers.Count); }
    public void MarkerNdbDownValue(uint i, double ndb) { Settings.Set(pInternalData, Markers.NdbDownValue, i, Markers.Count, ndb); }

    public double SearchRange1FrequencyStart() { return Get(SaSlots.SearchRangeFrequency); }
    public void SearchRange1FrequencyStart(double x) { Set(SaSlots.SearchRangeFrequency, x); }
    public double SearchRange1FrequencyStop() { return Get(SaSlots.SearchRangeFrequency + 1); }
    public void SearchRange1FrequencyStop(double x) { Set(SaSlots.SearchRangeFrequency + 1, x); }
    public double SearchRange2FrequencyStart() { return Get(SaSlots.SearchRangeFrequency + 2); }
    public void SearchRange2FrequencyStart(double x) { Set(SaSlots.SearchRangeFrequency + 2, x); }
    public double SearchRange2FrequencyStop() { return Get(SaSlots.SearchRangeFrequency + 3); }
    public void SearchRange2FrequencyStop(double x) { Set(SaSlots.SearchRangeFrequency + 3, x); }
    public double SearchRange1TimeStart() { return Get(SaSlots.SearchRangeTime); }
    public void SearchRange1TimeStart(double t) { Set(SaSlots.SearchRangeTime, t); }
    public double SearchRange1TimeStop() { return Get(SaSlots.SearchRangeTime + 1); }
    public void SearchRange1TimeStop(double t) { Set(SaSlots.SearchRangeTime + 1, t); }
    public double SearchRange2TimeStart() { return Get(SaSlots.SearchRangeTime + 2); }
    public void SearchRange2TimeStart(double t) { Set(SaSlots.SearchRangeTime + 2, t); }
    public double SearchRange2TimeStop() { return Get(SaSlots.SearchRangeTime + 3); }
    public void SearchRange2TimeStop(double t) { Set(SaSlots.SearchRangeTime + 3, t); }
}

public unsafe partial class LimitLineSettingWrapper
{
    public string GetLimitLineName() { return Mem.GetString(pInternalData->Line.Name, 40); }

    /// <summary>Loads a limit line file (as the limit line editor saves it) into this setting as an
    /// upper or lower line.</summary>
    public void Load(string fileName, LimitTypeEnum limitType)
    {
        var line = new LimitLineWrapper();
        line.Load(fileName);
        SetLimitLine(line);
        SetLimitType(limitType);
    }
}

public unsafe partial class ChannelTableSettingWrapper
{
    public string GetTableName() { return Mem.GetString(pInternalData->Table.Name, 40); }

    /// <summary>Name of the band that holds the channel number; empty when none does.</summary>
    public string GetBandName(int channelNr)
    {
        int band = ChannelTables.BandOf(&pInternalData->Table, channelNr);
        return band < 0 ? "" : Mem.GetString(pInternalData->Table.BandName + band * ChannelTable.BandNameSize, ChannelTable.BandNameSize);
    }
}

public unsafe partial class FsmSpectrumDOBWrapper
{
    /// <summary>The levels of a series; empty while the trace holds no sweep or has no such series.</summary>
    public double[] GetYSeries(uint seriesId) { return Series(pSpectrumDOB, seriesId); }
    public uint GetySerieIDsSize() { return (uint)pSpectrumDOB->Series; }
    public UnitsEnum YSeriesUnit(uint seriesId) { return (UnitsEnum)pSpectrumDOB->YUnit; }
    public UnitsEnum XSeriesUnit(uint seriesId) { return (UnitsEnum)pSpectrumDOB->XUnit; }
    public uint GetNrOfCompleteSweeps() { return (uint)pSpectrumDOB->Sweeps; }

    internal static double[] Series(FsmSpectrumDOB* tr, uint seriesId)
    {
        if (seriesId >= tr->Series || tr->Filled == 0) return new double[0];
        var y = new double[tr->Count];
        for (int i = 0; i < y.Length; i++) y[i] = seriesId == 0 ? tr->Y[i] : tr->Y2[i];
        return y;
    }
}

public unsafe partial class FsmMemoryDOBWrapper
{
    public double[] GetYSeries(uint seriesId) { return FsmSpectrumDOBWrapper.Series(&pSpectrumDOB->Trace, seriesId); }
    public uint GetySerieIDsSize() { return (uint)pSpectrumDOB->Trace.Series; }
}

public unsafe partial class OccupiedBandwidthDOBWrapper
{
    ObwResult* Result { get { return (ObwResult*)pInternalData; } }
    public double GetStartFreq() { return Result->Start; }
    public double GetStopFreq() { return Result->Stop; }
    public double GetBandwidth() { return Result->Stop - Result->Start; }
}

public unsafe partial class AdjacentChannelPowerWrapper
{
    AcpResult* Result { get { return (AcpResult*)pInternalData; } }
    static int Index(uint i) { if (i >= AcpResult.MaxChannels) throw new ArgumentOutOfRangeException(nameof(i)); return (int)i; }

    public uint GetNrOfTxChannels() { return (uint)Result->NofTx; }
    public uint GetNrOfAdjChannels() { return (uint)Result->NofAdj; }
    public double GetTxChannelStartFreq(uint i) { return Result->TxStart[Index(i)]; }
    public double GetTxChannelStopFreq(uint i) { return Result->TxStop[Index(i)]; }
    public double GetLowerAdjChannelStartFreq(uint i) { return Result->LowerStart[Index(i)]; }
    public double GetLowerAdjChannelStopFreq(uint i) { return Result->LowerStop[Index(i)]; }
    public double GetUpperAdjChannelStartFreq(uint i) { return Result->UpperStart[Index(i)]; }
    public double GetUpperAdjChannelStopFreq(uint i) { return Result->UpperStop[Index(i)]; }
}

public unsafe partial class WaterfallDOBWrapper
{
    Spectrogram* Ring { get { return (Spectrogram*)pUnmanSaDataset; } }

    public uint GetNumTraces() { return (uint)Ring->NofTraces; }
    public bool IsTraceValid(int traceNumber) { return Ring->IsValid(traceNumber); }
    public double[] GetTrace(int traceNumber) { return Ring->Line(traceNumber); }
    public uint GetCycle() { return (uint)Ring->Cycle; }
    public uint WritePtr() { return (uint)Ring->WritePtr; }
    /// <summary>Time of a line as a FILETIME (100 ns since 1601, UTC); 0 when none was recorded.</summary>
    public long GetTimestamp(int traceNumber) { return Ring->IsValid(traceNumber) ? Ring->Stamp[traceNumber] : 0; }
    /// <summary>Level at a point of the line chosen by SetTraceNumber.</summary>
    public double GetSample(int i)
    {
        if (!Ring->IsValid(iTraceNumber) || i < 0 || i >= Spectrogram.Points) throw new ArgumentOutOfRangeException(nameof(i));
        return Ring->Y[iTraceNumber * Spectrogram.Points + i];
    }
}

public unsafe partial class LevelConverterWrapper
{
    double referenceLevel;
    UnitsEnum referenceUnit;

    /// <summary>Converts levels from one unit to another at an impedance; the reference level
    /// (in the from unit) is the 100 % of a conversion to Percent.</summary>
    public LevelConverterWrapper(UnitsEnum from, UnitsEnum to, double impedance, double referenceLevel)
        : this(from, to, impedance, referenceLevel, from)
    {
    }

    /// <summary>As above; referenceUnit, the unit the display shows, tells whether a percentage is
    /// one of power or of voltage.</summary>
    public LevelConverterWrapper(UnitsEnum from, UnitsEnum to, double impedance, double referenceLevel, UnitsEnum referenceUnit)
        : this()
    {
        *pInternalData = new Osl.Sys.LevelConverter((int)from, (int)to, impedance);
        this.referenceLevel = referenceLevel;
        this.referenceUnit = referenceUnit;
    }

    public double Convert(double value)
    {
        return LevelRules.Convert(value, pInternalData->From, pInternalData->To, pInternalData->Impedance, referenceLevel, (int)referenceUnit);
    }
}

public unsafe partial class SaMarkerPeakSearchWrapper
{
    /// <summary>Makes the searchers work on the dataset's traces and markers.</summary>
    public void CreateMarkerPeakSearchers(SaDatasetWrapper dataset) { CreateMarkerPeakSearchers(dataset.GetInternalDataPointer()); }
    public void CreateMarkerPeakSearchers(IanDatasetWrapper dataset) { CreateMarkerPeakSearchers(dataset.GetInternalDataPointer()); }

    void CreateMarkerPeakSearchers(SaDataset* dataset)
    {
        DisposeManaged();
        pInternalData = dataset;
        pMarkerPeakSearcherFrequency = (MarkerPeakSearcherFrequency*)Mem.Alloc(sizeof(MarkerPeakSearcherFrequency));
        *pMarkerPeakSearcherFrequency = new MarkerPeakSearcherFrequency(pInternalData);
    }
}

namespace System
{
    public partial class SaCalcLimitLineResultWrapper
    {
        /// <summary>Checks the trace the line is assigned to against the line.</summary>
        public static unsafe ResultEnum CalculateResult(SaDatasetWrapper dataset, LimitLineWrapper limitLine)
        {
            Sys.SA.LimitLine* line = limitLine.GetInternalDataPointer();
            Sys.SA.FsmSpectrumDOB* trace = dataset.GetInternalDataPointer()->refTrace(IntToTraceId(line->AssignedTrace));
            return (ResultEnum)TraceRules.Check(line, trace);
        }
    }

    public partial class SaCalcNoiseWrapper
    {
        /// <summary>Noise density at a trace point of the selected trace, in the trace's unit per
        /// Hz; valid is cleared when it cannot be given.</summary>
        public static double CalcNoise(FsmSpectrumDOBWrapper trace, SaTraceSettingsWrapper traceSettings, SaBandwidthSettingsWrapper bandwidthSettings,
            SaFrequencySettingsWrapper frequencySettings, SaSweepSettingsWrapper sweepSettings, uint selectedTrace, uint position, ref bool valid)
        {
            double density;
            valid = TraceRules.NoiseDensity(trace.GetYSeries(0), position, bandwidthSettings.Rbw(selectedTrace), out density) && valid;
            return density;
        }
    }

    public partial class SaFindNdbDownPosWrapper
    {
        /// <summary>The trace points on both sides of the point at that lie the n dB of marker 1
        /// below its level, no further than maxDistance points away.</summary>
        public void FindNdbDownPos(FsmSpectrumDOBWrapper trace, SaMarkerSettingsWrapper markerSettings, uint at, float maxDistance,
            out uint left, out bool leftFound, out uint right, out bool rightFound)
        {
            TraceRules.NdbDown(trace.GetYSeries(0), at, markerSettings.MarkerNdbDownValue(0), maxDistance, out left, out leftFound, out right, out rightFound);
        }
    }
}
