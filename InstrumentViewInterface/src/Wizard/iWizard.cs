/*
 * Declares the contract for editing a measurement set: set-wide settings such as name,
 * description, font, cable and default calibration, plus a password and a serial number list. It
 * also covers imported datasets or raw binary data, and measurements keyed by a uint ID, each with
 * instruction text, BNC and bias-tee modes, a level and bitmaps. Load and Save persist the whole
 * set, each taking an encrypted flag, and Setup exposes the available modes, defaults and limits.
 */
namespace InstrumentViewInterface.Wizard
{
	public interface iWizard
	{
		iWizardSetup Setup { get; }

		bool Load(string fileName, bool encrypted);
		void Save(string fileName, bool encrypted);

		void ClearMeasurementSet();

		void SetVersionNumber(string versionNumber);
		string GetMeasSetName();
		void SetMeasSetName(string name);
		string GetDescription();
		void SetDescription(string description);
		string GetMeasurementFontName();
		void SetMeasurementFontName(string font);
		bool GetVariableNumberOfMeasurements();
		void SetVariableNumberOfMeasurements(bool value);
		bool GetSkipAndFinishMeasurement();
		void SetSkipAndFinishMeasurement(bool value);
		CalibrationType GetDefaultCalibrationType();
		void SetDefaultCalibrationType(CalibrationType type);
		string GetCableModel();
		void SetCableModel(string cableModel);
		void ClearCableModel();
		/// <summary>
		/// Cable length can be absent, so HasCableLength pairs with GetCableLength and
		/// ClearCableLength.
		/// </summary>
		bool HasCableLength();
		double GetCableLength();
		void SetCableLength(double length);
		void ClearCableLength();
		bool GetChangeCableModelEachMeasurement();
		void SetChangeCableModelEachMeasurement(bool value);

		string GetPassword();
		void SetPassword(string password);
		void AddSerialNumber(string serial);
		int GetNofSerialNumbers();
		/// <summary>
		/// The count is an int but the index is a uint, so a loop from 0 to GetNofSerialNumbers() -
		/// 1 needs a cast.
		/// </summary>
		string GetSerialNumber(uint index);

		/// <summary>
		/// Datasets and measurements use separate ID spaces: dataID addresses datasets, measID
		/// addresses measurements, and GetMeasDatasetID maps a measID to its dataID.
		/// </summary>
		uint GetNofDatasets();
		byte[] GetBinaryData(uint dataID);
		uint GetBinaryDataSize(uint dataID);
		uint GetMeasDatasetID(uint measID);
		CalibrationType GetSpecificCalibrationType(uint measID);

		/// <summary>
		/// These two checks take a file name rather than an ID, so they can be run on a file before
		/// it is passed to AddDataset.
		/// </summary>
		bool DatasetCheckModelNumber(string fileName);
		bool DatasetContainsPassword(string fileName);
		void AddDataset(string fileName);
		/// <summary>
		/// The size is passed apart from the array, matching GetBinaryDataSize.
		/// </summary>
		void AddBinaryData(byte[] binaryData, uint size);

		uint GetNofMeasurements();
		/// <summary>
		/// Ties a new measurement to an existing dataID and returns a uint.
		/// </summary>
		uint AddMeasurement(uint dataID);
		string GetMeasDatasetFileName(uint measID);
		void SetMeasDatasetFileName(uint measID, string fileName);
		string GetMeasName(uint measID);
		void SetMeasName(uint measID, string fileName);
		string GetMeasInstruction(uint measID);
		void SetMeasInstruction(uint measID, string instruction);
		BiasTInterfaces.Bnc1Mode GetBnc1Mode(uint measID);
		void SetBnc1Mode(uint measID, BiasTInterfaces.Bnc1Mode mode);
		BiasTInterfaces.Bnc2Mode GetBnc2Mode(uint measID);
		void SetBnc2Mode(uint measID, BiasTInterfaces.Bnc2Mode mode);
		BiasTInterfaces.BiasTMode GetBiasTMode(uint measID);
		void SetBiasTMode(uint measID, BiasTInterfaces.BiasTMode mode);
		double GetBiasTLevel(uint measID);
		void SetBiasTLevel(uint measID, double level);
		void SetSpecificCalibrationType(uint measID, CalibrationType type);
		string GetBitmapName(uint measID);
		void SetBitmapName(uint measID, string name);
		int GetBitmapSize(uint measID);
		int GetBitmapStartLine(uint measID);
		int GetBitmapStopLine(uint measID);
		/// <summary>
		/// Start and stop lines are set together in one call but read back separately.
		/// </summary>
		void SetBitmapStartStopLine(uint measID, int startLine, int stopLine);
		void SetTextBitmap(uint measID, byte[] bitmap, int dataSize, int heightBitmap);
		void SetMeasurementNameBitmap(uint measID, byte[] bitmap, int dataSize, int heightBitmap);
		byte[] GetBitmap(uint measID);
		void SetBitmap(uint measID, byte[] instructionBitmap, int dataSize);
		void ClearBitmap(uint measID);
		/// <summary>
		/// Width and height take no measID, so they apply to every measurement's bitmap.
		/// </summary>
		int GetBitmapWidth();
		int GetBitmapHeight();

		void ClearMeasurements();
	}
}
