// Members of the modulation analyser wrappers that CallistoLib calls and no wrapper file holds: the
// setup's settings, the AM and FM results with their limits and limit checks, the AM and FM limits
// files, and the dataset's identity. They read the native core stand-in (stubs/NativeCore/Ama.cs
// describes the layout).
using NativeCore;

public unsafe partial class AmaFrequencySettingsWrapper
{
    /// <summary>
    /// Each per-trace getter asks AmaSlots.Get for the slot of that setting and trace and reads its
    /// Value. The getters without a trace argument read a slot that holds one value for the whole
    /// setup.
    /// </summary>
    public double Center(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.Center, trace)->Value; }
    public double Span(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.Span, trace)->Value; }
    /// <summary>
    /// Start and stop are worked out from center and span, and both are read again on each call. A
    /// center of 100 MHz and a span of 20 MHz give a start of 90 MHz here and a stop of 110 MHz
    /// below.
    /// </summary>
    public double Start(uint trace) { return Center(trace) - Span(trace) / 2; }
    public double Stop(uint trace) { return Center(trace) + Span(trace) / 2; }
    public double FrequencyOffset() { return AmaSlots.Get(pInternalData, AmaSlots.FrequencyOffset)->Value; }
}

public unsafe partial class AmaAmplitudeSettingsWrapper
{
    public double ReferenceLevel(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.RefLevel, trace)->Value; }
    public double ReferencePosition(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.RefPosition, trace)->Value; }
    public double RfAttenuation(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.RfAttenuation, trace)->Value; }
    public double ReferenceOffset() { return AmaSlots.Get(pInternalData, AmaSlots.RefOffset)->Value; }
    public double AmScaleRange() { return AmaSlots.Get(pInternalData, AmaSlots.AmScaleRange)->Value; }
    public double FmScaleRange() { return AmaSlots.Get(pInternalData, AmaSlots.FmScaleRange)->Value; }
    /// <summary>
    /// The input choice is kept in the slot's OpMode, not in Value, and is read as an RFInputEnum;
    /// RfImpedance builds on this result.
    /// </summary>
    public RFInputEnum RfInput() { return (RFInputEnum)AmaSlots.Get(pInternalData, AmaSlots.RfInput)->OpMode; }
    /// <summary>The input impedance in ohms: 50 for the 50 ohm input, 75 for the others.</summary>
    public double RfImpedance() { return RfInput() == RFInputEnum.R50_ohm ? 50 : 75; }
    /// <summary>
    /// Mode settings such as auto attenuation and amplitude unit are read from OpMode per trace and
    /// cast to their enums, just as the RF input is.
    /// </summary>
    public AutoRFAttnEnum AutoRfAttenuationMode(uint trace) { return (AutoRFAttnEnum)AmaSlots.Get(pInternalData, AmaSlots.AutoRfAttenuation, trace)->OpMode; }
    public AmptUnitEnum AmplitudeUnit(uint trace) { return (AmptUnitEnum)AmaSlots.Get(pInternalData, AmaSlots.AmptUnit, trace)->OpMode; }
}

public unsafe partial class AmaBandwidthSettingsWrapper
{
    public double Rbw(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.Rbw, trace)->Value; }
    public double Vbw(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.Vbw, trace)->Value; }
}

public unsafe partial class AmaSweepSettingsWrapper
{
    public double SweepTime(uint trace) { return AmaSlots.Get(pInternalData, AmaSlots.SweepTime, trace)->Value; }
}

public unsafe partial class AmaAmResultsDOBWrapper
{
    /// <summary>
    /// At turns the result enum into its integer index among the AM results of refAmaAmDob. Every
    /// getter below goes through it, so the value, the units, the limits and the checks for one
    /// result all come from the same entry.
    /// </summary>
    AmaResult* At(ManagedAmaAmResults what) { return AmaResults.At(refAmaAmDob, (int)what); }
    public double GetResult(ManagedAmaAmResults what) { return At(what)->Value; }
    public UnitsEnum GetResultUnit(ManagedAmaAmResults what) { return (UnitsEnum)At(what)->Unit; }
    public double GetUpperLimitValue(ManagedAmaAmResults what) { return At(what)->Upper; }
    public UnitsEnum GetUpperLimitUnit(ManagedAmaAmResults what) { return (UnitsEnum)At(what)->UpperUnit; }
    /// <summary>
    /// Pass or fail is not read from a field of the entry: AmaResults.UpperCheck works it out from
    /// the entry, and its number is cast to PassFailEnum. LowerCheck does the same for the lower
    /// limit.
    /// </summary>
    public PassFailEnum GetUpperLimitResult(ManagedAmaAmResults what) { return (PassFailEnum)AmaResults.UpperCheck(At(what)); }
    public double GetLowerLimitValue(ManagedAmaAmResults what) { return At(what)->Lower; }
    public UnitsEnum GetLowerLimitUnit(ManagedAmaAmResults what) { return (UnitsEnum)At(what)->LowerUnit; }
    public PassFailEnum GetLowerLimitResult(ManagedAmaAmResults what) { return (PassFailEnum)AmaResults.LowerCheck(At(what)); }
}

public unsafe partial class AmaFmResultsDOBWrapper
{
    /// <summary>
    /// This mirrors the AM results wrapper, but over refAmaFmDob and indexed by the FM result enum.
    /// </summary>
    AmaResult* At(ManagedAmaFmResults what) { return AmaResults.At(refAmaFmDob, (int)what); }
    public double GetResult(ManagedAmaFmResults what) { return At(what)->Value; }
    public UnitsEnum GetResultUnit(ManagedAmaFmResults what) { return (UnitsEnum)At(what)->Unit; }
    public double GetUpperLimitValue(ManagedAmaFmResults what) { return At(what)->Upper; }
    public UnitsEnum GetUpperLimitUnit(ManagedAmaFmResults what) { return (UnitsEnum)At(what)->UpperUnit; }
    public PassFailEnum GetUpperLimitResult(ManagedAmaFmResults what) { return (PassFailEnum)AmaResults.UpperCheck(At(what)); }
    public double GetLowerLimitValue(ManagedAmaFmResults what) { return At(what)->Lower; }
    public UnitsEnum GetLowerLimitUnit(ManagedAmaFmResults what) { return (UnitsEnum)At(what)->LowerUnit; }
    public PassFailEnum GetLowerLimitResult(ManagedAmaFmResults what) { return (PassFailEnum)AmaResults.LowerCheck(At(what)); }
}

public unsafe partial class AmaAmLimitsWrapper
{
    /// <summary>
    /// The limits come from the parallel arrays of pData, indexed by the result's number, so entry
    /// i of upperLimits, lowerLimits and both enabled arrays all belong to result i.
    /// </summary>
    public double GetUpperLimitValue(ManagedAmaAmResults what) { return pData->upperLimits[(int)what].value; }
    public double GetLowerLimitValue(ManagedAmaAmResults what) { return pData->lowerLimits[(int)what].value; }
    public UnitsEnum GetUpperLimitUnit(ManagedAmaAmResults what) { return (UnitsEnum)pData->upperLimits[(int)what].unit; }
    public UnitsEnum GetLowerLimitUnit(ManagedAmaAmResults what) { return (UnitsEnum)pData->lowerLimits[(int)what].unit; }
    public bool GetUpperLimitEnabled(ManagedAmaAmResults what) { return pData->upperLimitsEnabled[(int)what]; }
    public bool GetLowerLimitEnabled(ManagedAmaAmResults what) { return pData->lowerLimitsEnabled[(int)what]; }
    /// <summary>
    /// The false argument picks the AM side in AmaResults, matching the false that Save and Load
    /// pass to AmaLimitsFile; the FM wrapper passes true.
    /// </summary>
    public double GetMaximum(ManagedAmaAmResults what) { return AmaResults.Maximum(false, (int)what); }
    public double GetMinimum(ManagedAmaAmResults what) { return AmaResults.Minimum(false, (int)what); }
    public UnitsEnum GetUnit(ManagedAmaAmResults what) { return (UnitsEnum)AmaResults.Unit(false, (int)what); }

    public void Save(string name)
    {
        // Both arrays have AmaResults.Count entries, one per result index, so the file always
        // carries a full set of upper and lower limits with their units and enabled flags.
        var upper = new AmaFileLimit[AmaResults.Count];
        var lower = new AmaFileLimit[AmaResults.Count];
        for (int i = 0; i < AmaResults.Count; i++)
        {
            upper[i] = new AmaFileLimit { Value = pData->upperLimits[i].value, Unit = (int)pData->upperLimits[i].unit, On = pData->upperLimitsEnabled[i] };
            lower[i] = new AmaFileLimit { Value = pData->lowerLimits[i].value, Unit = (int)pData->lowerLimits[i].unit, On = pData->lowerLimitsEnabled[i] };
        }
        AmaLimitsFile.Save(name, false, upper, lower);
    }

    public void Load(string name)
    {
        var upper = new AmaFileLimit[AmaResults.Count];
        var lower = new AmaFileLimit[AmaResults.Count];
        // The whole file is read into the arrays first. Each limit then goes back through the Set
        // methods in index order: value and unit first, then the enabled flag, for upper and then
        // lower.
        AmaLimitsFile.Load(name, false, upper, lower);
        for (int i = 0; i < AmaResults.Count; i++)
        {
            SetUpperLimit((ManagedAmaAmResults)i, upper[i].Value, (UnitsEnum)upper[i].Unit);
            SetUpperLimitEnabled((ManagedAmaAmResults)i, upper[i].On);
            SetLowerLimit((ManagedAmaAmResults)i, lower[i].Value, (UnitsEnum)lower[i].Unit);
            SetLowerLimitEnabled((ManagedAmaAmResults)i, lower[i].On);
        }
    }
}

public unsafe partial class AmaFmLimitsWrapper
{
    /// <summary>The limit entry the setters write: upper ones from byte 4, lower ones after 11.</summary>
    Sys.SA.AmaLimit* Limit(ManagedAmaFmResults what, bool lower)
    {
        // The pointer is cast to AmaLimit* before the additions, so the offsets count whole
        // entries, not bytes. The upper entry for result 3 is the fourth entry after byte 4, and
        // its lower entry lies Count + 3 entries past byte 4.
        return (Sys.SA.AmaLimit*)((byte*)pData + 4) + (lower ? AmaResults.Count : 0) + (int)what;
    }

    /// <summary>
    /// Threshold holds the limit value and Format holds its unit, so the FM getters give the same
    /// information as the AM ones, just from other field names.
    /// </summary>
    public double GetUpperLimitValue(ManagedAmaFmResults what) { return Limit(what, false)->Threshold; }
    public double GetLowerLimitValue(ManagedAmaFmResults what) { return Limit(what, true)->Threshold; }
    public UnitsEnum GetUpperLimitUnit(ManagedAmaFmResults what) { return (UnitsEnum)Limit(what, false)->Format; }
    public UnitsEnum GetLowerLimitUnit(ManagedAmaFmResults what) { return (UnitsEnum)Limit(what, true)->Format; }
    public bool GetUpperLimitEnabled(ManagedAmaFmResults what) { return Limit(what, false)->Enabled; }
    public bool GetLowerLimitEnabled(ManagedAmaFmResults what) { return Limit(what, true)->Enabled; }
    public double GetMaximum(ManagedAmaFmResults what) { return AmaResults.Maximum(true, (int)what); }
    public double GetMinimum(ManagedAmaFmResults what) { return AmaResults.Minimum(true, (int)what); }
    public UnitsEnum GetUnit(ManagedAmaFmResults what) { return (UnitsEnum)AmaResults.Unit(true, (int)what); }

    public void Save(string name)
    {
        var upper = new AmaFileLimit[AmaResults.Count];
        var lower = new AmaFileLimit[AmaResults.Count];
        for (int i = 0; i < AmaResults.Count; i++)
        {
            // Save reads through the same Limit pointers as the getters, so what goes into the
            // file is exactly what the getters report.
            Sys.SA.AmaLimit* u = Limit((ManagedAmaFmResults)i, false), l = Limit((ManagedAmaFmResults)i, true);
            upper[i] = new AmaFileLimit { Value = u->Threshold, Unit = u->Format, On = u->Enabled };
            lower[i] = new AmaFileLimit { Value = l->Threshold, Unit = l->Format, On = l->Enabled };
        }
        AmaLimitsFile.Save(name, true, upper, lower);
    }

    public void Load(string name)
    {
        var upper = new AmaFileLimit[AmaResults.Count];
        var lower = new AmaFileLimit[AmaResults.Count];
        // The true flag marks these as FM limits, both when AmaLimitsFile reads and when the FM
        // wrapper saves.
        AmaLimitsFile.Load(name, true, upper, lower);
        for (int i = 0; i < AmaResults.Count; i++)
        {
            SetUpperLimit((ManagedAmaFmResults)i, upper[i].Value, (UnitsEnum)upper[i].Unit);
            SetUpperLimitEnabled((ManagedAmaFmResults)i, upper[i].On);
            SetLowerLimit((ManagedAmaFmResults)i, lower[i].Value, (UnitsEnum)lower[i].Unit);
            SetLowerLimitEnabled((ManagedAmaFmResults)i, lower[i].On);
        }
    }
}

public unsafe partial class AmaDatasetWrapper
{
    /// <summary>
    /// DatasetLayout.Part finds the application data part of the dataset by the given selector.
    /// Each of the three identity getters calls it again and reads one string field.
    /// </summary>
    Osl.SA.SystemDataSet.SystemApplicationData* App() { return DatasetLayout.Part<Osl.SA.SystemDataSet.SystemApplicationData>(pUnmanAmaDataset, l => l.App); }
    public string GetModelNumber() { return App()->ModelNumber; }
    public string GetSerialNumber() { return App()->SerialNumber; }
    public string GetSoftwareVersion() { return App()->SoftwareVersion; }
}
