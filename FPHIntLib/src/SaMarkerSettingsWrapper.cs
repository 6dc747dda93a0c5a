/*
 * Exposes native marker settings through get and set overloads that share a name, each working
 * through pInternalData at call time. On/off values become bools: a read is true only when the
 * native value is On, and a write maps true to On and false to Off. Per-marker methods pass the
 * index i straight to the native side. Enum values cross between managed and native types by
 * numeric cast.
 */
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

using System.Runtime.InteropServices;

public unsafe class SaMarkerSettingsWrapper
{
    /// <summary>
    /// Supplied by the caller and never freed here; every accessor dereferences it, so it must stay
    /// valid and non-null.
    /// </summary>
    private Osl.SA.SaMarkerSettings* pInternalData;

    public SaMarkerSettingsWrapper(Osl.SA.SaMarkerSettings* pDOB)
    {
        pInternalData = pDOB;
    } // SaMarkerSettingsWrapper

    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerList()
    {
        // MarkerList is read-only here, with no setter overload.
        Nested_Instr_Gen.OffOnType temp = pInternalData->refMarkerList();
        // Any native value other than On, including an unexpected one, reads as false.
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // MarkerList

    public void SearchRangesEnabled([MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Nested_Instr_Gen.OffOnType temp = newval ? Nested_Instr_Gen.OffOnType.On : Nested_Instr_Gen.OffOnType.Off;
        pInternalData->refSearchRangesEnabled(temp);
    } // SearchRangesEnabled

    [return: MarshalAs(UnmanagedType.U1)]
    public bool SearchRangesEnabled()
    {
        Nested_Instr_Gen.OffOnType temp = pInternalData->refSearchRangesEnabled();
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // SearchRangesEnabled

    public void PeakThresholdEnabled([MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Nested_Instr_Gen.OffOnType temp = newval ? Nested_Instr_Gen.OffOnType.On : Nested_Instr_Gen.OffOnType.Off;
        pInternalData->refPeakThresholdEnabled(temp);
    } // PeakThresholdEnabled

    [return: MarshalAs(UnmanagedType.U1)]
    public bool PeakThresholdEnabled()
    {
        Nested_Instr_Gen.OffOnType temp = pInternalData->refPeakThresholdEnabled();
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // PeakThresholdEnabled

    /// <summary>
    /// No bounds check is made on i here; its valid range is whatever the native accessor accepts.
    /// </summary>
    public void MarkerEnabled(uint i, [MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Nested_Instr_Gen.OffOnType temp = newval ? Nested_Instr_Gen.OffOnType.On : Nested_Instr_Gen.OffOnType.Off;
        pInternalData->refMarkerEnabled(i, temp);
    } // MarkerEnabled

    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerEnabled(uint i)
    {
        Nested_Instr_Gen.OffOnType temp = pInternalData->refMarkerEnabled(i);
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // MarkerEnabled

    public void MarkerType(uint i, Instr_GenWrapper.MarkerType newval)
    {
        // The managed and native marker types must keep the same numeric values, since the cast
        // maps by number alone.
        pInternalData->refMarkerType(i, (Nested_Instr_Gen.MarkerType)newval);
    } // MarkerType

    public Instr_GenWrapper.MarkerType MarkerType(uint i)
    {
        return (Instr_GenWrapper.MarkerType)pInternalData->refMarkerType(i);
    } // MarkerType

    public void MarkerActiveSearchRange(uint i, Instr_SpecWrapper.MarkerSearchRangeType newval)
    {
        pInternalData->refMarkerActiveSearchRange(i, (Nested_Instr_Spec.MarkerSearchRangeType)newval);
    } // MarkerActiveSearchRange

    public Instr_SpecWrapper.MarkerSearchRangeType MarkerActiveSearchRange(uint i)
    {
        return (Instr_SpecWrapper.MarkerSearchRangeType)pInternalData->refMarkerActiveSearchRange(i);
    } // MarkerActiveSearchRange

    public void MarkerSelected(uint newval)
    {
        // The selected marker index lives in a native integer holder and is set through refInt
        // with no range check.
        pInternalData->refMarkerSelected().refInt(newval);
    } // MarkerSelected

    public uint MarkerSelected()
    {
        return pInternalData->refMarkerSelected().refInt();
    } // MarkerSelected

    public void DisplayMode(Instr_SpecWrapper.MarkerDispMode newval)
    {
        pInternalData->refDisplayMode((Nested_Instr_Spec.MarkerDispMode)newval);
    } // DisplayMode

    public Instr_SpecWrapper.MarkerDispMode DisplayMode()
    {
        return (Instr_SpecWrapper.MarkerDispMode)pInternalData->refDisplayMode();
    } // DisplayMode

    [return: MarshalAs(UnmanagedType.U1)]
    public bool FrequencyCountEnabled()
    {
        // Read-only: unlike the search-range and peak-threshold flags, frequency counting has no
        // setter in this class.
        Nested_Instr_Gen.OffOnType temp = pInternalData->refFrequencyCountEnabled();
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // FrequencyCountEnabled

    public void MarkerNoiseState(uint i, [MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Nested_Instr_Gen.OffOnType temp = newval ? Nested_Instr_Gen.OffOnType.On : Nested_Instr_Gen.OffOnType.Off;
        pInternalData->refMarkerNoiseState(i, temp);
    } // MarkerNoiseState

    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerNoiseState(uint i)
    {
        Nested_Instr_Gen.OffOnType temp = pInternalData->refMarkerNoiseState(i);
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // MarkerNoiseState

    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerFreqCountState(uint i)
    {
        Nested_Instr_Gen.OffOnType temp = pInternalData->refMarkerFreqCountState(i);
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // MarkerFreqCountState

    public void MarkerNdbDownState(uint i, [MarshalAs(UnmanagedType.U1)] bool newval)
    {
        Nested_Instr_Gen.OffOnType temp = newval ? Nested_Instr_Gen.OffOnType.On : Nested_Instr_Gen.OffOnType.Off;
        pInternalData->refMarkerNdbDownState(i, temp);
    } // MarkerNdbDownState

    [return: MarshalAs(UnmanagedType.U1)]
    public bool MarkerNdbDownState(uint i)
    {
        Nested_Instr_Gen.OffOnType temp = pInternalData->refMarkerNdbDownState(i);
        return (temp == Nested_Instr_Gen.OffOnType.On);
    } // MarkerNdbDownState

    public void MarkerChannelNr(uint i, uint newval)
    {
        // Stores the channel number for marker i through refInt without checking it against
        // MaxChannelNr.
        pInternalData->refMarkerChannelNr(i).refInt(newval);
    } // MarkerChannelNr

    public uint MarkerChannelNr(uint i)
    {
        return pInternalData->refMarkerChannelNr(i).refInt();
    } // MarkerChannelNr
}
