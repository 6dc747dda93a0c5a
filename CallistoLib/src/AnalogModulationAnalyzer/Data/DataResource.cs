/*
 * Decides which analog modulation analyzer values appear in the header, the measurement setup
 * list, the result list and the CSV export, and builds their display containers from an
 * AmaDatasetWrapper. Each public builder reads the current measurement mode, maps it to a DIM flag
 * with ConvertMode, and asks Show whether a field's four-slot visibility table enables that flag
 * for the wanted ListItemUsage. Values are then read from the AM or FM results object, which
 * GetResult, GetUnitType and GetMeasurementData each choose again from the mode. The tables are
 * static and read-only, so the class keeps no state between calls, and GetCSVData joins the setup
 * and result lists.
 */
using System;
using System.Collections.Generic;
using CallistoLib.Generic.Data;
using CallistoLib.Helpers;
using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;
using ListItemUsage = NorviRio.Helpers.ListItemUsage;

namespace CallistoLib.AnalogModulationAnalyzer.Data
{
    /// <summary>
    /// Its tables are fixed at type initialization, and every builder recomputes its output from
    /// the dataset passed in.
    /// </summary>
    internal static class DataResource
    {
        /// <summary>
        /// Each table has four entries, indexed by casting a ListItemUsage value to int in Show.
        /// Each entry is a DIM mask of the measurement modes in which the field is shown for that
        /// usage: Always shows it in every mode, and Never shows it in none.
        /// </summary>
        private static readonly DIM[] Name                    = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Date                    = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Time                    = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] GPSLatitude             = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] GPSLongitude            = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Instrument              = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] FirmwareVersion         = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] InstrumentMode          = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] MeasurementMode         = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Uplink                  = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Downlink                = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] ChannelBandChannel      = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] CenterFrequency         = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] FrequencyOffset         = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Span                    = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] TraceOffset             = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] RefLevel                = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] RefOffset               = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] RefPosition             = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Range                   = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] RFAttenuation           = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] RFAttenuator            = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] RFInput                 = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] RBW                     = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] VBW                     = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] SWT                     = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] TriggerMode             = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] TriggerLevel            = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] TriggerDelay            = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] TraceMode               = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] TraceMath               = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] TraceDetector           = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] LimitLine0              = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] LimitLine1              = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] LimitLine0Threshold     = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] LimitLine1Threshold     = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] Amp                     = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] DBW                     = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        private static readonly DIM[] CarrierFrequency        = { DIM.Always, DIM.Always, DIM.Never, DIM.Never };
        /// <summary>
        /// The fourth slot limits carrier power to the two time-domain modes, while its first two
        /// slots show it in every mode.
        /// </summary>
        private static readonly DIM[] CarrierPower            = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        private static readonly DIM[] CarrierOffset           = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        /// <summary>
        /// Modulation depth holds only AM flags in every slot, so it is never shown in an FM mode.
        /// GetHeaderData depends on this, because it reads AmResultsDOB for this field without
        /// checking the mode.
        /// </summary>
        private static readonly DIM[] ModDepth                = { DIM.AmSummary | DIM.AmTimeDomain, DIM.AmSummary | DIM.AmTimeDomain, DIM.Never, DIM.AmTimeDomain };
        /// <summary>
        /// Frequency deviation is the FM counterpart: it holds only FM flags, so the FmResultsDOB
        /// read for it in GetHeaderData runs only in FM modes.
        /// </summary>
        private static readonly DIM[] FreqDiv                 = { DIM.FmSummary | DIM.FmTimeDomain, DIM.FmSummary | DIM.FmTimeDomain, DIM.Never, DIM.FmTimeDomain };
        private static readonly DIM[] PosPeak                 = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        private static readonly DIM[] NegPeak                 = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        private static readonly DIM[] PosNegPeak              = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        private static readonly DIM[] RMS                     = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        private static readonly DIM[] ModulationFreq          = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        private static readonly DIM[] SINAD                   = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };
        private static readonly DIM[] THD                     = { DIM.Always, DIM.Always, DIM.Never, DIM.AmTimeDomain | DIM.FmTimeDomain };

        /// <summary>
        /// One bit per measurement mode, so a table entry can enable several modes at once by
        /// OR-ing them; the uint base lets Always set all 32 bits.
        /// </summary>
        [Flags]
        private enum DIM : uint
        {
            AmSummary    = 0x00000001,
            AmTimeDomain = 0x00000002,
            FmSummary    = 0x00000004,
            FmTimeDomain = 0x00000008,
            
            /// <summary>
            /// Never (no bits) makes Show return false for any mode, and Always (all bits) makes it
            /// return true for any single mode flag.
            /// </summary>
            Never = 0x00000000,
            Always = 0xFFFFFFFF,
        }

        /// <summary>
        /// Returns whether the field described by ListItem is shown for the given mode and usage;
        /// Mode is expected to be a single flag from ConvertMode. A usage whose integer value is
        /// outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        private static bool Show(DIM Mode, ListItemUsage Usage, DIM[] ListItem)
        {
            // Example: for a slot holding AmSummary | AmTimeDomain (0x3), FmSummary (0x4) gives
            // 0x3 & 0x4 = 0, so the field is hidden, while AmTimeDomain (0x2) gives 0x3 & 0x2 =
            // 0x2, so it is shown.
            return (ListItem[(int)Usage] & Mode) != 0;
        }

        /// <summary>
        /// Maps the analyzer's measurement mode to the single DIM bit that Show tests against the
        /// tables.
        /// </summary>
        private static DIM ConvertMode(ManagedAmaMeasurementMode MeasurementMode)
        {
            switch (MeasurementMode)
            {
                case ManagedAmaMeasurementMode.AmSummary:   return DIM.AmSummary;
                case ManagedAmaMeasurementMode.AmTimeDomain:return DIM.AmTimeDomain;
                case ManagedAmaMeasurementMode.FmSummary:   return DIM.FmSummary;
                case ManagedAmaMeasurementMode.FmTimeDomain:return DIM.FmTimeDomain;

                // Any other mode throws here. Each public builder calls this before adding
                // anything, so they all throw for such a mode instead of returning a partial list.
                default: throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Builds the two header columns using each field's SweepHeader slot. Carrier and
        /// modulation values go in the first column and peak, RMS, SINAD and THD values in the
        /// second, each in the order tested here.
        /// </summary>
        public static DataContainer[][] GetHeaderData(ref AmaDatasetWrapper data)
        {
            var mode = data.Setup.MeasurementSettings.MeasurementMode();
            var DisplayMode = DataResource.ConvertMode(mode);

            ListItemUsage usage = ListItemUsage.SweepHeader;

            var col0 = new List<DataContainer>();
            var col1 = new List<DataContainer>();

            // CarrierPower, CarrierOffset and the other results that both families share go
            // through GetResult and GetUnitType, which read the AM or FM results object matching
            // the mode.
            if (Show(DisplayMode, usage, CarrierPower))
            {
                col0.Add(new DataContainer("{CarrierPower}", GetResult(data, mode, ManagedAmaAmResults.CarrierPower, ManagedAmaFmResults.CarrierPower), GetUnitType(data, mode, ManagedAmaAmResults.CarrierPower, ManagedAmaFmResults.CarrierPower)));
            }

            if (Show(DisplayMode, usage, CarrierOffset))
            {
                col0.Add(new DataContainer("{CarrierOffset}", GetResult(data, mode, ManagedAmaAmResults.CarrierOffset, ManagedAmaFmResults.CarrierOffset), GetUnitType(data, mode, ManagedAmaAmResults.CarrierOffset, ManagedAmaFmResults.CarrierOffset)));
            }

            if (Show(DisplayMode, usage, ModDepth))
            {
                // Reads AmResultsDOB directly, without checking the mode. The ModDepth table
                // admits only AM modes, so adding an FM flag to it would make this line read AM
                // results while measuring FM.
                col0.Add(new DataContainer("{ModDepth}", data.AmResultsDOB.GetResult(ManagedAmaAmResults.ModulationIndex), data.AmResultsDOB.GetResultUnit(ManagedAmaAmResults.ModulationIndex)));
            }

            if (Show(DisplayMode, usage, FreqDiv))
            {
                // FreqDiv is the mirror case: it reads FmResultsDOB directly and relies on its
                // table to keep it to FM modes.
                col0.Add(new DataContainer("{FreqDiv}", data.FmResultsDOB.GetResult(ManagedAmaFmResults.FreqDiv), data.FmResultsDOB.GetResultUnit(ManagedAmaFmResults.FreqDiv)));
            }

            if (Show(DisplayMode, usage, ModulationFreq))
            {
                col0.Add(new DataContainer("{ModulationFreq}", GetResult(data, mode, ManagedAmaAmResults.ModulationFreq,  ManagedAmaFmResults.ModulationFreq), GetUnitType(data, mode, ManagedAmaAmResults.ModulationFreq, ManagedAmaFmResults.ModulationFreq)));
            }

            // Second-column fields. As in the first column, each is appended only if shown, so the
            // two columns can differ in length.
            if (Show(DisplayMode, usage, PosPeak))
            {
                col1.Add(new DataContainer("{PosPeak}", GetResult(data, mode, ManagedAmaAmResults.PosPeak, ManagedAmaFmResults.PosPeak), GetUnitType(data, mode, ManagedAmaAmResults.PosPeak, ManagedAmaFmResults.PosPeak)));
            }

            if (Show(DisplayMode, usage, NegPeak))
            {
                col1.Add(new DataContainer("{NegPeak}", GetResult(data, mode, ManagedAmaAmResults.NegPeak, ManagedAmaFmResults.NegPeak), GetUnitType(data, mode, ManagedAmaAmResults.NegPeak, ManagedAmaFmResults.NegPeak)));
            }

            if (Show(DisplayMode, usage, PosNegPeak))
            {
                col1.Add(new DataContainer("{PosNegPeak}", GetResult(data, mode, ManagedAmaAmResults.PosNegPeak, ManagedAmaFmResults.PosNegPeak), GetUnitType(data, mode, ManagedAmaAmResults.PosNegPeak, ManagedAmaFmResults.PosNegPeak)));
            }

            if (Show(DisplayMode, usage, RMS))
            {
                col1.Add(new DataContainer("{RMS}", GetResult(data, mode, ManagedAmaAmResults.RMS, ManagedAmaFmResults.RMS), GetUnitType(data, mode, ManagedAmaAmResults.RMS, ManagedAmaFmResults.RMS)));
            }

            if (Show(DisplayMode, usage, SINAD))
            {
                col1.Add(new DataContainer("{SINAD}", GetResult(data, mode, ManagedAmaAmResults.SINAD, ManagedAmaFmResults.SINAD), GetUnitType(data, mode, ManagedAmaAmResults.SINAD, ManagedAmaFmResults.SINAD)));
            }

            if (Show(DisplayMode, usage, THD))
            {
                col1.Add(new DataContainer("{THD}", GetResult(data, mode, ManagedAmaAmResults.THD, ManagedAmaFmResults.THD), GetUnitType(data, mode, ManagedAmaAmResults.THD, ManagedAmaFmResults.THD)));
            }

            // The result always has two slots, matching HeaderData.ColumnCount. A column with no
            // shown fields comes back as null rather than as an empty array.
            return new[] { (col0.Count == 0) ? null : col0.ToArray(), 
                           (col1.Count == 0) ? null : col1.ToArray()  };
        }

        /// <summary>
        /// Builds the setup list for the current sweep using each field's Sweep slot. The fixed
        /// order runs from name and time stamp through instrument, frequency, amplitude, bandwidth,
        /// sweep and trace settings.
        /// </summary>
        public static DataContainer[] GetMeasurementSetupData(ref AmaDatasetWrapper data)
        {
            // Per-trace settings below are all read for this selected trace index.
            var currentTrace = data.Setup.TraceSettings.SelectedTrace();

            var mode = data.Setup.MeasurementSettings.MeasurementMode();
            var DisplayMode = DataResource.ConvertMode(mode);

            var usage = ListItemUsage.Sweep;

            var ans = new List<DataContainer>();

            // The time stamp holds C tm fields (years since 1900, months from 0). DateTime throws
            // ArgumentOutOfRangeException if any part is outside its calendar range, for example a day of 0.
            var sweepDate = new DateTime((int)data.GetYear() + 1900, (int)data.GetMonth() + 1, (int)data.GetDay(), (int)data.GetHour(), (int)data.GetMinute(), (int)data.GetSecond());

            // The name gains a trace suffix only when a time-domain trace has data.
            var name = "Sweep";

            double[] traceData = null;

            // Only the two time-domain modes have a trace to read. In the summary modes traceData
            // stays null and the name stays plain.
            switch (mode)
            {
                case ManagedAmaMeasurementMode.AmTimeDomain:
                        traceData = data.AmTrace.GetYSeries(0);
                        break;

                case ManagedAmaMeasurementMode.FmTimeDomain:
                        traceData = data.FmTrace.GetYSeries(0);
                        break;                    
            }
                
            // An empty series counts as no data, so the suffix needs at least one point.
            if (traceData != null && traceData.Length > 0)
            {
                // The trace index is zero-based, so selected trace 0 gives "Sweep (T1)".
                name += " (T" + (data.Setup.TraceSettings.SelectedTrace() + 1) + ")";
            }

            if (Show(DisplayMode, usage, Name))
            {
                ans.Add(new DataContainer("{Name}", name));
            }

            if (Show(DisplayMode, usage, Date))
            {
                // The date and time strings follow the current culture's short date and long time
                // patterns.
                ans.Add(new DataContainer("{Date}", sweepDate.ToShortDateString()));
            }

            if (Show(DisplayMode, usage, Time))
            {
                ans.Add(new DataContainer("{Time}", sweepDate.ToLongTimeString()));
            }

            if (Show(DisplayMode, usage, Instrument))
            {
                // Model number and serial number are joined with " - " into a single value.
                ans.Add(new DataContainer("{Instrument}", data.GetModelNumber() + " - " + data.GetSerialNumber()));
            }

            if (Show(DisplayMode, usage, FirmwareVersion))
            {
                ans.Add(new DataContainer("{FirmwareVersion}", data.GetSoftwareVersion()));
            }

            if (Show(DisplayMode, usage, InstrumentMode))
            {
                ans.Add(new DataContainer("{InstrumentMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.GetApplicationType())));
            }

            if (Show(DisplayMode, usage, MeasurementMode))
            {
                ans.Add(new DataContainer("{MeasurementMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.MeasurementSettings.MeasurementMode())));
            }

            // Frequency, level, bandwidth and sweep-time values are stored as numbers with units
            // such as Hertz, dBm, dB or Second rather than as text.
            if (Show(DisplayMode, usage, CenterFrequency))
            {
                ans.Add(new DataContainer("{CenterFrequency}", data.Setup.FrequencySettings.Center(currentTrace), UnitsEnum.Hertz));
            }

            if (Show(DisplayMode, usage, FrequencyOffset))
            {
                // Frequency offset, like reference offset and RF input, takes no trace index,
                // unlike the per-trace settings around it.
                ans.Add(new DataContainer("{FrequencyOffset}", data.Setup.FrequencySettings.FrequencyOffset(), UnitsEnum.Hertz));
            }

            if (Show(DisplayMode, usage, Span))
            {
                // A span of exactly 0 is shown as the {ZeroSpan} label instead of a 0 Hz value.
                // The span is read twice, once for the test and once for the value.
                if (data.Setup.FrequencySettings.Span(currentTrace) != 0)
                {
                    ans.Add(new DataContainer("{Span}", data.Setup.FrequencySettings.Span(currentTrace), UnitsEnum.Hertz));
                }
                else
                {
                    ans.Add(new DataContainer("{Span}", "{ZeroSpan}"));
                }
            }

            if (Show(DisplayMode, usage, RefLevel))
            {
                ans.Add(new DataContainer("{RefLevel}", data.Setup.AmplitudeSettings.ReferenceLevel(currentTrace), UnitsEnum.dBm));
            }

            if (Show(DisplayMode, usage, RefOffset))
            {
                ans.Add(new DataContainer("{RefOffset}", data.Setup.AmplitudeSettings.ReferenceOffset(),UnitsEnum.dB));
            }

            if (Show(DisplayMode, usage, RefPosition))
            {
                // Reference position is a plain number and carries NoUnit.
                ans.Add(new DataContainer("{RefPosition}", data.Setup.AmplitudeSettings.ReferencePosition(currentTrace),UnitsEnum.NoUnit));
            }

            if (Show(DisplayMode, usage, RFAttenuation))
            {
                // Enum-valued settings pass through EnumHelper.PrivateEnumToTranslatableEnum and
                // are stored without a unit.
                ans.Add(new DataContainer("{RFAttenuation}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.AutoRfAttenuationMode(currentTrace))));
            }

            if (Show(DisplayMode, usage, RFAttenuator))
            {
                ans.Add(new DataContainer("{RFAttenuator}", data.Setup.AmplitudeSettings.RfAttenuation(currentTrace), UnitsEnum.dB));
            }

            if (Show(DisplayMode, usage, RFInput))
            {
                ans.Add(new DataContainer("{RFInput}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.AmplitudeSettings.RfInput())));
            }

            if (Show(DisplayMode, usage, RBW))
            {
                ans.Add(new DataContainer("{RBW}", data.Setup.BandwidthSettings.Rbw(currentTrace), UnitsEnum.Hertz));
            }

            if (Show(DisplayMode, usage, VBW))
            {
                ans.Add(new DataContainer("{VBW}", data.Setup.BandwidthSettings.Vbw(currentTrace), UnitsEnum.Hertz));
            }

            if (Show(DisplayMode, usage, SWT))
            {
                ans.Add(new DataContainer("{SWT}", data.Setup.SweepSettings.SweepTime(currentTrace), UnitsEnum.Second));
            }

            if (Show(DisplayMode, usage, TraceMode))
            {
                ans.Add(new DataContainer("{TraceMode}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMode(currentTrace))));
            }

            if (Show(DisplayMode, usage, TraceMath))
            {
                ans.Add(new DataContainer("{TraceMath}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceMathMode(currentTrace))));
            }

            if (Show(DisplayMode, usage, TraceDetector))
            {
                ans.Add(new DataContainer("{TraceDetector}", EnumHelper.PrivateEnumToTranslatableEnum(data.Setup.TraceSettings.TraceDetector(currentTrace))));
            }

            return ans.ToArray();
        }

        /// <summary>
        /// Builds the result list using each field's Sweep slot, one AmaDataContainer per shown
        /// field, carrying value, unit and upper and lower limit details. Unlike the header, it
        /// starts with carrier frequency.
        /// </summary>
        public static AmaDataContainer[] GetMeasurementResultData(ref AmaDatasetWrapper data)
        {
            var mode = data.Setup.MeasurementSettings.MeasurementMode();
            var DisplayMode = DataResource.ConvertMode(mode);

            var usage = ListItemUsage.Sweep;

            var ans = new List<AmaDataContainer>();

            // Carrier frequency appears only in this list; GetHeaderData never tests its table.
            if (Show(DisplayMode, usage, CarrierFrequency))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.CarrierFreq, ManagedAmaFmResults.CarrierFreq));
            }

            if(Show(DisplayMode, usage, CarrierPower))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.CarrierPower, ManagedAmaFmResults.CarrierPower));
            }

            if(Show(DisplayMode, usage, CarrierOffset))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.CarrierOffset, ManagedAmaFmResults.CarrierOffset));
            }

            if(Show(DisplayMode, usage, ModDepth))
            {
                // Only the AM result is read here. ModDepth is shown only in AM modes, where
                // GetMeasurementData takes the AM branch, so the FM argument is never read.
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.ModulationIndex, ManagedAmaFmResults.Max));
            }

            if (Show(DisplayMode, usage, FreqDiv))
            {
                // The mirror case: FreqDiv appears only in FM modes, so the AM argument is never
                // read.
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.Max, ManagedAmaFmResults.FreqDiv));
            }

            if(Show(DisplayMode, usage, PosPeak))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.PosPeak, ManagedAmaFmResults.PosPeak));
            }

            if(Show(DisplayMode, usage, NegPeak))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.NegPeak, ManagedAmaFmResults.NegPeak));
            }

            if(Show(DisplayMode, usage, PosNegPeak))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.PosNegPeak, ManagedAmaFmResults.PosNegPeak));
            }

            if(Show(DisplayMode, usage, RMS))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.RMS, ManagedAmaFmResults.RMS));
            }

            if(Show(DisplayMode, usage, ModulationFreq))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.ModulationFreq, ManagedAmaFmResults.ModulationFreq));
            }

           if(Show(DisplayMode, usage, SINAD))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.SINAD, ManagedAmaFmResults.SINAD));
            }

            if(Show(DisplayMode, usage, THD))
            {
                ans.Add(GetMeasurementData(data, mode, ManagedAmaAmResults.THD, ManagedAmaFmResults.THD));
            }
            
             // Entries keep the order of the tests above, and the CSV export uses the same order
             // after the setup entries.
             return ans.ToArray();
        }

        /// <summary>
        /// Returns the setup entries followed by the result entries in one array for CSV export.
        /// Each part is built by a separate call, so the mode is read and converted twice.
        /// </summary>
        public static iDataContainer[] GetCSVData(ref AmaDatasetWrapper data)
        {
            iDataContainer[] setup = GetMeasurementSetupData(ref data);
            iDataContainer[] results = GetMeasurementResultData(ref data);

            // Example: 20 setup entries and 11 results give 31 slots, with the results starting at
            // index 20.
            iDataContainer[] ans = new iDataContainer[setup.Length + results.Length];

            setup.CopyTo(ans, 0);
            // Results are copied at offset setup.Length, directly after the setup entries, so the
            // two parts never overlap.
            results.CopyTo(ans, setup.Length);

            return ans;
        }

        /// <summary>
        /// Picks the AM or FM results object by mode and returns the matching result value; the
        /// summary and time-domain modes of a family share one object. For any other mode it
        /// returns 0, but the callers here have already passed the mode through ConvertMode, which
        /// throws for such modes.
        /// </summary>
        private static double GetResult(AmaDatasetWrapper data, ManagedAmaMeasurementMode mode, ManagedAmaAmResults amResult, ManagedAmaFmResults fmResult)
        {
            switch (mode)
            {
                case ManagedAmaMeasurementMode.AmTimeDomain:
                case ManagedAmaMeasurementMode.AmSummary:
                    {
                        return data.AmResultsDOB.GetResult((ManagedAmaAmResults)amResult);
                    }

                case ManagedAmaMeasurementMode.FmTimeDomain:
                case ManagedAmaMeasurementMode.FmSummary:
                    {
                        return data.FmResultsDOB.GetResult((ManagedAmaFmResults)fmResult);
                    }

            }

            return 0;
        }

        /// <summary>
        /// Uses the same mode dispatch as GetResult and returns the unit of the chosen result, or
        /// NoUnit for any other mode.
        /// </summary>
        private static UnitsEnum GetUnitType(AmaDatasetWrapper data, ManagedAmaMeasurementMode mode, ManagedAmaAmResults amResult, ManagedAmaFmResults fmResult)
        {
            switch (mode)
            {
                case ManagedAmaMeasurementMode.AmTimeDomain:
                case ManagedAmaMeasurementMode.AmSummary:
                    {
                        return data.AmResultsDOB.GetResultUnit((ManagedAmaAmResults)amResult);
                    }

                case ManagedAmaMeasurementMode.FmTimeDomain:
                case ManagedAmaMeasurementMode.FmSummary:
                    {
                        return data.FmResultsDOB.GetResultUnit((ManagedAmaFmResults)fmResult);
                    }

            }

            return UnitsEnum.NoUnit;

        }

        /// <summary>
        /// Gathers one result from the results object matching the mode: its value and unit, plus
        /// the value, unit and outcome of its upper and lower limits.
        /// </summary>
        private static AmaDataContainer GetMeasurementData(AmaDatasetWrapper data, ManagedAmaMeasurementMode mode, ManagedAmaAmResults amResult, ManagedAmaFmResults fmResult)
        {
            switch (mode)
            {
                case ManagedAmaMeasurementMode.AmTimeDomain:
                case ManagedAmaMeasurementMode.AmSummary:
                    {
                        // The container name is the enum member's name, for example
                        // "CarrierPower"; formatting with "{0}" yields the same string as
                        // ToString.
                        string name = String.Format("{0}", amResult.ToString());

                        return new AmaDataContainer(name,
                                                  data.AmResultsDOB.GetResult((ManagedAmaAmResults)amResult),
                                                  data.AmResultsDOB.GetResultUnit((ManagedAmaAmResults)amResult),
                                                  data.AmResultsDOB.GetUpperLimitValue((ManagedAmaAmResults)amResult),
                                                  data.AmResultsDOB.GetUpperLimitUnit((ManagedAmaAmResults)amResult),
                                                  data.AmResultsDOB.GetUpperLimitResult((ManagedAmaAmResults)amResult),
                                                  data.AmResultsDOB.GetLowerLimitValue((ManagedAmaAmResults)amResult),
                                                  data.AmResultsDOB.GetLowerLimitUnit((ManagedAmaAmResults)amResult),
                                                  data.AmResultsDOB.GetLowerLimitResult((ManagedAmaAmResults)amResult));
                    }

                case ManagedAmaMeasurementMode.FmTimeDomain:
                case ManagedAmaMeasurementMode.FmSummary:
                    {
                        string name = String.Format("{0}", fmResult.ToString());

                        return new AmaDataContainer(name,
                                                  data.FmResultsDOB.GetResult((ManagedAmaFmResults)fmResult),
                                                  data.FmResultsDOB.GetResultUnit((ManagedAmaFmResults)fmResult),
                                                  data.FmResultsDOB.GetUpperLimitValue((ManagedAmaFmResults)fmResult),
                                                  data.FmResultsDOB.GetUpperLimitUnit((ManagedAmaFmResults)fmResult),
                                                  data.FmResultsDOB.GetUpperLimitResult((ManagedAmaFmResults)fmResult),
                                                  data.FmResultsDOB.GetLowerLimitValue((ManagedAmaFmResults)fmResult),
                                                  data.FmResultsDOB.GetLowerLimitUnit((ManagedAmaFmResults)fmResult),
                                                  data.FmResultsDOB.GetLowerLimitResult((ManagedAmaFmResults)fmResult));
                    }
            }

            // Reached only for modes outside the four cases above, which ConvertMode has already
            // rejected in GetMeasurementResultData.
            return null;
        }

    }
}
