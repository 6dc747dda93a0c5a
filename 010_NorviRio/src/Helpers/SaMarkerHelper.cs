/*
 * Builds the marker readout rows for the selected trace as a flat list of DataContainer entries:
 * an optional n dB down bandwidth, an optional frequency count, then a position row and a value
 * row for each enabled marker. The X axis is frequency or time depending on the span. Marker
 * levels come from SaTraceHelper.GetYAtX and are converted from the trace unit to the presentation
 * unit. Delta markers are measured against marker 1 (index 0), whose level is saved while index 0
 * is processed, so the loop order matters. Noise markers replace the level with
 * SaCalcNoiseWrapper.CalcNoise results and switch to per-hertz units. The usage argument picks
 * long labels for CSV and short ones for other uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorviRio.Generic.Data;
using InstrumentViewInterface;

namespace NorviRio.Helpers
{
    public class SaMarkerHelper
    {
        public static DataContainer[] GetMarkerData(
            SaFrequencySettingsWrapper frequencySettings,
            SaAmplitudeSettingsWrapper amplitudeSettings,
            SaSweepSettingsWrapper sweepSettings,
            SaTraceSettingsWrapper traceSettings,
            SaBandwidthSettingsWrapper bandwidthSettings,
            SaMarkerSettingsWrapper markerSettings,
            FsmSpectrumDOBWrapper[] trace,
            FsmMemoryDOBWrapper[] mTrace,
            WaterfallDOBWrapper waterfall,
            ListItemUsage usage)
        {
            // Every value below is computed for the trace selected in traceSettings.
            uint selectedTrace = traceSettings.SelectedTrace();
            List<DataContainer> ret = new List<DataContainer>();
            //iface unit for amplitudes
            InstrumentViewInterface.UnitsEnum eAmpUnit = EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace));
            //iface unit for frequencies/time
            InstrumentViewInterface.UnitsEnum eXUnit;
            // Holds NaN until marker index 0 is processed. If marker 1 is disabled it stays NaN,
            // and delta markers in the level path then get NaN and an empty value row.
            double marker1 = double.NaN;

            //is frequency or time domain?
            if (frequencySettings.Span(selectedTrace) != 0)
                eXUnit = InstrumentViewInterface.UnitsEnum.HERTZ;
            else
                eXUnit = InstrumentViewInterface.UnitsEnum.SECOND;

            //abscissa
            double XMax = SaTraceHelper.GetXMax(selectedTrace, frequencySettings, sweepSettings);
            // Display bounds, used to map marker positions to sample indices and passed on to
            // GetYAtX for trace math offsets and interpolation.
            double XMin = SaTraceHelper.GetXMin(selectedTrace, frequencySettings);
            double YMax = SaTraceHelper.GetYMax(selectedTrace, amplitudeSettings);
            double YMin = SaTraceHelper.GetYMin(selectedTrace, amplitudeSettings);

            //ndb down calculation
            if (markerSettings.MarkerNdbDownState(0))
            {
                double markerPos = markerSettings.MarkerFrequencyAbsPosition(0);
                // Nearest sample index of marker 1's frequency position, from round((x - XMin) *
                // (N - 1) / (XMax - XMin)). Example: XMin 0, XMax 1000, N 1001, x 250 gives index
                // 250.
                uint pos = (uint)Math.Round((markerPos - XMin) * (Instr_SpecWrapper.NumberOfSamples - 1) / (XMax - XMin));
                uint pos_down = 0, pos_up = 0;
                bool found_down = false, found_up = false;
                SaFindNdbDownPosWrapper helper = new SaFindNdbDownPosWrapper();
                // Searches the selected trace on both sides of pos for the n dB down points; each
                // found flag tells whether that side was located.
                helper.FindNdbDownPos(trace[selectedTrace], markerSettings, pos, float.MaxValue, ref pos_down, ref found_down, ref pos_up, ref found_up);
                // A label row for the bandwidth comes first, followed by one value row, so the
                // block always has two rows.
                ret.Add(new DataContainer(markerSettings.MarkerNdbDownValue(0) + " dB", "{Bandwidth}"));

                if (found_down == true && found_up == true)
                {
                    // Inverse of the mapping above, turning sample indices back into X units.
                    // Example: indices 200 and 300 with XMin 0, XMax 1000 and N 1001 give 200 and
                    // 300, so the bandwidth is 100.
                    double down = (XMax - XMin) * (pos_down / ((double)Instr_SpecWrapper.NumberOfSamples - 1)) + XMin;
                    double up = (XMax - XMin) * (pos_up / ((double)Instr_SpecWrapper.NumberOfSamples - 1)) + XMin;
                    ret.Add(new DataContainer(markerSettings.MarkerNdbDownValue(0) + " dB", up - down, eXUnit));
                }
                else
                {
                    // When either side is not found, the value row is added with an empty value.
                    ret.Add(new DataContainer(markerSettings.MarkerNdbDownValue(0) + " dB", ""));
                }
            }

            string markerName = "";
            //Frequency count
            if (markerSettings.FrequencyCountEnabled())
            {
                markerName = usage == ListItemUsage.CSV ? "{FrequencyCount}" : "{FrequencyCount_Short}";
                // A label row with a blank value, then the counted frequency in hertz.
                ret.Add(new DataContainer(markerName, " "));
                ret.Add(new DataContainer(markerName, markerSettings.FrequencyCountFrequency(), InstrumentViewInterface.UnitsEnum.HERTZ));
            }

            //markers
            for (uint i = 0; i < 6U; i++)
            {
                // Cleared by CalcNoise when it gives no usable value; a cleared marker gets an
                // empty value row at the end.
                bool isAmptToBeConverted = true;
                if (markerSettings.MarkerEnabled(i))
                {
                    InstrumentViewInterface.UnitsEnum eMarkerAmpUnit;
                    double val = double.NaN, pos;
                    if (frequencySettings.Span(selectedTrace) != 0)
                        pos = markerSettings.MarkerFrequencyAbsPosition(i);
                    else
                        pos = markerSettings.MarkerTimeAbsPosition(i);

                    // The interpolated level is read first; the noise branches below overwrite it.
                    val = SaTraceHelper.GetYAtX(pos, XMax, XMin, YMax, YMin, selectedTrace, amplitudeSettings, traceSettings, trace, mTrace, waterfall);

                    if (markerSettings.MarkerType(i) == Instr_GenWrapper.MarkerType.NormalMarker)
                    {
                        markerName = usage == ListItemUsage.CSV ? "{Marker}" : "{Marker_Short}";
                        eMarkerAmpUnit = eAmpUnit;

                        // With trace math on, log-unit values are differences and are shown in dB;
                        // VOLT and WATT keep their unit.
                        if (traceSettings.TraceMathMode(selectedTrace) != TraceMathModeEnum.Off_Normal)
                        {
                            if (eAmpUnit != InstrumentViewInterface.UnitsEnum.VOLT && eAmpUnit != InstrumentViewInterface.UnitsEnum.WATT)
                                eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.DB;
                        }
                    }
                    else //delta marker
                    {
                        // A delta marker shows its position relative to marker 1; the offset
                        // is read at index 0.
                        markerName = usage == ListItemUsage.CSV ? "{DeltaMarker}" : "{DeltaMarker_Short}";
                        //difference between delta marker and normal marker
                        if (frequencySettings.Span(selectedTrace) != 0)
                            pos -= markerSettings.MarkerFrequencyAbsPosition(0);
                        else
                            pos -= markerSettings.MarkerTimeAbsPosition(0);

                        // Linear units keep their unit for the delta value; every other unit shows
                        // the difference in dB.
                        switch (eAmpUnit)
                        {
                            case InstrumentViewInterface.UnitsEnum.VOLT: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.VOLT; break;
                            case InstrumentViewInterface.UnitsEnum.WATT: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.WATT; break;
                            case InstrumentViewInterface.UnitsEnum.AMPERE: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.AMPERE; break;
                            case InstrumentViewInterface.UnitsEnum.VOLT_PER_METER: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.VOLT_PER_METER; break;
                            default: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.DB; break;
                        }
                    }

                    markerName += (i + 1).ToString();
                    UnitsEnum eTraceUnit = trace[selectedTrace].YSeriesUnit(0);
                    UnitsEnum ePresentationUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace)));
                    // Converts from the trace's native Y unit to the presentation amplitude unit.
                    // It is used both for this marker's level and for marker 1's saved level.
                    LevelConverterWrapper converter = new LevelConverterWrapper(eTraceUnit, ePresentationUnit, amplitudeSettings.RfImpedance(), amplitudeSettings.ReferenceLevel(selectedTrace));
                    if (i == 0)
                    {
                        // Marker 1's raw, unconverted level is kept; delta markers convert it with
                        // the same converter when their own value was converted.
                        marker1 = val;
                    }

                    //calculations for marker noise
                    if (i == 0 && markerSettings.MarkerNoiseState(i) && (markerSettings.MarkerEnabled(1) == false || markerSettings.MarkerType(1) != Instr_GenWrapper.MarkerType.DeltaMarker))
                    {
                        //marker noise
                        val = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(i), ref isAmptToBeConverted);
                        // When CalcNoise gives no convertible value, val is zeroed, and the row is
                        // still shown empty because the flag is false.
                        if (isAmptToBeConverted == false)
                            val = 0;
                        if (eTraceUnit != EnumHelper.IfaceUnitToNative(eMarkerAmpUnit))
                            val = converter.Convert(val);
                        //sets the marker units based on old ones 
                        switch (eAmpUnit)
                        {
                            case InstrumentViewInterface.UnitsEnum.DBMV: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.DBMV_PER_HERTZ; break;
                            case InstrumentViewInterface.UnitsEnum.DBUV: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.DBUV_PER_HERTZ; break;
                            case InstrumentViewInterface.UnitsEnum.DBUA: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.DBUA_PER_HERTZ; break;
                            case InstrumentViewInterface.UnitsEnum.VOLT: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.VOLT_PER_HERTZ; break;
                            case InstrumentViewInterface.UnitsEnum.WATT: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.WATT_PER_HERTZ; break;
                            default: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.DB_PER_HERTZ; break;
                        }
                    }
                    else if (i == 1 && markerSettings.MarkerNoiseState(i)) //normal marker to delta marker between --> noise
                    {
                        //marker noise
                        double val2;
                        // For linear units, the reference is marker 1's noise value; otherwise
                        // it is marker 1's level converted to the presentation unit.
                        switch (eAmpUnit)
                        {
                            case InstrumentViewInterface.UnitsEnum.VOLT:
                            case InstrumentViewInterface.UnitsEnum.WATT:
                            case InstrumentViewInterface.UnitsEnum.AMPERE:
                            case InstrumentViewInterface.UnitsEnum.VOLT_PER_METER:
                                val2 = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(0), ref isAmptToBeConverted);
                                if (isAmptToBeConverted == true)
                                    val2 = converter.Convert(val2);
                                break;
                            default:
                                // The reference here is marker 1's raw level from GetYAtX, not its
                                // noise.
                                val2 = converter.Convert(marker1);
                                break;
                        }
                        // If computing the reference cleared the flag, marker 2's noise is not
                        // calculated and its value row is left empty.
                        if (isAmptToBeConverted == true)
                        {
                            val = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(i), ref isAmptToBeConverted);
                            if (isAmptToBeConverted == true)
                            {
                                val = converter.Convert(val);
                                // Difference in the presentation unit. Example: marker 2 noise of
                                // -90 against a reference of -100 gives 10.
                                val -= val2;
                            }
                        }
                        //sets the marker units based on old ones 
                        switch (eAmpUnit)
                        {
                            // The _D units mark a noise difference between markers instead of an
                            // absolute noise density.
                            case InstrumentViewInterface.UnitsEnum.VOLT: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.VOLT_PER_HERTZ_D; break;
                            case InstrumentViewInterface.UnitsEnum.WATT: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.WATT_PER_HERTZ_D; break;
                            case InstrumentViewInterface.UnitsEnum.DBPW:
                            default: eMarkerAmpUnit = InstrumentViewInterface.UnitsEnum.DB_PER_HERTZ_D; break;
                        }
                    }
                    else //normal marker or marker delta
                    {
                        // Conversion only happens when the marker unit differs from the trace
                        // unit, for example not for a delta in dB taken from a dB trace.
                        if (eTraceUnit != EnumHelper.IfaceUnitToNative(eMarkerAmpUnit))
                            val = converter.Convert(val);

                        //delta marker part 2, calculate the value
                        if (markerSettings.MarkerType(i) == Instr_GenWrapper.MarkerType.DeltaMarker)
                        {
                            // A NaN on either side makes the delta NaN, and NaN is shown as an
                            // empty value row.
                            if (double.IsNaN(val) || double.IsNaN(marker1))
                                val = double.NaN;
                            else
                            {
                                // Both operands are subtracted in the same unit. Example: marker 2
                                // at -30 dBm and marker 1 at -20 dBm give -10.
                                if (eTraceUnit != EnumHelper.IfaceUnitToNative(eMarkerAmpUnit))
                                    val -= converter.Convert(marker1);
                                else
                                    val -= marker1;
                            }
                        }
                    }

                    // The position row holds the absolute position, or the offset from marker 1
                    // for delta markers.
                    ret.Add(new DataContainer(markerName, pos, eXUnit));
                    if (double.IsNaN(val) || isAmptToBeConverted == false)
                    {
                        ret.Add(new DataContainer(markerName + " {Value}", ""));
                    }
                    else
                    {
                        ret.Add(new DataContainer(markerName + " {Value}", val, eMarkerAmpUnit));
                    }
                }
            }

            return ret.ToArray();
        }
    }
}
