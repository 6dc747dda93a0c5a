/*
 * Builds the marker rows for a spectrum measurement: n dB down bandwidth, frequency count, and a
 * position and value for each enabled marker. GetMarkerData reads the selected trace's settings
 * and gets axis limits and interpolated marker levels from SaTraceHelper. It converts levels with
 * LevelConverterWrapper and takes noise values from SaCalcNoiseWrapper. Slot 0 is handled first in
 * the loop because its value becomes the reference for delta markers and for noise on marker 2.
 * Each row is a label with either a value and unit or an empty string, appended in display order.
 */
namespace CallistoLib.Helpers
{
    using System;
    using System.Collections.Generic;
    using CallistoLib.FullSpectrumMode;
    using InstrumentViewInterface;
    using CallistoLib.Generic.Data;
    using NorviRio.Generic.Data;
    using ListItemUsage = NorviRio.Helpers.ListItemUsage;

    /// <summary>
    /// Has no state; its only member is static, so no instance is needed.
    /// </summary>
    public class SaMarkerHelper
    {
        /// <summary>
        /// Builds the labelled marker rows: n dB bandwidth, frequency count, then up to six markers
        /// with position and value.
        /// </summary>
        public static DataContainer[] GetMarkerData(SaFrequencySettingsWrapper frequencySettings, SaAmplitudeSettingsWrapper amplitudeSettings, SaSweepSettingsWrapper sweepSettings, SaTraceSettingsWrapper traceSettings, SaBandwidthSettingsWrapper bandwidthSettings, SaMarkerSettingsWrapper markerSettings, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] mTrace, ListItemUsage usage)
        {
            #region  Markers
            // Every per-trace setting below is read for this one trace index.
            var selectedTrace = traceSettings.SelectedTrace();
            List<DataContainer> markerData = new List<DataContainer>();
            // unitView is reassigned for each marker, while ampUnit keeps the trace's own
            // amplitude unit for the unit switches further down.
            var unitView = EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace));
            var ampUnit = unitView;
            double val;
            UnitsEnum uf;
            const double NA = Double.NaN;
            // mVal1 starts as NaN, so a delta marker seen while marker 1 is disabled gets NaN and
            // an empty value row.
            double mVal1 = NA;
            double mNdbVal = NA;
            // Every path of the switch that uses it assigns it first.
            double noiseRef;
            // Zero span puts marker positions in seconds, otherwise in hertz.
            if (frequencySettings.Span(selectedTrace) != 0) uf = UnitsEnum.Hertz;
            else uf = UnitsEnum.Second;

            // These limits are computed once and reused for the marker 0 index mapping and for
            // every GetYAtX call in the loop.
            var xMax = SaTraceHelper.GetXMax(selectedTrace, frequencySettings, sweepSettings);
            var xMin = SaTraceHelper.GetXMin(selectedTrace, frequencySettings);
            var yMax = SaTraceHelper.GetYMax(selectedTrace, amplitudeSettings);
            var yMin = SaTraceHelper.GetYMin(selectedTrace, amplitudeSettings);
            if (markerSettings.MarkerNdbDownState(0))
            {
                SaFindNdbDownPosWrapper nDbDownWarapper = new SaFindNdbDownPosWrapper();
                var marker0Pos = markerSettings.MarkerFrequencyAbsPosition(0);
                // Maps the marker 0 position to a sample index. Example: 1001 samples, range 0 to
                // 1000 Hz, marker at 250 Hz gives index 250.
                var xPos = (uint)Math.Round((marker0Pos - xMin) * (Instr_SpecWrapper.NumberOfSamples - 1) / (xMax - xMin));
                uint pos;
                uint pos1;
                bool highOk, lowOk;
                // The out values are used below as the low and high edge sample indices pos and
                // pos1, with lowOk and highOk telling whether each edge was found.
                nDbDownWarapper.FindNdbDownPos(trace[selectedTrace], markerSettings, xPos, float.MaxValue, out pos, out lowOk, out pos1, out highOk);
                // Heading row whose label is the n dB value, for example "3 dB" for a value of 3,
                // and whose content is the {Bandwidth} text key.
                markerData.Add(new DataContainer(markerSettings.MarkerNdbDownValue(0).ToString() + " dB", "{Bandwidth}"));
                // A bandwidth value is written only when both edges were found; otherwise the row
                // is left empty.
                if (lowOk && highOk != false)
                {
                    // Converts the sample indices back to x values; the bandwidth is their
                    // difference.
                    var xLow = ((xMax - xMin) * (pos / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + xMin);
                    var xHigh = ((xMax - xMin) * (pos1 / (Instr_SpecWrapper.NumberOfSamples - 1.0)) + xMin);
                    markerData.Add(new DataContainer(markerSettings.MarkerNdbDownValue(0).ToString() + " dB", new double?((xHigh - xLow)), uf));
                }
                else
                {
                    // The row is still added, with an empty value, when an edge is missing.
                    markerData.Add(new DataContainer(markerSettings.MarkerNdbDownValue(0).ToString() + " dB", ""));
                }
            }
            // pre is reused as the label prefix for every row added after this.
            string pre = "";
            if (markerSettings.FrequencyCountEnabled())
            {
                // CSV output uses the long text key, and any other usage uses the short one. The
                // marker labels below follow the same rule.
                pre = usage == ListItemUsage.CSV ? "{FrequencyCount}" : "{FrequencyCount_Short}";
                // The first row carries only a heading; the second carries the counted frequency
                // in hertz.
                markerData.Add(new DataContainer(pre, " "));
                markerData.Add(new DataContainer(pre, new double?(markerSettings.FrequencyCountFrequency()), UnitsEnum.Hertz));
            }
            // Six marker slots are checked; disabled ones add no rows.
            for (uint i = 0; i < 6; i++)
            {
                // Only CalcNoise can set noVal to false, and a false value blanks this marker's
                // value row.
                var noVal = true;
                if (markerSettings.MarkerEnabled(i))
                {
                    // Reset so that a value from the previous marker cannot carry over.
                    mNdbVal = Double.NaN;
                    if (frequencySettings.Span(selectedTrace) != 0)
                    {
                        val = markerSettings.MarkerFrequencyAbsPosition(i);
                    }
                    else
                    {
                        val = markerSettings.MarkerTimeAbsPosition(i);
                    }
                    // GetYAtX returns NaN for a position outside the axis and already applies any
                    // trace math. val keeps the position, and mNdbVal holds the level.
                    mNdbVal = SaTraceHelper.GetYAtX(val, xMax, xMin, yMax, yMin, selectedTrace, amplitudeSettings, traceSettings, trace, mTrace);
                    if (markerSettings.MarkerType(i) == Instr_GenWrapper.MarkerType.Main)
                    {
                        pre = usage == ListItemUsage.CSV ? "{Marker}" : "{Marker_Short}";
                        unitView = EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace));
                        // With trace math active, a main marker's value is shown in dB.
                        if (traceSettings.TraceMathMode(selectedTrace) != global::TraceMathModeEnum.Off && (unitView != UnitsEnum.Volt || unitView != UnitsEnum.Watt))
                            unitView = UnitsEnum.dB;
                    }
                    else
                    {
                        pre = usage == ListItemUsage.CSV ? "{DeltaMarker}" : "{DeltaMarker_Short}";
                        if (frequencySettings.Span(selectedTrace) != 0)
                        {
                            // Delta positions are measured from marker 1.
                            val -= markerSettings.MarkerFrequencyAbsPosition(0);
                        }
                        else
                        {
                            val -= markerSettings.MarkerTimeAbsPosition(0);
                        }

                        // A delta keeps linear and angle units. Any logarithmic unit becomes dB,
                        // since a difference of log levels is a ratio.
                        switch (ampUnit)
                        {
                            case UnitsEnum.Volt:
                                unitView = UnitsEnum.Volt;
                                break;
                            case UnitsEnum.Watt:
                                unitView = UnitsEnum.Watt;
                                break;
                            case UnitsEnum.Degree:
                                unitView = UnitsEnum.Degree;
                                break;
                            case UnitsEnum.Radian:
                                unitView = UnitsEnum.Radian;
                                break;
                            default:
                                unitView = UnitsEnum.dB;
                                break;
                        }
                    }
                    // Labels count from 1, so slot 0 becomes, for example, "{Marker}1".
                    pre = pre + (i + 1);
                    // The unit the trace data is stored in, taken from series 0. The conversions
                    // below start from it.
                    var mUView = trace[selectedTrace].YSeriesUnit(0);
                    var markerUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace)));
                    // One converter per marker, built from the impedance and reference level,
                    // serves every conversion of this marker's values.
                    var convert = new LevelConverterWrapper(mUView, markerUnit, amplitudeSettings.RfImpedance(), amplitudeSettings.ReferenceLevel(selectedTrace));
                    // Marker 1's value is kept as the reference that delta markers and noise
                    // marker 2 subtract.
                    if (i == 0) { mVal1 = mNdbVal; }
                    // Noise on marker 1 applies only when marker 2 is not a delta marker.
                    if (i == 0 && markerSettings.MarkerNoiseState(i) && !(markerSettings.MarkerEnabled(1) && markerSettings.MarkerType(1) == Instr_GenWrapper.MarkerType.Delta))
                    {
                        // For marker 1 the noise value replaces the level read from the trace.
                        mNdbVal = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(i), ref noVal);
                        // When no noise value is found the value is set to 0, and later the row is
                        // left empty because noVal is false.
                        if (noVal == false)
                        {
                            mNdbVal = 0;
                        }
                        if (mUView != EnumHelper.IfaceUnitToNative(unitView))
                        {
                            // Conversion happens only when the stored unit differs from the
                            // display unit.
                            mNdbVal = convert.Convert(mNdbVal);
                        }
                        // Noise values are per hertz, so the display unit gains a per hertz
                        // suffix.
                        switch (ampUnit)
                        {
                            case UnitsEnum.dBm:
                                unitView = UnitsEnum.dBmPerHertz;
                                break;
                            case UnitsEnum.dBmV:
                                unitView = UnitsEnum.dBmVPerHertz;
                                break;
                            case UnitsEnum.dBuV:
                                unitView = UnitsEnum.dBuVPerHertz;
                                break;
                            case UnitsEnum.Volt:
                                unitView = UnitsEnum.VoltPerSqrtHertz;
                                break;
                            case UnitsEnum.Watt:
                                unitView = UnitsEnum.WattPerHertz;
                                break;
                            default:
                                unitView = UnitsEnum.dBCPerHertz;
                                break;
                        }
                    }
                    else if (i == 1 && markerSettings.MarkerNoiseState(i))
                    {
                        // For linear and angle units the reference is recomputed as noise at
                        // marker 1; for log units marker 1's plain value is the reference.
                        switch (ampUnit)
                        {
                            case UnitsEnum.Volt:
                            case UnitsEnum.Watt:
                            case UnitsEnum.Degree:
                            case UnitsEnum.Radian:
                                // If this sets noVal to false, marker 2's own noise is never
                                // computed and its value row is left empty.
                                noiseRef = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(0), ref noVal);
                                if (noVal)
                                {
                                    noiseRef = convert.Convert(noiseRef);
                                }
                                break;
                            default:
                                // mVal1 is still in the trace's stored unit, so it is converted
                                // before it is used as the reference.
                                noiseRef = convert.Convert(mVal1);
                                break;
                        }
                        // Marker 2 noise is shown relative to the reference, in a relative per
                        // hertz unit.
                        if (noVal)
                        {
                            // CalcNoise can clear noVal again here, which also blanks the row.
                            mNdbVal = SaCalcNoiseWrapper.CalcNoise(trace[selectedTrace], traceSettings, bandwidthSettings, frequencySettings, sweepSettings, selectedTrace, markerSettings.MarkerPosition(i), ref noVal);
                            if (noVal)
                            {
                                mNdbVal = convert.Convert(mNdbVal);
                                // Example: a marker 2 noise of -80 and a reference of -30 give
                                // -50.
                                mNdbVal -= noiseRef;
                            }
                        }
                        // The unit is set even when no noise was found, though the value row is
                        // then empty.
                        switch (ampUnit)
                        {
                            case UnitsEnum.Volt:
                                unitView = UnitsEnum.VoltCPerSqrtHertz;
                                break;
                            case UnitsEnum.Watt:
                                unitView = UnitsEnum.WattCPerHertz;
                                break;
                            default:
                                unitView = UnitsEnum.dBCPerHertz;
                                break;
                        }
                    }
                    else
                    {
                        // Reached by main and delta markers without noise, and by noise markers
                        // beyond slot 1.
                        if (mUView != EnumHelper.IfaceUnitToNative(unitView))
                        {
                            mNdbVal = convert.Convert(mNdbVal);
                        }
                        if (markerSettings.MarkerType(i) == Instr_GenWrapper.MarkerType.Delta)
                        {
                            // A delta value is NaN when either value is NaN, and its row is left
                            // empty.
                            if (Double.IsNaN(mNdbVal) || Double.IsNaN(mVal1))
                            {
                                mNdbVal = Double.NaN;
                            }
                            else if (mUView != EnumHelper.IfaceUnitToNative(unitView))
                            {
                                // mVal1 is converted the same way as this marker's value, so both
                                // sides of the difference are in the display unit. Example: -20
                                // minus -35 gives 15 dB.
                                mNdbVal -= convert.Convert(mVal1);
                            }
                            else
                            {
                                mNdbVal -= mVal1;
                            }
                        }
                    }

                    // The position row is written for every enabled marker. For a delta marker it
                    // holds the offset from marker 1.
                    markerData.Add(new DataContainer(pre, new double?(val), uf));
                    // A value row is written only for a real number and when noise calculation,
                    // where used, succeeded.
                    if (!Double.IsNaN(mNdbVal) && noVal != false)
                    {
                        // The value row shares the position row's prefix, for example "{Marker}1
                        // {Value}".
                        markerData.Add(new DataContainer(pre + " {Value}", new double?(mNdbVal), unitView));
                    }
                    else
                    {
                        markerData.Add(new DataContainer(pre + " {Value}", ""));
                    }
                }
            }
            #endregion
            // Disabled features add no rows, so the array holds between 0 and 16 entries: 2 for
            // bandwidth, 2 for frequency count and 2 for each of six markers.
            return markerData.ToArray();
        }
    }
}
