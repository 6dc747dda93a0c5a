/*
 * Builds the labelled values that describe a spectrum-analyzer dataset, for a two-line sweep
 * header, a setup list, marker and result lists, and a combined CSV list. Every setting has a
 * four-entry mask array, one entry per ListItemUsage value. ConvertMode turns the dataset's
 * measurement mode into a single DIM bit, and Show ANDs that bit with the mask for the requested
 * usage to decide whether the entry is emitted. All getters read the currently selected trace's
 * settings. GetCSVData concatenates the setup, result, marker and limit-line lists in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorviRio.Generic.Data;
using NorviRio.Helpers;
using NorviRio.Generic;

namespace NorviRio.FullSpectrumMode.Data
{
    internal static class DataResource
    {
        /// <summary>
        /// Bit mask of measurement modes. Each named mode is one distinct bit, so a visibility rule
        /// can OR several modes together or invert one with ~ to mean every mode except it.
        /// </summary>
        [Flags]
        enum DIM : uint
        {
            Spectrum = 1,
            CP = 2,
            OBW = 4,
            TDMA = 8,
            ACLR = 16,
            SEM = 32,
            Spurious = 64,
            HarmDist = 128,
            AMModDepth = 256,
            Spectrogram = 512,

            /// <summary>
            /// SP is 4095, the low twelve bits: all ten mode bits above plus two bits no mode uses.
            /// Never is 0 and matches no mode, and Always is the full 32-bit value and matches
            /// every mode bit.
            /// </summary>
            SP = 4095,
            Never = 0,
            Always = 4294967295
        }

        #region Static list definitions

        /// <summary>
        /// Each array holds one DIM mask per ListItemUsage, indexed by the enum's numeric value. A
        /// usage whose value is 4 or more would index past the four entries and throw. Name, for
        /// example, appears only under the usages at positions 0 and 1.
        /// </summary>
        static readonly DIM[] Name = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] Date = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] Time = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] GPSLatitude = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] GPSLongitude = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] Instrument = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] FirmwareVersion = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] InstrumentMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] MeasurementMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };

        static readonly DIM[] Uplink = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] Downlink = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] Channel = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] ChannelTableName = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
        static readonly DIM[] ChannelBandChannel = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
        /// <summary>
        /// Channel bandwidth is listed only in CP and OBW mode, for the first three usages. In SEM
        /// mode (32), (CP|OBW)=6 AND 32 is 0, so it is hidden.
        /// </summary>
        static readonly DIM[] ChannelBW = { DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.Never };
        static readonly DIM[] PercOfChanBW = { DIM.OBW, DIM.OBW, DIM.OBW, DIM.Never };
        static readonly DIM[] CenterFrequency = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] FrequencyOffset = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        /// <summary>
        /// ~TDMA keeps every bit except 8. Span therefore shows in all modes but TDMA, where
        /// BurstLength below takes its place.
        /// </summary>
        static readonly DIM[] Span = { ~DIM.TDMA, ~DIM.TDMA, ~DIM.TDMA, DIM.Never };

        static readonly DIM[] BurstLength = { DIM.TDMA, DIM.TDMA, DIM.TDMA, DIM.Never };

        static readonly DIM[] TraceOffset = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
        static readonly DIM[] RefLevel = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
        static readonly DIM[] RefOffset = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] RefPosition = { DIM.Never, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] Range = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] RFAttenuation = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
        static readonly DIM[] RFAttenuator = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
        static readonly DIM[] RFInput = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        /// <summary>
        /// Shown in every mode except SEM and Spurious. Spectrum (1) AND ~96 gives 1, so it shows,
        /// while SEM (32) AND ~96 gives 0.
        /// </summary>
        static readonly DIM[] RBW = { ~(DIM.SEM | DIM.Spurious), ~(DIM.SEM | DIM.Spurious), ~(DIM.SEM | DIM.Spurious), ~(DIM.SEM | DIM.Spurious) };
        static readonly DIM[] BW = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
        static readonly DIM[] VBW = { ~DIM.Spurious, ~DIM.Spurious, ~DIM.Spurious, ~DIM.Spurious };
        static readonly DIM[] SWT = { ~DIM.Spurious, ~DIM.Spurious, ~DIM.Spurious, ~DIM.Spurious };
        static readonly DIM[] Points = { DIM.Never, DIM.Never, DIM.Never, DIM.Never };
        static readonly DIM[] TriggerMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
        static readonly DIM[] TriggerLevel = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] TriggerDelay = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] TraceMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };
        /// <summary>
        /// Trace math is listed only for the Spectrum, ACLR, HarmDist and Spectrogram modes, and
        /// only under the first three usages.
        /// </summary>
        static readonly DIM[] TraceMath = { DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Never };
        static readonly DIM[] TraceDetector = { DIM.Always, DIM.Always, DIM.Always, DIM.Always };

        /// <summary>
        /// Standard name applies to CP, OBW, TDMA, ACLR and SEM, and only under the first two
        /// usages.
        /// </summary>
        static readonly DIM[] Standard = { DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.Never, DIM.Never };
        static readonly DIM[] LimitLine0 = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] LimitLine1 = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        /// <summary>
        /// The threshold masks are non-zero only at position 1, where LimitLine0 and LimitLine1 are
        /// Always. The setup builder depends on this, because it reads the threshold from the
        /// limit-line object loaded by the matching LimitLine entry. A threshold visible where its
        /// line is not would dereference a null object.
        /// </summary>
        static readonly DIM[] LimitLine0Threshold = { DIM.Never, DIM.Always, DIM.Never, DIM.Never };
        static readonly DIM[] LimitLine1Threshold = { DIM.Never, DIM.Always, DIM.Never, DIM.Never };

        static readonly DIM[] PrimaryTransducer = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };
        static readonly DIM[] SecondaryTransducer = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };

        static readonly DIM[] PreAmp = { DIM.Always, DIM.Always, DIM.Always, DIM.Never };

        static readonly DIM[] AMModDepthThreshold = { DIM.AMModDepth, DIM.AMModDepth, DIM.AMModDepth, DIM.Never };

        static readonly DIM[] SEMTxBandwidth = { DIM.SEM, DIM.Never, DIM.Never, DIM.Never };
        
        /// <summary>
        /// ACP fields are enabled only in ACLR mode and only for the usage at position 1.
        /// </summary>
        static readonly DIM[] ACPFrequencies = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
        static readonly DIM[] ACPNrOfTxCh = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
        static readonly DIM[] ACPNrOfAdjCh = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
        static readonly DIM[] ACPPowerUnit = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
        static readonly DIM[] ACPDisplayMode = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
        static readonly DIM[] ACPTxRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
        static readonly DIM[] ACPUpperChRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };
        static readonly DIM[] ACPLowerChRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never };

        /// <summary>
        /// SP matches every defined mode, so gate settings appear in all modes for the first three
        /// usages.
        /// </summary>
        static readonly DIM[] GatedTrigger = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };
        static readonly DIM[] GateMode = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };
        static readonly DIM[] GateDelay = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };
        static readonly DIM[] GateLength = { DIM.SP, DIM.SP, DIM.SP, DIM.Never };

        static readonly DIM[] IsotropicAntenna = { DIM.Never, DIM.SP, DIM.Never, DIM.Never };
        #endregion

        /// <summary>
        /// Returns true when the mask stored for this usage shares at least one bit with the mode.
        /// For example, Mode=TDMA (8) with mask ~TDMA gives 0 and hides the item, while any mode
        /// with Always gives a non-zero result.
        /// </summary>
        static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem)
        {
            return ((ListItem[(int)Usage] & Mode) > 0);
        }
        /// <summary>
        /// Maps the measurement mode to its single DIM bit. ACP, NFIG, MCGD, FMOM, GPS_ATK and any
        /// unlisted value throw NotImplementedException, so any caller of this method also throws
        /// for those modes.
        /// </summary>
        static DIM ConvertMode(SaMeasModeEnum MeasurementMode)
        {
            DIM ret;

            switch (MeasurementMode)
            {
                case SaMeasModeEnum.Spectrum: ret = DIM.Spectrum;
                    break;
                case SaMeasModeEnum.CP: ret = DIM.CP;
                    break;
                case SaMeasModeEnum.OBW: ret = DIM.OBW;
                    break;
                case SaMeasModeEnum.TDMA: ret = DIM.TDMA;
                    break;
                case SaMeasModeEnum.ACP: throw new NotImplementedException();
                case SaMeasModeEnum.NFIG: throw new NotImplementedException();
                case SaMeasModeEnum.ACLR: ret = DIM.ACLR;
                    break;
                case SaMeasModeEnum.SEM: ret = DIM.SEM;
                    break;
                case SaMeasModeEnum.HarmDist: ret = DIM.HarmDist;
                    break;
                case SaMeasModeEnum.AMModDepth: ret = DIM.AMModDepth;
                    break;
                case SaMeasModeEnum.MCGD: throw new NotImplementedException();
                case SaMeasModeEnum.Spectrogram: ret = DIM.Spectrogram;
                    break;
                case SaMeasModeEnum.FMOM: throw new NotImplementedException();
                case SaMeasModeEnum.GPS_ATK: throw new NotImplementedException();
                case SaMeasModeEnum.Spurious: ret = DIM.Spurious;
                    break;
                default: throw new NotImplementedException();
            }

            return ret;
        }
        public static DataContainer[][] GetHeaderData(ref SaDatasetWrapper data)
        {
            uint Index = data.Setup.TraceSettings.SelectedTrace();
            DIM Mode = ConvertMode((SaMeasModeEnum)data.Setup.MeasurementSettings.MeasurementMode());

            ListItemUsage Item = ListItemUsage.SweepHeader;

            // One list per header line. They become the two rows of the returned jagged array.
            List<DataContainer>[] dataLines = new List<DataContainer>[2];
            dataLines[0] = new List<DataContainer>();
            dataLines[1] = new List<DataContainer>();

            // The fourth constructor argument carries a per-item flag taken from the settings.
            // Here it is the reference-level indicator.
            if (Show(Mode, Item, RefLevel))
                dataLines[0].Add(new DataContainer("{RefLevel}", data.Setup.AmplitudeSettings.ReferenceLevel(Index), (UnitsEnum)(int)UnitsEnum.dBmUnit, data.Setup.AmplitudeSettings.RefLevelIndicator(Index)));

            if (Show(Mode, Item, RFAttenuator))
                dataLines[0].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(Index), (UnitsEnum)(int)UnitsEnum.dBUnit, data.Setup.AmplitudeSettings.RfAttenuationIndicator(Index)));

            // The flag is true when RBW is set manually, that is, when AutoRbw is off. VBW and SWT
            // below use the same inverted auto flag.
            if (Show(Mode, Item, RBW))
                dataLines[0].Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(Index), (UnitsEnum)(int)UnitsEnum.HzUnit, !data.Setup.BandwidthSettings.AutoRbw(Index)));
            if (Show(Mode, Item, VBW))
                dataLines[0].Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(Index), (UnitsEnum)(int)UnitsEnum.HzUnit, !data.Setup.BandwidthSettings.AutoVbw(Index)));

            if (Show(Mode, Item, SWT))
                dataLines[1].Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(Index), (UnitsEnum)(int)UnitsEnum.SUnit, !data.Setup.SweepSettings.AutoSweepTime(Index)));

            if (Show(Mode, Item, TraceMode))
                dataLines[1].Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(Index))));

            if (Show(Mode, Item, TriggerMode))
                dataLines[1].Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(Index))));

            // The detector flag is true for any detector other than the sample detector.
            if (Show(Mode, Item, TraceDetector))
                dataLines[1].Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(Index)), data.Setup.TraceSettings.TraceDetector(Index) != TraceDetectorEnum.SampleTraceDetector));

            // The display line is not governed by a mask. It is added whenever the display line is
            // switched on for the selected trace.
            if (data.Setup.LineSettings.DisplayLineState(Index))
            {
                // The line position is converted from the trace's Y-series unit into the amplitude
                // unit shown on screen. The amplitude unit goes through NativeAmpUnitToIface and
                // then back through IfaceUnitToNative to reach UnitsEnum.
                UnitsEnum LvlUnit = data.Trace[Index].YSeriesUnit(0);
                UnitsEnum DisplayLinesUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(Index)));
                UnitsEnum DisplayScale = DisplayLinesUnit;

                // On a linear scale the target unit becomes percent, so the display line is
                // reported as a percentage rather than in the amplitude unit.
                if (data.Setup.AmplitudeSettings.ScaleType(Index) == ScaleTypeEnum.linear)
                    DisplayScale = UnitsEnum.PercUnit;

                LevelConverterWrapper lcw = new LevelConverterWrapper(LvlUnit, DisplayScale,
                    data.Setup.AmplitudeSettings.RfImpedance(),
                    data.Setup.AmplitudeSettings.ReferenceLevel(Index), DisplayLinesUnit);

                dataLines[0].Add(new DataContainer("{DisplayLine}", lcw.Convert(data.Setup.LineSettings.DisplayLinePosition(Index)), DisplayScale));
            }

            // The result always has exactly two rows, either of which may be empty.
            return new DataContainer[][] { dataLines[0].ToArray(),
                dataLines[1].ToArray() };
        }
        /// <summary>
        /// The public overload produces the setup list for the Sweep usage. GetCSVData calls the
        /// private overload with the CSV usage instead.
        /// </summary>
        public static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data)
        {
            return GetMeasurementSetupData(ref data, ListItemUsage.Sweep);
        }
        /// <summary>
        /// Builds the setup list in a fixed order: general and instrument data, frequency,
        /// amplitude, bandwidth and sweep, trigger, trace, standard and limit lines, transducers,
        /// and gating. Which items appear depends on the mode bit ANDed with each mask for the
        /// given usage. Shared strings such as the timestamp, curve name and channel text are
        /// prepared first, whether or not they end up shown.
        /// </summary>
        static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data, ListItemUsage Usage)
        {
            uint Index = data.Setup.TraceSettings.SelectedTrace(); //Generic index for traces
            DIM Mode = ConvertMode((SaMeasModeEnum)data.Setup.MeasurementSettings.MeasurementMode());   //Generic DIM type to display the mode specific fields

            List<DataContainer> dataList = new List<DataContainer>();

            //Data preparations

            //Sweep time and date
            DateTime measCreationTime = new DateTime((int)data.GetYear(), (int)data.GetMonth(), (int)data.GetDay(), (int)data.GetHour(), (int)data.GetMinute(), (int)data.GetSecond());

            //Sweep name
            string curveName = "Sweep";
            // Reads the Y series of the other trace, 1 minus the selected index. If that trace
            // holds data, the name gets the selected trace's 1-based number, so selected trace 0
            // with data in trace 1 gives "Sweep (T1)".
            double[] curveNameHelperY = data.Trace[1 - data.Setup.TraceSettings.SelectedTrace()].GetYSeries(0);
            if (curveNameHelperY != null && curveNameHelperY.Length > 0) { curveName += " (T" + ((int)data.Setup.TraceSettings.SelectedTrace() + 1).ToString() + ")"; }

            //Frequency channel table
            string upLinkString = data.Setup.FrequencySettings.ChannelTable(0).GetTableName();
            string downLinkString = data.Setup.FrequencySettings.ChannelTable(1).GetTableName();

            //Frequency channel
            Instr_SpecWrapper.ChannelTableIndex selTable = data.Setup.FrequencySettings.SelectedChannelTableIndex();
            // The channel entry's key depends on which channel table is selected: the uplink key
            // for Uplink and the downlink key otherwise.
            string upDown = selTable == Instr_SpecWrapper.ChannelTableIndex.Uplink ? "{ChannelUplink}" : "{ChannelDownlink}";
            string channelNumber = "";
            // The channel number from SelectedTableChannelNr(0) is checked against the selected
            // table. A valid number gives the band name followed by " Ch: " and the number, for
            // example band name plus " Ch: 12". Otherwise the value stays empty.
            uint selCh = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
            if (data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((int)selCh))
            {
                channelNumber = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((int)selCh);
                channelNumber = channelNumber + " Ch: " + selCh.ToString();
            }

            //Limits preparation
            LimitLineSettingWrapper limitLineSettings = null;


            //General data
            if (Show(Mode, Usage, Name))
                dataList.Add(new DataContainer("{Name}", curveName));

            if (Show(Mode, Usage, Date))
                dataList.Add(new DataContainer("{Date}", measCreationTime.ToShortDateString()));

            if (Show(Mode, Usage, Time))
                dataList.Add(new DataContainer("{Time}", measCreationTime.ToLongTimeString()));

            if (Show(Mode, Usage, Instrument))
                dataList.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));

            if (Show(Mode, Usage, FirmwareVersion))
                dataList.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));

            if (Show(Mode, Usage, InstrumentMode))
                dataList.Add(new DataContainer("{InstrumentMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType())));

            if (Show(Mode, Usage, MeasurementMode))
                dataList.Add(new DataContainer("{MeasurementMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementSettings.MeasurementMode())));

            if (Show(Mode, Usage, Uplink))
                dataList.Add(new DataContainer("{Uplink}", upLinkString));

            if (Show(Mode, Usage, Downlink))
                dataList.Add(new DataContainer("{Downlink}", downLinkString));

            if (Show(Mode, Usage, Channel))
                dataList.Add(new DataContainer(upDown, channelNumber));

            if (Show(Mode, Usage, ChannelBW))
                dataList.Add(new DataContainer("{ChannelBW}", data.Setup.MeasurementSettings.ChannelBandwidth(Index), (UnitsEnum)UnitsEnum.HzUnit));

            if (Show(Mode, Usage, PercOfChanBW))
                dataList.Add(new DataContainer("{PercOfCBW}", data.Setup.MeasurementSettings.PercentPowerBandwidth(), (UnitsEnum)UnitsEnum.PercUnit));

            if (Show(Mode, Usage, CenterFrequency))
                dataList.Add(new DataContainer("{CenterFrequency}", data.Setup.FrequencySettings.Center(Index), (UnitsEnum)UnitsEnum.HzUnit));

            if (Show(Mode, Usage, FrequencyOffset))
                dataList.Add(new DataContainer("{FrequencyOffset}", data.Setup.FrequencySettings.FrequencyOffset(), (UnitsEnum)UnitsEnum.HzUnit));

            // A span of 0 is reported as the {ZeroSpan} key instead of a frequency of 0 Hz.
            if (Show(Mode, Usage, Span))
            {
                if (data.Setup.FrequencySettings.Span(Index) != 0)
                    dataList.Add(new DataContainer("{Span}", data.Setup.FrequencySettings.Span(Index), (UnitsEnum)UnitsEnum.HzUnit));
                else
                    dataList.Add(new DataContainer("{Span}", "{ZeroSpan}"));
            }

            if (Show(Mode, Usage, BurstLength))
                dataList.Add(new DataContainer("{BurstLength}", data.Setup.MeasurementSettings.BurstLength(), (UnitsEnum)UnitsEnum.SUnit));

            // The reference level is converted from the trace's Y unit into the displayed
            // amplitude unit. The converter also takes the RF impedance and the reference level
            // itself.
            if (Show(Mode, Usage, RefLevel))
            {
                UnitsEnum LvlUnit = data.Trace[Index].YSeriesUnit(0);
                UnitsEnum DisplayLinesUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(Index)));
                LevelConverterWrapper lcw = new LevelConverterWrapper(LvlUnit, DisplayLinesUnit,
                            data.Setup.AmplitudeSettings.RfImpedance(),
                            data.Setup.AmplitudeSettings.ReferenceLevel(Index), DisplayLinesUnit);

                dataList.Add(new DataContainer("{RefLevel}", lcw.Convert(data.Setup.AmplitudeSettings.ReferenceLevel(Index)), DisplayLinesUnit));
            }

            if (Show(Mode, Usage, RefOffset))
                dataList.Add(new DataContainer("{RefOffset}", data.Setup.AmplitudeSettings.ReferenceOffset(), (UnitsEnum)UnitsEnum.dBUnit));
            if (Show(Mode, Usage, RefPosition))
                dataList.Add(new DataContainer("{RefPosition}", data.Setup.AmplitudeSettings.ReferencePosition(Index)));
            // A linear scale has no dB range, so the {Linear} key is emitted in its place.
            if (Show(Mode, Usage, Range))
            {
                if (data.Setup.AmplitudeSettings.ScaleType(Index) == ScaleTypeEnum.linear)
                    dataList.Add(new DataContainer("{Range}", "{Linear}"));
                else
                    dataList.Add(new DataContainer("{Range}", data.Setup.AmplitudeSettings.ScaleRange(Index), (UnitsEnum)UnitsEnum.dBUnit));
            }
            if (Show(Mode, Usage, RFAttenuation))
                dataList.Add(new DataContainer("{RFAttenuation}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(Index))));
            if (Show(Mode, Usage, RFAttenuator))
                dataList.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(Index), (UnitsEnum)UnitsEnum.dBUnit));
            if (Show(Mode, Usage, PreAmp))
            {
                if (data.Setup.AmplitudeSettings.PreAmplifierEnabled(Index))
                    dataList.Add(new DataContainer("{PreAmplifier}", "{On}"));
                else
                    dataList.Add(new DataContainer("{PreAmplifier}", "{Off}"));
            }
            if (Show(Mode, Usage, RFInput))
                dataList.Add(new DataContainer("{RFInput}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.RfInput())));
            if (Show(Mode, Usage, RBW))
                dataList.Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(Index), (UnitsEnum)UnitsEnum.HzUnit));
            if (Show(Mode, Usage, VBW))
                dataList.Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(Index), (UnitsEnum)UnitsEnum.HzUnit));
            if (Show(Mode, Usage, SWT))
                dataList.Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(Index), (UnitsEnum)UnitsEnum.SUnit));
            if (Show(Mode, Usage, TriggerMode))
                dataList.Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(Index))));
            // In Free trigger mode, the trigger level and delay entries are still emitted when
            // their masks allow, but with empty values. In any other trigger mode they carry the
            // percentage level and the delay in seconds.
            if (data.Setup.SweepSettings.TriggerMode(Index) == Instr_SpecWrapper.TriggerMode.Free)
            {
                if (Show(Mode, Usage, TriggerLevel))
                    dataList.Add(new DataContainer("{TriggerLevel}", ""));
                if (Show(Mode, Usage, TriggerDelay))
                    dataList.Add(new DataContainer("{TriggerDelay}", ""));
            }
            else
            {
                if (Show(Mode, Usage, TriggerLevel))
                    dataList.Add(new DataContainer("{TriggerLevel}", data.Setup.SweepSettings.TriggerLevelPercent(Index), (UnitsEnum)UnitsEnum.PercUnit));
                if (Show(Mode, Usage, TriggerDelay))
                    dataList.Add(new DataContainer("{TriggerDelay}", data.Setup.SweepSettings.TriggerDelay(Index), (UnitsEnum)UnitsEnum.SUnit));
            }
            if (Show(Mode, Usage, TraceMode))
                dataList.Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(Index))));
            if (Show(Mode, Usage, TraceMath))
                dataList.Add(new DataContainer("{TraceMath}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMathMode(Index))));
            if (Show(Mode, Usage, TraceDetector))
                dataList.Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(Index))));

            if (Show(Mode, Usage, Standard))
                dataList.Add(new DataContainer("{Standard}", data.Setup.MeasurementSettings.CurrentStandardName()));
            if (Show(Mode, Usage, LimitLine0))
            {
                limitLineSettings = data.Setup.GetLimitLine(Index * 2);
                dataList.Add(new DataContainer("{LimitLine1}", limitLineSettings.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", limitLineSettings.GetLimitLineName(), limitLineSettings.GetLimitType().ToString())));
            }
            // This uses the limit line loaded just above and adds the first Y value as threshold
            // only when the line is in curve mode.
            if (Show(Mode, Usage, LimitLine0Threshold))
                if (limitLineSettings.GetLimitLineMode() == LimitLineModeEnum.limitModeCurve)
                    dataList.Add(new DataContainer("{LimitLine1Threshold}", limitLineSettings.GetY(0), limitLineSettings.GetYUnit()));
            if (Show(Mode, Usage, LimitLine1))
            {
                // Overwrites limitLineSettings with the second limit line, which the
                // LimitLine1Threshold check below then reads.
                limitLineSettings = data.Setup.GetLimitLine(Index * 2 + 1);
                dataList.Add(new DataContainer("{LimitLine2}", limitLineSettings.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", limitLineSettings.GetLimitLineName(), limitLineSettings.GetLimitType().ToString())));
            }
            if (Show(Mode, Usage, LimitLine1Threshold))
                if (limitLineSettings.GetLimitLineMode() == LimitLineModeEnum.limitModeCurve)
                    dataList.Add(new DataContainer("{LimitLine2Threshold}", limitLineSettings.GetY(0), limitLineSettings.GetYUnit()));

            if (Show(Mode, Usage, PrimaryTransducer))
                dataList.Add(new DataContainer("{PrimaryTransducer}", data.Setup.AmplitudeSettings.PrimaryTransducer.GetTransducerName()));

            if (Show(Mode, Usage, SecondaryTransducer))
                dataList.Add(new DataContainer("{SecondaryTransducer}", data.Setup.AmplitudeSettings.SecondaryTransducer.GetTransducerName()));

            if (Show(Mode, Usage, AMModDepthThreshold))
                dataList.Add(new DataContainer("{AMModDepthThres}", "--NOT IMPLEMENTED--"));

            if (Show(Mode, Usage, SEMTxBandwidth))
                dataList.Add(new DataContainer("{SEMTxBandwidth}", "--NOT IMPLEMENTED--"));

            if (Show(Mode, Usage, GatedTrigger))
                dataList.Add(new DataContainer("{GatedTrigger}", data.Setup.SweepSettings.GatedTriggerEnabled(Index) ? "{On}" : "{Off}"));
            if (Show(Mode, Usage, GateMode))
                dataList.Add(new DataContainer("{GateMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.GateMode(Index))));
            if (Show(Mode, Usage, GateDelay))
                dataList.Add(new DataContainer("{GateDelay}", data.Setup.SweepSettings.GateDelay(Index), (UnitsEnum)UnitsEnum.SUnit));
            if (Show(Mode, Usage, GateLength))
                dataList.Add(new DataContainer("{GateLength}", data.Setup.SweepSettings.GateLength(Index), (UnitsEnum)UnitsEnum.SUnit));

            return dataList.ToArray();
        }
        /// <summary>
        /// Delegates to SaMarkerHelper with the frequency, amplitude, sweep, trace, bandwidth and
        /// marker settings plus the live trace, memory trace and waterfall data, using the Sweep
        /// usage.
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
        /// Builds the result list. It starts with the mode-specific entries, then always adds two
        /// limit-line result entries and one averaging entry, even when their values are empty.
        /// </summary>
        public static DataContainer[] GetMeasurementResultData(ref SaDatasetWrapper data)
        {
            uint Index = data.Setup.TraceSettings.SelectedTrace();
            List<DataContainer> dataList = new List<DataContainer>();

            SaMeasModeEnum mode = ((SaMeasModeEnum)data.Setup.MeasurementSettings.MeasurementMode());

            // Switches on the raw measurement mode rather than on ConvertMode. This is why FMOM is
            // handled here together with Spectrogram, while ConvertMode throws for it.
            switch (mode)
            {
                // These modes contribute no mode-specific result, so only the limit-line and
                // averaging entries follow.
                case SaMeasModeEnum.Spectrum:
                case SaMeasModeEnum.ACLR:
                case SaMeasModeEnum.Spurious: break;

                case SaMeasModeEnum.CP:
                    // Channel power is reported in dBm, taken directly from the dataset.
                    dataList.Add(new DataContainer("{Power}", data.ChannelPower, (UnitsEnum)UnitsEnum.dBmUnit));
                    break;
                case SaMeasModeEnum.TDMA:
                    dataList.Add(new DataContainer("{Power}", data.TDMAPower, (UnitsEnum.dBmUnit)));
                    break;

                case SaMeasModeEnum.OBW:
                    dataList.Add(new DataContainer("{OBW}", data.OccupiedBandwidth.GetBandwidth(), (UnitsEnum)UnitsEnum.HzUnit));
                    break;

                case SaMeasModeEnum.SEM:
                    dataList.Add(new DataContainer("{TxPower}", "placeholder"));
                    dataList.Add(new DataContainer("{SEMLimitResult}", "placeholder"));
                    break;

                case SaMeasModeEnum.HarmDist:
                    dataList.Add(new DataContainer("{THDPercentage}", "placeholder"));
                    dataList.Add(new DataContainer("{Power}", "placeholder"));
                    break;

                case SaMeasModeEnum.AMModDepth:
                    dataList.Add(new DataContainer("{AMModDepth}", "placeholder"));
                    break;

                case SaMeasModeEnum.Spectrogram:
                case SaMeasModeEnum.FMOM:
                    dataList.Add(new DataContainer("{TimeLine1} (0)", "placeholder"));
                    dataList.Add(new DataContainer("{TimeLine2} (0)", "placeholder"));
                    break;

                // Modes without result support throw, as does any value not listed.
                case SaMeasModeEnum.ACP: throw new NotImplementedException();
                case SaMeasModeEnum.NFIG: throw new NotImplementedException();
                case SaMeasModeEnum.MCGD: throw new NotImplementedException();
                case SaMeasModeEnum.GPS_ATK: throw new NotImplementedException();

                default: throw new NotImplementedException();
            }


            // Results Limit line test
            string resultLimTest1 = data.Setup.LineSettings.LimitLine(Index * 2).IsEnabled() ?
                "{" + SaCalcLimitLineResultWrapper.CalculateResult(data, data.Setup.GetLimitLine(Index * 2).GetLimitLine()).ToString() + "}" : "";

            // When the selected trace's first limit line is enabled, the test result's enum name
            // is wrapped in braces so it becomes a key like the other values. A disabled line
            // gives an empty value, but the entry is still added.
            dataList.Add(new DataContainer("{ResultLimitLine1}", resultLimTest1));

            string resultLimTest2 = data.Setup.LineSettings.LimitLine(Index * 2 + 1).IsEnabled() ?
                "{" + SaCalcLimitLineResultWrapper.CalculateResult(data, data.Setup.GetLimitLine(Index * 2 + 1).GetLimitLine()).ToString() + "}" : "";

            dataList.Add(new DataContainer("{ResultLimitLine2}", resultLimTest2));


            string averagestring = "";
            // Averaging progress is reported only in WriteAvg trace mode with a sweep count above
            // 1. For example, 3 completed sweeps of 10 give "{Sweep} 3 {Of} 10"; otherwise the
            // value is empty.
            if (data.Setup.TraceSettings.TraceMode(Index) == TraceModeEnum.WriteAvg && data.Setup.SweepSettings.SweepCount(Index) > 1)
                averagestring = "{Sweep} " + data.Trace[Index].GetNrOfCompleteSweeps() + " {Of} " + data.Setup.SweepSettings.SweepCount(Index);

            dataList.Add(new DataContainer("{AverageCount}", averagestring));

            return dataList.ToArray();
        }
        /// <summary>
        /// Combines four lists into one: the setup list under the CSV usage, the measurement
        /// results, the markers under the CSV usage, and the limit-line data. The setup call runs
        /// ConvertMode first, so unsupported modes throw before the other lists are built.
        /// </summary>
        public static DataContainer[] GetCSVData(ref SaDatasetWrapper data)
        {
            DataContainer[] measurementSetup = GetMeasurementSetupData(ref data, ListItemUsage.CSV);

            DataContainer[] measurementResults = GetMeasurementResultData(ref data);

            DataContainer[] Marker = SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings,
                data.Setup.AmplitudeSettings,
                data.Setup.SweepSettings,
                data.Setup.TraceSettings,
                data.Setup.BandwidthSettings,
                data.Setup.MarkerSettings,
                data.Trace,
                data.MemoryTrace,
                data.Waterfall,
                ListItemUsage.CSV);

            DataContainer[] LimitLine = SaLimitLineHelper.GetLimitLineData(data);

            List<DataContainer> dataList = new List<DataContainer>();

            // The order of these calls fixes the order of entries in the combined output.
            dataList.AddRange(measurementSetup);
            dataList.AddRange(measurementResults);
            dataList.AddRange(Marker);
            dataList.AddRange(LimitLine);

            return dataList.ToArray();
        }
    }
}
