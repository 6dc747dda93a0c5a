/*
 * Builds the labelled rows that describe a spectrum sweep: its header, its measurement setup, its
 * results and its markers, as DataContainer arrays. Each optional row has a four-entry DIM mask
 * table indexed by ListItemUsage. A row is emitted only when Show finds the current measurement
 * mode's bit in the entry for the requested usage. ConvertMode turns the dataset's measurement
 * mode into that bit, so the header and setup getters throw NotImplementedException for modes it
 * has no bit for. GetCSVData joins setup rows, result rows and marker rows in that order, reusing
 * the same builders with the CSV usage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorviRio.Helpers;
using NorviRio.Generic.Data;
using NorviRio.Generic;

using Spectrum = global::Instr_SpecWrapper;

namespace NorviRio.InterferenceAnalyzer.Data
{
	internal static class DataResource
	{
		/// <summary>
		/// One bit per measurement mode, so a single mask entry can name any set of modes. Never
		/// (0) matches no mode and Always (all 32 bits set) matches every mode.
		/// </summary>
		[Flags]
		enum DIM : uint
		{
			Spectrum = (1 << 0),
			CP = (1 << 1),
			OBW = (1 << 2),
			TDMA = (1 << 3),
			ACLR = (1 << 4),
			SEM = (1 << 5),
			Spurious = (1 << 6),
			HarmDist = (1 << 7),
			AMModDepth = (1 << 8),
			Spectrogram = (1 << 9),
			/// <summary>
			/// 0xFFF sets bits 0 to 11. That covers all ten mode bits above plus two bits no mode
			/// uses, so for every bit ConvertMode can return it behaves like Always.
			/// </summary>
			SP = 0xFFF,
			Never = 0,
			Always = 0xFFFFFFFF,
		}

		//use the & operator to determine if these items should be displayed
		static DIM[] Name = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		/// <summary>
		/// Like Name, each table holds one mask per ListItemUsage value, in that enum's numeric
		/// order, because Show uses the usage directly as the array index. A usage value of 4 or
		/// more would throw IndexOutOfRangeException.
		/// </summary>
		static DIM[] Date = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] Time = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] GPSLatitude = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] GPSLongitude = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] Instrument = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] FirmwareVersion = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };

		static DIM[] InstrumentMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] MeasurementMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] Uplink = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] Downlink = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] Channel = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] ChannelTableName = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
		static DIM[] ChannelBandChannel = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
		static DIM[] ChannelBW = { DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.Never };
		static DIM[] PercOfChanBW = { DIM.OBW, DIM.OBW, DIM.OBW, DIM.Never };
		static DIM[] CenterFrequency = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] FrequencyOffset = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		/// <summary>
		/// Clearing the TDMA bit from Always hides the span row only in TDMA power mode: with Mode
		/// = TDMA the AND gives 0, while with Mode = Spectrum it gives 1 and the row is shown.
		/// </summary>
		static DIM[] Span = { DIM.Always & ~DIM.TDMA, DIM.Always & ~DIM.TDMA, DIM.Always & ~DIM.TDMA, DIM.Never };
		static DIM[] BurstLength = { DIM.TDMA, DIM.TDMA, DIM.TDMA, DIM.Never };
		static DIM[] TraceOffset = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };

		static DIM[] RefLevel = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		static DIM[] RefOffset = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] RefPosition = { DIM.Never, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] Range = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] RFAttenuation = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		static DIM[] RFAttenuator = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		static DIM[] RFInput = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		/// <summary>
		/// Hidden in SEM and spurious modes for all four usages; every other mode keeps its bit, so
		/// RBW shows there.
		/// </summary>
		static DIM[] RBW = { DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious) };
		static DIM[] BW = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
		static DIM[] VBW = { DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious };
		static DIM[] SWT = { DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious };
		static DIM[] Points = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
		static DIM[] TriggerMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		static DIM[] TriggerLevel = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] TriggerDelay = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] TraceMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		/// <summary>
		/// Shown only for the Spectrum, ACLR, HarmDist and Spectrogram bits, and never in the
		/// fourth usage slot.
		/// </summary>
		static DIM[] TraceMath = { DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Never };
		static DIM[] TraceDetector = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
		static DIM[] Standard = { DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.Never, DIM.Never };
		static DIM[] LimitLine0 = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] LimitLine1 = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
		/// <summary>
		/// Threshold rows are enabled only in the usage slot where the matching LimitLine row is
		/// also enabled. The threshold check reads the LimitLine local that the limit-line row
		/// loads, so enabling one without the other leaves that local null or pointing at the other
		/// limit line.
		/// </summary>
		static DIM[] LimitLine0Threshold = { DIM.Never, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] LimitLine1Threshold = { DIM.Never, DIM.Always, DIM.Never, DIM.Never };
		static DIM[] PrimaryTransducer = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] SecondaryTransducer = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
		static DIM[] PreAmp = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };

		static DIM[] AMModDepthThreshold = { DIM.AMModDepth, DIM.AMModDepth, DIM.AMModDepth, DIM.Never };
		static DIM[] SEMTxBandwidth = { DIM.SEM, DIM.Never, DIM.Never, DIM.Never };
		static DIM[] ACPFrequencies = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
		static DIM[] ACPNrOfTxCh = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
		static DIM[] ACPNrOfAdjCh = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
		static DIM[] ACPPowerUnit = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
		static DIM[] ACPDisplayMode = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
		static DIM[] ACPTxRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
		static DIM[] ACPUpperChRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
		static DIM[] ACPLowerChRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };

		/// <summary>
		/// SP here means the gate rows appear for every mode ConvertMode can return, in the first
		/// three usage slots.
		/// </summary>
		static DIM[] GatedTrigger = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };
		static DIM[] GateMode = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };
		static DIM[] GateDelay = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };
		static DIM[] GateLength = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };

		static DIM[] IsotropicAntenna = { DIM.Never, DIM.SP, DIM.Never, DIM.Never };

		/// <summary>
		/// Looks up the mask for the requested usage and ANDs it with the single mode bit. Example:
		/// ChannelBW in any of the first three slots is CP|OBW = 6, so Mode = OBW (4) gives 4 and
		/// the row shows, while Mode = Spectrum (1) gives 0.
		/// </summary>
		static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem)
		{
			return (ListItem[(int)Usage] & Mode) != 0;
		}

		/// <summary>
		/// Maps a measurement mode to its single DIM bit. Monitor, Vector, AnalogDemod, Pulse,
		/// SpurSearch and any unlisted value throw NotImplementedException, which leaves the header
		/// and setup getters before any row is built.
		/// </summary>
		static DIM ConvertMode(SaMeasModeEnum MeasurementMode)
		{
			switch(MeasurementMode)
			{
				case SaMeasModeEnum.Spectrum: return DIM.Spectrum;
				case SaMeasModeEnum.ChannelPower: return DIM.CP;
				case SaMeasModeEnum.OccupiedBW: return DIM.OBW;
				case SaMeasModeEnum.TDMAPower: return DIM.TDMA;
				case SaMeasModeEnum.Monitor: throw new NotImplementedException();
				case SaMeasModeEnum.Vector: throw new NotImplementedException();
				case SaMeasModeEnum.AdjacentChannelPower: return DIM.ACLR;
				case SaMeasModeEnum.SpectrumEmissionMask: return DIM.SEM;
				case SaMeasModeEnum.HarmonicDistortion: return DIM.HarmDist;
				case SaMeasModeEnum.AM_ModulationDepth: return DIM.AMModDepth;
				case SaMeasModeEnum.AnalogDemod: throw new NotImplementedException();
				case SaMeasModeEnum.Spectrogram: return DIM.Spectrogram;
				case SaMeasModeEnum.Pulse: throw new NotImplementedException();
				case SaMeasModeEnum.SpurSearch: throw new NotImplementedException();
				case SaMeasModeEnum.SpuriousEmissionMeasurement: return DIM.Spurious;
				default: throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Returns two columns of header rows for the selected trace, using the SweepHeader usage
		/// slot. Column 0 takes reference level, attenuation, RBW, VBW and the optional display
		/// line; column 1 takes sweep time, trace mode, trigger mode and detector. Either column
		/// may be empty when the mode hides all of its rows.
		/// </summary>
		public static DataContainer[][] GetHeaderData(ref IanDatasetWrapper data)
		{
			uint SelectedTrace = data.Setup.TraceSettings.SelectedTrace();
			DIM Mode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());
			ListItemUsage Usage = ListItemUsage.SweepHeader;

			// Entries 0 and 1 become the first and second column of the result, with rows kept in
			// the order they are added below.
			List<DataContainer>[] DataItems = new List<DataContainer>[2] { new List<DataContainer>(), new List<DataContainer>() };

			if (Show(Mode, Usage, RefLevel))
				DataItems[0].Add(new DataContainer("{RefLevel}", data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace), UnitsEnum.dBm, data.Setup.AmplitudeSettings.RefLevelIndicator(SelectedTrace)));

			if (Show(Mode, Usage, RFAttenuator))
				DataItems[0].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(SelectedTrace), UnitsEnum.dB, data.Setup.AmplitudeSettings.RfAttenuationIndicator(SelectedTrace)));

			// The final argument is the negated auto flag, so it is true when auto RBW is off. VBW
			// and SWT pass their flags the same way.
			if (Show(Mode, Usage, RBW))
				DataItems[0].Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(SelectedTrace), UnitsEnum.Hertz, !data.Setup.BandwidthSettings.AutoRbw(SelectedTrace)));

			if (Show(Mode, Usage, VBW))
				DataItems[0].Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(SelectedTrace), UnitsEnum.Hertz, !data.Setup.BandwidthSettings.AutoVbw(SelectedTrace)));

			if (Show(Mode, Usage, SWT))
				DataItems[1].Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(SelectedTrace), UnitsEnum.Second, !data.Setup.SweepSettings.AutoSweepTime(SelectedTrace)));

			if (Show(Mode, Usage, TraceMode))
				DataItems[1].Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(SelectedTrace))));

			if (Show(Mode, Usage, TriggerMode))
				DataItems[1].Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(SelectedTrace))));

			// Here the flag is true for any detector other than AutoPeak; the detector is read
			// from the setup twice, once for the text and once for the flag.
			if (Show(Mode, Usage, TraceDetector))
				DataItems[1].Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(SelectedTrace)),
					data.Setup.TraceSettings.TraceDetector(SelectedTrace) != TraceDetectorEnum.AutoPeak));

			//Display line
			if (data.Setup.LineSettings.DisplayLineState(SelectedTrace))
			{
				// The display line position is stored in the trace's own Y unit, so it is
				// converted before display. This block runs whenever the display line is on,
				// independent of the DIM tables.
				UnitsEnum TraceUnit = data.Trace[SelectedTrace].YSeriesUnit(0);
				// Round-trips the native amplitude unit through the interface unit type to obtain
				// a UnitsEnum value the level converter accepts.
				UnitsEnum DisplayUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(SelectedTrace)));

				//check if scale is log
				UnitsEnum DisplayLineUnit = DisplayUnit;

				//DisplayLine is displayed in percent if the trace is displayed in linear mode.
				if (data.Setup.AmplitudeSettings.ScaleType(SelectedTrace) == ScaleTypeEnum.Lin)
					DisplayLineUnit = UnitsEnum.Percent;

				// Converts from the trace unit to the display-line unit (Percent in linear scale,
				// otherwise the display unit), with RF impedance, reference level and display unit
				// as further inputs.
				LevelConverterWrapper lev = new LevelConverterWrapper(TraceUnit, DisplayLineUnit, data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace), DisplayUnit);

				// Added last, so when the display line is on it is always the final row of column
				// 0.
				DataItems[0].Add(new DataContainer("{DisplayLine}", lev.Convert(data.Setup.LineSettings.DisplayLinePosition(SelectedTrace)), DisplayLineUnit));
			}

			// Copies each list into its own array; the outer array always has exactly two columns,
			// even when both are empty.
			return new DataContainer[][] { DataItems[0].ToArray(), DataItems[1].ToArray() };
		}

		/// <summary>
		/// Setup rows filtered by the Sweep usage slot; GetCSVData calls the private overload with
		/// the CSV slot instead.
		/// </summary>
		public static DataContainer[] GetMeasurementSetupData(ref IanDatasetWrapper data)
		{
			return GetMeasurementSetupData(ref data, ListItemUsage.Sweep);
		}

		/// <summary>
		/// Emits rows in a fixed order for the selected trace, each gated by Show for the given
		/// usage. Trigger level and delay also depend on the trigger mode, and the two limit-line
		/// blocks share one local with their threshold rows.
		/// </summary>
		private static DataContainer[] GetMeasurementSetupData(ref IanDatasetWrapper data, ListItemUsage Usage)
		{
			uint SelectedTrace = data.Setup.TraceSettings.SelectedTrace();
			DIM Mode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());

			List<DataContainer> List = new List<DataContainer>();
			// Adds 1900 to the year and 1 to the month, so the dataset year is counted from 1900
			// and its month is zero-based. DateTime throws ArgumentOutOfRangeException if the
			// fields form no valid date and time.
			DateTime TracePointTime = new DateTime((int)data.GetYear() + 1900, (int)data.GetMonth() + 1, (int)data.GetDay(), (int)data.GetHour(), (int)data.GetMinute(), (int)data.GetSecond());

			string SweepName = "Sweep";
			// Trace 0's Y series decides whether a suffix is added, even when another trace is
			// selected. With a non-empty trace 0 and SelectedTrace 2, the name becomes "Sweep
			// (T3)" because the shown number is one-based.
			double[] trace0 = data.Trace[0].GetYSeries(0);
			if (trace0 != null && trace0.Length > 0)
				SweepName += " (T" + (data.Setup.TraceSettings.SelectedTrace() + 1).ToString() + ")";

			string UplinkBandName = data.Setup.FrequencySettings.ChannelTable(0).GetTableName();
			string DownlinkBandName = data.Setup.FrequencySettings.ChannelTable(1).GetTableName();
			Instr_SpecWrapper.ChannelTableIndex ChannelTableIndex = data.Setup.FrequencySettings.SelectedChannelTableIndex();
			// The channel row's label key depends only on which table is selected: uplink gives
			// {ChannelUplink}, anything else gives {ChannelDownlink}.
			string SelectedTableDescription = ChannelTableIndex == Instr_SpecWrapper.ChannelTableIndex.Uplink ? "{ChannelUplink}" : "{ChannelDownlink}";
			string ChannelName = "";
			// Takes the channel number at index 0 of the selected table. Only a number the
			// selected table accepts produces text, such as the band name followed by " Ch: 42";
			// otherwise the channel row is empty.
			uint PChan = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
			if (data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((int)PChan))
			{
				ChannelName = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((int)PChan);
				ChannelName = ChannelName + " Ch: " + PChan;
			}
			// Set by each limit-line row and then read by the threshold row that follows it.
			LimitLineSettingWrapper LimitLine = null;

			if (Show(Mode, Usage, Name))
				List.Add(new DataContainer("{Name}", SweepName));

			if (Show(Mode, Usage, Date))
				List.Add(new DataContainer("{Date}", TracePointTime.ToShortDateString()));

			if (Show(Mode, Usage, Time))
				List.Add(new DataContainer("{Time}", TracePointTime.ToLongTimeString()));

			if (Show(Mode, Usage, Instrument))
				List.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));

			if (Show(Mode, Usage, FirmwareVersion))
				List.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));

			if (Show(Mode, Usage, InstrumentMode))
				List.Add(new DataContainer("{InstrumentMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType())));

			if (Show(Mode, Usage, MeasurementMode))
				List.Add(new DataContainer("{MeasurementMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementSettings.MeasurementMode())));

			if (Show(Mode, Usage, Uplink))
				List.Add(new DataContainer("{Uplink}", UplinkBandName));

			if (Show(Mode, Usage, Downlink))
				List.Add(new DataContainer("{Downlink}", DownlinkBandName));

			if (Show(Mode, Usage, Channel))
				List.Add(new DataContainer(SelectedTableDescription, ChannelName));

			if (Show(Mode, Usage, ChannelBW))
				List.Add(new DataContainer("{ChannelBW}", data.Setup.MeasurementSettings.ChannelBandwidth(SelectedTrace), UnitsEnum.Hertz));

			if (Show(Mode, Usage, PercOfChanBW))
				List.Add(new DataContainer("{PercOfCBW}", data.Setup.MeasurementSettings.PercentPowerBandwidth(), UnitsEnum.Percent));

			if (Show(Mode, Usage, CenterFrequency))
				List.Add(new DataContainer("{CenterFrequency}", data.Setup.FrequencySettings.Center(SelectedTrace), UnitsEnum.Hertz));

			if (Show(Mode, Usage, FrequencyOffset))
				List.Add(new DataContainer("{FrequencyOffset}", data.Setup.FrequencySettings.FrequencyOffset(), UnitsEnum.Hertz));

			if (Show(Mode, Usage, Span))
			{
				//if span is 0, show Zero Span in span text
				if (data.Setup.FrequencySettings.Span(SelectedTrace) != 0)
					List.Add(new DataContainer("{Span}", data.Setup.FrequencySettings.Span(SelectedTrace), UnitsEnum.Hertz));
				else
					List.Add(new DataContainer("{Span}", "{ZeroSpan}"));
			}

			if (Show(Mode, Usage, RefLevel))
			{
				// The reference level is converted from the trace unit to the display unit. Unlike
				// the header display line, the target here is always the display unit, never
				// Percent.
				UnitsEnum TraceUnit = data.Trace[SelectedTrace].YSeriesUnit(0);
				UnitsEnum DisplayUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(SelectedTrace)));

				LevelConverterWrapper lev = new LevelConverterWrapper(TraceUnit, DisplayUnit, data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace), DisplayUnit);
				List.Add(new DataContainer("{RefLevel}", lev.Convert(data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace)), DisplayUnit));
			}

			if (Show(Mode, Usage, RefOffset))
				List.Add(new DataContainer("{RefOffset}", data.Setup.AmplitudeSettings.ReferenceOffset(), UnitsEnum.dB));

			if (Show(Mode, Usage, RefPosition))
				List.Add(new DataContainer("{RefPosition}", data.Setup.AmplitudeSettings.ReferencePosition(SelectedTrace), UnitsEnum.NoUnit));

			if (Show(Mode, Usage, Range))
			{
				// Linear scale shows the {Linear} key instead of a range; log scale shows the
				// scale range in dB.
				if (data.Setup.AmplitudeSettings.ScaleType(SelectedTrace) == ScaleTypeEnum.Lin)
					List.Add(new DataContainer("{Range}", "{Linear}"));
				else
					List.Add(new DataContainer("{Range}", data.Setup.AmplitudeSettings.ScaleRange(SelectedTrace), UnitsEnum.dB));
			}

			// Shows the attenuation mode as a translatable enum, while the RFAttenuator row below
			// shows the attenuation value in dB.
			if (Show(Mode, Usage, RFAttenuation))
				List.Add(new DataContainer("{RFAttenuation}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(SelectedTrace))));

			if (Show(Mode, Usage, RFAttenuator))
				List.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(SelectedTrace), UnitsEnum.dB));

			if (Show(Mode, Usage, PreAmp))
			{
				if (data.Setup.AmplitudeSettings.PreAmplifierEnabled(SelectedTrace))
					List.Add(new DataContainer("{PreAmplifier}", "{On}"));
				else
					List.Add(new DataContainer("{PreAmplifier}", "{Off}"));
			}

			if (Show(Mode, Usage, RFInput))
				List.Add(new DataContainer("{RFInput}", EnumHelper.PrivateEnumToTranslatableEnum( data.Setup.AmplitudeSettings.RfInput())));

			if (Show(Mode, Usage, RBW))
				List.Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(SelectedTrace), UnitsEnum.Hertz));

			if (Show(Mode, Usage, VBW))
				List.Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(SelectedTrace), UnitsEnum.Hertz));

			if (Show(Mode, Usage, SWT))
				List.Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(SelectedTrace), UnitsEnum.Second));

			if (Show(Mode, Usage, TriggerMode))
				List.Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(SelectedTrace))));

			// In free-run the level and delay rows are still added when enabled, but with empty
			// text. This keeps the set of rows the same whatever the trigger mode is.
			if (data.Setup.SweepSettings.TriggerMode(SelectedTrace) == Instr_SpecWrapper.TriggerMode.FreeRun)
			{
				if (Show(Mode, Usage, TriggerLevel))
					List.Add(new DataContainer("{TriggerLevel}", ""));

				if (Show(Mode, Usage, TriggerDelay))
					List.Add(new DataContainer("{TriggerDelay}", ""));
			}
			else
			{
				// Outside free-run, the trigger level is shown as a percentage and the delay in
				// seconds.
				if (Show(Mode, Usage, TriggerLevel))
					List.Add(new DataContainer("{TriggerLevel}", data.Setup.SweepSettings.TriggerLevelPercent(SelectedTrace), UnitsEnum.Percent));

				if (Show(Mode, Usage, TriggerDelay))
					List.Add(new DataContainer("{TriggerDelay}", data.Setup.SweepSettings.TriggerDelay(SelectedTrace), UnitsEnum.Second));
			}

			if (Show(Mode, Usage, TraceMode))
				List.Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(SelectedTrace))));

			if (Show(Mode, Usage, TraceMath))
				List.Add(new DataContainer("{TraceMath}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMathMode(SelectedTrace))));

			if (Show(Mode, Usage, TraceDetector))
				List.Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(SelectedTrace))));

			if (Show(Mode, Usage, Standard))
				List.Add(new DataContainer("{Standard}", data.Setup.MeasurementSettings.CurrentStandardName()));

			if (Show(Mode, Usage, LimitLine0))
			{
				LimitLine = data.Setup.GetLimitLine(SelectedTrace * 2);
				// An unnamed limit line yields empty text; otherwise the text is the name followed
				// by the limit type in parentheses.
				List.Add(new DataContainer("{LimitLine1}", LimitLine.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", LimitLine.GetLimitLineName(), LimitLine.GetLimitType().ToString())));
			}

			// Only a threshold-mode limit line gets a threshold row, which shows its first Y point
			// in the limit line's own unit.
			if (Show(Mode, Usage, LimitLine0Threshold))
				if (LimitLine.GetLimitLineMode() == LimitLineModeEnum.Threshold)
					List.Add(new DataContainer("{LimitLine1Threshold}", LimitLine.GetY(0), LimitLine.GetYUnit()));

			if (Show(Mode, Usage, LimitLine1))
			{
				// Replaces the local with the trace's second limit line, so the
				// LimitLine1Threshold check below reads this one.
				LimitLine = data.Setup.GetLimitLine(SelectedTrace * 2 + 1);
				List.Add(new DataContainer("{LimitLine2}", LimitLine.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", LimitLine.GetLimitLineName(), LimitLine.GetLimitType().ToString())));
			}

			if (Show(Mode, Usage, LimitLine1Threshold))
				if (LimitLine.GetLimitLineMode() == LimitLineModeEnum.Threshold)
					List.Add(new DataContainer("{LimitLine2Threshold}", LimitLine.GetY(0), LimitLine.GetYUnit()));

			if (Show(Mode, Usage, PrimaryTransducer))
				List.Add(new DataContainer("{PrimaryTransducer}", data.Setup.AmplitudeSettings.PrimaryTransducer.GetTransducerName()));

			if (Show(Mode, Usage, SecondaryTransducer))
				List.Add(new DataContainer("{SecondaryTransducer}", data.Setup.AmplitudeSettings.SecondaryTransducer.GetTransducerName()));

			if (Show(Mode, Usage, AMModDepthThreshold))
				List.Add(new DataContainer("{AMModDepthThres}", "--NOT IMPLEMENTED--"));

			if (Show(Mode, Usage, SEMTxBandwidth))
				List.Add(new DataContainer("{SEMTxBandwidth}", "--NOT IMPLEMENTED--"));

			// Gating is shown as the {On} or {Off} key rather than a boolean.
			if (Show(Mode, Usage, GatedTrigger))
				List.Add(new DataContainer("{GatedTrigger}", (data.Setup.SweepSettings.GatedTriggerEnabled(SelectedTrace) == true ? "{On}" : "{Off}")));

			if (Show(Mode, Usage, GateMode))
				List.Add(new DataContainer("{GateMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.GateMode(SelectedTrace))));

			if (Show(Mode, Usage, GateDelay))
				List.Add(new DataContainer("{GateDelay}", data.Setup.SweepSettings.GateDelay(SelectedTrace), UnitsEnum.Second));

			if (Show(Mode, Usage, GateLength))
				List.Add(new DataContainer("{GateLength}", data.Setup.SweepSettings.GateLength(SelectedTrace), UnitsEnum.Second));

			return List.ToArray();
		}

		/// <summary>
		/// Delegates everything to SaMarkerHelper with the Sweep usage; this class does no
		/// filtering of its own here.
		/// </summary>
		public static DataContainer[] GetMarkerData(ref IanDatasetWrapper data)
		{
			return SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings, data.Setup.AmplitudeSettings, data.Setup.SweepSettings, data.Setup.TraceSettings, data.Setup.BandwidthSettings, data.Setup.MarkerSettings, data.Trace, data.MemoryTrace, data.Waterfall, ListItemUsage.Sweep);
		}

		/// <summary>
		/// Not filtered by Show: every supported mode adds its own rows and then jumps to the
		/// Spectrum case, so each result ends with an AverageCount row. Modes without a case, such
		/// as TDMAPower, reach default and throw.
		/// </summary>
		public static DataContainer[] GetMeasurementResultData(ref IanDatasetWrapper data)
		{
			uint SelectedTrace = data.Setup.TraceSettings.SelectedTrace();
			List<DataContainer> List = new List<DataContainer>();

			switch (data.Setup.MeasurementSettings.MeasurementMode())
			{
				case SaMeasModeEnum.ChannelPower:
					List.Add(new DataContainer("{Power}", data.ChannelPower, InstrumentViewInterface.UnitsEnum.dBmPerHertz));
					// C# allows no implicit fall-through from a case with statements, so each
					// mode-specific case uses goto case to reach the shared AverageCount step.
					goto case SaMeasModeEnum.Spectrum;//common fall-through

				case SaMeasModeEnum.OccupiedBW:
					List.Add(new DataContainer("{OBW}", data.OccupiedBandwidth.GetBandwidth(), UnitsEnum.Hertz));
					goto case SaMeasModeEnum.Spectrum;//common fall-through

				case SaMeasModeEnum.SpectrumEmissionMask:
					List.Add(new DataContainer("{TxPower}","placeholder"));
					List.Add(new DataContainer("{SEMLimitResult}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;//common fall-through

				case SaMeasModeEnum.HarmonicDistortion:
					List.Add(new DataContainer("{THDPercentage}", "placeholder"));
					List.Add(new DataContainer("{Power}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;//common fall-through

				case SaMeasModeEnum.AM_ModulationDepth:
					List.Add(new DataContainer("{AMModDepth}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;//common fall-through

				case SaMeasModeEnum.Spectrogram:
				case SaMeasModeEnum.Pulse:
					List.Add(new DataContainer("{TimeLine1} (0)","placeholder"));
					List.Add(new DataContainer("{TimeLine2} (0)","placeholder"));
					goto case SaMeasModeEnum.Spectrum;//common fall-through

				case SaMeasModeEnum.Spectrum:
				case SaMeasModeEnum.AdjacentChannelPower:
				case SaMeasModeEnum.SpuriousEmissionMeasurement:
					string AverageCount = "";

					// Example: Average mode with SweepCount 10 and 3 complete sweeps gives
					// "{Sweep} 3 {Of} 10". Any other trace mode, or a count of 1 or less, leaves
					// the row with empty text.
					if (data.Setup.TraceSettings.TraceMode(SelectedTrace) == TraceModeEnum.Average && data.Setup.SweepSettings.SweepCount(SelectedTrace) > 1)
						AverageCount = "{Sweep} " + data.Trace[SelectedTrace].GetNrOfCompleteSweeps() + " {Of} " + data.Setup.SweepSettings.SweepCount(SelectedTrace).ToString();

					List.Add(new DataContainer("{AverageCount}", AverageCount));
					break;

				default:
					throw new NotImplementedException();
			}

			return List.ToArray();
		}

		/// <summary>
		/// Produces one flat row list for CSV export, with setup rows first, then result rows, then
		/// marker rows.
		/// </summary>
		public static DataContainer[] GetCSVData(ref IanDatasetWrapper data)
		{
			// Setup rows use the CSV usage slot, so only entries enabled for that slot appear;
			// result rows have no usage filtering at all.
			DataContainer[] SetupData = GetMeasurementSetupData(ref data, ListItemUsage.CSV);
			DataContainer[] ResultData = GetMeasurementResultData(ref data);
			// The same marker call as GetMarkerData, but with the CSV usage, so the marker helper
			// can choose a different set of rows.
			DataContainer[] MarkerData = SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings, data.Setup.AmplitudeSettings, data.Setup.SweepSettings, data.Setup.TraceSettings, data.Setup.BandwidthSettings, data.Setup.MarkerSettings, data.Trace, data.MemoryTrace, data.Waterfall, ListItemUsage.CSV);

			// Concatenating in this order fixes the CSV row order, so any change here changes the
			// exported layout.
			List<DataContainer> dic2 = new List<DataContainer>();
			dic2.AddRange(SetupData);
			dic2.AddRange(ResultData);
			dic2.AddRange(MarkerData);
			return dic2.ToArray();
		}
	}
}
