/*
 * Builds the labelled values that describe a power meter dataset for display and CSV export:
 * header rows, setup entries, marker entries and measurement results. A private table gives each
 * field a four-slot array of DIM masks, one slot per ListItemUsage value. Show decides whether a
 * field appears by testing the slot for the current usage against the single DIM bit that
 * ConvertMode derives from the display mode. GetHeaderData and GetMeasurementResultData both take
 * pulse parameters from GetPulseTraceData, and GetCSVData joins the setup entries and the result
 * entries. Every public builder except GetApplicationInfo and GetMarkerData goes through
 * ConvertMode, so an unmapped display mode makes it throw.
 */
using System;
using System.Collections.Generic;
using NorviRio.Helpers;
using NorviRio.Generic.Data;
using System.Linq;
using InstrumentViewInterface.Data;

namespace NorviRio.PowerMeter.Data
{
    /// <summary>
    /// Holds no state beyond read-only tables, so each call depends only on the PmDatasetWrapper
    /// passed in. Within each builder, the order of the Show checks is the order the entries appear
    /// in the output.
    /// </summary>
    internal static class DataResource
    {
        /// <summary>
        /// Each DIM value other than Never and Always is one bit standing for one display mode. A
        /// table entry may OR several bits together, so that one field is shown in several modes.
        /// </summary>
        [FlagsAttribute]
        enum DIM : uint
        {
            /// <summary>
            /// ConvertMode returns Unknown for the none and mmW modes. No table entry sets this bit
            /// on its own, so in those modes only fields marked Always are shown.
            /// </summary>
            Unknown = 1 << 0,
            Single = 1 << 1,
            Directional = 1 << 2,
            ChannelPower = 1 << 3,
            PulseNumeric = 1 << 4,
            PulseTrace = 1 << 5,

            /// <summary>
            /// Never is zero and matches no mode bit. Always has all 32 bits set, so it matches
            /// every mode bit, including Unknown and ChannelPower.
            /// </summary>
            Never = 0x00,
            Always = 0xFFFFFFFF,
        }

        /// <summary>
        /// Each array has exactly four slots, indexed by the integer value of a ListItemUsage. Show
        /// reads the slot directly, so a usage whose integer value is four or more would throw
        /// IndexOutOfRangeException. A new field needs a four-element array here and a matching
        /// Show check in a builder.
        /// </summary>
        private static readonly DIM[] Name = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 0
        private static readonly DIM[] Date = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 1
        private static readonly DIM[] Time = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 2
        private static readonly DIM[] GPSLatitude = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 3
        private static readonly DIM[] GPSLongitude = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 4
        private static readonly DIM[] Instrument = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 5
        private static readonly DIM[] FirmwareVersion = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 6
        private static readonly DIM[] InstrumentMode = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 7
        private static readonly DIM[] Model = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always }; // 8
        private static readonly DIM[] Uplink = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 9
        private static readonly DIM[] Downlink = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 10
        private static readonly DIM[] Channel = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 11
        private static readonly DIM[] Frequency = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always }; // 12
        private static readonly DIM[] RefLevel = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always }; // 13
        private static readonly DIM[] RefOffset = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always }; // 14
        /// <summary>
        /// The trigger settings carry only the PulseTrace bit in their first two slots, so they
        /// appear only when the display mode is MEASMODE_PULSE_GRAPHIC.
        /// </summary>
        private static readonly DIM[] TriggerMode = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.Never }; // 15
        private static readonly DIM[] TriggerLevel = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.Never }; // 16
        private static readonly DIM[] TriggerDelay = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.Never }; // 17
        private static readonly DIM[] Standard = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 18
        private static readonly DIM[] CBW = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Always }; // 19
        /// <summary>
        /// RFAttenuation and RFAttenuator are the only fields set to Always in all four slots.
        /// </summary>
        private static readonly DIM[] RFAttenuation = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Always }; // 20
        private static readonly DIM[] RFAttenuator = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Always }; // 21
        /// <summary>
        /// MeasurementTime ORs three mode bits together, so it is shown in single, dual and pulse
        /// numeric modes. It stays hidden in channel power, pulse trace and the Unknown-mapped
        /// modes.
        /// </summary>
        private static readonly DIM[] MeasurementTime = new DIM[] { DIM.Single | DIM.Directional | DIM.PulseNumeric, DIM.Single | DIM.Directional | DIM.PulseNumeric, DIM.Never, DIM.Never }; // 22
        private static readonly DIM[] TrcTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 23
        private static readonly DIM[] PreAmplifier = new DIM[] { DIM.Always, DIM.Always, DIM.Always, DIM.Never }; // 24
        private static readonly DIM[] Power = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 25
        private static readonly DIM[] LimitLine0 = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 26
        private static readonly DIM[] LimitLine1 = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 27
        private static readonly DIM[] LimitLine0Threshold = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 28
        private static readonly DIM[] LimitLine1Threshold = new DIM[] { DIM.Always, DIM.Always, DIM.Never, DIM.Never }; // 29
        private static readonly DIM[] PulseWidth = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 30
        private static readonly DIM[] PulsePeriod = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 31
        private static readonly DIM[] PulseSep = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 32
        private static readonly DIM[] RiseTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 33
        private static readonly DIM[] FallTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 34
        private static readonly DIM[] DutyCycle = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 35
        private static readonly DIM[] StartTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 36
        private static readonly DIM[] StopTime = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 37
        private static readonly DIM[] PulseTop = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 38
        private static readonly DIM[] PulseBase = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 39
        private static readonly DIM[] TrcAvg = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 40
        private static readonly DIM[] TrcPeak = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 41
        private static readonly DIM[] TrcMin = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 42
        private static readonly DIM[] PosOvsht = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 43
        private static readonly DIM[] NegOvsht = new DIM[] { DIM.PulseTrace, DIM.PulseTrace, DIM.Never, DIM.PulseTrace }; // 44

        /// <summary>
        /// Tests the mask in the usage slot against the mode bit with a bitwise AND. Example: the
        /// TrcTime slot holds PulseTrace (32). With mode PulseTrace, 32 &amp; 32 = 32, so the field
        /// is shown. With mode Single (2), 32 &amp; 2 = 0, so it is hidden.
        /// </summary>
        private static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem)
        {
            return ((uint)ListItem[(int)Usage] & (uint)Mode) != 0;
        }

        /// <summary>
        /// Maps the firmware display mode to its single DIM bit. MEASMODE_NONE and MEASMODE_MMW map
        /// to Unknown, which only Always entries match. Any mode without a case here throws
        /// NotImplementedException, and so does every caller that goes through this method.
        /// </summary>
        private static DIM ConvertMode(ManagedPmDisplayMode displayMode)
        {
            switch (displayMode)
            {
                case ManagedPmDisplayMode.MEASMODE_NONE:
                case ManagedPmDisplayMode.MEASMODE_MMW:
                    return DIM.Unknown;
                case ManagedPmDisplayMode.MEASMODE_SINGLE:
                    return DIM.Single;
                case ManagedPmDisplayMode.MEASMODE_DUAL:
                    return DIM.Directional;
                case ManagedPmDisplayMode.MEASMODE_CA:
                    return DIM.ChannelPower;
                case ManagedPmDisplayMode.MEASMODE_PULSE_NUMERIC:
                    return DIM.PulseNumeric;
                case ManagedPmDisplayMode.MEASMODE_PULSE_GRAPHIC:
                    return DIM.PulseTrace;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Builds the model text for the setup list. Unlike ConvertMode, this method does not throw
        /// for an unlisted display mode; it returns an empty string for it.
        /// </summary>
        public static string GetApplicationInfo(PmDatasetWrapper data)
        {
            switch (data.Setup.DisplayMode())
            {
                case ManagedPmDisplayMode.MEASMODE_NONE:
                case ManagedPmDisplayMode.MEASMODE_SINGLE:
                    // In none and single modes the text is just the model type name.
                    return data.Identifier.GetModelType().ToString();
                case ManagedPmDisplayMode.MEASMODE_DUAL:
                    return string.Format("{0} Std: {1}",
                        data.Identifier.GetModelType().ToString(),
                        EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.Standard()));
                case ManagedPmDisplayMode.MEASMODE_CA:
                    return string.Empty;
                case ManagedPmDisplayMode.MEASMODE_PULSE_NUMERIC:
                case ManagedPmDisplayMode.MEASMODE_PULSE_GRAPHIC:
                    // Both pulse modes append a word to the model type: "Average" when the
                    // measurement mode is average, otherwise the name of the trace algorithm.
                    return string.Format("{0} {1}",
                        data.Identifier.GetModelType().ToString(),
                        (data.Setup.MeasMode() == ManagedPmMeasMode.MEASMODE_AVERAGE) ? "Average" : data.Setup.TrcAlgorithm().ToString());
                // The mmW mode, channel power mode and any unlisted mode all end with an empty
                // string.
                case ManagedPmDisplayMode.MEASMODE_MMW:
                    break;
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns either two or five rows of header entries, and any row that ends up empty is
        /// returned as null. Rows 0 and 1 hold settings, and in pulse graphic mode rows 2 to 4 hold
        /// the three pulse sections. Every header value is read for channel 0, not for the selected
        /// trace.
        /// </summary>
        public static DataContainer[][] GetHeaderData(ref PmDatasetWrapper data)
        {
            uint channel = 0;
            ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
            DIM mode = ConvertMode(displayMode);
            ListItemUsage usage = ListItemUsage.SweepHeader;

            // The row count and the extra list allocations must agree: rows 2 to 4 exist only in
            // pulse graphic mode, and every later index into dc or returnList depends on this
            // count.
            int cnt = (displayMode == ManagedPmDisplayMode.MEASMODE_PULSE_GRAPHIC) ? 5 : 2;
            List<DataContainer>[] dc = new List<DataContainer>[cnt];
            dc[0] = new List<DataContainer>();
            dc[1] = new List<DataContainer>();
            if (displayMode == ManagedPmDisplayMode.MEASMODE_PULSE_GRAPHIC)
            {
                dc[2] = new List<DataContainer>();
                dc[3] = new List<DataContainer>();
                dc[4] = new List<DataContainer>();
            }

            // data section
            if (Show(mode, usage, RefLevel))
            {
                // Row 0 collects, in order, the reference level, the reference offset, the
                // frequency and, when enabled, the display line.
                dc[0].Add(new DataContainer("{RefLevel}", data.Setup.Reference(), UnitsEnum.DBM));
            }

            if (Show(mode, usage, RefOffset))
            {
                dc[0].Add(new DataContainer("{RefOffset}", data.Setup.RefOffset(), UnitsEnum.DBGAIN));
            }

            if (Show(mode, usage, Frequency))
            {
                dc[0].Add(new DataContainer("{Frequency}", data.Setup.Frequency(), UnitsEnum.HZ));
            }

            if (Show(mode, usage, RFAttenuator))
            {
                dc[1].Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(channel), UnitsEnum.DBGAIN));
            }

            if (Show(mode, usage, CBW))
            {
                dc[1].Add(new DataContainer("{CBW}", data.Setup.MeasurementSettings.ChannelBandwidth(channel), UnitsEnum.HZ));
            }

            // This row adds a second check on the mode on top of the table lookup, so the trace
            // time reaches the header only when the mode is PulseTrace.
            if ((Show(mode, usage, TrcTime)) && (mode == DIM.PulseTrace))
            {
                dc[1].Add(new DataContainer("{TrcTime}", data.Setup.TrcTime(), UnitsEnum.S));
            }

            // The display line is added whenever its state is on, without any table check, so it
            // can appear in every display mode. It is always the last entry of row 0.
            if (data.Setup.LineSettings.DisplayLineState(channel))
            {
                UnitsEnum eCurrentUnit = data.Trace[channel].YSeriesUnit(0);
                // The display unit is found by mapping the native amplitude unit to the interface
                // unit and then back to a native unit.
                UnitsEnum eDisplayUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(data.Setup.AmplitudeSettings.AmplitudeUnit(channel)));

                UnitsEnum eNewUnit = eDisplayUnit;
                // On a logarithmic scale the display line is reported in DB rather than in the
                // display unit.
                if (data.Setup.AmplitudeSettings.ScaleType(channel) == ScaleTypeEnum.ST_LOG)
                {
                    eNewUnit = UnitsEnum.DB;
                }

                // Converts the stored line position from the trace's Y-series unit to the target
                // unit. The converter is given the RF impedance, the reference level and the
                // display unit.
                LevelConverterWrapper converter = new LevelConverterWrapper(eCurrentUnit, eNewUnit, data.Setup.AmplitudeSettings.RfImpedance(), data.Setup.AmplitudeSettings.ReferenceLevel(channel), eDisplayUnit);
                dc[0].Add(new DataContainer("{DisplayLine}", converter.Convert(data.Setup.LineSettings.DisplayLinePosition(channel)), eNewUnit));
            }

            // The pulse sections are computed in every mode, but only pulse graphic mode copies
            // them into the result.
            DataContainer[][] pulseData = GetPulseTraceData(ref data, mode, usage);
            DataContainer[][] returnList = new DataContainer[cnt][];
            // An empty row is passed on as null rather than as an empty array, so callers must
            // check each row for null.
            returnList[0] = (dc[0].Count > 0) ? dc[0].ToArray() : null;
            returnList[1] = (dc[1].Count > 0) ? dc[1].ToArray() : null;
            // The pulse sections are copied into rows 2 to 4, which exist only in this mode.
            if (displayMode == ManagedPmDisplayMode.MEASMODE_PULSE_GRAPHIC)
            {
                returnList[2] = (pulseData[0].Length > 0) ? pulseData[0] : null;
                returnList[3] = (pulseData[1].Length > 0) ? pulseData[1] : null;
                returnList[4] = (pulseData[2].Length > 0) ? pulseData[2] : null;
            }

            return returnList;
        }
        
        /// <summary>
        /// Splits the pulse parameters into three sections, each filtered by the table. Section 0
        /// holds width, period, separation and the rise and fall times. Section 1 holds duty cycle,
        /// start and stop time, and pulse top and base. Section 2 holds the trace statistics and
        /// overshoots. An empty section is returned as null.
        /// </summary>
        private static DataContainer[][] GetPulseTraceData(ref PmDatasetWrapper data, DIM mode, ListItemUsage usage)
        {
            // The count of three fixes the size of both dc and returnList. The callers index the
            // result as sections 0 to 2.
            int cnt = 3; // trace section and statistic section

            List<DataContainer>[] dc = new List<DataContainer>[cnt];
            dc[0] = new List<DataContainer>(); // Trace section 1
            dc[1] = new List<DataContainer>(); // Trace section 2
            dc[2] = new List<DataContainer>(); // Statistic section

            // Pulse params
            if (Show(mode, usage, PulseWidth))
            {
                // Each pulse value becomes null when its Valid flag is false. The entry is still
                // added with its label and unit, so an invalid value is shown as empty instead of
                // being dropped.
                dc[0].Add(new DataContainer("{PulseWidth}", data.PulseParams.GetPulseWidthValid() ? (double?)data.PulseParams.GetPulseWidth() : null, data.PulseParams.GetPulseWidthUnit()));
            }

            if (Show(mode, usage, PulsePeriod))
            {
                dc[0].Add(new DataContainer("{PulsePeriod}", data.PulseParams.GetPulsePeriodValid() ? (double?)data.PulseParams.GetPulsePeriod() : null, data.PulseParams.GetPulsePeriodUnit()));
            }

            if (Show(mode, usage, PulseSep))
            {
                dc[0].Add(new DataContainer("{PulseSep}", data.PulseParams.GetPulseSeparationValid() ? (double?)data.PulseParams.GetPulseSeparation() : null, data.PulseParams.GetPulseSeparationUnit()));
            }

            if (Show(mode, usage, RiseTime))
            {
                dc[0].Add(new DataContainer("{RiseTime}", data.PulseParams.GetRiseTimeValid() ? (double?)data.PulseParams.GetRiseTime() : null, data.PulseParams.GetRiseTimeUnit()));
            }

            if (Show(mode, usage, FallTime))
            {
                dc[0].Add(new DataContainer("{FallTime}", data.PulseParams.GetFallTimeValid() ? (double?)data.PulseParams.GetFallTime() : null, data.PulseParams.GetFallTimeUnit()));
            }

            if (Show(mode, usage, DutyCycle))
            {
                dc[1].Add(new DataContainer("{DutyCycle}", data.PulseParams.GetDutyCycleValid() ? (double?)data.PulseParams.GetDutyCycle() : null, data.PulseParams.GetDutyCycleUnit()));
            }

            if (Show(mode, usage, StartTime))
            {
                dc[1].Add(new DataContainer("{StartTime}", data.PulseParams.GetStartTimeValid() ? (double?)data.PulseParams.GetStartTime() : null, data.PulseParams.GetStartTimeUnit()));
            }

            if (Show(mode, usage, StopTime))
            {
                dc[1].Add(new DataContainer("{StopTime}", data.PulseParams.GetStopTimeValid() ? (double?)data.PulseParams.GetStopTime() : null, data.PulseParams.GetStopTimeUnit()));
            }

            if (Show(mode, usage, PulseTop))
            {
                dc[1].Add(new DataContainer("{PulseTop}", data.PulseParams.GetPulseTopValid() ? (double?)data.PulseParams.GetPulseTop() : null, data.PulseParams.GetPulseTopUnit()));
            }

            if (Show(mode, usage, PulseBase))
            {
                dc[1].Add(new DataContainer("{PulseBase}", data.PulseParams.GetPulseBaseValid() ? (double?)data.PulseParams.GetPulseBase() : null, data.PulseParams.GetPulseBaseUnit()));
            }

            if (Show(mode, usage, TrcAvg))
            {
                dc[2].Add(new DataContainer("{TrcAvg}", data.PulseParams.GetTrcAvgValid() ? (double?)data.PulseParams.GetTrcAvg() : null, data.PulseParams.GetTrcAvgUnit()));
            }

            if (Show(mode, usage, TrcPeak))
            {
                dc[2].Add(new DataContainer("{TrcPeak}", data.PulseParams.GetTrcPeakValid() ? (double?)data.PulseParams.GetTrcPeak() : null, data.PulseParams.GetTrcPeakUnit()));
            }

            if (Show(mode, usage, TrcMin))
            {
                dc[2].Add(new DataContainer("{TrcMin}", data.PulseParams.GetTrcMinValid() ? (double?)data.PulseParams.GetTrcMin() : null, data.PulseParams.GetTrcMinUnit()));
            }

            if (Show(mode, usage, PosOvsht))
            {
                // The overshoot form depends on the amplitude unit of channel 0. For DBM the dB
                // values are used, and for PCT the plain values. With any other unit no overshoot
                // entry is added, even though the table allows it.
                AmptUnitEnum unit = data.Setup.AmplitudeSettings.AmplitudeUnit(0);
                if (unit == AmptUnitEnum.AMPT_DBM)
                {
                    dc[2].Add(new DataContainer("{PosOvsht}", data.PulseParams.GetPosOvsht_dBValid() ? (double?)data.PulseParams.GetPosOvsht_dB() : null, data.PulseParams.GetPosOvsht_dBUnit()));
                }
                else if (unit == AmptUnitEnum.AMPT_PCT)
                {
                    dc[2].Add(new DataContainer("{PosOvsht}", data.PulseParams.GetPosOvshtValid() ? (double?)data.PulseParams.GetPosOvsht() : null, data.PulseParams.GetPosOvshtUnit()));
                }
            }

            if (Show(mode, usage, NegOvsht))
            {
                AmptUnitEnum unit = data.Setup.AmplitudeSettings.AmplitudeUnit(0);
                if (unit == AmptUnitEnum.AMPT_DBM)
                {
                    dc[2].Add(new DataContainer("{NegOvsht}", data.PulseParams.GetNegOvsht_dBValid() ? (double?)data.PulseParams.GetNegOvsht_dB() : null, data.PulseParams.GetNegOvsht_dBUnit()));
                }
                else if (unit == AmptUnitEnum.AMPT_PCT)
                {
                    dc[2].Add(new DataContainer("{NegOvsht}", data.PulseParams.GetNegOvshtValid() ? (double?)data.PulseParams.GetNegOvsht() : null, data.PulseParams.GetNegOvshtUnit()));
                }
            }

            // copy result to array
            DataContainer[][] returnList = new DataContainer[cnt][];
            // Turns each non-empty list into an array and leaves empty ones as null. This matches
            // the row handling in GetHeaderData.
            for (int j = 0; j < cnt; j++)
            {
                returnList[j] = (dc[j].Count > 0) ? dc[j].ToArray() : null;
            }

            return returnList;
        }

        /// <summary>
        /// Returns a flat list of setup entries for the selected trace, in display order. Most
        /// values are read before any Show check, so they are fetched even when the table hides
        /// them.
        /// </summary>
        public static DataContainer[] GetMeasurementSetupData(ref PmDatasetWrapper data)
        {
            // Unlike GetHeaderData, this method reads channel-specific settings from the selected
            // trace rather than channel 0.
            uint channel = data.Setup.TraceSettings.SelectedTrace();
            ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
            DIM mode = ConvertMode(displayMode);
            ListItemUsage usage = ListItemUsage.Sweep;

            List<DataContainer> displayedValues = new List<DataContainer>();

            // DateTime's constructor throws ArgumentOutOfRangeException if the stored date or time
            // fields do not form a valid moment. In that case the whole setup list, and so
            // GetCSVData, fails.
            DateTime tim = new DateTime((int)data.GetYear(), (int)data.GetMonth(), (int)data.GetDay(), (int)data.GetHour(), (int)data.GetMinute(), (int)data.GetSecond());

            // get some channel info
            string strUL = data.Setup.FrequencySettings.ChannelTable(0).GetTableName();
            string strDL = data.Setup.FrequencySettings.ChannelTable(1).GetTableName();
            Instr_SpecWrapper.ChannelTableIndex chNrSelectedIndex = data.Setup.FrequencySettings.SelectedChannelTableIndex();
            // The channel label names the uplink table when the selected table index is
            // ChTable_Ul, and the downlink table otherwise.
            string strChNrLabel = (chNrSelectedIndex == Instr_SpecWrapper.ChannelTableIndex.ChTable_Ul) ? "{ChannelUplink}" : "{ChannelDownlink}";
            string strChNr = "";

            // The channel text is built only when the number is valid in the selected table.
            // Example: channel 12 in a band named B gives "B Ch: 12". An invalid number leaves the
            // text empty, but the entry is still added.
            uint chNr = data.Setup.FrequencySettings.SelectedTableChannelNr(0);
            if (data.Setup.FrequencySettings.SelectedChannelTable().IsValidChannelNr((int)chNr))
            {
                strChNr = data.Setup.FrequencySettings.SelectedChannelTable().GetBandName((int)chNr);
                strChNr += " Ch: " + chNr.ToString();
            }

            // get limit line infos
            LimitLineSettingWrapper limitLine = null;

            // The name entry always holds the fixed text "Sweep".
            if (Show(mode, usage, Name))
            {
                displayedValues.Add(new DataContainer("{Name}", "Sweep"));
            }

            if (Show(mode, usage, Date))
            {
                displayedValues.Add(new DataContainer("{Date}", tim.ToShortDateString()));
            }

            if (Show(mode, usage, Time))
            {
                displayedValues.Add(new DataContainer("{Time}", tim.ToLongTimeString()));
            }

            if (Show(mode, usage, Instrument))
            {
                displayedValues.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));
            }

            if (Show(mode, usage, FirmwareVersion))
            {
                displayedValues.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));
            }

            // In mmW mode the instrument mode is shown as the application type instead of the
            // display mode.
            if (Show(mode, usage, InstrumentMode))
            {
                displayedValues.Add(new DataContainer("{InstrumentMode}", (displayMode != ManagedPmDisplayMode.MEASMODE_MMW) ? EnumHelper.PrivateEnumToTranslatableEnum(displayMode) : EnumHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType())));
            }

            // In mmW mode the model entry is empty and GetApplicationInfo is not called.
            if (Show(mode, usage, Model))
            {
                displayedValues.Add(new DataContainer("{Model}", (displayMode != ManagedPmDisplayMode.MEASMODE_MMW) ? GetApplicationInfo(data) : string.Empty));
            }

            if (Show(mode, usage, Uplink))
            {
                displayedValues.Add(new DataContainer("{Uplink}", strUL));
            }

            if (Show(mode, usage, Downlink))
            {
                displayedValues.Add(new DataContainer("{Downlink}", strDL));
            }

            // The label of this entry depends on which channel table is selected, unlike the other
            // entries, whose labels are fixed.
            if (Show(mode, usage, Channel))
            {
                displayedValues.Add(new DataContainer(strChNrLabel, strChNr));
            }

            if (Show(mode, usage, Frequency))
            {
                displayedValues.Add(new DataContainer("{Frequency}", data.Setup.Frequency(), UnitsEnum.HZ));
            }

            if (Show(mode, usage, RefLevel))
            {
                displayedValues.Add(new DataContainer("{RefLevel}", data.Setup.Reference(), UnitsEnum.DBM));
            }

            if (Show(mode, usage, RefOffset))
            {
                displayedValues.Add(new DataContainer("{RefOffset}", data.Setup.RefOffset(), UnitsEnum.DBGAIN));
            }

            if (Show(mode, usage, TriggerMode))
            {
                displayedValues.Add(new DataContainer("{TriggerMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TriggerMode())));
            }

            if (Show(mode, usage, TriggerLevel))
            {
                displayedValues.Add(new DataContainer("{TriggerLevel}", data.Setup.TriggerLevel(), EnumHelper.NativeUnitToIface(data.Setup.TriggerLevelUnit())));
            }

            if (Show(mode, usage, TriggerDelay))
            {
                displayedValues.Add(new DataContainer("{TriggerDelay}", data.Setup.TriggerDelay(), EnumHelper.NativeUnitToIface(data.Setup.TriggerDelayUnit())));
            }

            if (Show(mode, usage, RFAttenuation))
            {
                displayedValues.Add(new DataContainer("{RFAttenuation}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(channel))));
            }

            if (Show(mode, usage, RFAttenuator))
            {
                displayedValues.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(channel), UnitsEnum.DBGAIN));
            }

            if (Show(mode, usage, PreAmplifier))
            {
                // The pre-amplifier state is shown as the "{On}" or "{Off}" text rather than as a
                // boolean.
                if (data.Setup.AmplitudeSettings.PreAmplifierEnabled(channel))
                    displayedValues.Add(new DataContainer("{PreAmplifier}", "{On}"));
                else
                    displayedValues.Add(new DataContainer("{PreAmplifier}", "{Off}"));
            }

            if (Show(mode, usage, MeasurementTime))
            {
                displayedValues.Add(new DataContainer("{MeasurementTime}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementTime())));
            }

            if (Show(mode, usage, TrcTime))
            {
                displayedValues.Add(new DataContainer("{TrcTime}", data.Setup.TrcTime(), UnitsEnum.S));
            }

            if (Show(mode, usage, Standard))
            {
                displayedValues.Add(new DataContainer("{Standard}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.Standard())));
            }

            if (Show(mode, usage, CBW))
            {
                displayedValues.Add(new DataContainer("{CBW}", data.Setup.MeasurementSettings.ChannelBandwidth(channel), UnitsEnum.HZ));
            }

            limitLine = data.Setup.LineSettings.LimitLine(channel * 2 + 0);
            if (limitLine.IsEnabled())
            {
                if (Show(mode, usage, LimitLine0))
                {
                    // An empty line name gives an empty value. Otherwise the value is the name
                    // followed by the limit type in brackets.
                    displayedValues.Add(new DataContainer("{LimitLine1}", limitLine.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", limitLine.GetLimitLineName(), limitLine.GetLimitType().ToString())));
                }

                if (Show(mode, usage, LimitLine0Threshold))
                {
                    // A threshold is shown only for custom limit lines, and only the first Y
                    // point, GetY(0), is reported.
                    if (limitLine.GetLimitLineMode() == LimitLineModeEnum.LIMITLINE_CUSTOM)
                    {
                        displayedValues.Add(new DataContainer("{LimitLine1Threshold}", limitLine.GetY(0), limitLine.GetYUnit()));
                    }
                }
            }

            // The second limit line follows the same rules as the first.
            limitLine = data.Setup.LineSettings.LimitLine(channel * 2 + 1);
            if (limitLine.IsEnabled())
            {
                if (Show(mode, usage, LimitLine1))
                {
                    displayedValues.Add(new DataContainer("{LimitLine2}", limitLine.GetLimitLineName() == "" ? "" : string.Format("{0} ({1})", limitLine.GetLimitLineName(), limitLine.GetLimitType().ToString())));
                }

                if (Show(mode, usage, LimitLine1Threshold))
                {
                    if (limitLine.GetLimitLineMode() == LimitLineModeEnum.LIMITLINE_CUSTOM)
                    {
                        displayedValues.Add(new DataContainer("{LimitLine2Threshold}", limitLine.GetY(0), limitLine.GetYUnit()));
                    }
                }
            }

            // The array is never null. It is empty when every Show check fails.
            return displayedValues.ToArray();
        }

        /// <summary>
        /// Marker entries come from the shared marker helper, which is given the setup's setting
        /// groups and both traces. It always uses the Sweep usage, and it does not use the DIM
        /// table.
        /// </summary>
        public static DataContainer[] GetMarkerData(ref PmDatasetWrapper data)
        {
            return SaMarkerHelper.GetMarkerData(data.Setup.FrequencySettings, data.Setup.AmplitudeSettings, data.Setup.SweepSettings, data.Setup.TraceSettings, data.Setup.BandwidthSettings, data.Setup.MarkerSettings, data.Trace, data.MemoryTrace, null, ListItemUsage.Sweep);
        }
        
        /// <summary>
        /// Which entries are returned depends on the measurement mode, not on the display mode.
        /// Average mode gives power and two limit results, pulse mode gives the flattened pulse
        /// sections, and any other mode gives an empty array. ConvertMode is still called first, so
        /// an unmapped display mode throws here.
        /// </summary>
        public static DataContainer[] GetMeasurementResultData(ref PmDatasetWrapper data)
        {
            uint channel = data.Setup.TraceSettings.SelectedTrace();
            ManagedPmDisplayMode displayMode = data.Setup.DisplayMode();
            DIM mode = ConvertMode(displayMode);
            ListItemUsage usage = ListItemUsage.Sweep;

            List<DataContainer> displayedValues = new List<DataContainer>();

            if (data.Setup.MeasMode() == ManagedPmMeasMode.MEASMODE_AVERAGE)
            {
                if (Show(mode, usage, Power) && data.Setup.MeasMode() == ManagedPmMeasMode.MEASMODE_AVERAGE)
                {
                    // The power unit is taken from the forwarded-power setting and labels the
                    // entry whether or not the reading is valid.
                    UnitsEnum eCurrentUnit = EnumHelper.PmFwdPowerUnitToCommonUnit(data.Setup.ForwardedPowerUnit());
                    if (data.Measurement.GetRawForwardedPowerValid())
                    {
                        double current = 0.0;
                        double WPower = 0.0;
                        // CalculatePower fills current and WPower through ref parameters, using
                        // the reference level and offset. Only current is reported, and WPower is
                        // not used.
                        System.PmUtilWrapper.CalculatePower(data.Measurement.GetRawForwardedPower(), data.Measurement.GetForwardedPowerUnit(),
                                eCurrentUnit,
                                data.Setup.Reference(), data.Setup.RefOffset(),
                                ref current, ref WPower);
                        displayedValues.Add(new DataContainer("{Power}", current, eCurrentUnit));
                    }
                    else
                    {
                        displayedValues.Add(new DataContainer("{Power}", null, eCurrentUnit));
                    }
                }

                string strResult;
                LimitLineSettingWrapper limitLine = data.Setup.LineSettings.LimitLine(channel * 2 + 0);
                // Each limit result starts empty and stays empty unless the line is enabled and
                // custom. Both result entries are therefore always added in average mode, even
                // when both lines are off.
                strResult = "";
                if (limitLine.IsEnabled())
                {
                    if (limitLine.GetLimitLineMode() == LimitLineModeEnum.LIMITLINE_CUSTOM)
                    {
                        // Both limit lines are judged against the same forwarded power bar value;
                        // only the line differs.
                        strResult = EnumHelper.PrivateEnumToTranslatableEnum(GetThresholdResult(data.Measurement.GetForwardedPowerBar(), limitLine.GetLimitLine()));
                    }
                }
                displayedValues.Add(new DataContainer("{ResultLimitLine1}", strResult));

                limitLine = data.Setup.LineSettings.LimitLine(channel * 2 + 1);
                strResult = "";
                if (limitLine.IsEnabled())
                {
                    if (limitLine.GetLimitLineMode() == LimitLineModeEnum.LIMITLINE_CUSTOM)
                    {
                        strResult = EnumHelper.PrivateEnumToTranslatableEnum(GetThresholdResult(data.Measurement.GetForwardedPowerBar(), limitLine.GetLimitLine()));
                    }
                }
                displayedValues.Add(new DataContainer("{ResultLimitLine2}", strResult));
            }
            else if (data.Setup.MeasMode() == ManagedPmMeasMode.MEASMODE_PULSE)
            {
                // Pulse results use the same section split as the header, but with the Sweep
                // usage.
                DataContainer[][] pulseData = GetPulseTraceData(ref data, mode, usage);

                // Null sections are skipped, and the rest are joined in section order: pulse shape
                // first, then timing and levels, then statistics.
                foreach (DataContainer[] list in pulseData)
                    if (list != null)
                        displayedValues.AddRange(list);
            }

            return displayedValues.ToArray();
        }

        /// <summary>
        /// A low limit passes when the power is strictly above the line's first Y value, and a high
        /// limit passes when it is strictly below. Equal power fails. Example: for a low limit at
        /// -10, -9.5 passes and -10 fails. Any other limit type gives RESULT_NONE.
        /// </summary>
        private static ResultEnum GetThresholdResult(double power, LimitLineWrapper line)
        {
            switch (line.GetLimitType())
            {
                case LimitTypeEnum.LIMITTYPE_LOW:
                    if (power > line.GetY(0))
                    {
                        return ResultEnum.RESULT_PASS;
                    }
                    break;
                case LimitTypeEnum.LIMITTYPE_HIGH:
                    if (power < line.GetY(0))
                    {
                        return ResultEnum.RESULT_PASS;
                    }
                    break;
                default:
                    return ResultEnum.RESULT_NONE;
            }
            // Reached only when a low or high limit was not passed.
            return ResultEnum.RESULT_FAIL;
        }

        /// <summary>
        /// The setup and result builders each call ConvertMode and read the selected trace, so both
        /// follow the same display and measurement mode.
        /// </summary>
        public static iDataContainer[] GetCSVData(ref PmDatasetWrapper data)
        {
            DataContainer[] setup = GetMeasurementSetupData(ref data);
            DataContainer[] result = GetMeasurementResultData(ref data);
            // Setup entries fill the first setup.Length slots and result entries follow them, so
            // the array has no gaps or nulls.
            iDataContainer[] allResult = new iDataContainer[setup.Length + result.Length];
            setup.CopyTo(allResult, 0);
            result.CopyTo(allResult, setup.Length);

            return allResult;
        }
    }
}
