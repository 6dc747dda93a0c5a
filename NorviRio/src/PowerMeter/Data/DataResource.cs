/*
 * Builds lists of labelled values (DataContainer) that describe a power-meter dataset: header
 * blocks, measurement setup, marker data, measurement results and a combined CSV set. Small static
 * tables, one per item, control which items are shown; each table holds a DIM bit mask for each
 * list usage. Show tests the dataset's display mode against the mask for the requested usage,
 * after ConvertMode has turned that mode into a single DIM bit. Each Get method reads setup,
 * measurement and pulse values from the PmDatasetWrapper and adds a container for every item whose
 * mask matches. GetCSVData joins the setup and result arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;
using NorviRio.Helpers;


namespace NorviRio.PowerMeter.Data {
	/// <summary>
	/// Holds no mutable state: every field is a readonly table set when the type initializes, so
	/// each method works only from the dataset it receives.
	/// </summary>
	internal static class DataResource {
		/// <summary>
		/// Bit flags for display modes, one bit per named mode, so a single mask can list several
		/// modes. Never has no bits and matches no mode. Always has every bit and matches every
		/// mode, Unknown included.
		/// </summary>
		[Flags]
		private enum DIM: uint {
			/// <summary>Unknwown or intermediate state</summary>
			Unknown = 1 << 0,
			/// <summary>Single measurement</summary>
			Single = 1 << 1,
			/// <summary>Directional measurement</summary>
			Directional = 1 << 2,
			/// <summary>
			/// No table below names this bit. In channel power mode, only items whose entry is
			/// Always are shown.
			/// </summary>
			ChannelPower = 1 << 3,
			/// <summary>Pulse measurement numeric display</summary>
			PulseNumeric = 1 << 4,
			/// <summary>Pulse measurement trace display</summary>
			PulseTrace = 1 << 5,

			/// <summary>
			/// These two are used only as table entries; ConvertMode never returns them.
			/// </summary>
			Never = 0,
			Always = UInt32.MaxValue,

		}

		/// <summary>
		/// Each table holds four masks, one per ListItemUsage value, and Show indexes it by the
		/// usage's integer value. An item is listed for a usage when the mask at that index
		/// contains the current mode bit. These identity items are Always in the first two entries
		/// and Never in the last two.
		/// </summary>
		private static readonly DIM[] Name = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] Date = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] Time = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] GPSLatitude = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] GPSLongitude = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };

		private static readonly DIM[] Instrument = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] FirmwareVersion = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] InstrumentMode = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		/// <summary>
		/// Unlike its neighbours, Model is also Always in the fourth entry, as are Frequency,
		/// RefLevel, RefOffset and CBW below.
		/// </summary>
		private static readonly DIM[] Model = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always };
		private static readonly DIM[] Uplink = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] Downlink = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] Channel = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never};
		private static readonly DIM[] Frequency = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always };
		private static readonly DIM[] RefLevel = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always };
		private static readonly DIM[] RefOffset = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always };
		/// <summary>
		/// Trigger settings appear in the first two usages only when the display mode is
		/// PulseTrace.
		/// </summary>
		private static readonly DIM[] TriggerMode = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.Never };
		private static readonly DIM[] TriggerLevel = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.Never };
		private static readonly DIM[] TriggerDelay = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.Never };
		private static readonly DIM[] Standard = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] CBW = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always };

		/// <summary>
		/// Both attenuation items are Always in all four entries, so they appear for every usage
		/// and every mode.
		/// </summary>
		private static readonly DIM[] RFAttenuation = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		private static readonly DIM[] RFAttenuator = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		/// <summary>
		/// The mask combines three bits, so measurement time shows for Single, Directional and
		/// PulseNumeric but not for PulseTrace, ChannelPower or Unknown.
		/// </summary>
		private static readonly DIM[] MeasurementTime = new DIM[] { DIM.Single | DIM.Directional | DIM.PulseNumeric, DIM.Single | DIM.Directional | DIM.PulseNumeric, DIM.Never, DIM.Never };
		/// <summary>
		/// Trace time is limited to PulseTrace, including the fourth entry.
		/// </summary>
		private static readonly DIM[] TrcTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		/// <summary>
		/// Pre-amplifier state is Always in the first three entries and Never in the fourth.
		/// </summary>
		private static readonly DIM[] PreAmplifier = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Never };

		/// <summary>
		/// Power and limit line items are Always in the first two entries and Never in the last
		/// two.
		/// </summary>
		private static readonly DIM[] Power = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] LimitLine0 = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] LimitLine1 = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] LimitLine0Threshold = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		private static readonly DIM[] LimitLine1Threshold = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never };

		/// <summary>
		/// Pulse parameters are shown only for PulseTrace, in the first, second and fourth entries.
		/// </summary>
		private static readonly DIM[] PulseWidth = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] PulsePeriod = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] PulseSep = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] RiseTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] FallTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] DutyCycle = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] StartTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] StopTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] PulseTop = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] PulseBase = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };

		/// <summary>
		/// Trace average, peak and minimum use the same pattern as the pulse parameters.
		/// </summary>
		private static readonly DIM[] TrcAvg = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] TrcPeak = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] TrcMin = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };

		private static readonly DIM[] PosOvsht = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };
		private static readonly DIM[] NegOvsht = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace };

		/// <summary>
		/// ANDs the item's mask for the usage with the mode bit. Example: mode PulseTrace (1
		/// &lt;&lt; 5) against TriggerMode's PulseTrace entry gives a nonzero result, so true;
		/// Single (1 &lt;&lt; 1) gives 0, so false. A usage value outside 0 to 3 throws
		/// IndexOutOfRangeException.
		/// </summary>
		private static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem) {
			return (ListItem[(int)Usage] & Mode) != 0;
		}

		/// <summary>
		/// Maps each managed display mode to its own DIM bit. Any other value throws
		/// NotImplementedException, so every Get method that calls this fails for a mode not listed
		/// here.
		/// </summary>
		private static DIM ConvertMode(ManagedPmDisplayMode displayMode) {
			switch(displayMode) {
				case ManagedPmDisplayMode.Unknown:
					return DIM.Unknown;
				case ManagedPmDisplayMode.Single:
					return DIM.Single;
				case ManagedPmDisplayMode.Directional:
					return DIM.Directional;
				case ManagedPmDisplayMode.ChannelPower:
					return DIM.ChannelPower;
				case ManagedPmDisplayMode.PulseNumeric:
					return DIM.PulseNumeric;
				case ManagedPmDisplayMode.PulseTrace:
					return DIM.PulseTrace;
				default:
					throw new NotImplementedException();
			}
		}


		/// <summary>
		/// Returns the Model/Application info of the current power sensor
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public static string GetApplicationInfo(PmDatasetWrapper data) {

			// Unknown and Single give just the model type, and Directional appends the translated
			// standard. PulseNumeric and PulseTrace append "Average" when the measurement mode is
			// Numeric, and the trace algorithm name otherwise. ChannelPower and any other value
			// give an empty string.
			switch(data.Setup.DisplayMode()) {
				case ManagedPmDisplayMode.Unknown:
				case ManagedPmDisplayMode.Single:
					return data.Identifier.GetModelType().ToString();
				case ManagedPmDisplayMode.Directional:
					return string.Format("{0} Std: {1}", data.Identifier.GetModelType().ToString(), EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.Standard()));
				case ManagedPmDisplayMode.ChannelPower:
					return string.Empty;
				case ManagedPmDisplayMode.PulseNumeric:
				case ManagedPmDisplayMode.PulseTrace:
					return string.Format("{0} {1}", data.Identifier.GetModelType().ToString(), (data.Setup.MeasMode() == ManagedPmMeasMode.Numeric) ? "Average" : data.Setup.TrcAlgorithm().ToString());
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Builds the sweep header blocks. Block 0 holds reference level, offset, frequency and the
		/// display line; block 1 holds attenuator, channel bandwidth and trace time. In PulseTrace
		/// mode, blocks 2 to 4 take the three pulse lists from GetPulseTraceData. An empty block is
		/// returned as null, not as an empty array.
		/// </summary>
		public static DataContainer[][] GetHeaderData(ref PmDatasetWrapper data) {
			// Header values always come from trace 0, while the setup and result methods use the
			// selected trace.
			uint traceIndex = 0;

			ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
			DIM mode = ConvertMode(displayMode);

			ListItemUsage usage = ListItemUsage.SweepHeader;
			// PulseTrace needs five lists and every other mode two, so containers[2] to
			// containers[4] exist only in PulseTrace mode.
			int headerLists = displayMode == ManagedPmDisplayMode.PulseTrace ? 5 : 2;
			List<DataContainer>[] containers = new List<DataContainer>[headerLists];
			containers[0] = new List<DataContainer>();
			containers[1] = new List<DataContainer>();

			if(displayMode == ManagedPmDisplayMode.PulseTrace) {
				containers[2] = new List<DataContainer>();
				containers[3] = new List<DataContainer>();
				containers[4] = new List<DataContainer>();
			}

			if(DataResource.Show(mode, usage, DataResource.RefLevel))
				containers[0].Add(new DataContainer("{RefLevel}", data.Setup.Reference(), UnitsEnum.dBm));

			if(DataResource.Show(mode, usage, DataResource.RefOffset))
				containers[0].Add(new DataContainer("{RefOffset}", data.Setup.RefOffset(), UnitsEnum.dB));

			if(DataResource.Show(mode, usage, DataResource.Frequency))
				containers[0].Add(new DataContainer("{Frequency}", data.Setup.Frequency(), UnitsEnum.Hertz));

			if(DataResource.Show(mode, usage, DataResource.RFAttenuator))
				containers[1].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(traceIndex), UnitsEnum.dB));

			if(DataResource.Show(mode, usage, DataResource.CBW))
				containers[1].Add(new DataContainer("{CBW}", data.Setup.MeasurementSettings.ChannelBandwidth(traceIndex), UnitsEnum.Hertz));

			// The mode test repeats the table's condition: both require PulseTrace.
			if(DataResource.Show(mode, usage, DataResource.TrcTime) && mode == DIM.PulseTrace)
				containers[1].Add(new DataContainer("{TrcTime}", data.Setup.TrcTime(), UnitsEnum.Second));

			// Display Line
			if(data.Setup.LineSettings.DisplayLineState(traceIndex)) {
				// The display line position is converted from the unit of the trace's first Y
				// series to the user's amplitude unit, or to percent on a linear scale. The
				// converter also takes the RF impedance, the reference level and userLevelUnit.
				UnitsEnum nativeDataUnit = data.Trace[traceIndex].YSeriesUnit(0);
				// The amplitude unit goes through the interface unit type to come back as a
				// UnitsEnum.
				UnitsEnum userLevelUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(traceIndex)));
				UnitsEnum displayUnit = userLevelUnit;
				if(data.Setup.AmplitudeSettings.ScaleType(traceIndex) == ScaleTypeEnum.Lin)
					displayUnit = UnitsEnum.Percent;

				LevelConverterWrapper converter = new LevelConverterWrapper(
					nativeDataUnit, displayUnit,
					data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(traceIndex), userLevelUnit);

				containers[0].Add(new DataContainer("{DisplayLine}", converter.Convert(data.Setup.LineSettings.DisplayLinePosition(traceIndex)), displayUnit));
			}

			// Pulse data is gathered in every mode, but only the PulseTrace branch below reads it.
			DataContainer[][] pulseContainers = GetPulseTraceData(ref data, mode, usage);


			// The result has the same length as containers: 2, or 5 in PulseTrace mode.
			DataContainer[][] result = new DataContainer[headerLists][];
			// Empty lists become null entries, so a consumer can skip that block.
			result[0] = containers[0].Count > 0 ? containers[0].ToArray() : null;
			result[1] = containers[1].Count > 0 ? containers[1].ToArray() : null;

			if(displayMode == ManagedPmDisplayMode.PulseTrace) {
				result[2] = pulseContainers[0].Length > 0 ? pulseContainers[0] : null;
				result[3] = pulseContainers[1].Length > 0 ? pulseContainers[1] : null;
				result[4] = pulseContainers[2].Length > 0 ? pulseContainers[2] : null; ;
			}

			return result;
		}

		/// <summary>
		/// Collects pulse values into three lists: timing (width, period, separation, rise, fall),
		/// levels and time points (duty cycle, start, stop, top, base), and trace statistics with
		/// overshoot. A value is null when its Valid flag is false, so the item still appears with
		/// its unit but no number. An empty list becomes a null entry in the result.
		/// </summary>
		private static DataContainer[][] GetPulseTraceData(ref PmDatasetWrapper data, DIM mode, ListItemUsage usage) {
			int numLists = 3;

			List<DataContainer>[] containers = new List<DataContainer>[numLists];
			containers[0] = new List<DataContainer>();
			containers[1] = new List<DataContainer>();
			containers[2] = new List<DataContainer>();

			if(DataResource.Show(mode, usage, DataResource.PulseWidth))
				containers[0].Add(new DataContainer("{PulseWidth}", data.PulseParams.GetPulseWidthValid() ? data.PulseParams.GetPulseWidth() : (double?) null, data.PulseParams.GetPulseWidthUnit()));

			if(DataResource.Show(mode, usage, DataResource.PulsePeriod))
				containers[0].Add(new DataContainer("{PulsePeriod}", data.PulseParams.GetPulsePeriodValid() ? data.PulseParams.GetPulsePeriod() : (double?) null, data.PulseParams.GetPulsePeriodUnit()));

			if(DataResource.Show(mode, usage, DataResource.PulseSep))
				containers[0].Add(new DataContainer("{PulseSep}", data.PulseParams.GetPulseSeparationValid() ? data.PulseParams.GetPulseSeparation() : (double?) null, data.PulseParams.GetPulseSeparationUnit()));

			if (DataResource.Show(mode, usage, DataResource.RiseTime))
				containers[0].Add(new DataContainer("{RiseTime}", data.PulseParams.GetRiseTimeValid() ? data.PulseParams.GetRiseTime() : (double?) null, data.PulseParams.GetRiseTimeUnit()));

			if (DataResource.Show(mode, usage, DataResource.FallTime))
				containers[0].Add(new DataContainer("{FallTime}", data.PulseParams.GetFallTimeValid() ? data.PulseParams.GetFallTime() : (double?) null, data.PulseParams.GetFallTimeUnit()));

			if(DataResource.Show(mode, usage, DataResource.DutyCycle))
				containers[1].Add(new DataContainer("{DutyCycle}", data.PulseParams.GetDutyCycleValid() ? data.PulseParams.GetDutyCycle() : (double?) null, data.PulseParams.GetDutyCycleUnit()));

			if(DataResource.Show(mode, usage, DataResource.StartTime))
				containers[1].Add(new DataContainer("{StartTime}", data.PulseParams.GetStartTimeValid() ? data.PulseParams.GetStartTime() : (double?) null, data.PulseParams.GetStartTimeUnit()));

			if(DataResource.Show(mode, usage, DataResource.StopTime))
				containers[1].Add(new DataContainer("{StopTime}", data.PulseParams.GetStopTimeValid() ? data.PulseParams.GetStopTime() : (double?) null, data.PulseParams.GetStopTimeUnit()));

			if(DataResource.Show(mode, usage, DataResource.PulseTop))
				containers[1].Add(new DataContainer("{PulseTop}", data.PulseParams.GetPulseTopValid() ? data.PulseParams.GetPulseTop() : (double?) null, data.PulseParams.GetPulseTopUnit()));

			if(DataResource.Show(mode, usage, DataResource.PulseBase))
				containers[1].Add(new DataContainer("{PulseBase}", data.PulseParams.GetPulseBaseValid() ? data.PulseParams.GetPulseBase() : (double?) null, data.PulseParams.GetPulseBaseUnit()));

			if(DataResource.Show(mode, usage, DataResource.TrcAvg))
				containers[2].Add(new DataContainer("{TrcAvg}", data.PulseParams.GetTrcAvgValid() ? data.PulseParams.GetTrcAvg() : (double?) null, data.PulseParams.GetTrcAvgUnit()));

			if(DataResource.Show(mode, usage, DataResource.TrcPeak))
				containers[2].Add(new DataContainer("{TrcPeak}", data.PulseParams.GetTrcPeakValid() ? data.PulseParams.GetTrcPeak() : (double?) null, data.PulseParams.GetTrcPeakUnit()));

			if(DataResource.Show(mode, usage, DataResource.TrcMin))
				containers[2].Add(new DataContainer("{TrcMin}", data.PulseParams.GetTrcMinValid() ? data.PulseParams.GetTrcMin() : (double?) null, data.PulseParams.GetTrcMinUnit()));

			// Overshoot uses the dB variant when the first trace's amplitude unit is dBm and the
			// linear variant when it is W. For any other unit, no overshoot item is added.
			if(DataResource.Show(mode, usage, DataResource.PosOvsht)) {
				switch(data.Setup.AmplitudeSettings.AmplitudeUnit(0)) {
					case AmptUnitEnum.dBm:
						containers[2].Add(new DataContainer("{PosOvsht}", data.PulseParams.GetPosOvsht_dBValid() ? data.PulseParams.GetPosOvsht_dB() : (double?) null, data.PulseParams.GetPosOvsht_dBUnit()));
						break;
					case AmptUnitEnum.W:
						containers[2].Add(new DataContainer("{PosOvsht}", data.PulseParams.GetPosOvshtValid() ? data.PulseParams.GetPosOvsht() : (double?) null, data.PulseParams.GetPosOvshtUnit()));
						break;
				}
			}

			if(DataResource.Show(mode, usage, DataResource.NegOvsht)) {
				switch(data.Setup.AmplitudeSettings.AmplitudeUnit(0)) {
					case AmptUnitEnum.dBm:
						containers[2].Add(new DataContainer("{NegOvsht}", data.PulseParams.GetNegOvsht_dBValid() ? data.PulseParams.GetNegOvsht_dB() : (double?) null, data.PulseParams.GetNegOvsht_dBUnit()));
						break;
					case AmptUnitEnum.W:
						containers[2].Add(new DataContainer("{NegOvsht}", data.PulseParams.GetNegOvshtValid() ? data.PulseParams.GetNegOvsht() : (double?) null, data.PulseParams.GetNegOvshtUnit()));
						break;
				}
			}

			DataContainer[][] result = new DataContainer[numLists][];

			// Applies the same null-for-empty rule as GetHeaderData to all three lists.
			for(int i=0; i<numLists; i++) {
				result[i] = containers[i].Count > 0 ? containers[i].ToArray() : null;
			}

			return result;
		}

		/// <summary>
		/// Returns one flat list of setup items for the Sweep usage, in a fixed order: identity,
		/// frequency plan, levels, trigger, attenuation and timing, standard, bandwidth, then the
		/// two limit lines of the selected trace. Items whose table entry excludes the current mode
		/// are left out, so the array length changes with the mode.
		/// </summary>
		public static DataContainer[] GetMeasurementSetupData(ref PmDatasetWrapper data) {
			uint traceIndex = data.Setup.TraceSettings.SelectedTrace();

			ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
			DIM mode = ConvertMode(displayMode);

			ListItemUsage usage = ListItemUsage.Sweep;
			List<DataContainer> containers = new List<DataContainer>();

			// The dataset holds C tm fields (years since 1900, months from 0). DateTime throws
			// ArgumentOutOfRangeException if one is out of range, such as a month of 12.
			DateTime measurementTime = new DateTime((int) data.GetYear() + 1900, (int) data.GetMonth() + 1, (int) data.GetDay(), (int) data.GetHour(), (int) data.GetMinute(), (int) data.GetSecond());
			string uplink, downlink;
			// channel stays empty unless the selected table accepts the channel number. It then
			// reads as the band name, then " Ch: " and the number; for example, number 5 gives
			// "<band> Ch: 5".
			string channel = "";
			string channelDataName = "";
			// Table 0 supplies the uplink name and table 1 the downlink name.
			uplink = data.Setup.FrequencySettings.ChannelTable(0).GetTableName();
			downlink = data.Setup.FrequencySettings.ChannelTable(1).GetTableName();
			Instr_SpecWrapper.ChannelTableIndex tableIndex = data.Setup.FrequencySettings.SelectedChannelTableIndex();
			// Any selection other than Uplink is labelled as downlink.
			channelDataName = (tableIndex == Instr_SpecWrapper.ChannelTableIndex.Uplink) ? "{ChannelUplink}" : "{ChannelDownlink}";
			// The channel number is read with argument 0, whichever table is selected.
			uint chNr = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
			if(data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((Int32) chNr)) {
				channel = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((Int32) chNr);
				channel += " Ch: " + chNr;
			}

			// Name is the fixed text "Sweep". Further down, InstrumentMode shows the application
			// type instead of the display mode when the mode is Unknown, and Model is empty in
			// that case.
			if(DataResource.Show(mode, usage, DataResource.Name))
				containers.Add(new DataContainer("{Name}", "Sweep"));

			// Date
			if(DataResource.Show(mode, usage, DataResource.Date))
				containers.Add(new DataContainer("{Date}", measurementTime.ToShortDateString()));

			// Time
			if(DataResource.Show(mode, usage, DataResource.Time))
				containers.Add(new DataContainer("{Time}", measurementTime.ToLongTimeString()));

			// Name of Power Meter
			if(DataResource.Show(mode, usage, DataResource.Instrument))
				containers.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));

			// Firmware version
			if(DataResource.Show(mode, usage, DataResource.FirmwareVersion))
				containers.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));

			// PM Operating Mode
			if(DataResource.Show(mode, usage, DataResource.InstrumentMode))
				containers.Add(new DataContainer("{InstrumentMode}", displayMode == ManagedPmDisplayMode.Unknown ? EnumHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType()) : EnumHelper.PrivateEnumToTranslatableEnum(displayMode)));

			// Model
			if(DataResource.Show(mode, usage, DataResource.Model))
				containers.Add(new DataContainer("{Model}", displayMode != ManagedPmDisplayMode.Unknown ? GetApplicationInfo(data) : string.Empty));

			if(DataResource.Show(mode, usage, DataResource.Uplink))
				containers.Add(new DataContainer("{Uplink}", uplink));

			if(DataResource.Show(mode, usage, DataResource.Downlink))
				containers.Add(new DataContainer("{Downlink}", downlink));

			// Uses the label chosen from the selected table, so the key differs between uplink and
			// downlink.
			if(DataResource.Show(mode, usage, DataResource.Channel))
				containers.Add(new DataContainer(channelDataName, channel));

			if(DataResource.Show(mode, usage, DataResource.Frequency))
				containers.Add(new DataContainer("{Frequency}", data.Setup.Frequency(), InstrumentViewInterface.UnitsEnum.Hertz));

			if(DataResource.Show(mode, usage, DataResource.RefLevel))
				containers.Add(new DataContainer("{RefLevel}", data.Setup.Reference(), InstrumentViewInterface.UnitsEnum.dBm));

			if(DataResource.Show(mode, usage, DataResource.RefOffset))
				containers.Add(new DataContainer("{RefOffset}", data.Setup.RefOffset(), InstrumentViewInterface.UnitsEnum.dB));

			if(DataResource.Show(mode, usage, DataResource.TriggerMode))
				containers.Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TriggerMode())));

			if(DataResource.Show(mode, usage, DataResource.TriggerLevel))
				containers.Add(new DataContainer("{TriggerLevel}", data.Setup.TriggerLevel(), EnumHelper.NativeUnitToIface(data.Setup.TriggerLevelUnit())));

			if(DataResource.Show(mode, usage, DataResource.TriggerDelay))
				containers.Add(new DataContainer("{TriggerDelay}", data.Setup.TriggerDelay(), EnumHelper.NativeUnitToIface(data.Setup.TriggerDelayUnit())));

			// RFAttenuation shows the automatic attenuation mode as text; RFAttenuator below shows
			// the attenuation value in dB.
			if(DataResource.Show(mode, usage, DataResource.RFAttenuation))
				containers.Add(new DataContainer("{RFAttenuation}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(traceIndex))));

			if(DataResource.Show(mode, usage, DataResource.RFAttenuator))
				containers.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(traceIndex), InstrumentViewInterface.UnitsEnum.dB));

			// The state is written as the braced keys On or Off, so it can be translated like the
			// labels.
			if(DataResource.Show(mode, usage, DataResource.PreAmplifier)) {
				if(data.Setup.AmplitudeSettings.PreAmplifierEnabled(traceIndex))
					containers.Add(new DataContainer("{PreAmplifier}", "{On}"));
				else
					containers.Add(new DataContainer("{PreAmplifier}", "{Off}"));
			}

			if(DataResource.Show(mode, usage, DataResource.MeasurementTime))
				containers.Add(new DataContainer("{MeasurementTime}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementTime())));

			if(DataResource.Show(mode, usage, DataResource.TrcTime))
				containers.Add(new DataContainer("{TrcTime}", data.Setup.TrcTime(), UnitsEnum.Second));

			if(DataResource.Show(mode, usage, DataResource.Standard))
				containers.Add(new DataContainer("{Standard}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.Standard())));

			if(DataResource.Show(mode, usage, DataResource.CBW))
				containers.Add(new DataContainer("{CBW}", data.Setup.MeasurementSettings.ChannelBandwidth(traceIndex), UnitsEnum.Hertz));

			
			LimitLineSettingWrapper line;
			//Limit Line 1
			line = data.Setup.LineSettings.LimitLine(traceIndex * 2);
			if(line.IsEnabled()) {
				// An unnamed line gives an empty value. Otherwise the text is the name with the
				// limit type in parentheses, such as "Name (Upper)".
				if(DataResource.Show(mode, usage, DataResource.LimitLine0))
					containers.Add(new DataContainer("{LimitLine1}", line.GetLimitLineName() == "" ? "" : String.Format("{0} ({1})", line.GetLimitLineName(), line.GetLimitType().ToString())));

				// Only threshold lines give a single level, read as the line's Y value at X = 0.
				if(DataResource.Show(mode, usage, DataResource.LimitLine0Threshold) && line.GetLimitLineMode() == LimitLineModeEnum.Threshold)
					containers.Add(new DataContainer("{LimitLine1Threshold}", line.GetY(0.0),line.GetYUnit()));
			}

			//Limit Line 2
			line = data.Setup.LineSettings.LimitLine(traceIndex * 2 + 1);
			if(line.IsEnabled()) {
				// The same rules apply as for the first line, under the LimitLine2 keys.
				if(DataResource.Show(mode, usage, DataResource.LimitLine1))
					containers.Add(new DataContainer("{LimitLine2}", line.GetLimitLineName() == "" ? "" : String.Format("{0} ({1})", line.GetLimitLineName(), line.GetLimitType().ToString())));

				if(DataResource.Show(mode, usage, DataResource.LimitLine1Threshold) && line.GetLimitLineMode() == LimitLineModeEnum.Threshold)
					containers.Add(new DataContainer("{LimitLine2Threshold}", line.GetY(0.0), line.GetYUnit()));
			}
			
			// Gives an empty array when no item is shown.
			return containers.ToArray();
		}

		/// <summary>
		/// Passes the Sweep usage to the shared marker helper, together with the setup groups, the
		/// live and memory traces, and null for one argument.
		/// </summary>
		public static DataContainer[] GetMarkerData(ref PmDatasetWrapper data) {
			ListItemUsage usage = ListItemUsage.Sweep;

			return SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings, data.Setup.AmplitudeSettings, data.Setup.SweepSettings, data.Setup.TraceSettings, data.Setup.BandwidthSettings, data.Setup.MarkerSettings, data.Trace, data.MemoryTrace, null, usage);
		}

		/// <summary>
		/// In Numeric measurement mode, returns forward power and the two limit line verdicts for
		/// the selected trace. In Trace mode, returns all pulse lists joined into one array. Any
		/// other measurement mode gives an empty array.
		/// </summary>
		public static DataContainer[] GetMeasurementResultData(ref PmDatasetWrapper data) {
			uint traceIndex = data.Setup.TraceSettings.SelectedTrace();
			ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
			DIM mode = ConvertMode(displayMode);
			ListItemUsage usage = ListItemUsage.Sweep;
			List<DataContainer> containers = new List<DataContainer>();

			if(data.Setup.MeasMode() == ManagedPmMeasMode.Numeric) {
				// only forward power for now
				if(DataResource.Show(mode, usage, DataResource.Power) && data.Setup.MeasMode() == ManagedPmMeasMode.Numeric ) {
					UnitsEnum unit = EnumHelper.PmFwdPowerUnitToCommonUnit(data.Setup.ForwardedPowerUnit());

					// A raw power that is not valid still yields a Power item, with a null value
					// and the chosen unit.
					if(data.Measurement.GetRawForwardedPowerValid()) {
						double power = 0.0;
						double overload = 0.0;

						// CalculatePower takes the raw reading, its unit, the target unit, the
						// reference level and the offset, and writes power and overload through
						// ref. The overload output is not used here.
						PmUtilWrapper.CalculatePower(data.Measurement.GetRawForwardedPower(), data.Measurement.GetForwardedPowerUnit(), unit,
													 data.Setup.Reference(), data.Setup.RefOffset(),
													 ref power, ref overload);

						containers.Add(new DataContainer("{Power}", power, unit));
					}
					else
						containers.Add(new DataContainer("{Power}", (double?)null, unit));


				}

				// limit lines
				LimitLineSettingWrapper line;
				string result;

				// Limit Line 1
				line = data.Setup.LineSettings.LimitLine(traceIndex * 2);
				// The verdict stays an empty string unless the line is enabled and in threshold
				// mode. Both result items are therefore always present in Numeric mode.
				result = "";

				// The verdict compares the forwarded power bar value, not the converted power
				// above, against the line.
				if(line.IsEnabled() && line.GetLimitLineMode() == LimitLineModeEnum.Threshold)
					result = EnumHelper.PrivateEnumToTranslatableEnum(GetThresholdResult(data.Measurement.GetForwardedPowerBar(),line.GetLimitLine()));

				containers.Add(new DataContainer("{ResultLimitLine1}", result));

				// Limit Line 2
				line = data.Setup.LineSettings.LimitLine(traceIndex * 2 + 1);
				result = "";

				if(line.IsEnabled() && line.GetLimitLineMode() == LimitLineModeEnum.Threshold)
					result = EnumHelper.PrivateEnumToTranslatableEnum(GetThresholdResult(data.Measurement.GetForwardedPowerBar(),line.GetLimitLine()));
         
				 containers.Add(new DataContainer("{ResultLimitLine2}", result));
			}

			else {
				if(data.Setup.MeasMode() == ManagedPmMeasMode.Trace) {
					// Pulse lists are joined in list order: timing, then levels, then trace
					// statistics.
					DataContainer[][] pm = GetPulseTraceData(ref data, mode, usage);
					foreach(DataContainer[] c in pm) {
						containers.AddRange(c);
					}
				}
			}

			return containers.ToArray();
		}


		/// <summary>
		/// Calculates if the power result is inside the limit line
		/// </summary>
		/// <param name="power"></param>
		/// <param name="line"></param>
		/// <returns></returns>
		private static ResultEnum GetThresholdResult(double power, LimitLineWrapper line) {
			// Upper fails when power exceeds the line's Y at 0, and Lower fails when power is
			// below it; equality passes. Example: an upper level of -10 fails with power -9.5 and
			// passes with -10. Any other limit type returns Unknown without comparing.
			switch(line.GetLimitType()) {
				case LimitTypeEnum.Upper:
					if(power > line.GetY(0))
						return ResultEnum.Fail;
					break;
				case LimitTypeEnum.Lower:
					if(power < line.GetY(0))
						return ResultEnum.Fail;
					break;
				default:
					return ResultEnum.Unknown;
			}

			return ResultEnum.Pass;
		}

		/// <summary>
		/// Joins setup items and then result items into one array for CSV output. The DataContainer
		/// arrays are assigned to iDataContainer[] through array covariance.
		/// </summary>
		public static InstrumentViewInterface.Data.iDataContainer[] GetCSVData(ref PmDatasetWrapper data) {
			iDataContainer[] setup = GetMeasurementSetupData(ref data);
			iDataContainer[] result = GetMeasurementResultData(ref data);
			// Setup items fill indices 0 to setup.Length - 1, and the results follow them.
			iDataContainer[] output = new iDataContainer[setup.Length + result.Length];

			setup.CopyTo(output, 0);
			result.CopyTo(output, setup.Length);

			return output;
		}

	}
}
