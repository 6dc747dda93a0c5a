/*
 * Builds lists of labelled values that describe a captured dataset: a two-group sweep header, the
 * measurement setup, marker data, mode-specific results and a combined CSV list. Each candidate
 * row is gated by its own table of DIM bit masks, with one column per list usage. Show picks the
 * column for the requested usage and tests it against the single bit that ConvertMode derives from
 * the dataset's measurement mode. Every builder reads the same SaDatasetWrapper and takes
 * per-trace settings from the trace that TraceSettings reports as selected. GetCSVData calls the
 * setup, result, marker and limit-line builders in turn and joins their arrays in that order.
 */
using System;
using System.Collections.Generic;
using NorviRio.Generic.Data;
using NorviRio.Helpers;

namespace NorviRio.FullSpectrumMode.Data
{
	internal static class DataResource
	{
		/// <summary>
		/// Bit flags for the measurement modes. Each of the ten named modes owns one distinct bit
		/// from 0x1 to 0x200, so a row's mask can list several modes with |. SP is 0xFFF, the low
		/// twelve bits, which covers every named mode bit. Never is zero, so Show always fails on
		/// it. Always has all 32 bits set, so Show passes for any mode bit. A mask like Always
		/// &amp; ~TDMA keeps every bit except TDMA's.
		/// </summary>
		[Flags]
		private enum DIM : uint
		{
			Spectrum = 0x00000001,
			CP = 0x00000002,
			OBW = 0x00000004,
			TDMA = 0x00000008,
			ACLR = 0x00000010,
			SEM = 0x00000020,
			Spurious = 0x00000040,
			HarmDist = 0x00000080,
			AMModDepth = 0x00000100,
			Spectrogram = 0x00000200,
			SP = 0x00000FFF,
			Never = 0x00000000,
			Always = 0xFFFFFFFF
		}

		// First 4 entries must be in the same order as LimitedListItemUsage Enum
		// Doc 1.6
		//        Default, Sweep,        SweepHeader, CSV
		private static readonly DIM[] Name = 								{DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
		/// <summary>
		/// Each of these arrays is one row's mask table. The entry at a usage's index holds the
		/// modes in which that row is emitted for that kind of list. Date and Time are shown in the
		/// header column here but are never read by GetHeaderData; they only take effect through
		/// GetMeasurementSetupData.
		/// </summary>
		private static readonly DIM[] Date = 								{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] Time = 								{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] GPSLatitude = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] GPSLongitude = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] Instrument = 							{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] FirmwareVersion = 					{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] InstrumentMode = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] MeasurementMode = 					{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] Uplink = 								{DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
		private static readonly DIM[] Downlink = 							{DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
		private static readonly DIM[] Channel = 							{DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
		private static readonly DIM[] ChannelTableName = 					{DIM.Never,  DIM.Never,  DIM.Never,  DIM.Never, };
		private static readonly DIM[] ChannelBandChannel = 					{DIM.Never,  DIM.Never,  DIM.Never,  DIM.Never, };
		/// <summary>
		/// Listed only for the modes that ConvertMode maps from ChannelPower and OccupiedBW. In the
		/// last column it never appears.
		/// </summary>
		private static readonly DIM[] ChannelBW = 							{DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.Never, };
		private static readonly DIM[] PercOfChanBW = 						{DIM.OBW,  DIM.OBW,  DIM.OBW,  DIM.Never, };
		private static readonly DIM[] CenterFrequency = 					{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] FrequencyOffset = 					{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		/// <summary>
		/// Every mode except TDMA gets a span row. For the TDMA bit 0x8, the mask is 0xFFFFFFF7,
		/// and 0xFFFFFFF7 &amp; 0x8 is 0, so the row is hidden. BurstLength below is its exact
		/// complement for TDMA.
		/// </summary>
		private static readonly DIM[] Span = 								{DIM.Always & ~DIM.TDMA, DIM.Always & ~DIM.TDMA, DIM.Always & ~DIM.TDMA, DIM.Never, };
		private static readonly DIM[] BurstLength = 						{DIM.TDMA, DIM.TDMA, DIM.TDMA, DIM.Never, };
		private static readonly DIM[] TraceOffset = 						{DIM.Never,  DIM.Never,  DIM.Never, DIM.Never, };
		/// <summary>
		/// One of the few rows enabled in the CSV column. Only RefLevel, RFAttenuation,
		/// RFAttenuator, RBW, VBW, SWT, TriggerMode, TraceMode and TraceDetector have non-Never
		/// masks there, so the CSV setup block holds only these.
		/// </summary>
		private static readonly DIM[] RefLevel = 							{DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
		private static readonly DIM[] RefOffset = 							{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		/// <summary>
		/// Enabled only in the Sweep column, so neither the header nor the CSV list carries the
		/// reference position.
		/// </summary>
		private static readonly DIM[] RefPosition = 						{DIM.Never,  DIM.Always, DIM.Never,  DIM.Never, };
		private static readonly DIM[] Range = 								{DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
		private static readonly DIM[] RFAttenuation = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
		private static readonly DIM[] RFAttenuator = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
		private static readonly DIM[] RFInput = 							{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		/// <summary>
		/// Hidden in the SEM and Spurious modes in every column. VBW and SWT below are hidden only
		/// for Spurious.
		/// </summary>
		private static readonly DIM[] RBW = 								{DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), };
		private static readonly DIM[] BW = 									{DIM.Never, DIM.Never, DIM.Never, DIM.Never, };
		private static readonly DIM[] VBW = 								{DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, };
		private static readonly DIM[] SWT = 								{DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, };
		private static readonly DIM[] Points = 								{DIM.Never, DIM.Never, DIM.Never, DIM.Never, };
		private static readonly DIM[] TriggerMode = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
		private static readonly DIM[] TriggerLevel = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] TriggerDelay = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] TraceMode = 							{DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
		/// <summary>
		/// Trace math is listed only for the Spectrum, ACLR, HarmDist and Spectrogram bits, and
		/// never in CSV.
		/// </summary>
		private static readonly DIM[] TraceMath = 							{DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Never, };
		private static readonly DIM[] TraceDetector = 						{DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
		/// <summary>
		/// The standard name is listed for the CP, OBW, TDMA, ACLR and SEM bits, in the first two
		/// columns only.
		/// </summary>
		private static readonly DIM[] Standard =							{DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.Never, DIM.Never, };
		private static readonly DIM[] LimitLine0 = 							{DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
		private static readonly DIM[] LimitLine1 = 							{DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
		/// <summary>
		/// Only the Sweep column enables the threshold rows. That keeps them paired with
		/// LimitLine0/LimitLine1, which are Always there. GetMeasurementSetupData depends on this:
		/// it reads the LimitLine local that the name row assigns.
		/// </summary>
		private static readonly DIM[] LimitLine0Threshold = 				{DIM.Never, DIM.Always, DIM.Never, DIM.Never, };
		private static readonly DIM[] LimitLine1Threshold = 				{DIM.Never, DIM.Always, DIM.Never, DIM.Never, };
		
		private static readonly DIM[] PrimaryTransducer = 					{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] SecondaryTransducer = 				{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
		private static readonly DIM[] PreAmp = 								{DIM.Always, DIM.Always, DIM.Always, DIM.Never, };

		private static readonly DIM[] AMModDepthThreshold = 				{DIM.AMModDepth, DIM.AMModDepth, DIM.AMModDepth, DIM.Never, };
		private static readonly DIM[] SEMTxBandwidth = 						{DIM.SEM, DIM.Never, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPFrequencies = 						{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPNrOfTxCh = 						{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPNrOfAdjCh = 						{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPPowerUnit = 						{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPDisplayMode = 						{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPTxRef = 							{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPUpperChRef = 						{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };
		private static readonly DIM[] ACPLowerChRef = 						{DIM.Never, DIM.ACLR, DIM.Never, DIM.Never, };

		/// <summary>
		/// The gate rows use SP, so in the first three columns they appear for every mode bit
		/// ConvertMode can return. In CSV they never appear.
		/// </summary>
		private static readonly DIM[] GatedTrigger =						{DIM.SP, DIM.SP, DIM.SP, DIM.Never, };
		private static readonly DIM[] GateMode =							{DIM.SP, DIM.SP, DIM.SP, DIM.Never, };
		private static readonly DIM[] GateDelay =							{DIM.SP, DIM.SP, DIM.SP, DIM.Never, };
		private static readonly DIM[] GateLength =							{DIM.SP, DIM.SP, DIM.SP, DIM.Never, };

		private static readonly DIM[] IsotropicAntenna =					{DIM.Never, DIM.SP, DIM.Never, DIM.Never, };

		/// <summary>
		/// Returns true when the row's mask for this usage shares a bit with the mode. Usage is
		/// cast to int to index the four-entry array, so its enum order must match the column
		/// order. Example: Mode TDMA (0x8) with the Sweep column of BurstLength (0x8) gives 0x8
		/// &amp; 0x8 = 8, which is non-zero, so the row is shown.
		/// </summary>
		private static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem)
		{
			return ((uint)ListItem[(int)Usage] & (uint)Mode) != 0;
		}

		/// <summary>
		/// Turns the dataset's measurement mode into the one DIM bit that Show tests. Every
		/// returned value has exactly one bit set, so a row mask is matched per mode rather than by
		/// combined flags.
		/// </summary>
		private static DIM ConvertMode(SaMeasModeEnum MeasurementMode)
		{
			switch (MeasurementMode)
			{
				case SaMeasModeEnum.Spectrum:
					return DIM.Spectrum;
				case SaMeasModeEnum.ChannelPower:
					return DIM.CP;
				case SaMeasModeEnum.OccupiedBW:
					return DIM.OBW;
				case SaMeasModeEnum.TDMAPower:
					return DIM.TDMA;
				case SaMeasModeEnum.Transmitter:
					throw new NotImplementedException();
				case SaMeasModeEnum.TxMeasurements:
					throw new NotImplementedException();
				case SaMeasModeEnum.AdjacentChannelPower:
					return DIM.ACLR;
				case SaMeasModeEnum.SpectrumEmissionMask:
					return DIM.SEM;
				case SaMeasModeEnum.HarmonicDistortion:
					return DIM.HarmDist;
				case SaMeasModeEnum.AM_ModulationDepth:
					return DIM.AMModDepth;
				case SaMeasModeEnum.PowerVsTime:
					throw new NotImplementedException();
				case SaMeasModeEnum.Spectrogram:
					return DIM.Spectrogram;
				case SaMeasModeEnum.ComplementaryCumulativeDistributionFunction:
					throw new NotImplementedException();
				case SaMeasModeEnum.Discovery:
					throw new NotImplementedException();
				case SaMeasModeEnum.SpuriousEmissionMeasurement:
					return DIM.Spurious;
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Produces the compact sweep header as two groups, judged against the SweepHeader column.
		/// Group 0 collects amplitude and bandwidth items plus the display line. Group 1 collects
		/// sweep time, trace mode, trigger mode and detector. The outer array always has two
		/// entries, each possibly empty.
		/// </summary>
		public static DataContainer[][] GetHeaderData(ref SaDatasetWrapper data)
		{
			uint SelectedTrace = data.Setup.TraceSettings.SelectedTrace();

			DIM Mode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());
			ListItemUsage Usage = ListItemUsage.SweepHeader;

			List<DataContainer>[] Lists = new List<DataContainer>[2];
			Lists[0] = new List<DataContainer>();
			Lists[1] = new List<DataContainer>();

			// The reference level is passed as stored and tagged dBm here. GetMeasurementSetupData
			// instead converts it into the display's amplitude unit.
			if (Show(Mode, Usage, RefLevel))
			{
				Lists[0].Add(new DataContainer("{RefLevel}", data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace), UnitsEnum.dBm, data.Setup.AmplitudeSettings.RefLevelIndicator(SelectedTrace)));
			}

			if (Show(Mode, Usage, RFAttenuator))
			{
				Lists[0].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(SelectedTrace), UnitsEnum.dB, data.Setup.AmplitudeSettings.RfAttenuationIndicator(SelectedTrace)));
			}

			if (Show(Mode, Usage, RBW))
			{
				// The fourth argument here is the negation of the auto flag: it is true when RBW
				// is set manually. VBW and sweep time below follow the same pattern.
				Lists[0].Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(SelectedTrace), UnitsEnum.Hertz, !data.Setup.BandwidthSettings.AutoRbw(SelectedTrace)));
			}

			if (Show(Mode, Usage, VBW))
			{
				Lists[0].Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(SelectedTrace), UnitsEnum.Hertz, !data.Setup.BandwidthSettings.AutoVbw(SelectedTrace)));
			}

			if (Show(Mode, Usage, SWT))
			{
				Lists[1].Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(SelectedTrace), UnitsEnum.Second, !data.Setup.SweepSettings.AutoSweepTime(SelectedTrace)));
			}

			if (Show(Mode, Usage, TraceMode))
			{
				Lists[1].Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(SelectedTrace))));
			}

			if (Show(Mode, Usage, TriggerMode))
			{
				Lists[1].Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(SelectedTrace))));
			}

			if (Show(Mode, Usage, TraceDetector))
			{
				// For the detector, the flag is true for any detector other than AutoPeak. The
				// detector is read twice: once for the text and once for the flag.
				Lists[1].Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(SelectedTrace)), (data.Setup.TraceSettings.TraceDetector(SelectedTrace) != TraceDetectorEnum.AutoPeak)));
			}

			// This row is not gated by a mask table. It is added whenever the display line is on
			// for the selected trace, and it is appended to group 0 after VBW.
			if (data.Setup.LineSettings.DisplayLineState(SelectedTrace))
			{
				UnitsEnum FromUnit = data.Trace[SelectedTrace].YSeriesUnit(0);
				// The native display unit is obtained by a round trip through NativeAmpUnitToIface
				// and IfaceUnitToNative. It serves both as the target unit and as the converter's
				// native unit.
				UnitsEnum NativeUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(SelectedTrace)));
				UnitsEnum ToUnit = NativeUnit;
				// On a linear scale, the position is expressed in percent instead of the amplitude
				// unit.
				if (data.Setup.AmplitudeSettings.ScaleType(SelectedTrace) == ScaleTypeEnum.Lin)
				{
					ToUnit = UnitsEnum.Percent;
				}
				
				// The converter maps the value from the selected trace's Y-series unit to ToUnit,
				// using the RF impedance and the current reference level. The same construction
				// appears in the RefLevel row of the setup list.
				LevelConverterWrapper LevelConverter = new LevelConverterWrapper(FromUnit, ToUnit, data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace), NativeUnit);

				Lists[0].Add(new DataContainer("{DisplayLine}", LevelConverter.Convert(data.Setup.LineSettings.DisplayLinePosition(SelectedTrace)), ToUnit));
			}

			return new DataContainer[][]{
				Lists[0].ToArray(),
				Lists[1].ToArray()};
		}

		/// <summary>
		/// Public entry for the full setup list, which always uses the Sweep column. The CSV column
		/// is reached only through GetCSVData.
		/// </summary>
		public static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data)
		{
			return GetMeasurementSetupData(ref data, ListItemUsage.Sweep);
		}

		/// <summary>
		/// Builds the setup list in a fixed order by evaluating every row's mask for the given
		/// usage. Shared values such as the timestamp, trace name and channel text are computed up
		/// front, whether or not their rows end up shown. Some later rows depend on the order of
		/// the earlier ones; see the limit-line blocks.
		/// </summary>
		private static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data, ListItemUsage Usage)
		{
			uint SelectedTrace = data.Setup.TraceSettings.SelectedTrace();

            DIM Mode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());

			List<DataContainer> List = new List<DataContainer>();

            // The dataset's year is counted from 1900 and its month from zero, hence the +1900 and
            // +1. For example, a stored month of 0 becomes month 1.
            DateTime DateAndTime = new DateTime((int)data.GetYear() + 1900, (int)data.GetMonth() + 1, (int)data.GetDay(), (int)data.GetHour(), (int)data.GetMinute(), (int)data.GetSecond());

            string TraceName = "Sweep";
            // 1 - SelectedTrace picks the other of traces 0 and 1. The "(Tn)" suffix is added only
            // when that other trace holds Y data. For example, with trace 1 selected and trace 0
            // filled, the name becomes "Sweep (T2)".
            double[] T2 = data.Trace[1 - data.Setup.TraceSettings.SelectedTrace()].GetYSeries(0);
            if (T2 != null && T2.Length > 0)
            {
                TraceName += " (T" + (data.Setup.TraceSettings.SelectedTrace() + 1) + ")";
            }

            string UplinkTableName = data.Setup.FrequencySettings.ChannelTable(0).GetTableName();
            string DownlinkTableName = data.Setup.FrequencySettings.ChannelTable(1).GetTableName();
            Instr_SpecWrapper.ChannelTableIndex Index = data.Setup.FrequencySettings.SelectedChannelTableIndex();
            // The key for the channel row depends on which channel table is selected. The row
            // therefore appears as {ChannelUplink} or {ChannelDownlink}, not under a fixed key.
            string ChannelSelectorResourceID = (Index == Instr_SpecWrapper.ChannelTableIndex.Uplink) ? "{ChannelUplink}" : "{ChannelDownlink}";
            string ChannelBandName = "";
            uint ChannelNr = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
            // The band name and " Ch: n" are filled in only when the channel number is valid in
            // the selected table. Otherwise the channel row carries an empty string.
            if (data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((int)ChannelNr))
            {
                ChannelBandName = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((int)ChannelNr);
                ChannelBandName += " Ch: " + ChannelNr;
            }

			// Holds the limit line that the most recent name row loaded. The following threshold
			// check reads it.
			LimitLineSettingWrapper LimitLine = null;

			if (Show(Mode, Usage, Name))
			{
				List.Add(new DataContainer("{Name}", TraceName));
			}

			if (Show(Mode, Usage, Date))
			{
                List.Add(new DataContainer("{Date}", DateAndTime.ToShortDateString()));
			}

			if (Show(Mode, Usage, Time))
			{
                List.Add(new DataContainer("{Time}", DateAndTime.ToLongTimeString()));
			}

			if (Show(Mode, Usage, Instrument))
			{
				List.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));
			}

			if (Show(Mode, Usage, FirmwareVersion))
			{
				List.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));
			}

			if (Show(Mode, Usage, InstrumentMode))
			{
                List.Add(new DataContainer("{InstrumentMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType())));
			}

			if (Show(Mode, Usage, MeasurementMode))
			{
				List.Add(new DataContainer("{MeasurementMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementSettings.MeasurementMode())));
			}

			if (Show(Mode, Usage, Uplink))
			{
				List.Add(new DataContainer("{Uplink}", UplinkTableName));
			}

			if (Show(Mode, Usage, Downlink))
			{
				List.Add(new DataContainer("{Downlink}", DownlinkTableName));
			}

			if (Show(Mode, Usage, Channel))
			{
				List.Add(new DataContainer(ChannelSelectorResourceID, ChannelBandName));
			}

			if (Show(Mode, Usage, ChannelBW))
			{
                List.Add(new DataContainer("{ChannelBW}", data.Setup.MeasurementSettings.ChannelBandwidth(SelectedTrace), UnitsEnum.Hertz));
			}

			if (Show(Mode, Usage, PercOfChanBW))
			{
                List.Add(new DataContainer("{PercOfCBW}", data.Setup.MeasurementSettings.PercentPowerBandwidth(), UnitsEnum.Percent));
			}

			if (Show(Mode, Usage, CenterFrequency))
			{
				List.Add(new DataContainer("{CenterFrequency}", data.Setup.FrequencySettings.Center(SelectedTrace), UnitsEnum.Hertz));
			}

			if (Show(Mode, Usage, FrequencyOffset))
			{
				List.Add(new DataContainer("{FrequencyOffset}", data.Setup.FrequencySettings.FrequencyOffset(), UnitsEnum.Hertz));
			}

			if (Show(Mode, Usage, Span))
			{
				// A span of exactly 0 is reported as the {ZeroSpan} text rather than as 0 Hz.
				if (data.Setup.FrequencySettings.Span(SelectedTrace) != 0)
				{
					List.Add(new DataContainer("{Span}", data.Setup.FrequencySettings.Span(SelectedTrace), UnitsEnum.Hertz));
				}
				else
				{
					List.Add(new DataContainer("{Span}", "{ZeroSpan}"));
				}
			}
			
			if (Show(Mode, Usage, BurstLength))
			{
                List.Add(new DataContainer("{BurstLength}", data.Setup.MeasurementSettings.BurstLength(), UnitsEnum.Second));
			}

			if (Show(Mode, Usage, RefLevel))
			{
                UnitsEnum FromUnit = data.Trace[SelectedTrace].YSeriesUnit(0);
				UnitsEnum NativeUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(SelectedTrace)));
				UnitsEnum ToUnit = NativeUnit;
				LevelConverterWrapper LevelConverter = new LevelConverterWrapper(FromUnit, ToUnit, data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace), NativeUnit);

				List.Add(new DataContainer("{RefLevel}", LevelConverter.Convert(data.Setup.AmplitudeSettings.ReferenceLevel(SelectedTrace)), ToUnit));
			}

			if (Show(Mode, Usage, RefOffset))
			{
				List.Add(new DataContainer("{RefOffset}", data.Setup.AmplitudeSettings.ReferenceOffset(), UnitsEnum.dB));
			}

			if (Show(Mode, Usage, RefPosition))
			{
				List.Add(new DataContainer("{RefPosition}", data.Setup.AmplitudeSettings.ReferencePosition(SelectedTrace), UnitsEnum.NoUnit));
			}

			if (Show(Mode, Usage, Range))
			{
				// On a linear scale, the range row shows {Linear} in place of a dB span.
				if(data.Setup.AmplitudeSettings.ScaleType(SelectedTrace) == ScaleTypeEnum.Lin)
				{
					List.Add(new DataContainer("{Range}", "{Linear}"));
				}
				else
				{
					List.Add(new DataContainer("{Range}", data.Setup.AmplitudeSettings.ScaleRange(SelectedTrace), UnitsEnum.dB));
				}
			}

			if (Show(Mode, Usage, RFAttenuation))
			{
                List.Add(new DataContainer("{RFAttenuation}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(SelectedTrace))));
			}

			if (Show(Mode, Usage, RFAttenuator))
			{
                List.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(SelectedTrace), UnitsEnum.dB));
			}

			if (Show(Mode, Usage, PreAmp))
			{
				if (data.Setup.AmplitudeSettings.PreAmplifierEnabled(SelectedTrace))
				{
					List.Add(new DataContainer("{PreAmplifier}", "{On}"));
				}
				else
				{
					List.Add(new DataContainer("{PreAmplifier}", "{Off}"));
				}
			}

			if (Show(Mode, Usage, RFInput))
			{
				List.Add(new DataContainer("{RFInput}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.RfInput())));
			}

			if (Show(Mode, Usage, RBW))
			{
                List.Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(SelectedTrace), UnitsEnum.Hertz));
			}

			if (Show(Mode, Usage, VBW))
			{
                List.Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(SelectedTrace), UnitsEnum.Hertz));
			}

			if (Show(Mode, Usage, SWT))
			{
                List.Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(SelectedTrace), UnitsEnum.Second));
			}

			if (Show(Mode, Usage, TriggerMode))
			{
				List.Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(SelectedTrace))));
			}

			// In FreeRun, the trigger level and delay rows are still emitted when their masks
			// allow, but with empty values. The row set stays the same whatever the trigger mode.
			if (data.Setup.SweepSettings.TriggerMode(SelectedTrace) == Instr_SpecWrapper.TriggerMode.FreeRun)
			{
				if (Show(Mode, Usage, TriggerLevel))
				{
					List.Add(new DataContainer("{TriggerLevel}", ""));
				}
				if (Show(Mode, Usage, TriggerDelay))
				{
					List.Add(new DataContainer("{TriggerDelay}", ""));
				}
			}
			else
			{
				if (Show(Mode, Usage, TriggerLevel))
				{
					// Outside FreeRun, the level is reported in percent and the delay in seconds.
					List.Add(new DataContainer("{TriggerLevel}", data.Setup.SweepSettings.TriggerLevelPercent(SelectedTrace), UnitsEnum.Percent));
				}
				if (Show(Mode, Usage, TriggerDelay))
				{
					List.Add(new DataContainer("{TriggerDelay}", data.Setup.SweepSettings.TriggerDelay(SelectedTrace), UnitsEnum.Second));
				}
			}

			if (Show(Mode, Usage, TraceMode))
			{
				List.Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(SelectedTrace))));
			}

			if (Show(Mode, Usage, TraceMath))
			{
				List.Add(new DataContainer("{TraceMath}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMathMode(SelectedTrace))));
			}

			if (Show(Mode, Usage, TraceDetector))
			{
				List.Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(SelectedTrace))));
			}

			if (Show(Mode, Usage, Standard))
			{
				List.Add(new DataContainer("{Standard}", data.Setup.MeasurementSettings.CurrentStandardName()));
			}

			if (Show(Mode, Usage, LimitLine0))
			{
				LimitLine = data.Setup.GetLimitLine(SelectedTrace * 2);

				// An empty limit-line name gives an empty value. Otherwise the value is "name
				// (type)".
				List.Add(new DataContainer("{LimitLine1}", (LimitLine.GetLimitLineName() == "") ? "" : string.Format("{0} ({1})", LimitLine.GetLimitLineName(), LimitLine.GetLimitType().ToString())));
			}

			// The && short-circuits, so LimitLine is read only when the threshold row is enabled.
			// In that case the name row just above has already assigned it. The reported threshold
			// is the line's first Y point, in the line's own unit.
			if (Show(Mode, Usage, LimitLine0Threshold) && LimitLine.GetLimitLineMode() == LimitLineModeEnum.Threshold)
			{
				List.Add(new DataContainer("{LimitLine1Threshold}", LimitLine.GetY(0), LimitLine.GetYUnit()));
			}

			if (Show(Mode, Usage, LimitLine1))
			{
				// This reassigns the shared local, so the threshold check below tests the second
				// line, not the first.
				LimitLine = data.Setup.GetLimitLine((SelectedTrace * 2) + 1);

				List.Add(new DataContainer("{LimitLine2}", (LimitLine.GetLimitLineName() == "") ? "" : string.Format("{0} ({1})", LimitLine.GetLimitLineName(), LimitLine.GetLimitType().ToString())));
			}

			if (Show(Mode, Usage, LimitLine1Threshold) && LimitLine.GetLimitLineMode() == LimitLineModeEnum.Threshold)
			{
				List.Add(new DataContainer("{LimitLine2Threshold}", LimitLine.GetY(0), LimitLine.GetYUnit()));
			}

			if (Show(Mode, Usage, PrimaryTransducer))
			{
				List.Add(new DataContainer("{PrimaryTransducer}", data.Setup.AmplitudeSettings.PrimaryTransducer.GetTransducerName()));
			}

			if (Show(Mode, Usage, SecondaryTransducer))
			{
				List.Add(new DataContainer("{SecondaryTransducer}", data.Setup.AmplitudeSettings.SecondaryTransducer.GetTransducerName()));
			}

			if (Show(Mode, Usage, AMModDepthThreshold))
			{
				List.Add(new DataContainer("{AMModDepthThres}", "--NOT IMPLEMENTED--"));
			}

			if (Show(Mode, Usage, SEMTxBandwidth))
			{
				List.Add(new DataContainer("{SEMTxBandwidth}", "--NOT IMPLEMENTED--"));
			}

			if (Show(Mode, Usage, GatedTrigger))
			{
				// The gated-trigger state is written as the {On}/{Off} text, like the preamplifier
				// row, not as a boolean.
				List.Add(new DataContainer("{GatedTrigger}", data.Setup.SweepSettings.GatedTriggerEnabled(SelectedTrace) ? "{On}" : "{Off}"));
			}

			if (Show(Mode, Usage, GateMode))
			{
				List.Add(new DataContainer("{GateMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.GateMode(SelectedTrace))));
			}

			if (Show(Mode, Usage, GateDelay))
			{
				List.Add(new DataContainer("{GateDelay}", data.Setup.SweepSettings.GateDelay(SelectedTrace), UnitsEnum.Second));
			}

			if (Show(Mode, Usage, GateLength))
			{
				List.Add(new DataContainer("{GateLength}", data.Setup.SweepSettings.GateLength(SelectedTrace), UnitsEnum.Second));
			}

			return List.ToArray();
		}

		/// <summary>
		/// Passes the dataset's setup groups, traces, memory trace and waterfall to SaMarkerHelper
		/// with the Sweep usage. GetCSVData makes the same call with CSV.
		/// </summary>
		public static DataContainer[] GetMarkerData(ref SaDatasetWrapper data)
		{
			return SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings,
				data.Setup.AmplitudeSettings,
				data.Setup.SweepSettings,
				data.Setup.TraceSettings,
				data.Setup.BandwidthSettings,
				data.Setup.MarkerSettings,
				data.Trace,
				data.MemoryTrace,
				data.Waterfall,
				ListItemUsage.Sweep);
		}

		/// <summary>
		/// Builds the result list from the measurement mode itself, not from ConvertMode or the
		/// mask tables. Mode-specific rows come first, then each handled mode jumps to the Spectrum
		/// case, which appends the rows common to all modes and returns.
		/// </summary>
		public static DataContainer[] GetMeasurementResultData(ref SaDatasetWrapper data)
		{
			uint SelectedTrace = data.Setup.TraceSettings.SelectedTrace();

			List<DataContainer> List = new List<DataContainer>();

			switch (data.Setup.MeasurementSettings.MeasurementMode())
			{
				case SaMeasModeEnum.ChannelPower:
					// Doc: 1.6
					// Doc: Due to the fact that other resulting units are possible in addition to the default dBm, the unit is already updated here, so that it allows the further processing (e.g. adjacent channel power) and avoids multiple values where possible
					List.Add(new DataContainer("{Power}", data.ChannelPower, UnitsEnum.dBm));
					// goto case continues into the shared tail, so a ChannelPower list is {Power}
					// followed by the two limit-line results and the average count.
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.TDMAPower:
					// Doc: 1.6
					List.Add(new DataContainer("{Power}", data.TDMAPower, UnitsEnum.dBm));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.OccupiedBW:
					// Doc: 1.6
					List.Add(new DataContainer("{OBW}", data.OccupiedBandwidth.GetBandwidth(), UnitsEnum.Hertz));
					goto case SaMeasModeEnum.Spectrum;
				case SaMeasModeEnum.SpectrumEmissionMask:
					// Doc: 1.6
					List.Add(new DataContainer("{TxPower}", "placeholder"));

					List.Add(new DataContainer("{SEMLimitResult}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;

				case SaMeasModeEnum.HarmonicDistortion:
					// Doc: 1.6
					List.Add(new DataContainer("{THDPercentage}", "placeholder"));
					List.Add(new DataContainer("{Power}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;

				case SaMeasModeEnum.AM_ModulationDepth:
					// Doc: 1.6
					List.Add(new DataContainer("{AMModDepth}", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;

				case SaMeasModeEnum.Spectrogram:
				case SaMeasModeEnum.ComplementaryCumulativeDistributionFunction:
					// Doc: 1.6
					List.Add(new DataContainer("{TimeLine1} (0)", "placeholder"));
					List.Add(new DataContainer("{TimeLine2} (0)", "placeholder"));
					goto case SaMeasModeEnum.Spectrum;

				// This is the shared tail. Spectrum, AdjacentChannelPower and
				// SpuriousEmissionMeasurement start here directly, with no mode-specific rows.
				case SaMeasModeEnum.Spectrum:
				case SaMeasModeEnum.AdjacentChannelPower:
				case SaMeasModeEnum.SpuriousEmissionMeasurement:
					// The result is computed only when the trace's first limit line is enabled,
					// and it is wrapped in braces to form a key such as "{...}". A disabled line
					// gives an empty value, but the row is still added.
					string Result = (data.Setup.LineSettings.LimitLine(SelectedTrace*2).IsEnabled()) ? "{" + SaCalcLimitLineResultWrapper.CalculateResult(data, data.Setup.GetLimitLine(SelectedTrace * 2).GetLimitLine()) + "}" : "";
					List.Add(new DataContainer("{ResultLimitLine1}", Result));

					Result = (data.Setup.LineSettings.LimitLine((SelectedTrace * 2) + 1).IsEnabled()) ? "{" + SaCalcLimitLineResultWrapper.CalculateResult(data, data.Setup.GetLimitLine((SelectedTrace * 2) + 1).GetLimitLine()) + "}" : "";
					List.Add(new DataContainer("{ResultLimitLine2}", Result));

					string Average = "";
					// The progress text appears only when averaging over more than one sweep. For
					// example, 3 finished sweeps out of 10 give "{Sweep} 3 {Of} 10". Otherwise the
					// row holds an empty string.
					if (data.Setup.TraceSettings.TraceMode(SelectedTrace) == TraceModeEnum.Average && data.Setup.SweepSettings.SweepCount(SelectedTrace) > 1)
					{
						Average = "{Sweep} " + data.Trace[SelectedTrace].GetNrOfCompleteSweeps() + " {Of} " + data.Setup.SweepSettings.SweepCount(SelectedTrace);
					}
					List.Add(new DataContainer("{AverageCount}", Average));
					return List.ToArray();
				case SaMeasModeEnum.Discovery:
				case SaMeasModeEnum.PowerVsTime:
				case SaMeasModeEnum.Transmitter:
				case SaMeasModeEnum.TxMeasurements:
					throw new NotImplementedException();
				default:
					throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The setup rows come from the CSV column, so only the few rows enabled there appear. The
		/// result rows are not filtered by usage and match what GetMeasurementResultData returns.
		/// </summary>
		public static DataContainer[] GetCSVData(ref SaDatasetWrapper data)
		{
            DataContainer[] Setup = GetMeasurementSetupData(ref data, ListItemUsage.CSV);
            DataContainer[] Result = GetMeasurementResultData(ref data);
            DataContainer[] Markers = SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings,
                data.Setup.AmplitudeSettings,
                data.Setup.SweepSettings,
                data.Setup.TraceSettings,
                data.Setup.BandwidthSettings,
                data.Setup.MarkerSettings,
                data.Trace,
                data.MemoryTrace,
                data.Waterfall,
                ListItemUsage.CSV);
            // Limit-line data comes last, after setup, results and markers. The arrays are
            // concatenated in that order.
            DataContainer[] Limitlines = SaLimitLineHelper.GetLimitLineData(data);

			List<DataContainer> CSV = new List<DataContainer>();
            CSV.AddRange(Setup);
            CSV.AddRange(Result);
            CSV.AddRange(Markers);
            CSV.AddRange(Limitlines);

			return CSV.ToArray();
		}
	}
}
