/*
 * Builds the labelled rows (DataContainer) that describe one spectrum-analyzer dataset: setup
 * parameters, measurement results, marker readouts and a two-row header. Each setup item owns a
 * small table of DIM masks indexed by ListItemUsage. Show checks whether the current measurement
 * mode, reduced by ConvertMode to a single DIM bit, is in the mask for the requested usage.
 * GetCSVData joins setup, result and marker rows, and the marker code samples trace values through
 * GetYAtX, which interpolates between neighbouring samples. Every method reads the same
 * SaDatasetWrapper, passed by ref; most use the trace picked by SelectedTrace, while GetHeaderData
 * always uses trace 0.
 */
namespace NorviRio.FullSpectrumMode.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using InstrumentViewInterface = global::InstrumentViewInterface;
    using NorviRio.Generic.Data;
    using NorviRio.Helpers;
    using UnitsEnum = System.UnitsEnum;
    /// <summary>
    /// Has no instance state: every field is a static readonly table of masks, and every method
    /// builds new lists from the dataset it is given.
    /// </summary>
    static class DataResource
    {
        /// <summary>
        /// Holds one bit per measurement mode, and a mask combines the modes in which an item is
        /// listed. Masks are ANDed with the single bit from ConvertMode, so a value like CP | OBW
        /// means the item appears in either of those modes.
        /// </summary>
        [Flags]
        private enum DIM : uint
        {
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
            /// <summary>
            /// 4095 sets bits 0 through 11, so this mask contains every mode bit defined above, and
            /// Show returns true for any mode ConvertMode can return.
            /// </summary>
            SP = 4095,
            /// <summary>
            /// A zero mask never overlaps a mode bit, so an item holding Never for a usage is left
            /// out of that usage entirely.
            /// </summary>
            Never = 0,
            /// <summary>
            /// All bits set, so Always &amp; ~X (as in Span or RBW below) means every mode except
            /// X.
            /// </summary>
            Always = uint.MaxValue,
        }
        /// <summary>
        /// Each table below holds four masks, one per ListItemUsage value in numeric order, because
        /// Show indexes it with (int)Usage. An item is emitted for a usage only when that usage's
        /// mask contains the current mode bit.
        /// </summary>
        private static readonly DIM[] Name = { DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] Date = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] Time = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] GPSLatitude = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] GPSLongitude = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] Instrument = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] FirmwareVersion = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] InstrumentMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] MeasurementMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] Uplink = { DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] Downlink = { DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] Channel = { DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] ChannelTableName = { DIM.Never, DIM.Never, DIM.Never, DIM.Never, };
        private static readonly DIM[] ChannelBandChannel = { DIM.Never, DIM.Never, DIM.Never, DIM.Never, };
        /// <summary>
        /// Listed only in CP and OBW, and only for the first three usages.
        /// </summary>
        private static readonly DIM[] ChannelBW = { DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.CP | DIM.OBW, DIM.Never, };
        private static readonly DIM[] PercOfChanBW = { DIM.OBW, DIM.OBW, DIM.OBW, DIM.Never, };
        private static readonly DIM[] CenterFrequency = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] FrequencyOffset = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        /// <summary>
        /// Span is listed in every mode except TDMA, where BurstLength on the next line is listed
        /// instead, so in the first three usages exactly one of the two appears.
        /// </summary>
        private static readonly DIM[] Span = { DIM.Always & ~DIM.TDMA, DIM.Always & ~DIM.TDMA, DIM.Always & ~DIM.TDMA, DIM.Never, };
        private static readonly DIM[] BurstLength = { DIM.TDMA, DIM.TDMA, DIM.TDMA, DIM.Never, };
        private static readonly DIM[] TraceOffset = { DIM.Never, DIM.Never, DIM.Never, DIM.Never, };
        /// <summary>
        /// Set for all four usages, so GetHeaderData always emits the reference level whatever the
        /// mode.
        /// </summary>
        private static readonly DIM[] RefLevel = { DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
        private static readonly DIM[] RefOffset = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        /// <summary>
        /// Only the second usage lists the reference position.
        /// </summary>
        private static readonly DIM[] RefPosition = { DIM.Never, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] Range = { DIM.Always, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] RFAttenuation = { DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
        private static readonly DIM[] RFAttenuator = { DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
        private static readonly DIM[] RFInput = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        /// <summary>
        /// RBW is left out in SEM and Spurious for every usage, including the header row built by
        /// GetHeaderData.
        /// </summary>
        private static readonly DIM[] RBW = { DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), DIM.Always & ~(DIM.SEM | DIM.Spurious), };
        private static readonly DIM[] BW = { DIM.Never, DIM.Never, DIM.Never, DIM.Never, };
        /// <summary>
        /// VBW and SWT on the next line are left out only in Spurious mode.
        /// </summary>
        private static readonly DIM[] VBW = { DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, };
        private static readonly DIM[] SWT = { DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious, DIM.Always & ~DIM.Spurious,  };
        private static readonly DIM[] Points = { DIM.Never, DIM.Never, DIM.Never, DIM.Never, };
        private static readonly DIM[] TriggerMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
        private static readonly DIM[] TriggerLevel = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] TriggerDelay = { DIM.Always, DIM.Always, DIM.Always, DIM.Never, };
        private static readonly DIM[] TraceMode = { DIM.Always, DIM.Always, DIM.Always, DIM.Always, };
        /// <summary>
        /// Trace math is shown only for Spectrum, ACLR, HarmDist and Spectrogram.
        /// </summary>
        private static readonly DIM[] TraceMath = { DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Spectrum | DIM.ACLR | DIM.HarmDist | DIM.Spectrogram, DIM.Never, };
        private static readonly DIM[] TraceDetector = { DIM.Always, DIM.Always, DIM.Always, DIM.Always,  };
        /// <summary>
        /// The standard name is listed for the channel-type modes CP, OBW, TDMA, ACLR and SEM, in
        /// the first two usages only.
        /// </summary>
        private static readonly DIM[] Standard = { DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.CP | DIM.OBW | DIM.TDMA | DIM.ACLR | DIM.SEM, DIM.Never, DIM.Never,  };
        private static readonly DIM[] LimitLine0 = { DIM.Always, DIM.Always, DIM.Never, DIM.Never,  };
        private static readonly DIM[] LimitLine1 = { DIM.Always, DIM.Always, DIM.Never, DIM.Never,  };
        /// <summary>
        /// Both threshold tables are set only in the second column, where LimitLine0 and LimitLine1
        /// are also Always. GetMeasurementSetupData depends on this, because each threshold block
        /// reads the limit line fetched by the matching name block.
        /// </summary>
        private static readonly DIM[] LimitLine0Threshold = { DIM.Never, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] LimitLine1Threshold = { DIM.Never, DIM.Always, DIM.Never, DIM.Never, };
        private static readonly DIM[] PrimaryTransducer = { DIM.Always, DIM.Always, DIM.Always, DIM.Never,  };
        private static readonly DIM[] SecondaryTransducer = { DIM.Always, DIM.Always, DIM.Always, DIM.Never,  };
        private static readonly DIM[] PreAmp = { DIM.Always, DIM.Always, DIM.Always, DIM.Never,  };
        private static readonly DIM[] AMModDepthThreshold = { DIM.AMModDepth, DIM.AMModDepth, DIM.AMModDepth, DIM.Never,  };
        private static readonly DIM[] SEMTxBandwidth = { DIM.SEM, DIM.Never, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPFrequencies = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPNrOfTxCh = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPNrOfAdjCh = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPPowerUnit = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPDisplayMode = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPTxRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPUpperChRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        private static readonly DIM[] ACPLowerChRef = { DIM.Never, DIM.ACLR, DIM.Never, DIM.Never,  };
        /// <summary>
        /// The gate items use SP, so they appear in every mode for the first three usages.
        /// </summary>
        private static readonly DIM[] GatedTrigger = { DIM.SP, DIM.SP, DIM.SP, DIM.Never,  };
        private static readonly DIM[] GateMode = { DIM.SP, DIM.SP, DIM.SP, DIM.Never,  };
        private static readonly DIM[] GateDelay = { DIM.SP, DIM.SP, DIM.SP, DIM.Never,  };
        private static readonly DIM[] GateLength = { DIM.SP, DIM.SP, DIM.SP, DIM.Never,  };

        private static readonly DIM[] IsotropicAntenna = { DIM.Never, DIM.SP, DIM.Never, DIM.Never, };

        /// <summary>
        /// Returns true when the usage's mask shares a bit with Mode. For example, Span in TDMA
        /// gives (Always &amp; ~TDMA) &amp; TDMA = 0, so Span is hidden. Usage must be 0 to 3,
        /// because every table has four entries; a larger value throws IndexOutOfRangeException.
        /// </summary>
        private static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem)
        {
            return (ListItem[(int)Usage] & Mode) != 0;
        }

        /// <summary>
        /// Maps the dataset's measurement mode to its single DIM bit. Idle maps to Spectrum, so the
        /// plain sweep uses the Spectrum column of each mask.
        /// </summary>
        private static DIM ConvertMode(SaMeasModeEnum MeasurementMode)
        {
            switch (MeasurementMode)
            {
                case SaMeasModeEnum.SA_MEAS_MODE_IDLE:
                    return DIM.Spectrum;
                case SaMeasModeEnum.SA_MEAS_MODE_CP:
                    return DIM.CP;
                case SaMeasModeEnum.SA_MEAS_MODE_OBW:
                    return DIM.OBW;
                case SaMeasModeEnum.SA_MEAS_MODE_TDMA:
                    return DIM.TDMA;
                case SaMeasModeEnum.SA_MEAS_MODE_PVT:
                    // PVT, power-versus-time, EMF, unknown, scalar power-versus-time and any
                    // unlisted value throw here. The exception therefore propagates out of
                    // GetMeasurementSetupData, GetHeaderData and GetCSVData for those modes.
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_POWER_VERSUS_TIME:
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_ACLR:
                    return DIM.ACLR;
                case SaMeasModeEnum.SA_MEAS_MODE_SEM:
                    return DIM.SEM;
                case SaMeasModeEnum.SA_MEAS_MODE_HARMDIST:
                    return DIM.HarmDist;
                case SaMeasModeEnum.SA_MEAS_MODE_AM_MOD_DEPTH:
                    return DIM.AMModDepth;
                case SaMeasModeEnum.SA_MEAS_MODE_EMF:
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_SPECTROGRAM:
                    return DIM.Spectrogram;
                case SaMeasModeEnum.SA_MEAS_MODE_UNKNOWN:
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_SCALAR_POWER_VERSUS_TIME:
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_SPURIOUS_SCANNER:
                    return DIM.Spurious;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Produces the full CSV row set: setup rows filtered for the CSV usage, then result rows,
        /// then marker rows with the long CSV labels, in that order.
        /// </summary>
        public static DataContainer[] GetCSVData(ref SaDatasetWrapper data)
        {
            DataContainer[] ret = GetMeasurementSetupData(ref data, ListItemUsage.CSV);
            DataContainer[] OtherRet = GetMeasurementResultData(ref data);
            DataContainer[] MarkerDat = GetMarkerData(ref data, ListItemUsage.CSV);

            // The final array is sized to the sum of the three parts, and each part is copied at
            // the running offset, so the original order is kept.
            DataContainer[] final = new DataContainer[ret.Length + OtherRet.Length + MarkerDat.Length];
            ret.CopyTo(final, 0);
            OtherRet.CopyTo(final, ret.Length);
            MarkerDat.CopyTo(final, ret.Length + OtherRet.Length);
            return final;
        }

        /// <summary>
        /// Public entry point for the sweep view; the CSV path calls the private overload directly
        /// with ListItemUsage.CSV.
        /// </summary>
        public static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data)
        {
            return GetMeasurementSetupData(ref data, ListItemUsage.Sweep);
        }

        /// <summary>
        /// Walks a fixed sequence of setup items and adds a row for each one whose table passes
        /// Show. The row order is the order of the checks below, not the order of the tables.
        /// Values come from the selected trace wherever a setting is per trace.
        /// </summary>
        private static DataContainer[] GetMeasurementSetupData(ref SaDatasetWrapper data, ListItemUsage Usage)
        {
            uint TraceNumber = data.Setup.TraceSettings.SelectedTrace();
            DataResource.DIM MeasMode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());
            List<DataContainer> ret = new List<DataContainer>();

            DateTime hTime = new DateTime((int)data.GetYear(), (int)data.GetMonth(), (int)data.GetDay(), (int)data.GetHour(), (int)data.GetMinute(), (int)data.GetSecond());
            string Name = "Sweep";
            // Looks at the other of the two traces: selected trace 0 reads trace 1, and selected
            // trace 1 reads trace 0.
            double[] tdata = data.Trace[1 - data.Setup.TraceSettings.SelectedTrace()].GetYSeries(0);
            if (tdata != null && tdata.Length > 0)
            {
                // The label gains the 1-based number of the selected trace only when the other
                // trace holds samples. For example, selected trace 0 with data in trace 1 gives
                // "Sweep (T1)".
                Name += " (T" + (data.Setup.TraceSettings.SelectedTrace()+1).ToString() + ")";
            }

            // The tables are qualified with DataResource because local variables such as Name,
            // Uplink and Downlink hide the static fields of the same name.
            if (Show(MeasMode, Usage, DataResource.Name))
                ret.Add(new DataContainer("{Name}", Name));
            if (Show(MeasMode, Usage, DataResource.Date))
                ret.Add(new DataContainer("{Date}", hTime.ToShortDateString()));
            if (Show(MeasMode, Usage, DataResource.Time))
                ret.Add(new DataContainer("{Time}", hTime.ToLongTimeString()));
            if (Show(MeasMode, Usage, DataResource.Instrument))
                ret.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));
            if (Show(MeasMode, Usage, DataResource.FirmwareVersion))
                ret.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));
            if (Show(MeasMode, Usage, DataResource.InstrumentMode))
                ret.Add(new DataContainer("{InstrumentMode}", DataHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType())));
            if (Show(MeasMode, Usage, DataResource.MeasurementMode))
                ret.Add(new DataContainer("{MeasurementMode}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementSettings.MeasurementMode())));

            // Both table names are read up front, whether or not their rows end up shown.
            string Uplink = data.Setup.FrequencySettings.ChannelTable(0).GetTableName();
            string Downlink = data.Setup.FrequencySettings.ChannelTable(1).GetTableName();
            Instr_SpecWrapper.ChannelTableIndex CurrentTable = data.Setup.FrequencySettings.SelectedChannelTableIndex();
            string sChannelTableName = "";
            string sBandChannel = "";
            // The row label depends on which channel table is selected; the up table gets the
            // uplink key and any other table gets the downlink key.
            if (CurrentTable == Instr_SpecWrapper.ChannelTableIndex.CHANNEL_TABLE_UP)
            {
                sChannelTableName = "{ChannelUplink}";
            }
            else
            {
                sChannelTableName = "{ChannelDownlink}";
            }
            // The band text is built only when the selected table accepts the channel number,
            // giving for example "<band name> Ch: 12". Otherwise the Channel row carries an empty
            // value under the table key.
            uint iBandChannel = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
            if (data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((int)iBandChannel))
            {
                sBandChannel = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((int)iBandChannel);
                sBandChannel += " Ch: " + iBandChannel.ToString();
            }

            if (Show(MeasMode, Usage, DataResource.Uplink))
                ret.Add(new DataContainer("{Uplink}", Uplink));
            if (Show(MeasMode, Usage, DataResource.Downlink))
                ret.Add(new DataContainer("{Downlink}", Downlink));
            if (Show(MeasMode, Usage, DataResource.Channel))
                ret.Add(new DataContainer(sChannelTableName, sBandChannel));
            // Frequency, amplitude, bandwidth, sweep and trace values below are read for
            // TraceNumber, the selected trace.
            if (Show(MeasMode, Usage, DataResource.ChannelBW))
                ret.Add(new DataContainer("{ChannelBW}", data.Setup.MeasurementSettings.ChannelBandwidth(TraceNumber), UnitsEnum.UNIT_HERTZ));
            if (Show(MeasMode, Usage, DataResource.PercOfChanBW))
                ret.Add(new DataContainer("{PercOfCBW}", data.Setup.MeasurementSettings.PercentPowerBandwidth(), UnitsEnum.UNIT_PERCENT));
            if (Show(MeasMode, Usage, DataResource.CenterFrequency))
                ret.Add(new DataContainer("{CenterFrequency}", data.Setup.FrequencySettings.Center(TraceNumber), UnitsEnum.UNIT_HERTZ));
            if (Show(MeasMode, Usage, DataResource.FrequencyOffset))
                ret.Add(new DataContainer("{FrequencyOffset}", data.Setup.FrequencySettings.FrequencyOffset(), UnitsEnum.UNIT_HERTZ));

            // The else binds to the inner span test, so nothing is added when Show is false. When
            // Show is true, zero span gives the {ZeroSpan} label text instead of 0 Hz.
            if (Show(MeasMode, Usage, DataResource.Span))
                if (data.Setup.FrequencySettings.Span(TraceNumber) != 0)
                    ret.Add(new DataContainer("{Span}", data.Setup.FrequencySettings.Span(TraceNumber), UnitsEnum.UNIT_HERTZ));
                else
                    ret.Add(new DataContainer("{Span}", "{ZeroSpan}"));
            if (Show(MeasMode, Usage, DataResource.BurstLength))
                ret.Add(new DataContainer("{BurstLength}", data.Setup.MeasurementSettings.BurstLength(), UnitsEnum.UNIT_SECONDS));

            if (Show(MeasMode, Usage, DataResource.RefLevel))
                ret.Add(new DataContainer("{RefLevel}", data.Setup.AmplitudeSettings.ReferenceLevel(TraceNumber), UnitsEnum.UNIT_DBM));
            if (Show(MeasMode, Usage, DataResource.RefOffset))
                ret.Add(new DataContainer("{RefOffset}", data.Setup.AmplitudeSettings.ReferenceOffset(), UnitsEnum.UNIT_DB));
            if (Show(MeasMode, Usage, DataResource.RefPosition))
                ret.Add(new DataContainer("{RefPosition}", data.Setup.AmplitudeSettings.ReferencePosition(TraceNumber), UnitsEnum.UNIT_NONE));
            // With a linear scale the row holds the {Linear} label instead of a dB range;
            // otherwise it holds the scale range in dB.
            if (Show(MeasMode, Usage, DataResource.Range))
                if (data.Setup.AmplitudeSettings.ScaleType(TraceNumber) == ScaleTypeEnum.SA_SCALE_TYPE_LINEAR)
                    ret.Add(new DataContainer("{Range}", "{Linear}"));
                else
                    ret.Add(new DataContainer("{Range}", data.Setup.AmplitudeSettings.ScaleRange(TraceNumber), UnitsEnum.UNIT_DB));
            if (Show(MeasMode, Usage, DataResource.RFAttenuation))
                ret.Add(new DataContainer("{RFAttenuation}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(TraceNumber))));
            if (Show(MeasMode, Usage, DataResource.RFAttenuator))
                ret.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(TraceNumber), UnitsEnum.UNIT_DB));
            // The preamplifier row always appears as an {On} or {Off} label when shown, never as a
            // number.
            if (Show(MeasMode, Usage, DataResource.PreAmp))
                if (data.Setup.AmplitudeSettings.PreAmplifierEnabled(TraceNumber))
                    ret.Add(new DataContainer("{PreAmplifier}", "{On}"));
                else
                    ret.Add(new DataContainer("{PreAmplifier}", "{Off}"));
            if (Show(MeasMode, Usage, DataResource.RFInput))
                ret.Add(new DataContainer("{RFInput}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.RfInput())));

            if (Show(MeasMode, Usage, DataResource.RBW))
                ret.Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(TraceNumber), UnitsEnum.UNIT_HERTZ));
            if (Show(MeasMode, Usage, DataResource.VBW))
                ret.Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(TraceNumber), UnitsEnum.UNIT_HERTZ));
            if (Show(MeasMode, Usage, DataResource.SWT))
                ret.Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(TraceNumber), UnitsEnum.UNIT_SECONDS));

            if (Show(MeasMode, Usage, DataResource.TriggerMode))
                ret.Add(new DataContainer("{TriggerMode}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(TraceNumber))));
            // In free-run mode the level and delay rows are still added, but with empty values;
            // other trigger modes give the level in percent and the delay in seconds.
            if (data.Setup.SweepSettings.TriggerMode(TraceNumber) == Instr_SpecWrapper.TriggerMode.SA_TRIGGER_MODE_FREE_RUN)
            {
                if (Show(MeasMode, Usage, DataResource.TriggerLevel))
                    ret.Add(new DataContainer("{TriggerLevel}", ""));
                if (Show(MeasMode, Usage, DataResource.TriggerDelay))
                    ret.Add(new DataContainer("{TriggerDelay}", ""));
            }
            else
            {
                if (Show(MeasMode, Usage, DataResource.TriggerLevel))
                    ret.Add(new DataContainer("{TriggerLevel}", data.Setup.SweepSettings.TriggerLevelPercent(TraceNumber), UnitsEnum.UNIT_PERCENT));
                if (Show(MeasMode, Usage, DataResource.TriggerDelay))
                    ret.Add(new DataContainer("{TriggerDelay}", data.Setup.SweepSettings.TriggerDelay(TraceNumber), UnitsEnum.UNIT_SECONDS));
            }

            if (Show(MeasMode, Usage, DataResource.TraceMode))
                ret.Add(new DataContainer("{TraceMode}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(TraceNumber))));
            if (Show(MeasMode, Usage, DataResource.TraceMath))
                ret.Add(new DataContainer("{TraceMath}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMathMode(TraceNumber))));
            if (Show(MeasMode, Usage, DataResource.TraceDetector))
                ret.Add(new DataContainer("{TraceDetector}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(TraceNumber))));

            if (Show(MeasMode, Usage, DataResource.Standard))
                ret.Add(new DataContainer("{Standard}", data.Setup.MeasurementSettings.CurrentStandardName()));

            // Shared by the limit-line blocks below. Each threshold block reads whatever line the
            // preceding name block fetched, so the two name blocks must stay ahead of their
            // threshold blocks.
            LimitLineSettingWrapper ll = null;
            if (Show(MeasMode, Usage, DataResource.LimitLine0))
            {
                ll = data.Setup.GetLimitLine(TraceNumber * 2);
                // An unnamed line gives an empty value; a named one gives "name (type)", using the
                // limit type's enum name.
                if (ll.GetLimitLineName() == "")
                    ret.Add(new DataContainer("{LimitLine1}", ""));
                else
                    ret.Add(new DataContainer("{LimitLine1}", string.Format("{0} ({1})", ll.GetLimitLineName(), ll.GetLimitType().ToString())));
            }
            if (Show(MeasMode, Usage, DataResource.LimitLine0Threshold))
            {
                // Only a line in threshold mode has a threshold value: its first Y point, in the
                // line's own Y unit. Every other mode gives an empty value.
                if (ll.GetLimitLineMode() != LimitLineModeEnum.SA_LIMIT_LINE_MODE_THRESHOLD)
                    ret.Add(new DataContainer("{LimitLine1Threshold}", ""));
                else
                    ret.Add(new DataContainer("{LimitLine1Threshold}", ll.GetY(0), ll.GetYUnit()));
            }
            if (Show(MeasMode, Usage, DataResource.LimitLine1))
            {
                // Overwrites ll with the second line, so the threshold block that follows reports
                // that line and not the first.
                ll = data.Setup.GetLimitLine(TraceNumber * 2 + 1);
                if (ll.GetLimitLineName() == "")
                    ret.Add(new DataContainer("{LimitLine2}", ""));
                else
                    ret.Add(new DataContainer("{LimitLine2}", string.Format("{0} ({1})", ll.GetLimitLineName(), ll.GetLimitType().ToString())));
            }
            if (Show(MeasMode, Usage, DataResource.LimitLine1Threshold))
            {
                if (ll.GetLimitLineMode() != LimitLineModeEnum.SA_LIMIT_LINE_MODE_THRESHOLD)
                    ret.Add(new DataContainer("{LimitLine2Threshold}", ""));
                else
                    ret.Add(new DataContainer("{LimitLine2Threshold}", ll.GetY(0), ll.GetYUnit()));
            }

            // The transducer rows hold the transducer names as returned, with no unit.
            if (Show(MeasMode, Usage, DataResource.PrimaryTransducer))
                ret.Add(new DataContainer("{PrimaryTransducer}", data.Setup.AmplitudeSettings.PrimaryTransducer.GetTransducerName()));
            if (Show(MeasMode, Usage, DataResource.SecondaryTransducer))
                    ret.Add(new DataContainer("{SecondaryTransducer}", data.Setup.AmplitudeSettings.SecondaryTransducer.GetTransducerName()));

            if (Show(MeasMode, Usage, DataResource.AMModDepthThreshold))
                    ret.Add(new DataContainer("{AMModDepthThres}", "--NOT IMPLEMENTED--"));
            if (Show(MeasMode, Usage, DataResource.SEMTxBandwidth))
                    ret.Add(new DataContainer("{SEMTxBandwidth}", "--NOT IMPLEMENTED--"));

            // The gate rows use the SP tables, so in the first three usages they are emitted in
            // every mode.
            if (Show(MeasMode, Usage, DataResource.GatedTrigger))
                if (data.Setup.SweepSettings.GatedTriggerEnabled(TraceNumber))
                    ret.Add(new DataContainer("{GatedTrigger}", "{On}"));
                else
                    ret.Add(new DataContainer("{GatedTrigger}", "{Off}"));
            if (Show(MeasMode, Usage, DataResource.GateMode))
                    ret.Add(new DataContainer("{GateMode}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.GateMode(TraceNumber))));
            if (Show(MeasMode, Usage, DataResource.GateDelay))
                    ret.Add(new DataContainer("{GateDelay}", data.Setup.SweepSettings.GateDelay(TraceNumber), UnitsEnum.UNIT_SECONDS));
            if (Show(MeasMode, Usage, DataResource.GateLength))
                    ret.Add(new DataContainer("{GateLength}", data.Setup.SweepSettings.GateLength(TraceNumber), UnitsEnum.UNIT_SECONDS));
            // Returns only the rows that passed Show, in check order; this may be an empty array
            // but never null.
            return ret.ToArray();
        }

        /// <summary>
        /// Adds rows specific to each measurement mode, then jumps with goto to the idle case. That
        /// case appends the shared limit-line and averaging rows, so every mode that returns ends
        /// with ResultLimitLine1, ResultLimitLine2 and AverageCount.
        /// </summary>
        public static DataContainer[] GetMeasurementResultData(ref SaDatasetWrapper data)
        {
            uint TraceNumber = data.Setup.TraceSettings.SelectedTrace();
            List<DataContainer> ret = new List<DataContainer>();
            switch (data.Setup.MeasurementSettings.MeasurementMode())
            {
            	case SaMeasModeEnum.SA_MEAS_MODE_IDLE:
            	case SaMeasModeEnum.SA_MEAS_MODE_ACLR:
                case SaMeasModeEnum.SA_MEAS_MODE_SPURIOUS_SCANNER:
                    string sLL;
                    // The enabled check uses LineSettings, while the pass/fail calculation uses
                    // the line from Setup.GetLimitLine at the same index. The result's ToString is
                    // wrapped in braces so it takes the same {key} form as the other labels.
                    if (data.Setup.LineSettings.LimitLine(TraceNumber * 2).IsEnabled())
                    {
                        sLL = "{" + System.SaCalcLimitLineResult.CalculateResult(data, data.Setup.GetLimitLine(TraceNumber * 2).GetLimitLine()).ToString() + "}";
                    }
                    else
                    {
                        sLL = "";
                    }
                    ret.Add(new DataContainer("{ResultLimitLine1}", sLL));
                    // The second line of the selected trace (index 2n+1) is evaluated the same
                    // way; when disabled, it gives an empty result rather than a missing row.
                    if (data.Setup.LineSettings.LimitLine(TraceNumber * 2 + 1).IsEnabled())
                    {
                        sLL = "{" + System.SaCalcLimitLineResult.CalculateResult(data, data.Setup.GetLimitLine(TraceNumber * 2 + 1).GetLimitLine()).ToString() + "}";
                    }
                    else
                    {
                        sLL = "";
                    }
                    ret.Add(new DataContainer("{ResultLimitLine2}", sLL));
                    string averageCount = "";
                    // The progress text appears only in average mode with more than one sweep
                    // configured. For example, 3 complete sweeps of 10 give "{Sweep} 3 {Of} 10";
                    // otherwise the row is empty.
                    if (data.Setup.TraceSettings.TraceMode(TraceNumber) == TraceModeEnum.SA_TRACE_MODE_AVERAGE)
                    {
                        if (data.Setup.SweepSettings.SweepCount(TraceNumber) > 1)
                        {
                            averageCount = "{Sweep} " + data.Trace[TraceNumber].GetNrOfCompleteSweeps() + " {Of} " + data.Setup.SweepSettings.SweepCount(TraceNumber);
                        }
                    }
                    ret.Add(new DataContainer("{AverageCount}", averageCount));
                    // This is the only normal exit; every mode-specific case below reaches it
                    // through goto.
                    return ret.ToArray();
                case SaMeasModeEnum.SA_MEAS_MODE_CP:
                    // Channel power is reported with the channel-power unit; the TDMA case below
                    // uses the same label and unit, but reads TDMAPower.
                    ret.Add(new DataContainer("{Power}", data.ChannelPower, UnitsEnum.UNIT_CHANNEL_POWER));
                    goto case SaMeasModeEnum.SA_MEAS_MODE_IDLE;
                case SaMeasModeEnum.SA_MEAS_MODE_TDMA:
                    ret.Add(new DataContainer("{Power}", data.TDMAPower, UnitsEnum.UNIT_CHANNEL_POWER));
                    goto case SaMeasModeEnum.SA_MEAS_MODE_IDLE;
                case SaMeasModeEnum.SA_MEAS_MODE_OBW:
                    // The occupied bandwidth comes from the dataset's OBW result, in hertz.
                    ret.Add(new DataContainer("{OBW}", data.OccupiedBandwidth.GetBandwidth(), UnitsEnum.UNIT_HERTZ));
                    goto case SaMeasModeEnum.SA_MEAS_MODE_IDLE;
                case SaMeasModeEnum.SA_MEAS_MODE_SEM:
                    ret.Add(new DataContainer("{TxPower}", "placeholder"));
                    ret.Add(new DataContainer("{SEMLimitResult}", "placeholder"));
                    goto case SaMeasModeEnum.SA_MEAS_MODE_IDLE;
                case SaMeasModeEnum.SA_MEAS_MODE_HARMDIST:
                    ret.Add(new DataContainer("{THDPercentage}", "placeholder"));
                    ret.Add(new DataContainer("{Power}", "placeholder"));
                    goto case SaMeasModeEnum.SA_MEAS_MODE_IDLE;
                case SaMeasModeEnum.SA_MEAS_MODE_AM_MOD_DEPTH:
                    ret.Add(new DataContainer("{AMModDepth}", "placeholder"));
                    goto case SaMeasModeEnum.SA_MEAS_MODE_IDLE;
                // Spectrogram and unknown share these two rows. Unknown still reaches this case,
                // because this method switches on the raw mode rather than calling ConvertMode.
                case SaMeasModeEnum.SA_MEAS_MODE_SPECTROGRAM:
                case SaMeasModeEnum.SA_MEAS_MODE_UNKNOWN:
                    ret.Add(new DataContainer("{TimeLine1} (0)", "placeholder"));
                    ret.Add(new DataContainer("{TimeLine2} (0)", "placeholder"));
                    goto case SaMeasModeEnum.SA_MEAS_MODE_IDLE;
                // These four modes throw instead of returning rows, so GetCSVData fails for them
                // as well.
                case SaMeasModeEnum.SA_MEAS_MODE_PVT:
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_POWER_VERSUS_TIME:
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_EMF:
                    throw new NotImplementedException();
                case SaMeasModeEnum.SA_MEAS_MODE_SCALAR_POWER_VERSUS_TIME:
                    throw new NotImplementedException();
            }
            // Reached only for mode values that match no case above.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the Y value at a fractional sample index by linear interpolation between the
        /// floor and ceiling samples. Callers pass indexes in the range 0 up to, but not including,
        /// NumberOfSamples.
        /// </summary>
        public static double GetYAtX(double sampleIndex, bool MemoryTrace, uint SeriesID, ref SaDatasetWrapper data, uint TraceNumber)
        {
            // For 10.25 the neighbours are samples 10 and 11; for a whole index both are equal,
            // and the sample is returned without interpolation.
            int SmpIndex1 = (int)Math.Floor(sampleIndex);
            int SmpIndex2 = (int)Math.Ceiling(sampleIndex);
            // The lower index is clamped at 0 and the upper one at the last sample. An index just
            // past the last sample therefore makes both neighbours equal and returns the last
            // sample.
            int UseIndex1 = (SmpIndex1 < 0 ? 0 : SmpIndex1);
            int UseIndex2 = (SmpIndex2 > Instr_SpecWrapper.NumberOfSamples - 1 ? Instr_SpecWrapper.NumberOfSamples - 1 : SmpIndex2);

            // When the dataset has a waterfall, it is read regardless of MemoryTrace, SeriesID and
            // TraceNumber.
            if (data.ContainsWaterfall)
            {
                double val1 = data.Waterfall.GetSample(UseIndex1);
                if (UseIndex1 == UseIndex2) return val1;
                double val2 = data.Waterfall.GetSample(UseIndex2);
                // For example, index 10.25 with samples -50 and -46 gives -50 + 4 × 0.25 = -49.
                return val1 + (val2 - val1) * (sampleIndex - UseIndex1);
            }
            else if (MemoryTrace)
            {
                double val1 = data.MemoryTrace[TraceNumber].GetYSeries(SeriesID)[UseIndex1];
                if (UseIndex1 == UseIndex2) return val1;
                double val2 = data.MemoryTrace[TraceNumber].GetYSeries(SeriesID)[UseIndex2];
                return val1 + (val2 - val1) * (sampleIndex - UseIndex1);
            }
            else
            {
                double val1 = data.Trace[TraceNumber].GetYSeries(SeriesID)[UseIndex1];
                if (UseIndex1 == UseIndex2) return val1;
                double val2 = data.Trace[TraceNumber].GetYSeries(SeriesID)[UseIndex2];
                return val1 + (val2 - val1) * (sampleIndex - UseIndex1);
            }
        }

        /// <summary>
        /// Public entry point with the short sweep labels; GetCSVData uses the CSV overload, which
        /// gives longer labels.
        /// </summary>
        public static DataContainer[] GetMarkerData(ref SaDatasetWrapper data)
        {
            return GetMarkerData(ref data, ListItemUsage.Sweep);
        }

        /// <summary>
        /// Emits rows for the n-dB-down bandwidth, the frequency counter and up to six markers.
        /// Each marker gives a position row and a value row. Marker 0 is the reference for delta
        /// markers and for the noise calculation on marker 1, so markers must be processed in index
        /// order.
        /// </summary>
        private static DataContainer[] GetMarkerData(ref SaDatasetWrapper data, ListItemUsage Usage)
        {
            uint TraceNumber = data.Setup.TraceSettings.SelectedTrace();
            List<DataContainer> ret = new List<DataContainer>();
            // The display amplitude unit in the interface enum decides the unit of each marker
            // value and which noise or delta unit is used.
            InstrumentViewInterface.UnitsEnum BuildDispUnit = EnumHelpers.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(TraceNumber));

            // Holds marker 0's raw trace value, in the trace's own unit, for the delta markers
            // that follow. It stays NaN if marker 0 is disabled or off the trace.
            double ref1 = double.NaN;
            InstrumentViewInterface.UnitsEnum amplitudeUnit;
            // Despite its name, this is the unit of the X axis: hertz for a frequency span and
            // seconds for zero span. It labels marker positions and the n-dB bandwidth.
            if (data.Setup.FrequencySettings.Span(TraceNumber) != 0)
            {
                amplitudeUnit = InstrumentViewInterface.UnitsEnum.UNIT_HERTZ;
            }
            else
            {
                amplitudeUnit = InstrumentViewInterface.UnitsEnum.UNIT_SECONDS;
            }

            // With a span, the X axis runs from the start to the stop frequency; in zero span, it
            // runs from 0 to the sweep time.
            double sweepStart;
            if (data.Setup.FrequencySettings.Span(TraceNumber) != 0)
            {
                sweepStart = data.Setup.FrequencySettings.Start(TraceNumber);
            }
            else
            {
                sweepStart = 0;
            }
            double sweepStop;
            if (data.Setup.FrequencySettings.Span(TraceNumber) != 0)
            {
                sweepStop = data.Setup.FrequencySettings.Stop(TraceNumber);
            }
            else
            {
                sweepStop = data.Setup.SweepSettings.SweepTime(TraceNumber);
            }

            double yMax;
            if (data.Setup.AmplitudeSettings.ScaleType(TraceNumber) == ScaleTypeEnum.SA_SCALE_TYPE_LOGARITHMIC)
            {
                double amplitudesUnitsPerCell = data.Setup.AmplitudeSettings.ScaleRange(TraceNumber) / 1.0 * (1.0 - data.Setup.AmplitudeSettings.ReferencePosition(TraceNumber));
                yMax = data.Setup.AmplitudeSettings.ReferenceLevel(TraceNumber) + amplitudesUnitsPerCell;
            }
            else
            {
                yMax = 100;
            }

            double yMin;
            if (data.Setup.AmplitudeSettings.ScaleType(TraceNumber) == ScaleTypeEnum.SA_SCALE_TYPE_LOGARITHMIC)
            {
                yMin = yMax - data.Setup.AmplitudeSettings.ScaleRange(TraceNumber);
            }
            else
            {
                yMin = 0;
            }

            // Only marker 0's n-dB-down state is checked, and the search starts from that marker's
            // position.
            if (data.Setup.MarkerSettings.MarkerNdbDownState(0))
            {
                SaFindNdbDownPos pos = new SaFindNdbDownPos();
                double markerFreq = data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(0);
                // Converts the marker frequency to the nearest sample index. A marker at the
                // middle of the span gives round((NumberOfSamples - 1) / 2).
                uint MarkerPos = (uint)Math.Round((markerFreq - sweepStart) * (Instr_SpecWrapper.NumberOfSamples - 1) / (sweepStop - sweepStart));
                uint index1, index2;
                bool found1, found2;
                pos.FindNdbDownPos(data, TraceNumber, MarkerPos, float.MaxValue, out index1, out found1, out index2, out found2);
                // A label row holding "<n> dB" and the {Bandwidth} text comes before the value row
                // that follows.
                ret.Add(new DataContainer(data.Setup.MarkerSettings.MarkerNdbDownValue(0).ToString() + " dB", "{Bandwidth}"));
                if (found1 && found2 == true)
                {
                    // Sample indexes map back to X values. Dividing by NumberOfSamples - 1.0 keeps
                    // this in floating point, since the indexes are uint.
                    double f_index1 = (sweepStop - sweepStart) * (index1 / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + sweepStart;
                    double f_index2 = (sweepStop - sweepStart) * (index2 / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + sweepStart;
                    // The width is the distance between the two edges. For example, edges 100
                    // samples apart equal (stop - start) × 100 / (NumberOfSamples - 1).
                    ret.Add(new DataContainer(data.Setup.MarkerSettings.MarkerNdbDownValue(0).ToString() + " dB", f_index2 - f_index1, amplitudeUnit));
                }
                else
                {
                    // If either edge was not found, the row is still added, with an empty value.
                    ret.Add(new DataContainer(data.Setup.MarkerSettings.MarkerNdbDownValue(0).ToString() + " dB", ""));
                }
            }
            string sTemp = "";
            // The counter gives two rows under the same label: a blank one, then the counted
            // frequency in hertz.
            if (data.Setup.MarkerSettings.FrequencyCountEnabled())
            {
                if (Usage == ListItemUsage.CSV)
                {
                    sTemp = "{FrequencyCount}";
                }
                else
                {
                    sTemp = "{FrequencyCount_Short}";
                }
                ret.Add(new DataContainer(sTemp, " "));
                ret.Add(new DataContainer(sTemp, data.Setup.MarkerSettings.FrequencyCountFrequency(), InstrumentViewInterface.UnitsEnum.UNIT_HERTZ));
            }
            // Marker slots 0 to 5 are checked; a disabled slot adds no rows.
            for (uint i = 0; i < 6; ++i)
            {
                bool found = true;
                if (data.Setup.MarkerSettings.MarkerEnabled(i))
                {
                    double val = double.NaN;
                    double x;
                    if (data.Setup.FrequencySettings.Span(TraceNumber) != 0)
                    {
                        // The marker's absolute position, as a frequency or, in zero span, a time;
                        // it becomes relative to marker 0 later for delta markers.
                        x = data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(i);
                    }
                    else
                    {
                        x = data.Setup.MarkerSettings.MarkerTimeAbsPosition(i);
                    }

                    // Maps the position onto the sample axis; positions outside the sweep leave
                    // val as NaN, which gives an empty value row.
                    double sampleIndex = (x - sweepStart) / (sweepStop - sweepStart) * (Instr_SpecWrapper.NumberOfSamples - 1);
                    if (sampleIndex >= 0 && sampleIndex < Instr_SpecWrapper.NumberOfSamples)
                    {
                        // Normal mode reads series 0 of the live trace. The math modes take the
                        // larger of the series 0 and series 1 differences, then add a screen
                        // offset.
                        switch (data.Setup.TraceSettings.TraceMathMode(TraceNumber))
                        {
                            case TraceMathModeEnum.SA_TRACEMATH_MODE_NORMAL:
                                val = GetYAtX(sampleIndex, false, 0, ref data, TraceNumber);
                                break;
                            case TraceMathModeEnum.SA_TRACEMATH_MODE_SUBTRACT:
                                // Live minus memory for each of the two series; the larger of the
                                // two differences is kept.
                                val = GetYAtX(sampleIndex, false, 0, ref data, TraceNumber)
                                    - GetYAtX(sampleIndex, true, 0, ref data, TraceNumber);
                                val = Math.Max(val, GetYAtX(sampleIndex, false, 1, ref data, TraceNumber)
                                    - GetYAtX(sampleIndex, true, 1, ref data, TraceNumber));
                                // Shifts the difference to the trace-math position on screen. For
                                // example, yMin -40, yMax 60 and position 50 add -40 + 100 × 0.5 =
                                // 10.
                                val += yMin + (yMax - yMin) * (data.Setup.TraceSettings.TraceMathPos(TraceNumber) / 100);
                                break;
                            case TraceMathModeEnum.SA_TRACEMATH_MODE_ADD:
                                // In this mode the difference is taken as memory minus live, the
                                // reverse of the subtract case.
                                val = GetYAtX(sampleIndex, true, 0, ref data, TraceNumber)
                                    - GetYAtX(sampleIndex, false, 0, ref data, TraceNumber);
                                val = Math.Max(val, GetYAtX(sampleIndex, true, 1, ref data, TraceNumber)
                                    - GetYAtX(sampleIndex, false, 1, ref data, TraceNumber));
                                val += yMin + (yMax - yMin) * (data.Setup.TraceSettings.TraceMathPos(TraceNumber) / 100);
                                break;
                            // Any other trace-math mode leaves val as NaN, so the value row is
                            // blank.
                            default:
                                break;
                        }
                    }

                    InstrumentViewInterface.UnitsEnum unitToUse;
                    // Fixed markers use the absolute label; every other marker type takes the
                    // delta branch below.
                    if (data.Setup.MarkerSettings.MarkerType(i) == Instr_GenWrapper.MarkerType.SA_MARKER_TYPE_FIXED)
                    {
                        if (Usage == ListItemUsage.CSV)
                        {
                            sTemp = "{Marker} ";
                        }
                        else
                        {
                            sTemp = "{Marker_Short}";
                        }
                        unitToUse = BuildDispUnit;
                        // With trace math active and a log display unit, the value is a difference
                        // and is labelled in dB. Linear and volt units keep the display unit.
                        if (data.Setup.TraceSettings.TraceMathMode(TraceNumber) != TraceMathModeEnum.SA_TRACEMATH_MODE_NORMAL
                            && (
                            BuildDispUnit != InstrumentViewInterface.UnitsEnum.UNIT_LINEAR
                            && BuildDispUnit != InstrumentViewInterface.UnitsEnum.UNIT_VOLT
                            ))
                        {
                            unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_DB;
                        }
                    }
                    else
                    {
                        if (Usage == ListItemUsage.CSV)
                        {
                            sTemp = "{DeltaMarker} ";
                        }
                        else
                        {
                            sTemp = "{DeltaMarker_Short}";
                        }
                        // Delta positions are measured from marker 0. This subtracts marker 0's
                        // position even when marker 0 itself is disabled.
                        if (data.Setup.FrequencySettings.Span(TraceNumber) != 0)
                        {
                            x -= data.Setup.MarkerSettings.MarkerFrequencyAbsPosition(0);
                        }
                        else
                        {
                            x -= data.Setup.MarkerSettings.MarkerTimeAbsPosition(0);
                        }
                        // Delta values keep linear, volt and watt units; every other display unit
                        // becomes dB.
                        switch (BuildDispUnit)
                        {
                            case InstrumentViewInterface.UnitsEnum.UNIT_LINEAR:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_LINEAR;
                                break;
                            case InstrumentViewInterface.UnitsEnum.UNIT_VOLT:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_VOLT;
                                break;
                            case InstrumentViewInterface.UnitsEnum.UNIT_WATT_RMS:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_WATT_RMS;
                                break;
                            case InstrumentViewInterface.UnitsEnum.UNIT_WATT_PEP:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_WATT_PEP;
                                break;
                            default:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_DB;
                                break;
                        }
                    }

                    // Appends the 1-based marker number: "{Marker} 3" on the CSV path, but
                    // "{Marker_Short}3" without a space on the sweep path.
                    sTemp += (i + 1).ToString();

                    // The converter turns values from the trace's own unit into the display unit,
                    // using the RF impedance and the reference level. Values are converted only
                    // when the trace unit differs from the chosen output unit.
                    UnitsEnum SignalingUnit = data.Trace[TraceNumber].YSeriesUnit(0);
                    UnitsEnum ScaleUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(TraceNumber)));
                    LevelConverterWrapper conv = new LevelConverterWrapper(
                        SignalingUnit,
                        ScaleUnit,
                        data.Setup.AmplitudeSettings.RfImpedance(),
                        data.Setup.AmplitudeSettings.ReferenceLevel(TraceNumber));

                    // Stored before any conversion or noise calculation, so ref1 is always marker
                    // 0's raw trace value in the trace unit.
                    if (i == 0)
                    {
                        ref1 = val;
                    }

                    bool noiseHandled = false;
                    // Marker 0 shows noise density only when marker 1 is not an enabled delta
                    // marker. Otherwise, marker 0 keeps its ordinary value and marker 1 shows the
                    // noise ratio instead.
                    if (i == 0 && data.Setup.MarkerSettings.MarkerNoiseState(i))
                    {
                        if (!data.Setup.MarkerSettings.MarkerEnabled(1)
                            || data.Setup.MarkerSettings.MarkerType(1) != Instr_GenWrapper.MarkerType.SA_MARKER_TYPE_DELTA)
                        {
                            // Noise Delta
                            val = System.SaCalcNoise.CalcNoise(data, TraceNumber, data.Setup.MarkerSettings.MarkerPosition(i), ref found);
                            if (!found)
                                val = 0;
                            if (SignalingUnit != EnumHelpers.IfaceUnitToNative(unitToUse))
                                val = conv.Convert(val);
                            // The noise result gets the noise-delta variant of the display unit;
                            // any unit not listed falls back to the dB variant.
                            switch (BuildDispUnit)
                            {
                                case InstrumentViewInterface.UnitsEnum.UNIT_DBM:
                                    unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_DELTA_DBM;
                                    break;
                                case InstrumentViewInterface.UnitsEnum.UNIT_DBUV:
                                    unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_DELTA_DBUV;
                                    break;
                                case InstrumentViewInterface.UnitsEnum.UNIT_DBMV:
                                    unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_DELTA_DBMV;
                                    break;
                                case InstrumentViewInterface.UnitsEnum.UNIT_LINEAR:
                                    unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_DELTA_LINEAR;
                                    break;
                                case InstrumentViewInterface.UnitsEnum.UNIT_VOLT:
                                    unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_DELTA_VOLT;
                                    break;
                                default:
                                    unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_DELTA_DB;
                                    break;
                            }
                            noiseHandled = true;
                        }
                    }
                    // Marker 1's noise value is reported relative to marker 0.
                    if (i == 1 && data.Setup.MarkerSettings.MarkerNoiseState(i))
                    {
                        double noise0;
                        // For linear, volt and watt units the reference is marker 0's own noise
                        // value, converted if found. Other units use marker 0's converted raw
                        // value from ref1.
                        switch (BuildDispUnit)
                        {
                            case InstrumentViewInterface.UnitsEnum.UNIT_LINEAR:
                            case InstrumentViewInterface.UnitsEnum.UNIT_VOLT:
                            case InstrumentViewInterface.UnitsEnum.UNIT_WATT_RMS:
                            case InstrumentViewInterface.UnitsEnum.UNIT_WATT_PEP:
                                noise0 = System.SaCalcNoise.CalcNoise(data, TraceNumber, data.Setup.MarkerSettings.MarkerPosition(0), ref found);
                                if (found)
                                    noise0 = conv.Convert(noise0);
                                break;
                            default:
                                noise0 = conv.Convert(ref1);
                                break;
                        }
                        // Marker 1's noise is computed only if the reference step succeeded. val
                        // becomes the converted noise minus noise0; otherwise found ends false and
                        // the row is blank.
                        if (found)
                        {
                            val = System.SaCalcNoise.CalcNoise(data, TraceNumber, data.Setup.MarkerSettings.MarkerPosition(i), ref found);
                            if (found)
                            {
                                val = conv.Convert(val);
                                val = val - noise0;
                            }
                        }
                        // Sets the unit to the noise-ratio variant: linear and volt keep their own
                        // variant, and every other unit uses the dBm one.
                        switch (BuildDispUnit)
                        {
                            case InstrumentViewInterface.UnitsEnum.UNIT_LINEAR:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_RATIO_LINEAR_TO;
                                break;
                            case InstrumentViewInterface.UnitsEnum.UNIT_VOLT:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_RATIO_VOLT_TO;
                                break;
                            default:
                                unitToUse = InstrumentViewInterface.UnitsEnum.UNIT_NOISE_RATIO_DBM_TO;
                                break;
                        }
                        noiseHandled = true;
                    }

                    // Normal markers convert their trace value here, but noise markers have
                    // already set their value and unit above.
                    if (!noiseHandled)
                    {
                        if (SignalingUnit != EnumHelpers.IfaceUnitToNative(unitToUse))
                        {
                            val = conv.Convert(val);
                        }
                        if (data.Setup.MarkerSettings.MarkerType(i) == Instr_GenWrapper.MarkerType.SA_MARKER_TYPE_DELTA)
                        {
                            // A delta needs both values: NaN in either gives NaN. Otherwise ref1
                            // is converted the same way as val before subtracting; for example,
                            // -42 minus -30 in the display unit gives -12 dB.
                            if (double.IsNaN(val) || double.IsNaN(ref1))
                                val = double.NaN; 
                            else if (SignalingUnit != EnumHelpers.IfaceUnitToNative(unitToUse))
                                val -= conv.Convert(ref1);
                            else
                                val -= ref1;
                        }
                    }

                    // The position row always comes first, in hertz or seconds. In zero span, x is
                    // a time even though the n-dB code above treats positions as frequencies.
                    ret.Add(new DataContainer(sTemp, x, amplitudeUnit));
                    // A NaN value or a failed noise search still adds the value row, but with an
                    // empty value, so each enabled marker always gives two rows.
                    if (!double.IsNaN(val) && found == true)
                    {
                        ret.Add(new DataContainer(sTemp + " {Value}", val, unitToUse));
                    }
                    else
                    {
                        ret.Add(new DataContainer(sTemp + " {Value}", ""));
                    }
                }
            }

            // The rows come out in order: n-dB rows, then counter rows, then pairs for each
            // enabled marker in slot order.
            return ret.ToArray();
        }

        /// <summary>
        /// Builds the two header rows for the sweep view. The fourth DataContainer argument is a
        /// flag, set from indicator methods or from whether a setting is not automatic.
        /// </summary>
        public static DataContainer[][] GetHeaderData(ref SaDatasetWrapper data)
        {
            // The header always describes trace 0, not the selected trace.
            uint TraceNumber = 0;
            DataResource.DIM MeasMode = ConvertMode(data.Setup.MeasurementSettings.MeasurementMode());
            const ListItemUsage Usage = ListItemUsage.SweepHeader;
            // Index 0 is the first header row (level, attenuation, RBW, VBW and the display line);
            // index 1 is the second (sweep time, trace mode, trigger, detector).
            List<DataContainer>[] ret = new List<DataContainer>[2];
            ret[0] = new List<DataContainer>();
            ret[1] = new List<DataContainer>();

            // RefLevel, RFAttenuator, TraceMode, TriggerMode and TraceDetector are Always in every
            // column, so they appear in every mode ConvertMode accepts.
            if (Show(MeasMode, Usage, DataResource.RefLevel))
                ret[0].Add(new DataContainer("{RefLevel}", data.Setup.AmplitudeSettings.ReferenceLevel(TraceNumber), UnitsEnum.UNIT_DBM, data.Setup.AmplitudeSettings.RefLevelIndicator(TraceNumber)));
            if (Show(MeasMode, Usage, DataResource.RFAttenuator))
                ret[0].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(TraceNumber), UnitsEnum.UNIT_DB, data.Setup.AmplitudeSettings.RfAttenuationIndicator(TraceNumber)));
            // The flag is set when RBW is not automatic; VBW and SWT below use their own auto
            // settings the same way.
            if (Show(MeasMode, Usage, DataResource.RBW))
                ret[0].Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(TraceNumber), UnitsEnum.UNIT_HERTZ, !data.Setup.BandwidthSettings.AutoRbw(TraceNumber)));
            if (Show(MeasMode, Usage, DataResource.VBW))
                ret[0].Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(TraceNumber), UnitsEnum.UNIT_HERTZ, !data.Setup.BandwidthSettings.AutoVbw(TraceNumber)));

            if (Show(MeasMode, Usage, DataResource.SWT))
                ret[1].Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(TraceNumber), UnitsEnum.UNIT_SECONDS, !data.Setup.SweepSettings.AutoSweepTime(TraceNumber)));

            if (Show(MeasMode, Usage, DataResource.TraceMode))
                ret[1].Add(new DataContainer("{TraceMode}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(TraceNumber))));

            if (Show(MeasMode, Usage, DataResource.TriggerMode))
                ret[1].Add(new DataContainer("{TriggerMode}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.SweepSettings.TriggerMode(TraceNumber))));

            // The detector flag is set for any detector other than normal.
            if (Show(MeasMode, Usage, DataResource.TraceDetector))
                ret[1].Add(new DataContainer("{TraceDetector}", DataHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(TraceNumber)), (data.Setup.TraceSettings.TraceDetector(TraceNumber) != TraceDetectorEnum.SA_TRACE_DET_NORMAL)));

            // The display line is added only when it is switched on for trace 0, and it is always
            // the last entry of the first row.
            if (data.Setup.LineSettings.DisplayLineState(TraceNumber))
            {
                UnitsEnum SignalingUnit = data.Trace[TraceNumber].YSeriesUnit(0);
                UnitsEnum DisplayUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(TraceNumber)));
                UnitsEnum BuildDispUnit = DisplayUnit;
                // On a linear scale the line is expressed in percent. The converter also receives
                // the real display unit as its last argument.
                if (data.Setup.AmplitudeSettings.ScaleType(TraceNumber) == ScaleTypeEnum.SA_SCALE_TYPE_LINEAR)
                {
                    BuildDispUnit = UnitsEnum.UNIT_PERCENT;
                }
                LevelConverterWrapper conv = new LevelConverterWrapper(
                    SignalingUnit,
                    BuildDispUnit,
                    data.Setup.AmplitudeSettings.RfImpedance(),
                    data.Setup.AmplitudeSettings.ReferenceLevel(TraceNumber),
                    DisplayUnit);
                // The stored line position is converted from the trace unit into the chosen header
                // unit before it is shown.
                ret[0].Add(new DataContainer("{DisplayLine}", conv.Convert(data.Setup.LineSettings.DisplayLinePosition(TraceNumber)), BuildDispUnit));
            }

            // Both rows are returned as arrays; either one can be empty, but the outer array
            // always has two entries.
            return new DataContainer[][] { ret[0].ToArray(), ret[1].ToArray()};
        }

        public static DataContainer[] GetFooterData(ref SaDatasetWrapper data)
        {
            // Returns null, not an empty array, so callers must check for null before using the
            // result.
            return null;
        }
    }
}
