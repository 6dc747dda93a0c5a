/*
 * Builds the marker readout rows for the selected trace. These are an optional n-dB-down bandwidth
 * pair, an optional frequency-counter pair, then a position row and a value row for each enabled
 * marker among the six. Each marker's y value is sampled through SaTraceHelper.GetYAtX and
 * converted from the trace's unit to the display unit. It may then become a delta against marker
 * 1, or a noise-density reading when that marker's noise mode is on. Marker 1 (index 0) is the
 * reference: its value is stored on the first loop pass, so the markers must be processed in index
 * order.
 */
using System;
using System.Collections.Generic;
using NorviRio.Generic.Data;
using IfaceUnitsEnum = InstrumentViewInterface.UnitsEnum;

namespace NorviRio.Helpers
{
    public class SaMarkerHelper
    {
        /// <summary>
        /// The settings wrappers are all queried for the selected trace; trace, mTrace and
        /// waterfall are the sources GetYAtX samples from. The result is empty when no marker,
        /// n-dB-down or counter feature is on. Name tokens take their short variants unless usage
        /// is CSV.
        /// </summary>
        public static DataContainer[] GetMarkerData(SaFrequencySettingsWrapper frequencySettings, SaAmplitudeSettingsWrapper amplitudeSettings, SaSweepSettingsWrapper sweepSettings, SaTraceSettingsWrapper traceSettings, SaBandwidthSettingsWrapper bandwidthSettings, SaMarkerSettingsWrapper markerSettings, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] mTrace, WaterfallDOBWrapper waterfall, ListItemUsage usage)
        {
            uint selectedTrace = traceSettings.SelectedTrace();
            List<DataContainer> retVal = new List<DataContainer>();
            IfaceUnitsEnum ampUnit = EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace));
            // Remains NaN unless marker 1 is enabled, in which case every delta marker's value row
            // comes out empty.
            double marker1Value = double.NaN;

            IfaceUnitsEnum xUnit = frequencySettings.Span(selectedTrace) != 0
                ? IfaceUnitsEnum.Hertz
                : IfaceUnitsEnum.Second;

            // These axis bounds convert marker x positions to sample indices and back; in zero
            // span the axis runs from 0 to the sweep time.
            double xMax = SaTraceHelper.GetXMax(selectedTrace, frequencySettings, sweepSettings);
            double xMin = SaTraceHelper.GetXMin(selectedTrace, frequencySettings);
            double yMax = SaTraceHelper.GetYMax(selectedTrace, amplitudeSettings);
            double yMin = SaTraceHelper.GetYMin(selectedTrace, amplitudeSettings);

            if (markerSettings.MarkerNdbDownState(0))
            {
                SaFindNdbDownPosWrapper ndbDown = new SaFindNdbDownPosWrapper();
                double markerPos = markerSettings.MarkerFrequencyAbsPosition(0);
                // Example: on an axis from 1 to 2 MHz with 1001 samples, a marker at 1.5 MHz maps
                // to index (0.5 MHz * 1000) / 1 MHz = 500.
                uint markerIndex = (uint)Math.Round((markerPos - xMin) * (Instr_SpecWrapper.NumberOfSamples - 1) / (xMax - xMin));
                uint leftIndex;
                bool leftFound;
                uint rightIndex;
                bool rightFound;
                ndbDown.FindNdbDownPos(trace[selectedTrace], markerSettings, markerIndex, float.MaxValue, out leftIndex, out leftFound, out rightIndex, out rightFound);

                // The heading row and the value row share the same "n dB" name.
                string ndbName = markerSettings.MarkerNdbDownValue(0).ToString() + " dB";
                retVal.Add(new DataContainer(ndbName, "{Bandwidth}"));
                // If either edge is missing, the value row is still added but left empty, so the
                // pair is kept.
                if (leftFound && rightFound)
                {
                    // Example: index 250 out of 1001 samples on a 1 to 2 MHz axis gives 1 MHz +
                    // 0.25 * 1 MHz = 1.25 MHz; the bandwidth is right minus left in the x unit.
                    double left = (xMax - xMin) * (leftIndex / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + xMin;
                    double right = (xMax - xMin) * (rightIndex / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + xMin;
                    retVal.Add(new DataContainer(ndbName, right - left, xUnit));
                }
                else
                    retVal.Add(new DataContainer(ndbName, ""));
            }

            string name = "";
            if (markerSettings.FrequencyCountEnabled())
            {
                name = usage == ListItemUsage.CSV ? "{FrequencyCount}" : "{FrequencyCount_Short}";
                // A label row with a blank text, followed by the counted frequency in hertz.
                retVal.Add(new DataContainer(name, " "));
                retVal.Add(new DataContainer(name, markerSettings.FrequencyCountFrequency(), IfaceUnitsEnum.Hertz));
            }

            // Six marker slots are checked; slot 0 is marker 1, the reference for delta and noise
            // readings.
            for (uint marker = 0; marker < 6; marker++)
            {
                bool valid = true;
                if (!markerSettings.MarkerEnabled(marker))
                    continue;

                // In zero span, markers are placed by time instead of frequency.
                double xValue = frequencySettings.Span(selectedTrace) != 0
                    ? markerSettings.MarkerFrequencyAbsPosition(marker)
                    : markerSettings.MarkerTimeAbsPosition(marker);
                double yValue = SaTraceHelper.GetYAtX(xValue, xMax, xMin, yMax, yMin, selectedTrace, amplitudeSettings, traceSettings, trace, mTrace, waterfall);

                IfaceUnitsEnum valueUnit;
                // A main marker shows its absolute level. With trace math on and a unit other than
                // volts or watts, the value is a difference of levels and is reported in dB.
                if (markerSettings.MarkerType(marker) == Instr_GenWrapper.MarkerType.Main)
                {
                    name = usage == ListItemUsage.CSV ? "{Marker}" : "{Marker_Short}";
                    valueUnit = ampUnit;
                    if (traceSettings.TraceMathMode(selectedTrace) != TraceMathModeEnum.Off && (ampUnit != IfaceUnitsEnum.Volt && ampUnit != IfaceUnitsEnum.Watt))
                        valueUnit = IfaceUnitsEnum.dB;
                }
                else
                {
                    name = usage == ListItemUsage.CSV ? "{DeltaMarker}" : "{DeltaMarker_Short}";
                    // A delta marker reports its x position relative to marker 1's position.
                    if (frequencySettings.Span(selectedTrace) != 0)
                        xValue -= markerSettings.MarkerFrequencyAbsPosition(0);
                    else
                        xValue -= markerSettings.MarkerTimeAbsPosition(0);

                    // Linear units keep the amplitude unit for the difference; log units become
                    // dB.
                    switch (ampUnit)
                    {
                        case IfaceUnitsEnum.Volt:
                        case IfaceUnitsEnum.Watt:
                        case IfaceUnitsEnum.MilliVolt:
                        case IfaceUnitsEnum.MilliWatt:
                            valueUnit = ampUnit;
                            break;
                        default:
                            valueUnit = IfaceUnitsEnum.dB;
                            break;
                    }
                }

                // Example: slot 2 becomes "{Marker}3", or "{DeltaMarker}3" for a delta marker.
                name += (marker + 1).ToString();
                UnitsEnum traceUnit = trace[selectedTrace].YSeriesUnit(0);
                UnitsEnum displayUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace)));
                // Converts from the unit the trace stores its samples in to the display amplitude
                // unit.
                LevelConverterWrapper lvlConv = new LevelConverterWrapper(traceUnit, displayUnit, amplitudeSettings.RfImpedance(), amplitudeSettings.ReferenceLevel(selectedTrace));

                // Stored before any noise handling, so later markers see marker 1's sampled level
                // even when marker 1 itself shows noise.
                if (marker == 0)
                    marker1Value = yValue;

                // Marker 1 shows noise only when marker 2 is not an enabled delta marker;
                // otherwise it falls through to the plain level branch below.
                if (marker == 0 && markerSettings.MarkerNoiseState(marker)
                    && (!markerSettings.MarkerEnabled(1) || markerSettings.MarkerType(1) != Instr_GenWrapper.MarkerType.Delta))
                {
                    yValue = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(marker), ref valid);
                    // A failed noise calculation clears valid, which makes the value row empty
                    // whatever yValue holds.
                    if (!valid)
                        yValue = 0;
                    if (traceUnit != EnumHelper.IfaceUnitToNative(valueUnit))
                        yValue = lvlConv.Convert(yValue);

                    // The unit becomes a per-hertz density, or per square-root hertz for volts;
                    // any other amplitude unit is reported as unknown.
                    switch (ampUnit)
                    {
                        case IfaceUnitsEnum.dBm:
                            valueUnit = IfaceUnitsEnum.dBmPerHertz;
                            break;
                        case IfaceUnitsEnum.dBmV:
                            valueUnit = IfaceUnitsEnum.dBmVPerHertz;
                            break;
                        case IfaceUnitsEnum.dBuV:
                            valueUnit = IfaceUnitsEnum.dBuVPerHertz;
                            break;
                        case IfaceUnitsEnum.Volt:
                            valueUnit = IfaceUnitsEnum.VoltPerSqrtHertz;
                            break;
                        case IfaceUnitsEnum.Watt:
                            valueUnit = IfaceUnitsEnum.WattPerHertz;
                            break;
                        default:
                            valueUnit = IfaceUnitsEnum.UnknownUnit;
                            break;
                    }
                }
                else if (marker == 1 && markerSettings.MarkerNoiseState(marker))
                {
                    double refNoise;
                    switch (ampUnit)
                    {
                        case IfaceUnitsEnum.Volt:
                        case IfaceUnitsEnum.Watt:
                        case IfaceUnitsEnum.MilliVolt:
                        case IfaceUnitsEnum.MilliWatt:
                            refNoise = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(0), ref valid);
                            if (valid)
                                refNoise = lvlConv.Convert(refNoise);
                            break;
                        default:
                            refNoise = lvlConv.Convert(marker1Value);
                            break;
                    }

                    // If the reference calculation failed, marker 2's own noise is not computed
                    // and its value row is left empty.
                    if (valid)
                    {
                        yValue = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(marker), ref valid);
                        if (valid)
                        {
                            yValue = lvlConv.Convert(yValue);
                            yValue -= refNoise;
                        }
                    }

                    // The units are carrier-relative per-hertz densities to match the subtraction
                    // above.
                    switch (ampUnit)
                    {
                        case IfaceUnitsEnum.Volt:
                            valueUnit = IfaceUnitsEnum.VoltCPerSqrtHertz;
                            break;
                        case IfaceUnitsEnum.Watt:
                            valueUnit = IfaceUnitsEnum.WattCPerHertz;
                            break;
                        default:
                            valueUnit = IfaceUnitsEnum.dBCPerHertz;
                            break;
                    }
                }
                else
                {
                    // Conversion happens only when the trace unit differs from the unit the value
                    // is reported in.
                    if (traceUnit != EnumHelper.IfaceUnitToNative(valueUnit))
                        yValue = lvlConv.Convert(yValue);

                    if (markerSettings.MarkerType(marker) == Instr_GenWrapper.MarkerType.Delta)
                    {
                        // A missing level at either marker yields NaN, which produces an empty
                        // value row.
                        if (double.IsNaN(yValue) || double.IsNaN(marker1Value))
                            yValue = double.NaN;
                        else if (traceUnit != EnumHelper.IfaceUnitToNative(valueUnit))
                            yValue -= lvlConv.Convert(marker1Value);
                        else
                            yValue -= marker1Value;
                    }
                }

                // The position row is always added; the value row is empty when yValue is NaN or a
                // noise calculation failed.
                retVal.Add(new DataContainer(name, xValue, xUnit));
                if (!double.IsNaN(yValue) && valid)
                    retVal.Add(new DataContainer(name + " {Value}", yValue, valueUnit));
                else
                    retVal.Add(new DataContainer(name + " {Value}", ""));
            }
            return retVal.ToArray();
        }
    }
}
