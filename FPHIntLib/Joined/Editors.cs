// Members the editors, the standards and the wizard of the plug-ins call on their wrappers and
// nobody defines: names, files (in the format at the top of stubs/NativeCore/Editors.cs), factor
// tables and the checks over the native objects.
using System;
using System.IO;
using System.Linq;
using System.Text;
using NativeCore;

/// <summary>Loading and saving of the standards: a file of another kind leaves the standard as it
/// was and marks its signature invalid.</summary>
static unsafe class StandardFiles
{
    /// <summary>
    /// The caller's name and description fields are handed on as out arguments. Only
    /// InvalidDataException becomes false; any other exception from EditorFiles.Load, such as an
    /// IOException, reaches the caller.
    /// </summary>
    public static bool Load(string path, string kind, ref string name, ref string description, void* p, int size)
    {
        try
        {
            EditorFiles.Load(path, kind, out name, out description, p, size);
            return true;
        }
        catch (InvalidDataException)
        {
            return false;
        }
    }
}

public unsafe partial class LimitLineWrapper
{
    /// <summary>
    /// These are the limits that IsValidName and IsValidDescription check. The native name and
    /// description fields below are read and written with a length of 40.
    /// </summary>
    const uint MaxNameLength = 32, MaxDescriptionLength = 32;

    public static uint GetMaxNameLength() { return MaxNameLength; }
    public static uint GetMaxDescriptionLength() { return MaxDescriptionLength; }
    public static int GetMaxNofDataPoints() { return Sys.SA.LimitLine.MaxPoints; }

    /// <summary>A name is the line's file name on the instrument: not empty, within the maximum
    /// length, no control character and none that a file name cannot hold.</summary>
    public static bool IsValidName(string name)
    {
        // For example, null and "" fail, "Mask A" passes, "Mask/A" fails on the slash, and a
        // 33-character name fails on its length.
        return !string.IsNullOrEmpty(name) && name.Length <= MaxNameLength && name.IndexOfAny("\\/:*?\"<>|".ToCharArray()) < 0 && !name.Any(char.IsControl);
    }

    public static bool IsValidDescription(string description)
    {
        // An empty description is allowed but null is not; only the length limit and control
        // characters are checked.
        return description != null && description.Length <= MaxDescriptionLength && !description.Any(char.IsControl);
    }

    /// <summary>X runs over frequency, time or distance.</summary>
    public static bool IsValidXUnit(Enum xUnit)
    {
        // Any enum type is accepted, since only its number counts. An enum of another type passes
        // if its number equals that of Hertz, Second, Meter or Feet.
        var u = (UnitsEnum)Convert.ToInt32(xUnit);
        return u == UnitsEnum.Hertz || u == UnitsEnum.Second || u == UnitsEnum.Meter || u == UnitsEnum.Feet;
    }

    /// <summary>Y is a level: power, voltage, current or field strength.</summary>
    public static bool IsValidYUnit(Enum yUnit)
    {
        int u = Convert.ToInt32(yUnit);
        // This is a check on numbers, so every UnitsEnum value numbered from dBm to
        // WattPerSquaredMeter, both ends included, counts as a level.
        return u >= (int)UnitsEnum.dBm && u <= (int)UnitsEnum.WattPerSquaredMeter;
    }

    public static bool IsValidXScaling(Enum xScaling)
    {
        // Here too only the number counts: it must be one of the values defined in XScalingEnum.
        return Enum.IsDefined(typeof(XScalingEnum), Convert.ToInt32(xScaling));
    }

    /// <summary>
    /// The native name field is read and written as a fixed 40-character field; the same holds for
    /// the description.
    /// </summary>
    public string GetName() { return Mem.GetString(pInternalData->Name, 40); }
    public void SetName(string name) { Mem.SetString(pInternalData->Name, 40, name); }
    public string GetDescription() { return Mem.GetString(pInternalData->Description, 40); }
    public void SetDescription(string description) { Mem.SetString(pInternalData->Description, 40, description); }

    /// <summary>
    /// Save and Load hand the whole native limit line to EditorFiles, and any exception reaches the
    /// caller, unlike the Transducer methods, which return false.
    /// </summary>
    public void Save(string fileName) { EditorFiles.SaveLimitLine(fileName, pInternalData); }
    public void Load(string fileName) { EditorFiles.LoadLimitLine(fileName, pInternalData); }
}

public unsafe partial class DataPointWrapper
{
    /// <summary>
    /// Only the constructor below sets owned. A wrapper made any other way keeps it false, so the
    /// finalizer frees only memory that this wrapper allocated itself.
    /// </summary>
    readonly bool owned;

    /// <summary>A data point of its own, freed with the wrapper.</summary>
    public DataPointWrapper(double x, double y)
    {
        // The memory has to be allocated before SetX and SetY, because they write through
        // pInternalData.
        pInternalData = (Sys.DataPoint*)Mem.Alloc(sizeof(Sys.DataPoint));
        owned = true;
        SetX(x);
        SetY(y);
    }

    ~DataPointWrapper()
    {
        if (owned) Mem.Free(pInternalData);
    }
}

public unsafe partial class TransducerWrapper
{
    /// <summary>
    /// A transducer's name and description live in these managed fields, not in the native
    /// transducer. Save writes them into the file header and Load replaces them from it.
    /// </summary>
    string name = "", description = "";

    public string GetName() { return name; }
    public void SetName(string value) { name = value ?? ""; }
    public string GetDescription() { return description; }
    public void SetDescription(string value) { description = value ?? ""; }

    uint Direction(uint direction)
    {
        // The check throws before any table is indexed. It returns the direction so that callers
        // can use the call straight as an index.
        if (direction >= pTransducer->GetNrOfDirections()) throw new ArgumentOutOfRangeException(nameof(direction));
        return direction;
    }

    public DataPointWrapper[] GetFactors(uint direction)
    {
        // Each factor is copied into a new DataPointWrapper that owns its memory, so changing a
        // returned point does not touch the transducer until SetFactors.
        var factors = new DataPointWrapper[pTransducer->Count[Direction(direction)]];
        for (uint i = 0; i < factors.Length; i++)
            factors[i] = new DataPointWrapper(pTransducer->GetFactorX(direction, i), pTransducer->GetFactorY(direction, i));
        return factors;
    }

    /// <summary>Replaces the factor table of a direction; more factors than the table holds are
    /// refused.</summary>
    public void SetFactors(DataPointWrapper[] factors, uint direction)
    {
        // The length is checked before anything is cleared, so a refused table leaves the old
        // factors in place. The direction is checked inside the Count index, before the count is
        // reset.
        if (factors.Length > GetMaxNrOfFactors()) throw new ArgumentOutOfRangeException(nameof(factors));
        pTransducer->Count[Direction(direction)] = 0;
        // AddFactor appends each factor in turn, so the factors are stored in the order the array
        // gives them.
        foreach (DataPointWrapper f in factors) pTransducer->AddFactor(direction, f.GetX(), f.GetY());
    }

    /// <summary><paramref name="count"/> points from start to stop, evenly spaced, each factor
    /// interpolated linearly between the given factors (the end factors hold beyond them).</summary>
    public DataPointWrapper[] Interpolate(double start, double stop, int count, DataPointWrapper[] factors, uint direction)
    {
        // The direction is only checked here; the factors come from the argument, not from the
        // transducer.
        Direction(direction);
        // Sorting by X lets the given factors come in any order, and the argument array itself is
        // not reordered.
        var sorted = factors.OrderBy(f => f.GetX()).ToArray();
        double[] xs = sorted.Select(f => f.GetX()).ToArray(), ys = sorted.Select(f => f.GetY()).ToArray();
        var points = new DataPointWrapper[Math.Max(count, 0)];
        for (int i = 0; i < points.Length; i++)
        {
            // With start 0, stop 100 and count 5 the points lie at 0, 25, 50, 75 and 100. A count
            // of 1 gives start only and avoids dividing by zero; a count of 0 or less gives an
            // empty array through Math.Max.
            double x = count == 1 ? start : start + i * (stop - start) / (count - 1);
            points[i] = new DataPointWrapper(x, Factors.YAt(xs, ys, x));
        }
        return points;
    }

    /// <summary>False when the file cannot be read or is no transducer file.</summary>
    public bool Load(string fileName)
    {
        try
        {
            // The header's name and description are written straight into the name and description
            // fields.
            EditorFiles.Load(fileName, "TRANSDUCER", out name, out description, pTransducer, sizeof(Sys.SA.Transducer));
            return true;
        }
        catch (Exception e) when (e is IOException || e is InvalidDataException || e is UnauthorizedAccessException)
        {
            // Only read, access and format errors become false; any other exception reaches the
            // caller.
            return false;
        }
    }

    public bool Save(string fileName)
    {
        try
        {
            // Saving cannot meet a file of the wrong kind, so only write and access errors return
            // false.
            EditorFiles.Save(fileName, "TRANSDUCER", name, description, pTransducer, sizeof(Sys.SA.Transducer));
            return true;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return false;
        }
    }
}

public unsafe partial class ChannelTableWrapper
{
    public string GetTableName() { return Mem.GetString(pChannelTable->Name, 40); }
    public void SetTableName(string name) { Mem.SetString(pChannelTable->Name, 40, name); }
    public string GetTableDescription() { return Mem.GetString(pChannelTable->Description, 40); }
    public void SetTableDescription(string description) { Mem.SetString(pChannelTable->Description, 40, description); }

    public void SetBandName(int bandNr, string name)
    {
        // The band names share one buffer with a slot of BandNameSize bytes per band, so band 2
        // starts 2 * BandNameSize bytes in. For an invalid band number SetBandName does nothing
        // and GetBandName returns "".
        if (IsValidBandNr(bandNr)) Mem.SetString(pChannelTable->BandName + bandNr * Osl.SA.ChannelTable.BandNameSize, Osl.SA.ChannelTable.BandNameSize, name);
    }

    public string GetBandName(int bandNr)
    {
        return IsValidBandNr(bandNr) ? Mem.GetString(pChannelTable->BandName + bandNr * Osl.SA.ChannelTable.BandNameSize, Osl.SA.ChannelTable.BandNameSize) : "";
    }

    /// <summary>
    /// The file header takes its name and description from the table's own native fields.
    /// </summary>
    public void Save(string fileName) { EditorFiles.Save(fileName, "CHANNELTABLE", GetTableName(), GetTableDescription(), pChannelTable, sizeof(Osl.SA.ChannelTable)); }

    public void Load(string fileName)
    {
        string name, description;
        // The header's name and description are read but not used. GetTableName and
        // GetTableDescription read the table's own fields, which come back with the struct bytes.
        EditorFiles.Load(fileName, "CHANNELTABLE", out name, out description, pChannelTable, sizeof(Osl.SA.ChannelTable));
    }
}

public unsafe partial class QuickNameTableWrapper
{
    /// <summary>Sets the entry in column <paramref name="x"/> of row <paramref name="y"/>; the
    /// table grows to hold it. An entry longer than GetMaxEntryLength is refused.</summary>
    public void SetValue(uint x, uint y, string value)
    {
        // A null value passes the length check and goes on to the native call.
        if (value != null && value.Length > GetMaxEntryLength()) throw new ArgumentException("entry longer than " + GetMaxEntryLength(), nameof(value));
        // The table only grows, and only in the dimension that is too small. A table of 3 rows and
        // 2 columns given SetValue(4, 1, ...) becomes 3 rows by 5 columns.
        if (y >= GetNrOfRows() || x >= GetNrOfColumns())
            NativeMethods.QuickNameTableSetSize(pQuickNameTable, Math.Max(GetNrOfRows(), y + 1), Math.Max(GetNrOfColumns(), x + 1));
        // The native calls take the row before the column, so y is passed before x, here and in
        // GetValue.
        NativeMethods.QuickNameTableSetValue(pQuickNameTable, y, x, value);
    }

    public string GetValue(uint x, uint y) { return NativeMethods.QuickNameTableGetValue(pQuickNameTable, y, x); }

    public void Save(string fileName)
    {
        // The header takes its name from the table's native Name field and gets an empty
        // description.
        EditorFiles.Save(fileName, "QUICKNAMETABLE", Mem.GetString(pQuickNameTable->Name, 40), "", pQuickNameTable, sizeof(Osl.SA.QuickNameTableSetting));
    }

    public void Load(string fileName)
    {
        string name, description;
        EditorFiles.Load(fileName, "QUICKNAMETABLE", out name, out description, pQuickNameTable, sizeof(Osl.SA.QuickNameTableSetting));
    }
}

public unsafe partial class ACPStandard
{
    string name = "", description = "";
    /// <summary>
    /// The flag starts true, so a standard that was never loaded counts as having a valid
    /// signature; each Load replaces it with its result.
    /// </summary>
    bool signature = true;

    public string GetName() { return name; }
    public void SetName(string value) { name = value ?? ""; }
    public string GetDescription() { return description; }
    public void SetDescription(string value) { description = value ?? ""; }
    public void Save(string fileName) { EditorFiles.Save(fileName, "ACP", name, description, pInternalData, sizeof(Osl.SA.ACPStandard)); }
    public void Load(string fileName) { signature = StandardFiles.Load(fileName, "ACP", ref name, ref description, pInternalData, sizeof(Osl.SA.ACPStandard)); }

    /// <summary>
    /// The ACP data is treated as a CHP standard pointer, so the native CHP setters act on the
    /// start of the ACP data.
    /// </summary>
    public void SetResolutionBandwidth(double rbw) { NativeMethods.CHPSetResolutionBandwidth((Osl.SA.CHPStandard*)pInternalData, rbw); }
    public void SetVideoBandwidth(double vbw) { NativeMethods.CHPSetVideoBandwidth((Osl.SA.CHPStandard*)pInternalData, vbw); }

    /// <summary>False after loading a file that is no ACP standard.</summary>
    public bool IsValidSignature() { return signature; }

    /// <summary>Every setting within its range, for the tx channels and the adjacent channels in
    /// use.</summary>
    public bool IsValidData()
    {
        // The && chain stops at the first failing check, and each loop below tests ok first, so
        // checking ends at the first setting out of range.
        bool ok = IsValidSpan() && IsValidResolutionBandwidth() && IsValidVideoBandwidth() && IsValidSweepTime()
            && IsValidTraceDetector() && IsValidChannelBandwidth() && IsValidTxChannelBandwidth() && IsValidNofAdjChannels();
        // The tx channel spacings are checked for indices 0 to MaxNrAcpChannels - 2. If
        // MaxNrAcpChannels were 4, spacings 0, 1 and 2 would be checked.
        for (uint i = 0; ok && i < MaxNrAcpChannels - 1; i++) ok = IsValidTxChannelSpacing(i);
        // Only the adjacent channels in use are checked, and each absolute or relative limit only
        // when it is enabled.
        for (uint i = 0; ok && i < GetNofAdjChannels(); i++)
            ok = IsValidAdjChannelBandwidth(i) && IsValidAdjChannelSpacing(i)
                && (!GetAdjChannelAbsLimitEnabled(i) || IsValidAbsLimit(i)) && (!GetAdjChannelRelLimitEnabled(i) || IsValidRelLimit(i));
        return ok;
    }
}

public unsafe partial class OBWStandard
{
    string name = "", description = "";
    bool signature = true;

    public string GetName() { return name; }
    public void SetName(string value) { name = value ?? ""; }
    public string GetDescription() { return description; }
    public void SetDescription(string value) { description = value ?? ""; }
    public void Save(string fileName) { EditorFiles.Save(fileName, "OBW", name, description, pInternalData, sizeof(Osl.SA.OBWStandard)); }
    public void Load(string fileName) { signature = StandardFiles.Load(fileName, "OBW", ref name, ref description, pInternalData, sizeof(Osl.SA.OBWStandard)); }

    /// <summary>
    /// Chp is the address of the CHP standard inside the OBW data, so each CHP call below works on
    /// it in place.
    /// </summary>
    Osl.SA.CHPStandard* Chp { get { return &pInternalData->Chp; } }
    public void SetResolutionBandwidth(double rbw) { NativeMethods.CHPSetResolutionBandwidth(Chp, rbw); }
    public void SetVideoBandwidth(double vbw) { NativeMethods.CHPSetVideoBandwidth(Chp, vbw); }
    public bool IsValidSpan() { return NativeMethods.CHPIsValidSpan(Chp); }
    public bool IsValidResolutionBandwidth() { return NativeMethods.CHPIsValidResolutionBandwidth(Chp); }
    public bool IsValidVideoBandwidth() { return NativeMethods.CHPIsValidVideoBandwidth(Chp); }
    public bool IsValidSweepTime() { return NativeMethods.CHPIsValidSweepTime(Chp); }
    public bool IsValidTraceDetector() { return NativeMethods.CHPIsValidTraceDetector(Chp); }
    public bool IsValidChannelBandwidth() { return NativeMethods.CHPIsValidChannelBandwidth(Chp); }

    /// <summary>False after loading a file that is no OBW standard.</summary>
    public bool IsValidSignature() { return signature; }

    public bool IsValidData()
    {
        // These are the same six general checks the ACP standard starts with, without any
        // channel-specific ones.
        return IsValidSpan() && IsValidResolutionBandwidth() && IsValidVideoBandwidth() && IsValidSweepTime() && IsValidTraceDetector() && IsValidChannelBandwidth();
    }
}

public unsafe partial class SEMStandard
{
    string name = "", description = "";
    bool signature = true;

    public string GetName() { return name; }
    public void SetName(string value) { name = value ?? ""; }
    public string GetDescription() { return description; }
    public void SetDescription(string value) { description = value ?? ""; }
    public void Save(string fileName) { EditorFiles.Save(fileName, "SEM", name, description, pInternalData, sizeof(Osl.SA.SEMStandard)); }
    public void Load(string fileName) { signature = StandardFiles.Load(fileName, "SEM", ref name, ref description, pInternalData, sizeof(Osl.SA.SEMStandard)); }

    /// <summary>False after loading a file that is no SEM standard.</summary>
    public bool IsValidSignature() { return signature; }

    /// <summary>
    /// Both checks must pass, and the segment consistency check only runs once the size checks
    /// pass.
    /// </summary>
    public bool IsValidData() { return SizeChecksOk() && AreSegmentsConsistent(); }
}

namespace Jaldevel.Orion.Core.HostAPI
{
    public unsafe partial class TDMAStandard
    {
        string name = "", description = "";
        bool signature = true;

        public string GetName() { return name; }
        public void SetName(string value) { name = value ?? ""; }
        public string GetDescription() { return description; }
        public void SetDescription(string value) { description = value ?? ""; }
        public void Save(string fileName) { EditorFiles.Save(fileName, "TDMA", name, description, pInternalData, sizeof(Osl.SA.TDMAStandard)); }
        public void Load(string fileName) { signature = StandardFiles.Load(fileName, "TDMA", ref name, ref description, pInternalData, sizeof(Osl.SA.TDMAStandard)); }

        /// <summary>
        /// TDMA sets its bandwidths through the struct's own SetRes and SetVid, not through the CHP
        /// routines.
        /// </summary>
        public void SetResolutionBandwidth(double rbw) { pInternalData->SetRes(rbw); }
        public void SetVideoBandwidth(double vbw) { pInternalData->SetVid(vbw); }

        /// <summary>False after loading a file that is no TDMA standard.</summary>
        public bool IsValidSignature() { return signature; }

        public bool IsValidData()
        {
            // There is no span or channel bandwidth check here; the burst length check is TDMA's
            // own.
            return IsValidResolutionBandwidth() && IsValidVideoBandwidth() && IsValidSweepTime() && IsValidTraceDetectors() && IsValidBurstLength();
        }
    }
}

public unsafe partial class WizardWrapper
{
    /// <summary>
    /// The measurement set lives in two halves. The native one holds the counts and serial numbers
    /// that libvcrt and the pointer code use. This managed one holds names, options, dataset bytes
    /// and measurement records, and the methods below keep the counts of the two halves in step.
    /// </summary>
    MeasurementSet set = new MeasurementSet();

    /// <summary>
    /// Tag shows the same native memory as the MeasSetTag that the libvcrt calls expect.
    /// </summary>
    libvcrt.MeasSetTag* Tag { get { return (libvcrt.MeasSetTag*)pUnmanWizardMeasSet; } }

    /// <summary>False when the file cannot be read or is no measurement set saved with this
    /// encryption flag.</summary>
    public bool MeasSetLoadFile(string fileName, bool encrypted)
    {
        try
        {
            // The managed set is replaced only when a set comes back; a null result gives false
            // and keeps the previous managed set.
            MeasurementSet loaded = MeasurementSet.Load(fileName, encrypted, pUnmanWizardMeasSet);
            if (loaded == null) return false;
            set = loaded;
            return true;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return false;
        }
    }

    /// <summary>
    /// Unlike loading, saving lets any exception reach the caller.
    /// </summary>
    public void MeasSetSaveFile(string fileName, bool encrypted) { MeasurementSet.Save(fileName, encrypted, pUnmanWizardMeasSet, set); }

    /// <summary>
    /// Both halves are reset: the native struct gets its default value and the managed set starts
    /// anew.
    /// </summary>
    public void ClearMeasurementSet()
    {
        *pUnmanWizardMeasSet = new Osl.SA.FphWizardMeasurementSet();
        set = new MeasurementSet();
    }

    public void ClearMeasurements()
    {
        // Only the measurements go; the datasets and serial numbers stay in both halves.
        pUnmanWizardMeasSet->NofMeasurements = 0;
        set.Measurements.Clear();
    }

    public void SetVersionNumber(string versionNumber) { set.Version = versionNumber ?? ""; }
    public string GetMeasSetName() { return set.Name; }
    public void SetMeasSetName(string name) { set.Name = name ?? ""; }
    public string GetDescription() { return set.Description; }
    public void SetDescription(string description) { set.Description = description ?? ""; }
    public string GetMeasurementFontName() { return set.FontName; }
    public void SetMeasurementFontName(string font) { set.FontName = font ?? ""; }
    public bool GetVariableNumberOfMeasurements() { return set.VariableNumber; }
    public void SetVariableNumberOfMeasurements(bool value) { set.VariableNumber = value; }
    public bool GetSkipAndFinishMeasurement() { return set.SkipAndFinish; }
    public void SetSkipAndFinishMeasurement(bool value) { set.SkipAndFinish = value; }
    public ManagedCalibrationType GetDefaultCalibrationType() { return (ManagedCalibrationType)set.DefaultCalibration; }
    public void SetDefaultCalibrationType(ManagedCalibrationType type) { set.DefaultCalibration = (int)type; }
    public string GetCableModel() { return set.CableModel; }
    public void SetCableModel(string cableModel) { set.CableModel = cableModel ?? ""; }
    public void ClearCableModel() { set.CableModel = ""; }
    public bool HasCableLength() { return set.HasCableLength; }
    public double GetCableLength() { return set.CableLength; }
    /// <summary>
    /// Setting a length also marks it as present. ClearCableLength resets both, so HasCableLength
    /// is false afterwards.
    /// </summary>
    public void SetCableLength(double length) { set.CableLength = length; set.HasCableLength = true; }
    public void ClearCableLength() { set.CableLength = 0; set.HasCableLength = false; }
    public bool GetChangeCableModelEachMeasurement() { return set.ChangeCableEachMeasurement; }
    public void SetChangeCableModelEachMeasurement(bool value) { set.ChangeCableEachMeasurement = value; }
    public string GetPassword() { return set.Password; }
    public void SetPassword(string password) { set.Password = password ?? ""; }

    public void AddSerialNumber(string serial) { libvcrt.MeasSetAddSerialNumber(Tag, serial); }

    public string GetSerialNumber(uint index)
    {
        if (index >= GetNofSerialNumbers()) throw new ArgumentOutOfRangeException(nameof(index));
        // Serial numbers sit in 24-byte slots, so index 2 is read from bytes 48 to 71.
        return Mem.GetString(pUnmanWizardMeasSet->Serials + index * 24, 24);
    }

    byte[] Data(uint dataID)
    {
        // A data id is an index into set.Datasets, so ids run from 0 to the number of datasets
        // minus one.
        if (dataID >= set.Datasets.Count) throw new ArgumentOutOfRangeException(nameof(dataID));
        return set.Datasets[(int)dataID];
    }

    /// <summary>
    /// The stored bytes are cloned, so a caller cannot change what the set holds.
    /// </summary>
    public byte[] GetBinaryData(uint dataID) { return (byte[])Data(dataID).Clone(); }
    public uint GetBinaryDataSize(uint dataID) { return (uint)Data(dataID).Length; }

    /// <summary>Adds the dataset file's bytes; its data id is the number of datasets before.</summary>
    public void AddDataset(string fileName)
    {
        byte[] data = File.ReadAllBytes(fileName);
        AddBinaryData(data, (uint)data.Length);
    }

    public void AddBinaryData(byte[] binaryData, uint size)
    {
        if (size > binaryData.Length) throw new ArgumentOutOfRangeException(nameof(size));
        // Only the first size bytes are stored, as a copy. The native NofDatasets is then set to
        // the new count, so both halves agree.
        set.Datasets.Add(binaryData.Take((int)size).ToArray());
        pUnmanWizardMeasSet->NofDatasets = (uint)set.Datasets.Count;
    }

    /// <summary>True when the file is a dataset of the instrument type of the datasets already
    /// in the set (any type while the set holds none).</summary>
    public bool DatasetCheckModelNumber(string fileName)
    {
        // DatasetInstrumentType gives null for a file it does not recognise, and such a file never
        // passes.
        string type = MeasurementSet.DatasetInstrumentType(File.ReadAllBytes(fileName));
        // The set's type is the first one recognised among the stored datasets, so datasets it
        // cannot read are skipped.
        string setType = set.Datasets.Select(MeasurementSet.DatasetInstrumentType).FirstOrDefault(t => t != null);
        return type != null && (setType == null || setType == type);
    }

    /// <summary>True when the set has a password and the file holds it.</summary>
    public bool DatasetContainsPassword(string fileName)
    {
        if (set.Password.Length == 0) return false;
        // The whole file is decoded as UTF-8 and searched as text, with String.Contains comparing
        // ordinally, so case must match exactly.
        return Encoding.UTF8.GetString(File.ReadAllBytes(fileName)).Contains(set.Password);
    }

    /// <summary>Adds a measurement of a dataset in the set; returns its id.</summary>
    public uint AddMeasurement(uint dataID)
    {
        // Data checks the id and throws before anything is added; after that the native record is
        // added first, then the managed one.
        Data(dataID);
        libvcrt.MeasSetAddMeasurement(Tag, dataID);
        set.Measurements.Add(new MeasurementSet.Measurement());
        // The new measurement is the last one, so its id is the count minus one.
        return GetNofMeasurements() - 1;
    }

    public ManagedCalibrationType GetSpecifcCalibrationType(uint measID) { return (ManagedCalibrationType)set[measID].Calibration; }
    public void SetSpecificCalibrationType(uint measID, ManagedCalibrationType type) { set[measID].Calibration = (int)type; }
    public string GetMeasDatasetFileName(uint measID) { return set[measID].DatasetFileName; }
    public void SetMeasDatasetFileName(uint measID, string fileName) { set[measID].DatasetFileName = fileName ?? ""; }
    public string GetMeasName(uint measID) { return set[measID].Name; }
    public void SetMeasName(uint measID, string name) { set[measID].Name = name ?? ""; }
    public string GetMeasInstruction(uint measID) { return set[measID].Instruction; }
    public void SetMeasInstruction(uint measID, string instruction) { set[measID].Instruction = instruction ?? ""; }
    public Instr_GenWrapper.Bnc1Mode GetBnc1Mode(uint measID) { return (Instr_GenWrapper.Bnc1Mode)set[measID].Bnc1; }
    public void SetBnc1Mode(uint measID, Instr_GenWrapper.Bnc1Mode mode) { set[measID].Bnc1 = (int)mode; }
    public Instr_GenWrapper.Bnc2Mode GetBnc2Mode(uint measID) { return (Instr_GenWrapper.Bnc2Mode)set[measID].Bnc2; }
    public void SetBnc2Mode(uint measID, Instr_GenWrapper.Bnc2Mode mode) { set[measID].Bnc2 = (int)mode; }
    public Instr_SpecWrapper.BiasTMode GetBiasTMode(uint measID) { return (Instr_SpecWrapper.BiasTMode)set[measID].BiasTMode; }
    public void SetBiasTMode(uint measID, Instr_SpecWrapper.BiasTMode mode) { set[measID].BiasTMode = (int)mode; }
    public double GetBiasTLevel(uint measID) { return set[measID].BiasTLevel; }
    public void SetBiasTLevel(uint measID, double level) { set[measID].BiasTLevel = level; }

    public string GetBitmapName(uint measID) { return set[measID].BitmapName; }
    public void SetBitmapName(uint measID, string name) { set[measID].BitmapName = name ?? ""; }
    /// <summary>
    /// The size is the stored bitmap's length, which is 0 after ClearBitmap.
    /// </summary>
    public int GetBitmapSize(uint measID) { return set[measID].Bitmap.Length; }
    public int GetBitmapStartLine(uint measID) { return set[measID].StartLine; }
    public int GetBitmapStopLine(uint measID) { return set[measID].StopLine; }
    public void SetBitmapStartStopLine(uint measID, int startLine, int stopLine) { set[measID].StartLine = startLine; set[measID].StopLine = stopLine; }
    public byte[] GetBitmap(uint measID) { return (byte[])set[measID].Bitmap.Clone(); }
    /// <summary>
    /// First checks dataSize and stores a copy of that many leading bytes, so later changes to the
    /// caller's array do not reach the set.
    /// </summary>
    public void SetBitmap(uint measID, byte[] bitmap, int dataSize) { set[measID].Bitmap = First(bitmap, dataSize); }
    public void ClearBitmap(uint measID) { set[measID].Bitmap = new byte[0]; }

    public void SetTextBitmap(uint measID, byte[] bitmap, int dataSize, int heightBitmap)
    {
        set[measID].TextBitmap = First(bitmap, dataSize);
        set[measID].TextHeight = heightBitmap;
    }

    public void SetMeasurementNameBitmap(uint measID, byte[] bitmap, int dataSize, int heightBitmap)
    {
        set[measID].NameBitmap = First(bitmap, dataSize);
        set[measID].NameHeight = heightBitmap;
    }

    static byte[] First(byte[] data, int size)
    {
        // A negative size, or one larger than the array, throws. For a 10-byte array and a size of
        // 4, the first 4 bytes are copied.
        if (size < 0 || size > data.Length) throw new ArgumentOutOfRangeException(nameof(size));
        return data.Take(size).ToArray();
    }
}
