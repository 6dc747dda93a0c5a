/*
 * Presents a measurement-set wizard through iWizard by forwarding nearly every call to one
 * WizardWrapper. Calibration-type, BNC and bias-tee enums are converted in both directions with
 * EnumHelper. A WizardSetup created in the constructor supplies the option lists and screen size,
 * which GetBitmapWidth and GetBitmapHeight read. All measurement-set state lives in the wrapper,
 * so Load, the Clear calls and the Add calls all act on the same set. Per-measurement members take
 * a measID, and GetMeasDatasetID maps a measurement to a dataset ID used by the binary-data
 * getters.
 */
using System;
using InstrumentViewInterface;
using InstrumentViewInterface.Wizard;
using NorviRio.Helpers;

namespace NorviRio.Wizard
{
  using Bnc1Mode = InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode;
  using Bnc2Mode = InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode;
  using BiasTMode = InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode;

  public class Wizard : iWizard
  {
    /// <summary>
    /// Assigned only in the constructor and never replaced; Setup exposes it read-only.
    /// </summary>
    private iWizardSetup _setup;
    public iWizardSetup Setup 
    { 
      get{return _setup;}
    }

    /// <summary>
    /// A field initializer runs before the constructor body, so the wrapper exists before _setup is
    /// assigned.
    /// </summary>
    WizardWrapper _wizard = new WizardWrapper();

    public Wizard():base()
    {
      _setup = new WizardSetup();
    }

    /// <summary>
    /// Load returns the wrapper's boolean result, while Save passes nothing back to its caller.
    /// </summary>
    public bool Load (string fileName, bool encrypted) { return _wizard.MeasSetLoadFile(fileName, encrypted); }
    public void Save(string fileName, bool encrypted) { _wizard.MeasSetSaveFile(fileName, encrypted); }
#region WizardManufactorerInterface
    public void ClearMeasurementSet() { _wizard.ClearMeasurementSet(); }
    public void SetVersionNumber(string versionNumber) { _wizard.SetVersionNumber(versionNumber); }
    public string GetMeasSetName() { return _wizard.GetMeasSetName(); }
    public void SetMeasSetName(string name) { _wizard.SetMeasSetName(name); }

    public string GetDescription() { return _wizard.GetDescription(); }
    public void SetDescription(string description) { _wizard.SetDescription(description); }
    public string GetMeasurementFontName() { return _wizard.GetMeasurementFontName(); }
    public void SetMeasurementFontName(string font) { _wizard.SetMeasurementFontName(font); }
    public bool GetVariableNumberOfMeasurements () { return _wizard.GetVariableNumberOfMeasurements(); }
    public void SetVariableNumberOfMeasurements(bool value) { _wizard.SetVariableNumberOfMeasurements (value); }
    public bool GetSkipAndFinishMeasurement() { return _wizard.GetSkipAndFinishMeasurement (); }
    public void SetSkipAndFinishMeasurement(bool value) { _wizard.SetSkipAndFinishMeasurement (value); }
    
    /// <summary>
    /// The getter and setter use opposite EnumHelper conversions, so interface and native
    /// calibration enums never cross the boundary unconverted.
    /// </summary>
    public InstrumentViewInterface.CalibrationType GetDefaultCalibrationType() { return EnumHelper.NativeCalibrationTypeToIface(_wizard.GetDefaultCalibrationType()); }
    public void SetDefaultCalibrationType(InstrumentViewInterface.CalibrationType type) { _wizard.SetDefaultCalibrationType(EnumHelper.IFaceCalibrationTypeToNative(type)); }    
    public string GetCableModel() { return _wizard.GetCableModel(); }
    public void SetCableModel(string cableModel) { _wizard.SetCableModel(cableModel); }
    public void ClearCableModel() { _wizard.ClearCableModel(); }
    public bool HasCableLength () { return _wizard.HasCableLength(); }
    public double GetCableLength() { return _wizard.GetCableLength(); }
    public void SetCableLength(double length) { _wizard.SetCableLength(length);}
    public void ClearCableLength() { _wizard.ClearCableLength(); }
    public bool GetChangeCableModelEachMeasurement() { return _wizard.GetChangeCableModelEachMeasurement(); }
    public void SetChangeCableModelEachMeasurement(bool value) { _wizard.SetChangeCableModelEachMeasurement(value); }
    public string GetPassword() { return _wizard.GetPassword(); }
    public void SetPassword(string password) { _wizard.SetPassword(password); }
    public void AddSerialNumber(string serial) { _wizard.AddSerialNumber(serial); }
    /// <summary>
    /// The count comes back as int, while GetSerialNumber takes a uint index.
    /// </summary>
    public int GetNofSerialNumbers() { return _wizard.GetNofSerialNumbers(); }
    public string GetSerialNumber(uint index) { return _wizard.GetSerialNumber(index); }

    public uint GetNofDatasets() { return _wizard.GetNofDatasets(); }
    /// <summary>
    /// GetBinaryData and GetBinaryDataSize take the same dataID, so a caller can query the size of
    /// the block it fetches.
    /// </summary>
    public byte[] GetBinaryData(UInt32 dataID) { return _wizard.GetBinaryData(dataID); }
    public UInt32 GetBinaryDataSize (UInt32 dataID) { return _wizard.GetBinaryDataSize (dataID); }

    public UInt32 GetMeasDatasetID(UInt32 measID) { return _wizard.GetMeasDatasetID(measID); }
    /// <summary>
    /// The wrapper method is called as GetSpecifcCalibrationType, spelled as shown, and its native
    /// result is converted to the interface enum.
    /// </summary>
    public InstrumentViewInterface.CalibrationType GetSpecificCalibrationType(UInt32 measID) { return EnumHelper.NativeCalibrationTypeToIface(_wizard.GetSpecifcCalibrationType(measID)); }
    public bool DatasetCheckModelNumber(string fileName) { return _wizard.DatasetCheckModelNumber(fileName); }
    public bool DatasetContainsPassword(string fileName) { return _wizard.DatasetContainsPassword(fileName); }
    public void AddDataset(string fileName) { _wizard.AddDataset(fileName); }
    /// <summary>
    /// size is forwarded unchanged alongside the array; nothing here compares it with
    /// binaryData.Length.
    /// </summary>
    public void AddBinaryData(byte[] binaryData, UInt32 size) { _wizard.AddBinaryData(binaryData, size); }
#endregion

#region WizardMeasurementInterface
    public uint GetNofMeasurements() { return _wizard.GetNofMeasurements(); }
    public uint AddMeasurement(uint dataID) { return _wizard.AddMeasurement(dataID); }
    public string GetMeasDatasetFileName(uint measID) { return _wizard.GetMeasDatasetFileName(measID); }
    public void SetMeasDatasetFileName(uint measID, string fileName) { _wizard.SetMeasDatasetFileName(measID, fileName); }
    public string GetMeasName(uint measID) { return _wizard.GetMeasName(measID); }
    public void SetMeasName(uint measID, string fileName) { _wizard.SetMeasName(measID, fileName); }
    public string GetMeasInstruction(uint measID) { return _wizard.GetMeasInstruction(measID); }
    public void SetMeasInstruction(uint measID, string instruction) { _wizard.SetMeasInstruction(measID, instruction); }
    /// <summary>
    /// The BNC and bias-tee accessors convert through EnumHelper per call; the values a user may
    /// pick come from the lists in WizardSetup.
    /// </summary>
    public Bnc1Mode GetBnc1Mode (uint measID) { return EnumHelper.NativeBnc1ModeToIFace(_wizard.GetBnc1Mode (measID)); }
    public void SetBnc1Mode (uint measID, Bnc1Mode mode) { _wizard.SetBnc1Mode(measID, EnumHelper.IFaceBnc1ModeToNative(mode)); }
    public Bnc2Mode GetBnc2Mode (uint measID) { return EnumHelper.NativeBnc2ModeToIFace(_wizard.GetBnc2Mode (measID)); }
    public void SetBnc2Mode (uint measID, Bnc2Mode mode) { _wizard.SetBnc2Mode(measID, EnumHelper.IFaceBnc2ModeToNative(mode)); }
    public BiasTMode GetBiasTMode (uint measID) { return EnumHelper.NativeBiasTModeToIFace(_wizard.GetBiasTMode (measID)); }
    public void SetBiasTMode (uint measID, BiasTMode mode) { _wizard.SetBiasTMode(measID, EnumHelper.IFaceBiasTModeToNative(mode)); }
    public double GetBiasTLevel (uint measID) { return _wizard.GetBiasTLevel (measID); }
    public void SetBiasTLevel (uint measID, double level) { _wizard.SetBiasTLevel(measID, level); }
    public void SetSpecificCalibrationType (uint measID, InstrumentViewInterface.CalibrationType type) { _wizard.SetSpecificCalibrationType(measID, EnumHelper.IFaceCalibrationTypeToNative(type)); }
    public string GetBitmapName(uint measID) { return _wizard.GetBitmapName(measID); }
    public void SetBitmapName(uint measID, string name) { _wizard.SetBitmapName(measID, name); }
    public int GetBitmapSize(uint measID) { return _wizard.GetBitmapSize(measID); }
    public int GetBitmapStartLine (uint measID) { return _wizard.GetBitmapStartLine (measID); }
    public int GetBitmapStopLine (uint measID) { return _wizard.GetBitmapStopLine (measID); }
    /// <summary>
    /// Start and stop lines go to the wrapper unchecked, with no ordering or range test here.
    /// </summary>
    public void SetBitmapStartStopLine (uint measId, int startLine, int stopLine) { _wizard.SetBitmapStartStopLine (measId, startLine, stopLine); }
    /// <summary>
    /// The text bitmap and the measurement-name bitmap pass their byte array, data size and height
    /// through unchanged.
    /// </summary>
    public void SetTextBitmap(uint measID, byte[] bitmap, int dataSize, int heightBitmap) {_wizard.SetTextBitmap(measID, bitmap, dataSize, heightBitmap);}
    public void SetMeasurementNameBitmap(uint measID, byte[] bitmap, int datasize, int heightBitmap) {_wizard.SetMeasurementNameBitmap(measID, bitmap, datasize, heightBitmap);}
    public byte[] GetBitmap(uint measID)
    {
      return _wizard.GetBitmap(measID);
    }
    /// <summary>
    /// The data size is passed separately from the array and forwarded as given.
    /// </summary>
    public void SetBitmap(uint measID, byte[] instructionBitmap, int dataSize)
    {
      _wizard.SetBitmap(measID, instructionBitmap, dataSize);
    }
    public void ClearBitmap(uint measID) { _wizard.ClearBitmap(measID); }
    /// <summary>
    /// The size comes from Setup rather than the wrapper. Since _setup is always the WizardSetup
    /// built in the constructor, width is always 640 and height 480.
    /// </summary>
    public int GetBitmapWidth()
    {
      return Setup.DeviceScreenWidth;
    }
    public int GetBitmapHeight()
    {
      return Setup.DeviceScreenHeight;
    }
#endregion

    /// <summary>
    /// Sits outside both regions and is separate from ClearMeasurementSet; both only forward to the
    /// wrapper.
    /// </summary>
    public void ClearMeasurements() { _wizard.ClearMeasurements(); }
  }
}
