/*
 * Turns a power-meter dataset wrapper into the items the view displays and exports: header rows, a
 * flat list of setup items, limit-line results, a CSV row that joins the setup and result lists,
 * and a gauge snapshot. Whether a setup or header item appears is decided per item by a table of
 * DIM masks. The mask is picked by list usage, and Show tests it against the single DIM bit that
 * ConvertMode derives from the current display mode. Each public method reads the wrapper's setup
 * and measurement at call time and keeps nothing between calls. Limit lines come in pairs per
 * trace, at indices 2·trace and 2·trace+1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using InstrumentViewInterface;
using NorviRio.Generic.Data;
using InstrumentViewInterface.Data;
using InstrumentViewInterface.Data.PowerMeter;
using NorviRio.Helpers;
using System.Diagnostics;

namespace NorviRio.PowerMeter.Data
{
    /// <summary>
    /// Static, with no state apart from the read-only visibility tables below.
    /// </summary>
    internal static class DataResource
    {
        /// <summary>
        /// Each display mode owns one bit, so a mask can name one mode, several OR-ed together, or
        /// none. Never (0) matches no mode and Always (all bits set) matches every mode.
        /// </summary>
        [Flags]
        private enum DIM : uint
        {
            Unknown = 1,
            Single = 2,
            Directional = 4,
            ChannelPower = 8,
            PulseNumeric = 16,
            PulseTrace = 32,
            Never = 0,
            Always = UInt32.MaxValue,
        }

        /// <summary>
        /// Show indexes these arrays by the integer value of a ListItemUsage, so each array needs
        /// an entry for every usage value passed in; all of them have four. The pulse items carry
        /// only the PulseTrace bit, so they can match only when ConvertMode returns PulseTrace.
        /// </summary>
        private static readonly DIM[]
            Name = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            Date = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            Time = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            GPSLatitude = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            GPSLongitude = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            Instrument = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            FirmwareVersion = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            InstrumentMode = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            Model = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always },
            Uplink = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            Downlink = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            Channel = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            Frequency = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            RefLevel = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always },
            RefOffset = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always },
            CBW = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always },
            RFAttenuation = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Always },
            RFAttenuator = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Always },
            MeasurementTime = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            PreAmplifier = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Never },
            Power = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            LimitLine0 = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            LimitLine1 = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            LimitLine0Threshold = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            LimitLine1Threshold = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never },
            PulseWidth = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            PulsePeriod = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            PulseSep = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            RiseTime = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            FallTime = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            DutyCycle = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            StartTime = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            StopTime = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            PulseTop = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            PulseBase = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            TrcAvg = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            TrcPeak = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            TrcMin = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            PosOvsht = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace },
            NegOvsht = new DIM[] { DIM.Never, DIM.Never, DIM.Never, DIM.PulseTrace };


        /// <summary>
        /// True when the mask picked by Usage shares a bit with Mode. Example: PulseWidth's last
        /// entry is PulseTrace (32); with Mode PulseTrace, 32 &amp; 32 = 32 and the item shows;
        /// with Mode Single, 2 &amp; 32 = 0 and it is hidden. An Always entry (0xFFFFFFFF) passes
        /// for any mode. A usage value beyond the array length throws IndexOutOfRangeException.
        /// </summary>
        private static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem)
        {
            return (((UInt32)ListItem[(int)Usage] & (UInt32)Mode) > 0);
        }

        /// <summary>
        /// Maps each handled display mode to its DIM bit, and the Power mode uses the Unknown bit.
        /// Any other value throws, so an unhandled display mode makes every public method except
        /// GetGaugeData fail.
        /// </summary>
        private static DIM ConvertMode(ManagedPmDisplayMode displayMode)
        {
            switch (displayMode)
            {
                case ManagedPmDisplayMode.Power:
                    return DIM.Unknown;
                case ManagedPmDisplayMode.Single:
                    return DIM.Single;
                case ManagedPmDisplayMode.Directional:
                    return DIM.Directional;
                case ManagedPmDisplayMode.SingleChannel:
                    return DIM.ChannelPower;
                case ManagedPmDisplayMode.PulsePowerNumeric:
                    return DIM.PulseNumeric;
                case ManagedPmDisplayMode.PulseLine:
                    return DIM.PulseTrace;
            }

            throw new ArgumentOutOfRangeException("displayMode");
        }


        /// <summary>
        /// Builds the header rows for the SweepHeader usage. There are two rows normally and five
        /// in PulseLine mode, where rows 2 to 4 carry pulse parameters in the units the pulse data
        /// reports. Attenuation and bandwidth are read from trace 0 here, whereas the setup list
        /// reads the selected trace.
        /// </summary>
        public static DataContainer[][] GetHeaderData(ref PmDatasetWrapper data)
        {
            uint IndexTrace = 0;

            ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
            DIM Mode = ConvertMode(displayMode);

            ListItemUsage
                Usage = ListItemUsage.SweepHeader;

            int Rows = (displayMode == ManagedPmDisplayMode.PulseLine ? 5 : 2);

            List<DataContainer>[] Row = new List<DataContainer>[Rows];
            Row[0] = new List<DataContainer>();
            Row[1] = new List<DataContainer>();
            if (displayMode == ManagedPmDisplayMode.PulseLine)
            {
                Row[2] = new List<DataContainer>();
                Row[3] = new List<DataContainer>();
                Row[4] = new List<DataContainer>();
            }

            // Row 0 holds the reference level and offset, and row 1 holds attenuation and channel
            // bandwidth, each added only if its mask for this usage matches the mode.
            if (Show(Mode, Usage, RefLevel))
            {
                Row[0].Add(new DataContainer("{RefLevel}", data.Setup.Reference(), UnitsEnum.dBm));
            }
            if (Show(Mode, Usage, RefOffset))
            {
                Row[0].Add(new DataContainer("{RefOffset}", data.Setup.RefOffset(), UnitsEnum.dB));
            }

            if (Show(Mode, Usage, RFAttenuator))
                Row[1].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(IndexTrace), UnitsEnum.dB));

            if (Show(Mode, Usage, CBW))
                Row[1].Add(new DataContainer("{CBW}", data.Setup.MeasurementSettings.ChannelBandwidth(IndexTrace), UnitsEnum.MHz));


            // Rows 2 to 4 are allocated only in PulseLine mode. The items written to them are
            // gated by the PulseTrace bit, which only PulseLine produces, so these writes never
            // reach an unallocated row.
            if (Show(Mode, Usage, PulseWidth))
                Row[2].Add(new DataContainer("{PulseWidth}", data.PulseParams.GetPulseWidth(), data.PulseParams.GetPulseWidthUnit()));

            if (Show(Mode, Usage, PulsePeriod))
                Row[2].Add(new DataContainer("{PulsePeriod}", data.PulseParams.GetPulsePeriod(), data.PulseParams.GetPulsePeriodUnit()));

            if (Show(Mode, Usage, PulseSep))
                Row[2].Add(new DataContainer("{PulseSep}", data.PulseParams.GetPulseSeparation(), data.PulseParams.GetPulseSeparationUnit()));

            if (Show(Mode, Usage, RiseTime))
                Row[2].Add(new DataContainer("{RiseTime}", data.PulseParams.GetRiseTime(), data.PulseParams.GetRiseTimeUnit()));

            if (Show(Mode, Usage, FallTime))
                Row[2].Add(new DataContainer("{FallTime}", data.PulseParams.GetFallTime(), data.PulseParams.GetFallTimeUnit()));


            if (Show(Mode, Usage, DutyCycle))
                Row[3].Add(new DataContainer("{DutyCycle}", data.PulseParams.GetDutyCycle(), data.PulseParams.GetDutyCycleUnit()));

            if (Show(Mode, Usage, StartTime))
                Row[3].Add(new DataContainer("{StartTime}", data.PulseParams.GetStartTime(), data.PulseParams.GetStartTimeUnit()));

            if (Show(Mode, Usage, StopTime))
                Row[3].Add(new DataContainer("{StopTime}", data.PulseParams.GetStopTime(), data.PulseParams.GetStopTimeUnit()));

            if (Show(Mode, Usage, PulseTop))
                Row[3].Add(new DataContainer("{PulseTop}", data.PulseParams.GetPulseTop(), data.PulseParams.GetPulseTopUnit()));

            if (Show(Mode, Usage, PulseBase))
                Row[3].Add(new DataContainer("{PulseBase}", data.PulseParams.GetPulseBase(), data.PulseParams.GetPulseBaseUnit()));


            // Row 4 collects the trace statistics and overshoot values.
            if (Show(Mode, Usage, TrcAvg))
                Row[4].Add(new DataContainer("{TrcAvg}", data.PulseParams.GetTrcAvg(), data.PulseParams.GetTrcAvgUnit()));

            if (Show(Mode, Usage, TrcPeak))
                Row[4].Add(new DataContainer("{TrcPeak}", data.PulseParams.GetTrcPeak(), data.PulseParams.GetTrcPeakUnit()));

            if (Show(Mode, Usage, TrcMin))
                Row[4].Add(new DataContainer("{TrcMin}", data.PulseParams.GetTrcMin(), data.PulseParams.GetTrcMinUnit()));

            if (Show(Mode, Usage, PosOvsht))
                Row[4].Add(new DataContainer("{PosOvsht}", data.PulseParams.GetPosOvsht(), data.PulseParams.GetPosOvshtUnit()));

            if (Show(Mode, Usage, NegOvsht))
                Row[4].Add(new DataContainer("{NegOvsht}", data.PulseParams.GetNegOvsht(), data.PulseParams.GetNegOvshtUnit()));


            // A row with no shown items becomes null rather than an empty array, so callers must
            // check each row. Outside PulseLine the array has only two rows.
            DataContainer[][] Header = new DataContainer[Rows][];

            Header[0] = (Row[0].Count > 0 ? Row[0].ToArray() : null);
            Header[1] = (Row[1].Count > 0 ? Row[1].ToArray() : null);

            if (displayMode == ManagedPmDisplayMode.PulseLine)
            {
                Header[2] = (Row[2].Count > 0 ? Row[2].ToArray() : null);
                Header[3] = (Row[3].Count > 0 ? Row[3].ToArray() : null);
                Header[4] = (Row[4].Count > 0 ? Row[4].ToArray() : null);
            }
        
            return Header;
        }


        /// <summary>
        /// Lists the Sweep-usage setup items in a fixed order: identity, date and time, instrument,
        /// channel tables, frequency, levels, attenuation, pre-amplifier, measurement time,
        /// bandwidth, then the two limit lines of the selected trace. Each item is a label/value
        /// pair whose label is a braced term.
        /// </summary>
        public static DataContainer[] GetMeasurementSetupData(ref PmDatasetWrapper data)
        {
            uint Trace = data.Setup.TraceSettings.SelectedTrace();

            ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
            DIM Mode = ConvertMode(displayMode);

            ListItemUsage
                Usage = ListItemUsage.Sweep;

            List<DataContainer>
                Data = new List<DataContainer>();

            #region Headers

            // The DateTime constructor throws ArgumentOutOfRangeException if the dataset's fields
            // form no valid date or time, for example month 0 or 31 April, and this method then
            // fails.
            DateTime
                MeasurementDate = new DateTime(
                    (int)data.GetYear(), (int)data.GetMonth(), (int)data.GetDay(),
                    (int)data.GetHour(), (int)data.GetMinute(), (int)data.GetSecond()
                );
            // Both channel table names are read even when their items are hidden. The channel
            // label is the uplink term only when the uplink table is selected; any other selection
            // gives the downlink term.
            string
                UplinkName = data.Setup.FrequencySettings.ChannelTable(0).GetTableName(),
                DownlinkName = data.Setup.FrequencySettings.ChannelTable(1).GetTableName(),
                ChannelTerm = (data.Setup.FrequencySettings.SelectedChannelTableIndex() == Instr_SpecWrapper.ChannelTableIndex.Uplink) ? "{ChannelUplink}" : "{ChannelDownlink}",
                ChannelValue = "";
            uint
                ChannelNr = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
            // ChannelValue stays empty unless the selected table accepts the channel number. For
            // example, band name B and channel 12 give "B Ch: 12", with the number formatted
            // invariantly.
            if (data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((int)ChannelNr))
            {
                ChannelValue = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((int)ChannelNr);
                ChannelValue += " Ch: " + ChannelNr.ToString(CultureInfo.InvariantCulture);
            }

            // The name reads "Sweep" in PulseLine mode and "Reading" otherwise.
            if (Show(Mode, Usage, Name))
                Data.Add(new DataContainer("{Name}", (displayMode == ManagedPmDisplayMode.PulseLine ? "Sweep" : "Reading")));

            // Date and time use the current culture's short-date and long-time formats, so the
            // text varies with the machine's culture.
            if (Show(Mode, Usage, Date))
                Data.Add(new DataContainer("{Date}", MeasurementDate.ToShortDateString()));

            if (Show(Mode, Usage, Time))
                Data.Add(new DataContainer("{Time}", MeasurementDate.ToLongTimeString()));


            if (Show(Mode, Usage, Instrument))
                Data.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));

            if (Show(Mode, Usage, FirmwareVersion))
                Data.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));

            if (Show(Mode, Usage, InstrumentMode))
                Data.Add(new DataContainer("{InstrumentMode}", data.GetApplicationType().PrivateEnumToTranslatableEnum()));

            if (Show(Mode, Usage, Model))
            {
                Data.Add(new DataContainer("{Model}", data.Setup.DisplayMode().PrivateEnumToTranslatableEnum()));
            }

            if (Show(Mode, Usage, Uplink))
                Data.Add(new DataContainer("{Uplink}", UplinkName));

            if (Show(Mode, Usage, Downlink))
                Data.Add(new DataContainer("{Downlink}", DownlinkName));

            if (Show(Mode, Usage, Channel))
                Data.Add(new DataContainer(ChannelTerm, ChannelValue));

            if (Show(Mode, Usage, Frequency))
                Data.Add(new DataContainer("{Frequency}", data.Setup.Frequency(), UnitsEnum.MHz));

            if (Show(Mode, Usage, RefLevel))
            {
                Data.Add(new DataContainer("{RefLevel}", data.Setup.Reference(), UnitsEnum.dBm));
            }

            if (Show(Mode, Usage, RefOffset))
            {
                Data.Add(new DataContainer("{RefOffset}", data.Setup.RefOffset(), UnitsEnum.dB));
            }

            if (Show(Mode, Usage, RFAttenuation))
                Data.Add(new DataContainer("{RFAttenuation}", data.Setup.AmplitudeSettings.AutoRfAttenuationMode(Trace).PrivateEnumToTranslatableEnum()));

            if (Show(Mode, Usage, RFAttenuator))
                Data.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(Trace), UnitsEnum.dB));

            // The pre-amplifier state is reported as the braced On or Off term rather than as a
            // boolean.
            if (Show(Mode, Usage, PreAmplifier))
            {
                if (data.Setup.AmplitudeSettings.PreAmplifierEnabled(Trace))
                {
                    Data.Add(new DataContainer("{PreAmplifier}", "{On}"));
                }
                else
                {
                    Data.Add(new DataContainer("{PreAmplifier}", "{Off}"));
                }
            }

            if (Show(Mode, Usage, MeasurementTime))
                Data.Add(new DataContainer("{MeasurementTime}", data.Setup.MeasurementTime().PrivateEnumToTranslatableEnum()));

            if (Show(Mode, Usage, CBW))
                Data.Add(new DataContainer("{CBW}", data.Setup.MeasurementSettings.ChannelBandwidth(Trace), UnitsEnum.MHz));

            LimitLineSettingWrapper line = null;
            line = data.Setup.LineSettings.LimitLine(Trace * 2);
            if (line.IsEnabled())
            {
                if (Show(Mode, Usage, LimitLine0))
                    Data.Add(new DataContainer("{LimitLine1}", line.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", line.GetLimitLineName(), line.GetLimitType().ToString())));

                // A threshold is listed only for a SingleMargin line, as its first Y value in the
                // line's own unit.
                if (Show(Mode, Usage, LimitLine0Threshold))
                    if (line.GetLimitLineMode() == LimitLineModeEnum.SingleMargin)
                        Data.Add(new DataContainer("{LimitLine1Threshold}", line.GetY(0), line.GetYUnit()));
            }

            line = data.Setup.LineSettings.LimitLine(Trace * 2 + 1);
            if (line.IsEnabled())
            {
                if (Show(Mode, Usage, LimitLine1))
                    Data.Add(new DataContainer("{LimitLine2}", line.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", line.GetLimitLineName(), line.GetLimitType().ToString())));

                if (Show(Mode, Usage, LimitLine1Threshold))
                    if (line.GetLimitLineMode() == LimitLineModeEnum.SingleMargin)
                        Data.Add(new DataContainer("{LimitLine2Threshold}", line.GetY(0), line.GetYUnit()));
            }

            #endregion


            return Data.ToArray();
        }

        /// <summary>
        /// Produces the forwarded power and the limit result for both limit lines of the selected
        /// trace, but only in Forward measurement mode; any other mode returns an empty array.
        /// </summary>
        public static DataContainer[] GetMeasurementResultData(ref PmDatasetWrapper data)
        {
            uint Trace = data.Setup.TraceSettings.SelectedTrace();

            ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
            DIM Mode = ConvertMode(displayMode);

            ListItemUsage
                Usage = ListItemUsage.Sweep;

            List<DataContainer>
                Data = new List<DataContainer>();


            if (data.Setup.MeasMode() == ManagedPmMeasMode.Forward)
            {
                #region Power

                if (Show(Mode, Usage, Power) && data.Setup.MeasMode() == ManagedPmMeasMode.Forward)
                {
                    Data.Add(new DataContainer("{Power}", data.Measurement.GetForwardedPower(), data.Measurement.GetPowerUnit()));
                }

                string
                        Result;

                LimitLineSettingWrapper line = null;
                line = data.Setup.LineSettings.LimitLine(Trace * 2);

                // Both result entries are added even when a line is disabled or not SingleMargin,
                // in which case the value is empty, so in Forward mode both result labels are
                // always present.
                Result = "";
                if (line.IsEnabled() && line.GetLimitLineMode() == LimitLineModeEnum.SingleMargin)
                {
                    Result = GetThresholdResult(data.Measurement.GetForwardedPower(), line.GetLimitLine()).PrivateEnumToTranslatableEnum();
                }
                Data.Add(new DataContainer("{ResultLimitLine1}", Result));

                line = data.Setup.LineSettings.LimitLine(Trace * 2 + 1);
                Result = "";
                if (line.IsEnabled() && line.GetLimitLineMode() == LimitLineModeEnum.SingleMargin)
                {
                    Result = GetThresholdResult(data.Measurement.GetForwardedPower(), line.GetLimitLine()).PrivateEnumToTranslatableEnum();
                }
                Data.Add(new DataContainer("{ResultLimitLine2}", Result));

                #endregion
            }

            return Data.ToArray();
        }


        /// <summary>
        /// Compares power with the line's first Y value. An upper line counts as exceeded only when
        /// power is strictly above it, and a lower line only when power is strictly below it, so
        /// equality is within limit. For example, with an upper limit of -10, a power of -8 exceeds
        /// it and -10 is within. Any other limit type yields LowerUnpredictable.
        /// </summary>
        private static ResultEnum GetThresholdResult(double power, LimitLineWrapper line)
        {
            switch (line.GetLimitType())
            {
                case LimitTypeEnum.Upper:
                    if (power > line.GetY(0))
                        return ResultEnum.LimitExceeded;
                    break;
                case LimitTypeEnum.Lower:
                    if (power < line.GetY(0))
                        return ResultEnum.LimitExceeded;
                    break;
                default:
                    return ResultEnum.LowerUnpredictable;
            }

            return ResultEnum.WithinLimit;
        }


        /// <summary>
        /// Joins the setup items, followed by the result items, into one array. Each part comes
        /// from its own call, so the wrapper is read twice and an unhandled display mode throws
        /// here too.
        /// </summary>
        public static iDataContainer[] GetCSVData(ref PmDatasetWrapper data)
        {
            iDataContainer[]
                Setup = GetMeasurementSetupData(ref data),
                Results = GetMeasurementResultData(ref data);
            iDataContainer[]
                All = new iDataContainer[Setup.Length + Results.Length];

            Setup.CopyTo(All, 0);
            Results.CopyTo(All, Setup.Length);

            return All;
        }

        /// <summary>
        /// Fills a gauge snapshot from the selected trace's limit-line pair without consulting the
        /// display mode. The lower slot takes the first line of the pair that reports itself as a
        /// lower line, checking llA before llB, and the upper slot works the same way; if neither
        /// line qualifies, the slot is null.
        /// </summary>
        public static iGaugeDataContainer GetGaugeData(ref PmDatasetWrapper data)
        {
            uint TraceIndex = data.Setup.TraceSettings.SelectedTrace();
            LimitLineSettingWrapper
                llA = data.Setup.LineSettings.LimitLine(TraceIndex * 2),
                llB = data.Setup.LineSettings.LimitLine(TraceIndex * 2 + 1);
            LimitLineSettingWrapper
                lowerlimit = llA.IsLowerLimitLine() ? llA : llB.IsLowerLimitLine() ? llB : null,
                upperlimit = llA.IsUpperLimitLine() ? llA : llB.IsUpperLimitLine() ? llB : null;

            GaugeDataContainer result = new GaugeDataContainer();
            result.RawForwardedPowerValue = data.Measurement.GetRawForwardedPower();
            result.RawForwardedPowerValueUnit = data.Measurement.GetRawForwardedPowerUnit().NativeUnitToIface();
            result.ForwardedPowerValueValid = data.Measurement.GetForwardedPowerValid();
            result.ForwardedPowerValue = data.Measurement.GetForwardedPower();
            result.ForwardedPowerBarValue = data.Measurement.GetForwardedPowerBar();
            result.ForwardedPowerValueUnit = data.Measurement.GetForwardedPowerUnit().NativeUnitToIface();
            // The forwarded scale is fixed at -120 to 30 dBm in 10 steps and shifted by the
            // reference offset, whatever the measured unit.
            result.ForwardedScaleMin = -120;
            result.ForwardedScaleMax = 30;
            result.ForwardedScaleOffset = data.Setup.RefOffset();
            result.ForwardedScaleUnit = UnitsEnum.dBm;
            result.ForwardedScaleSteps = 10;
            // A limit is visible only if a line was found and is enabled. Otherwise its value is 0
            // and the null line is never touched.
            result.ForwardedLowerLimitVisible = (lowerlimit == null ? false : lowerlimit.IsEnabled());
            result.ForwardedLowerLimitValue = result.ForwardedLowerLimitVisible ? lowerlimit.GetY(0) : 0;
            result.ForwardedUpperLimitVisible = (upperlimit == null ? false : upperlimit.IsEnabled());
            result.ForwardedUpperLimitValue = result.ForwardedUpperLimitVisible ? upperlimit.GetY(0) : 0;
            result.ForwardedMeasurementMode = data.Setup.ForwardedMeasMode().NativePmFwdMeasModeToIface();
       
            // The reflected side gets no limit markers and no measurement mode.
            result.RawReflectedPowerValue = data.Measurement.GetRawReflectedPower();
            result.RawReflectedPowerValueUnit = data.Measurement.GetRawReflectedPowerUnit().NativeUnitToIface();
            result.ReflectedPowerValueValid = data.Measurement.GetReflectedPowerValid();
            result.ReflectedPowerValue = data.Measurement.GetReflectedPower();
            result.ReflectedPowerBarValue = data.Measurement.GetReflectedPowerBar();
            // Unlike the forwarded unit, the reflected unit comes from the setup's chosen
            // reflected unit, not from the measurement.
            result.ReflectedPowerValueUnit = data.Setup.ReflectedPowerUnit().NativePmRflPowerUnitToIface();
            // The reflected scale is fixed at 20 to 50 dBm in 6 steps with no offset.
            result.ReflectedScaleMin = 20;
            result.ReflectedScaleMax = 50;
            result.ReflectedScaleOffset = 0;
            result.ReflectedScaleUnit = UnitsEnum.dBm;
            result.ReflectedScaleSteps = 6;

            return result;

        }
    }
}
