/*
 * Converts a spectrum analyzer recording held in an SaDatasetWrapper into labelled DataContainer
 * rows for four uses: the setup list, the two-column header, the measurement results and a CSV
 * export. Each possible row has a static array of DIM masks indexed by ListItemUsage. Show tests
 * the recording's measurement-mode bit against the mask for the requested usage, so one table
 * decides which rows each view gets. ConvertMode supplies that bit and is called first by the
 * setup and header builders. The setup, header and result builders read the selected trace and
 * fetch every per-trace value with that index. GetCSVData joins setup, result, marker and
 * limit-line rows in a fixed order.
 */
using System.Collections.Generic;
using CallistoLib.Generic.Data;
using CallistoLib.Helpers;
using NorviRio.Generic.Data;
using ListItemUsage = NorviRio.Helpers.ListItemUsage;
using Trace = NorviRio.Generic.Data.Spectrum.Trace;

namespace CallistoLib.FullSpectrumMode.Data {
	/// <summary>
	/// Stateless; every method works only on the wrapper passed by reference and the static mask
	/// tables, so calls can come in any order.
	/// </summary>
	internal static class DataResource {
		/// <summary>
		/// The Flags attribute lets a mask name several modes with | and drop modes with &amp; ~,
		/// as the Span, RBW, VBW and SWT rows do. Never is 0, so it matches no mode. Always has all
		/// 32 bits set, so it matches every mode.
		/// </summary>
		[System.FlagsAttribute]
		private enum DIM : uint {
			/// <summary>
			/// Each measurement mode owns one bit. A new mode needs an unused bit here and a case
			/// in ConvertMode that returns it, and every row that should show in that mode needs
			/// the bit in its mask.
			/// </summary>
			Spectrum = 1 << 0,
			CP = 1 << 1,
			OBW = 1 << 2,
			TDMA = 1 << 3,
			ACLR = 1 << 4,
			SEM = 1 << 5,
			Spurious = 1 << 6,
			HarmDist = 1 << 7,
			AMModDepth = 1 << 8,
			Spectrogram = 1 << 9,
			SP = 1 << 10,
			/// <summary>
			/// Never and Always are only for table rows; ConvertMode never returns either, so Show
			/// never receives them as the mode.
			/// </summary>
			Never = 0,
			Always = 0xFFFFFFFF
		};

		/// <summary>
		/// Each array has four masks, one per ListItemUsage column in the order used by Show;
		/// Always shows an entry in every mode and Never hides it. Reordering or adding a usage
		/// means changing every row here.
		/// </summary>
		private static readonly DataResource.DIM[] 
			Name = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never, DataResource.DIM.Never },
			Date = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			Time = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			GPSLatitude = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			GPSLongitude = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			Instrument = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			FirmwareVersion = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			InstrumentMode = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			MeasurementMode = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			Uplink = { 
				DataResource.DIM.Always,
				DataResource.DIM.Always,
				DataResource.DIM.Never,
				DataResource.DIM.Never 
			},
			Downlink = { 
				DataResource.DIM.Always,
				DataResource.DIM.Always,
				DataResource.DIM.Never,
				DataResource.DIM.Never
			},
			Channel = { 
				DataResource.DIM.Always,
				DataResource.DIM.Always,
				DataResource.DIM.Never,
				DataResource.DIM.Never
			},
			ChannelTableName = { DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never },
			ChannelBandChannel = { DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never },
			ChannelBW = { 
				DataResource.DIM.CP | DataResource.DIM.OBW, 
				DataResource.DIM.CP | DataResource.DIM.OBW, 
				DataResource.DIM.CP | DataResource.DIM.OBW, 
				DataResource.DIM.Never
			},
			PercOfChanBW = { 
				DataResource.DIM.OBW,
				DataResource.DIM.OBW,
				DataResource.DIM.OBW,
				DataResource.DIM.Never
			},
			CenterFrequency = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			FrequencyOffset = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			Span = {
				DataResource.DIM.Always & ~DataResource.DIM.TDMA,
				DataResource.DIM.Always & ~DataResource.DIM.TDMA,
				DataResource.DIM.Always & ~DataResource.DIM.TDMA,
				DataResource.DIM.Never
			},
			BurstLength = { DataResource.DIM.TDMA, DataResource.DIM.TDMA, DataResource.DIM.TDMA, DataResource.DIM.Never },
			TraceOffset = { DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never },
			RefLevel = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always },
			RefOffset = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			RefPosition = { DataResource.DIM.Never, DataResource.DIM.Always, DataResource.DIM.Never, DataResource.DIM.Never },
			Range = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never, DataResource.DIM.Never },
			RFAttenuation = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always },
			RFAttenuator = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always },
			RFInput = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			RBW = { DataResource.DIM.Always & ~(DataResource.DIM.SEM | DataResource.DIM.Spurious), DataResource.DIM.Always & ~(DataResource.DIM.SEM | DataResource.DIM.Spurious), DataResource.DIM.Always & ~(DataResource.DIM.SEM | DataResource.DIM.Spurious), DataResource.DIM.Always & ~(DataResource.DIM.SEM | DataResource.DIM.Spurious) },
			BW = { DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never },
			VBW = { DataResource.DIM.Always & ~DataResource.DIM.Spurious, DataResource.DIM.Always & ~DataResource.DIM.Spurious, DataResource.DIM.Always & ~DataResource.DIM.Spurious, DataResource.DIM.Always & ~DataResource.DIM.Spurious },
			SWT = { DataResource.DIM.Always & ~DataResource.DIM.Spurious, DataResource.DIM.Always & ~DataResource.DIM.Spurious, DataResource.DIM.Always & ~DataResource.DIM.Spurious, DataResource.DIM.Always & ~DataResource.DIM.Spurious },
			Points = { DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never },
			TriggerMode = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always },
			TriggerLevel = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never},
			TriggerDelay = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			TraceMode = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always },
			TraceMath = { 
				DataResource.DIM.Spectrum | DataResource.DIM.ACLR | DataResource.DIM.HarmDist | DataResource.DIM.Spectrogram,
				DataResource.DIM.Spectrum | DataResource.DIM.ACLR | DataResource.DIM.HarmDist | DataResource.DIM.Spectrogram,
				DataResource.DIM.Spectrum | DataResource.DIM.ACLR | DataResource.DIM.HarmDist | DataResource.DIM.Spectrogram,
				DataResource.DIM.Never
			},
			TraceDetector = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always },
			Standard = {
				DataResource.DIM.CP | DataResource.DIM.OBW | DataResource.DIM.TDMA | DataResource.DIM.ACLR | DataResource.DIM.SEM,
				DataResource.DIM.CP | DataResource.DIM.OBW | DataResource.DIM.TDMA | DataResource.DIM.ACLR | DataResource.DIM.SEM,
				DataResource.DIM.Never,
				DataResource.DIM.Never
			},
			LimitLine0 = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never, DataResource.DIM.Never },
			LimitLine1 = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never, DataResource.DIM.Never },
			LimitLine0Threshold = { DataResource.DIM.Never, DataResource.DIM.Always, DataResource.DIM.Never, DataResource.DIM.Never },
			LimitLine1Threshold = { DataResource.DIM.Never, DataResource.DIM.Always, DataResource.DIM.Never, DataResource.DIM.Never },
			PrimaryTransducer = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			SecondaryTransducer = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			PreAmp = { DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Always, DataResource.DIM.Never },
			AMModDepthThreshold = { DataResource.DIM.AMModDepth, DataResource.DIM.AMModDepth, DataResource.DIM.AMModDepth, DataResource.DIM.Never },
			SEMTxBandwidth = { DataResource.DIM.SEM, DataResource.DIM.Never, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPFrequencies = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPNrOfTxCh = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPNrOfAdjCh = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPPowerUnit = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPDisplayMode = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPTxRef = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPUpperChRef = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			ACPLowerChRef = { DataResource.DIM.Never, DataResource.DIM.ACLR, DataResource.DIM.Never, DataResource.DIM.Never },
			GatedTrigger = { DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.Never },
			GateMode = { DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.Never },
			GateDelay = { DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.Never },
			GateLength = { DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.SP, DataResource.DIM.Never },
			IsotropicAntenna = { DataResource.DIM.Never, DataResource.DIM.SP, DataResource.DIM.Never, DataResource.DIM.Never };

		/// <summary>
		/// This is the only place the tables are read. Example: Span's mask is Always &amp; ~TDMA,
		/// which clears bit 3. In TDMA mode (bit 3) the AND is 0 and the row is hidden. In Spectrum
		/// mode (bit 0) the AND is non-zero and the row shows.
		/// </summary>
		private static bool Show(DIM Mode, ListItemUsage Usage, DataResource.DIM[] ListItem) {
			// The usage enum value is the column index into every visibility array, so each array
			// must keep exactly one entry per ListItemUsage in the same order; an item shows when
			// its mask shares any bit with the single-bit mode.
			return (ListItem[(int) Usage] & Mode) != 0;
		}

		/// <summary>
		/// Only modes with a DIM bit are supported; the others throw, so every public method that
		/// calls this fails for those recordings before building any output.
		/// </summary>
		private static DIM ConvertMode(SaMeasModeEnum MeasurementMode) {
			// Each value returned has exactly one bit set, so a row mask with several bits reads
			// as the set of modes in which the row appears.
			switch(MeasurementMode) {
				case SaMeasModeEnum.Spectrum:
					return DataResource.DIM.Spectrum;
				case SaMeasModeEnum.ChannelPower:
					return DataResource.DIM.CP;
				case SaMeasModeEnum.OccupiedBW:
					return DataResource.DIM.OBW;
				case SaMeasModeEnum.TDMAPower:
					return DataResource.DIM.TDMA;
				case SaMeasModeEnum.MultiCarrierPower:
					throw new System.NotImplementedException();
				case SaMeasModeEnum.MultiCarrierOccupiedBW:
					throw new System.NotImplementedException();
				case SaMeasModeEnum.AdjacentChannelPower:
					return DataResource.DIM.ACLR;
				case SaMeasModeEnum.SpectrumEmissionMask:
					return DataResource.DIM.SEM;
				case SaMeasModeEnum.HarmonicDistortion:
					return DataResource.DIM.HarmDist;
				case SaMeasModeEnum.AM_ModulationDepth:
					return DataResource.DIM.AMModDepth;
				case SaMeasModeEnum.LeakingCoaxParameter:
					throw new System.NotImplementedException();
				case SaMeasModeEnum.Spectrogram:
					return DataResource.DIM.Spectrogram;
				case SaMeasModeEnum.TDMA_49921M_Tx:
					throw new System.NotImplementedException();
				case SaMeasModeEnum.RGW_Harm_AIS:
					throw new System.NotImplementedException();
				default:
					throw new System.NotImplementedException();
			}
		}
		/// <summary>
		/// Public setup list using the Sweep usage column. GetCSVData calls the private overload
		/// with the CSV column instead, so both views share one builder and differ only in the mask
		/// column read.
		/// </summary>
		public static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data) {
			return DataResource.GetMeasurementSetupData(ref data, ListItemUsage.Sweep);
		}
		private static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data, ListItemUsage usage) {
			// Index of the selected trace, used for every per-trace setting below; the Name and
			// limit-line code calls SelectedTrace again instead of using it.
			uint Trace = data.Setup.TraceSettings.SelectedTrace();
			var MeasurementMode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());
			// Rows are appended in the order of the checks below, so reordering the if statements
			// reorders the listed rows.
			var y = new List<DataContainer>();
			// Builds the recording time from the stored parts; System.DateTime throws if any part
			// is out of range.
			var TimeStamp = new System.DateTime(
				(int) data.GetYear(),
				(int) data.GetMonth(),
				(int) data.GetDay(),
				(int) data.GetHour(),
				(int) data.GetMinute(),
				(int) data.GetSecond());
			// Base name of the row; a suffix is added below depending on the other trace.
			var strName = "Sweep";
			// Indexing with 1 - SelectedTrace assumes exactly two traces numbered 0 and 1; the "
			// (T1)" or " (T2)" suffix is added only when the other trace has data, e.g. selected
			// trace 1 with trace 0 filled gives "Sweep (T2)".
			if((data.Trace[1 - data.Setup.TraceSettings.SelectedTrace()].GetYSeries(0) != null) && (data.Trace[1 - data.Setup.TraceSettings.SelectedTrace()].GetYSeries(0).Length > 0)) {
				strName += " (T" + (data.Setup.TraceSettings.SelectedTrace() + 1).ToString() + ")";
			}
			// Table names of channel tables 0 and 1 feed the Uplink and Downlink rows. They are
			// read even when those rows are hidden.
			var strUplink = data.Setup.FrequencySettings.ChannelTable(0).GetTableName();
			var strDownlink = data.Setup.FrequencySettings.ChannelTable(1).GetTableName();

			// The selected table index only chooses the label key for the Channel row. The band
			// name and validity check come from SelectedChannelTable, and the number from
			// SelectedTableChannelNr(0).
			Instr_SpecWrapper.ChannelTableIndex eTable = data.Setup.FrequencySettings.SelectedChannelTableIndex();
			string UPorDOWN = eTable == Instr_SpecWrapper.ChannelTableIndex.Uplink ? "{ChannelUplink}" : "{ChannelDownlink}";
			string strChannelBandCh = "";
			// The channel text is filled only when the table accepts the channel number and stays
			// empty otherwise. The UPorDOWN key above picks the label of the selected table.
			uint selectedChannelNr = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
			if(data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((int) selectedChannelNr)) {
				// The text is the band name followed by " Ch: " and the number; for example,
				// channel 12 gives the band name then " Ch: 12".
				strChannelBandCh = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((int) selectedChannelNr);
				strChannelBandCh = strChannelBandCh + " Ch: " + selectedChannelNr.ToString();
			}
			LimitLineSettingWrapper limitLine = null;
			if(DataResource.Show(MeasurementMode, usage, Name)) y.Add(new DataContainer("{Name}", strName));
			// ToShortDateString and ToLongTimeString use the current culture, so the same
			// recording can render differently on machines with other regional settings.
			if(DataResource.Show(MeasurementMode, usage, Date)) y.Add(new DataContainer("{Date}", TimeStamp.ToShortDateString()));
			if(DataResource.Show(MeasurementMode, usage, Time)) y.Add(new DataContainer("{Time}", TimeStamp.ToLongTimeString()));
			// Model and serial number are joined with " - " into a single value.
			if(DataResource.Show(MeasurementMode, usage, Instrument)) y.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));
			if(DataResource.Show(MeasurementMode, usage, FirmwareVersion)) y.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));
			// InstrumentMode comes from the recording's application type; the next row comes from
			// the measurement mode. Both become text through
			// EnumHelper.PrivateEnumToTranslatableEnum.
			if(DataResource.Show(MeasurementMode, usage, InstrumentMode)) y.Add(new DataContainer("{InstrumentMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType())));
			// DataResource.MeasurementMode must be qualified because the local variable
			// MeasurementMode, the DIM bit, hides the static mask array of the same name inside
			// this method.
			if(DataResource.Show(MeasurementMode, usage, DataResource.MeasurementMode)) y.Add(new DataContainer("{MeasurementMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementSettings.MeasurementMode())));
			if(DataResource.Show(MeasurementMode, usage, Uplink)) y.Add(new DataContainer("{Uplink}", strUplink));
			if(DataResource.Show(MeasurementMode, usage, Downlink)) y.Add(new DataContainer("{Downlink}", strDownlink));
			// The label is UPorDOWN rather than a fixed key, so it follows the selected table,
			// while the value may be the empty string set above.
			if(DataResource.Show(MeasurementMode, usage, Channel)) y.Add(new DataContainer(UPorDOWN, strChannelBandCh));
			// Frequencies are passed as numbers with UnitsEnum.Hertz, so the container carries the
			// unit. Center and span are read per trace; the frequency offset is not.
			if(DataResource.Show(MeasurementMode, usage, CenterFrequency)) y.Add(new DataContainer("{CenterFrequency}", data.Setup.FrequencySettings.Center(Trace), UnitsEnum.Hertz));
			if(DataResource.Show(MeasurementMode, usage, FrequencyOffset)) y.Add(new DataContainer("{FrequencyOffset}", data.Setup.FrequencySettings.FrequencyOffset(), UnitsEnum.Hertz));
			// A zero span is shown as the ZeroSpan text instead of 0 Hz; the else belongs to the
			// inner if, so nothing is added when Span is hidden.
			if(DataResource.Show(MeasurementMode, usage, Span)) if(data.Setup.FrequencySettings.Span(Trace) != 0) y.Add(new DataContainer("{Span}", data.Setup.FrequencySettings.Span(Trace), UnitsEnum.Hertz)); else y.Add(new DataContainer("{Span}", "{ZeroSpan}"));
			if(DataResource.Show(MeasurementMode, usage, RefLevel)) {
				UnitsEnum Unit;
				UnitsEnum nativeUnit;
				LevelConverterWrapper converter;
				// Unit is the unit of the selected trace's first Y series. nativeUnit is the
				// setup's amplitude unit mapped to the interface enum and then back to the native
				// enum.
				Unit = data.Trace[Trace].YSeriesUnit(0);
				nativeUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(Trace)));
				// The stored reference level is converted from the trace's Y unit into the
				// amplitude unit chosen in the setup, so the value shown matches that unit.
				converter = new LevelConverterWrapper(Unit, nativeUnit, data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(Trace), nativeUnit);
				y.Add(new DataContainer("{RefLevel}",
				converter.Convert(data.Setup.AmplitudeSettings.ReferenceLevel(Trace)),
				nativeUnit));
			}
			if(DataResource.Show(MeasurementMode, usage, RefOffset)) y.Add(new DataContainer("{RefOffset}", data.Setup.AmplitudeSettings.ReferenceOffset(), UnitsEnum.dB));
			// RefPosition carries UnitsEnum.NoUnit; it is a plain number for the selected trace.
			if(DataResource.Show(MeasurementMode, usage, RefPosition)) y.Add(new DataContainer("{RefPosition}", data.Setup.AmplitudeSettings.ReferencePosition(Trace), UnitsEnum.NoUnit));
			// On a linear scale, Range shows the {Linear} text instead of a dB value; on any other
			// scale type it shows ScaleRange in dB.
			if(DataResource.Show(MeasurementMode, usage, Range)) { if(data.Setup.AmplitudeSettings.ScaleType(Trace) == ScaleTypeEnum.Lin) { y.Add(new DataContainer("{Range}", "{Linear}")); } else { y.Add(new DataContainer("{Range}", data.Setup.AmplitudeSettings.ScaleRange(Trace), UnitsEnum.dB)); }; }
			// RFAttenuation shows the automatic attenuation mode as text; RFAttenuator on the next
			// line shows the attenuation itself in dB.
			if(DataResource.Show(MeasurementMode, usage, RFAttenuation)) { y.Add(new DataContainer("{RFAttenuation}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(Trace)))); }
			if(DataResource.Show(MeasurementMode, usage, RFAttenuator)) y.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(Trace), UnitsEnum.dB));
			// The label key is {PreAmplifier}, not the array name PreAmp, and the value is the
			// {On} or {Off} text.
			if(DataResource.Show(MeasurementMode, usage, PreAmp)) { if(data.Setup.AmplitudeSettings.PreAmplifierEnabled(Trace)) { y.Add(new DataContainer("{PreAmplifier}", "{On}")); } else { y.Add(new DataContainer("{PreAmplifier}", "{Off}")); } }
			if(DataResource.Show(MeasurementMode, usage, RFInput)) y.Add(new DataContainer("{RFInput}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.RfInput())));
			// RBW's mask removes SEM and Spurious from every column. In SEM mode (bit 5) the AND
			// is 0 and no RBW row appears. VBW and SWT remove only Spurious, so they still show in
			// SEM mode.
			if(DataResource.Show(MeasurementMode, usage, RBW)) y.Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(Trace), UnitsEnum.Hertz));
			if(DataResource.Show(MeasurementMode, usage, VBW)) y.Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(Trace), UnitsEnum.Hertz));
			if(DataResource.Show(MeasurementMode, usage, SWT)) y.Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(Trace), UnitsEnum.Second));
			// TriggerMode shows in every mode and column; the level and delay rows below depend on
			// the same TriggerMode value.
			if(DataResource.Show(MeasurementMode, usage, TriggerMode)) y.Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(Trace))));
			// In Free trigger mode the level and delay rows are still added, but left empty, so
			// the list keeps the same rows whatever the trigger mode.
			if(data.Setup.SweepSettings.TriggerMode(Trace) == Instr_SpecWrapper.TriggerMode.FreeRun) {
				if(DataResource.Show(MeasurementMode, usage, TriggerLevel)) y.Add(new DataContainer("{TriggerLevel}", ""));
				if(DataResource.Show(MeasurementMode, usage, TriggerDelay)) y.Add(new DataContainer("{TriggerDelay}", ""));
			} else {
				// Outside free run, the level is given in percent and the delay in seconds, both
				// read for the selected trace.
				if(DataResource.Show(MeasurementMode, usage, TriggerLevel)) y.Add(new DataContainer("{TriggerLevel}", data.Setup.SweepSettings.TriggerLevelPercent(Trace), UnitsEnum.Percent));
				if(DataResource.Show(MeasurementMode, usage, TriggerDelay)) y.Add(new DataContainer("{TriggerDelay}", data.Setup.SweepSettings.TriggerDelay(Trace), UnitsEnum.Second));
			}
			if(DataResource.Show(MeasurementMode, usage, TraceMode)) y.Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(Trace))));
			// TraceMath shows only in Spectrum, ACLR, HarmDist and Spectrogram modes for the first
			// three usage columns, and never in the fourth.
			if(DataResource.Show(MeasurementMode, usage, TraceMath)) y.Add(new DataContainer("{TraceMath}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMathMode(Trace))));
			if(DataResource.Show(MeasurementMode, usage, TraceDetector)) y.Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(Trace))));
			if(DataResource.Show(MeasurementMode, usage, LimitLine0)) {
				// Each trace has two limit lines at indices Trace*2 and Trace*2+1, e.g. trace 1
				// uses lines 2 and 3. The 0-based lines are labelled 1 and 2 for display.
				limitLine = data.Setup.GetLimitLine(Trace * 2);
				// An unnamed limit line gives an empty value, not an empty "()" pair.
				y.Add(new DataContainer("{LimitLine1}", 
					limitLine.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", limitLine.GetLimitLineName(), limitLine.GetLimitType().ToString())
				));
			}
			// The threshold test reads limitLine set by the LimitLine0 block above, so this relies
			// on LimitLine0 being shown for every mode and usage where LimitLine0Threshold is;
			// today both are Always for SweepHeader, but narrowing LimitLine0 alone would leave
			// limitLine null here.
			if(DataResource.Show(MeasurementMode, usage, LimitLine0Threshold) && limitLine.GetLimitLineMode() == LimitLineModeEnum.Threshold) {
				// The threshold value is the line's first Y point in the line's own Y unit; unlike
				// RefLevel, it is not converted to the setup's amplitude unit.
				y.Add(new DataContainer("{LimitLine1Threshold}", limitLine.GetY(0), limitLine.GetYUnit()));
			}
			if(DataResource.Show(MeasurementMode, usage, LimitLine1)) {
				limitLine = data.Setup.GetLimitLine(Trace * 2 + 1);
				y.Add(new DataContainer("{LimitLine2}",
					limitLine.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", limitLine.GetLimitLineName(), limitLine.GetLimitType().ToString())
				));
			}
			// Same dependency on the LimitLine1 block above; if LimitLine1 were hidden while this
			// threshold is shown, the check would read the first limit line or null instead of the
			// second.
			if(DataResource.Show(MeasurementMode, usage, LimitLine1Threshold) && limitLine.GetLimitLineMode() == LimitLineModeEnum.Threshold) {
				y.Add(new DataContainer("{LimitLine2Threshold}", limitLine.GetY(0), limitLine.GetYUnit()));
			}
			// Transducer rows show only the names returned by the wrapper; no transducer values
			// are added.
			if(DataResource.Show(MeasurementMode, usage, PrimaryTransducer)) y.Add(new DataContainer("{PrimaryTransducer}", data.Setup.AmplitudeSettings.PrimaryTransducer.GetTransducerName()));
			if(DataResource.Show(MeasurementMode, usage, SecondaryTransducer)) y.Add(new DataContainer("{SecondaryTransducer}", data.Setup.AmplitudeSettings.SecondaryTransducer.GetTransducerName()));
			if(DataResource.Show(MeasurementMode, usage, AMModDepthThreshold)) y.Add(new DataContainer("{AMModDepthThres}", "--NOT IMPLEMENTED--"));
			if(DataResource.Show(MeasurementMode, usage, SEMTxBandwidth)) y.Add(new DataContainer("{SEMTxBandwidth}", "--NOT IMPLEMENTED--"));
			// GatedTrigger is {On} or {Off} text, GateMode is enum text, and delay and length are
			// in seconds; all are read per trace.
			if(DataResource.Show(MeasurementMode, usage, GatedTrigger)) y.Add(new DataContainer("{GatedTrigger}", data.Setup.SweepSettings.GatedTriggerEnabled(Trace) ? "{On}" : "{Off}"));
			if(DataResource.Show(MeasurementMode, usage, GateMode)) y.Add(new DataContainer("{GateMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.GateMode(Trace))));
			if(DataResource.Show(MeasurementMode, usage, GateDelay)) y.Add(new DataContainer("{GateDelay}", data.Setup.SweepSettings.GateDelay(Trace), UnitsEnum.Second));
			if(DataResource.Show(MeasurementMode, usage, GateLength)) y.Add(new DataContainer("{GateLength}", data.Setup.SweepSettings.GateLength(Trace), UnitsEnum.Second));
			return y.ToArray();
		}

		/// <summary>
		/// Marker rows come from SaMarkerHelper, given the setup groups and both the live and
		/// memory traces with the Sweep usage. GetCSVData repeats the call with the CSV usage.
		/// </summary>
		public static DataContainer[] GetMarkerData(ref SaDatasetWrapper data) {
			return
				SaMarkerHelper.GetMarkerData(
					data.Setup.FrequencySettings, data.Setup.AmplitudeSettings, data.Setup.SweepSettings, data.Setup.TraceSettings, data.Setup.BandwidthSettings, data.Setup.MarkerSettings,
					data.Trace, data.MemoryTrace,
					ListItemUsage.Sweep
				);
		}
		/// <summary>
		/// Returns two columns of header entries: index 0 holds level and bandwidth items, index 1
		/// holds sweep, trace and trigger items. The bool argument flags values that were set by
		/// hand rather than automatically.
		/// </summary>
		public static DataContainer[][] GetHeaderData(ref SaDatasetWrapper data) {
			uint Trace = data.Setup.TraceSettings.SelectedTrace();
			var MeasurementMode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());
			// Every header row is tested against the SweepHeader column of its mask.
			var unit = ListItemUsage.SweepHeader;

			// One list per header column; the list index, not the mask, decides which column a row
			// lands in.
			var y = new List<DataContainer>[2] { new List<DataContainer>(), new List<DataContainer>() };

			// RefLevel is passed as stored, with dBm as its unit and the amplitude settings'
			// indicator as the flag. The setup list instead converts it into the setup's amplitude
			// unit.
			if(DataResource.Show(MeasurementMode, unit, RefLevel)) y[0].Add(new DataContainer("{RefLevel}", data.Setup.AmplitudeSettings.ReferenceLevel(Trace), UnitsEnum.dBm, data.Setup.AmplitudeSettings.RefLevelIndicator(Trace)));
			if(DataResource.Show(MeasurementMode, unit, RFAttenuator)) y[0].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(Trace), UnitsEnum.dB, data.Setup.AmplitudeSettings.RfAttenuationIndicator(Trace)));
			// The flag is the inverse of the auto setting: automatic RBW gives false and a manual
			// RBW gives true. The same holds for VBW and sweep time below.
			if(DataResource.Show(MeasurementMode, unit, RBW)) y[0].Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(Trace), UnitsEnum.Hertz, !data.Setup.BandwidthSettings.AutoRbw(Trace)));
			if(DataResource.Show(MeasurementMode, unit, VBW)) y[0].Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(Trace), UnitsEnum.Hertz, !data.Setup.BandwidthSettings.AutoVbw(Trace)));
			if(DataResource.Show(MeasurementMode, unit, SWT)) y[1].Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(Trace), UnitsEnum.Second, !data.Setup.SweepSettings.AutoSweepTime(Trace)));
			if(DataResource.Show(MeasurementMode, unit, TraceMode)) y[1].Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(Trace))));
			if(DataResource.Show(MeasurementMode, unit, TriggerMode)) y[1].Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(Trace))));
			// Any detector other than Average is flagged, in the same way as the manual settings
			// above.
			if(DataResource.Show(MeasurementMode, unit, TraceDetector)) y[1].Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(Trace)), data.Setup.TraceSettings.TraceDetector(Trace) != TraceDetectorEnum.Average));
			// The display line row is not governed by a mask. It appears only when the display
			// line is on for the selected trace, and always goes into column 0 after the bandwidth
			// rows.
			if(data.Setup.LineSettings.DisplayLineState(Trace)) {
				UnitsEnum Unit;
				UnitsEnum nativeUnit;
				UnitsEnum presentationUnit;
				LevelConverterWrapper converter;
				Unit = data.Trace[Trace].YSeriesUnit(0);
				nativeUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(Trace)));
				presentationUnit = nativeUnit;
				// On a linear scale the display line is given in percent instead of the amplitude
				// unit.
				if(data.Setup.AmplitudeSettings.ScaleType(Trace) == ScaleTypeEnum.Lin) presentationUnit = UnitsEnum.Percent;
				// Converts the stored display line position from the trace's Y unit into
				// presentationUnit, with impedance, reference level and amplitude unit as context.
				// On a linear scale the result is in percent, otherwise in the amplitude unit.
				converter = new LevelConverterWrapper(Unit, presentationUnit, data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(Trace), nativeUnit);
				y[0].Add(new DataContainer("{DisplayLine}", converter.Convert(data.Setup.LineSettings.DisplayLinePosition(Trace)), presentationUnit));
			}
			
			// Either inner array can be empty when all of its rows are hidden; the outer array
			// always has two entries.
			return new DataContainer[][] { y[0].ToArray(), y[1].ToArray() };
		}

		/// <summary>
		/// Result rows use neither the mask tables nor ConvertMode; the measurement-mode switch
		/// alone decides them.
		/// </summary>
		public static DataContainer[] GetMeasurementResultData(ref SaDatasetWrapper data) {
			var y = new List<DataContainer>();
			var trace = data.Setup.TraceSettings.SelectedTrace();
			// Every supported mode adds its own result rows first and then jumps to the NORMAL
			// case, so the limit-line results and average count always come last. Modes without a
			// case throw.
			switch(data.Setup.MeasurementSettings.MeasurementMode()) {
				case SaMeasModeEnum.ChannelPower:
					y.Add(new DataContainer("{Power}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.TDMAPower:
					y.Add(new DataContainer("{Power}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.OccupiedBW:
					y.Add(new DataContainer("{OBW}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.SpectrumEmissionMask:
					y.Add(new DataContainer("{TxPower}", "placeholder"));
					y.Add(new DataContainer("{SEMLimitResult}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.HarmonicDistortion:
					y.Add(new DataContainer("{THDPercentage}", "placeholder"));
					y.Add(new DataContainer("{Power}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.AM_ModulationDepth:
					y.Add(new DataContainer("{AMModDepth}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.Spectrogram:
				// This switch accepts TDMA_49921M_Tx, which ConvertMode rejects. For that mode
				// this method returns rows while the setup and header builders throw, and so does
				// GetCSVData, which builds setup first.
				case SaMeasModeEnum.TDMA_49921M_Tx:
					y.Add(new DataContainer("{TimeLine1} (0)", "placeholder"));
					y.Add(new DataContainer("{TimeLine2} (0)", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.MultiCarrierPower:
				case SaMeasModeEnum.MultiCarrierOccupiedBW:
				case SaMeasModeEnum.LeakingCoaxParameter:
				case SaMeasModeEnum.RGW_Harm_AIS:
				default:
					throw new System.NotImplementedException();
				case SaMeasModeEnum.Spectrum:
				// AdjacentChannelPower lands here directly and gets only the shared rows, with
				// nothing of its own.
				case SaMeasModeEnum.AdjacentChannelPower:
					// A disabled limit line gives an empty result; an enabled one gives its result
					// in braces, matching the other bracketed text keys.
					string limitLine1Result = data.Setup.LineSettings.LimitLine(trace * 2).IsEnabled() ? "{" + System.SaCalcLimitLineResultWrapper.CalculateResult(data, data.Setup.GetLimitLine(trace * 2).GetLimitLine()).ToString() + "}" : "";
					y.Add(new DataContainer("{ResultLimitLine1}", limitLine1Result));
					string limitLine2Result = data.Setup.LineSettings.LimitLine(trace * 2 + 1).IsEnabled() ? "{" + System.SaCalcLimitLineResultWrapper.CalculateResult(data, data.Setup.GetLimitLine(trace * 2 + 1).GetLimitLine()).ToString() + "}" : "";
					y.Add(new DataContainer("{ResultLimitLine2}", limitLine2Result));
					
					var averageCount = "";
					// The progress text appears only when averaging over more than one sweep, e.g.
					// "{Sweep} 3 {Of} 10"; otherwise the row is added with an empty value.
					if(data.Setup.TraceSettings.TraceMode(trace) == TraceModeEnum.Average && data.Setup.SweepSettings.SweepCount(trace) > 1)
						averageCount = "{Sweep} " + data.Trace[trace].GetNrOfCompleteSweeps() + " {Of} " + data.Setup.SweepSettings.SweepCount(trace);
					// The row is always added, even when empty, so the result list ends with the
					// same rows whenever it returns.
					y.Add(new DataContainer("{AverageCount}", averageCount));
					return y.ToArray();
			}
		}
		/// <summary>
		/// The CSV export puts setup, results, markers and limit lines in that order. Setup here
		/// uses the CSV usage column, not the Sweep column.
		/// </summary>
		public static DataContainer[] GetCSVData(ref SaDatasetWrapper data) {
			// Setup is built first, so an unsupported measurement mode throws from ConvertMode
			// before results, markers or limit lines are computed.
			var setup = DataResource.GetMeasurementSetupData(ref data, ListItemUsage.CSV);
			var result = DataResource.GetMeasurementResultData(ref data);
			var marker = SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings, data.Setup.AmplitudeSettings, data.Setup.SweepSettings, data.Setup.TraceSettings, data.Setup.BandwidthSettings, data.Setup.MarkerSettings, data.Trace, data.MemoryTrace, ListItemUsage.CSV);
			// Limit-line rows come from SaLimitLineHelper for the whole dataset; no usage column
			// or trace index is passed.
			var limitLines = SaLimitLineHelper.GetLimitLineData(data);

			// Concatenates the four parts in a fixed order, so a consumer can rely on setup rows
			// preceding results, markers and limit lines.
			var list = new List<DataContainer>();
			list.AddRange(setup);
			list.AddRange(result);
			list.AddRange(marker);
			list.AddRange(limitLines);
			return list.ToArray();
		}
	}
}
