using System;
using System.Linq;
using CallistoLib.Generic.Data;
using CallistoLib.Generic.Data.Spectrum;
using Trace = NorviRio.Generic.Data.Spectrum.Trace;

namespace CallistoLib.Helpers
{
    /// <summary>
    /// Static helpers that derive chart limits and post-process trace arrays for one selected trace
    /// of a spectrum measurement.
    /// </summary>
    public class SaTraceHelper
    {
        /// <summary>
        /// With zero span the X axis is time, so the upper limit is the sweep time instead of the
        /// stop frequency.
        /// </summary>
        public static double GetXMax(uint selectedTrace, SaFrequencySettingsWrapper frequencySettings, SaSweepSettingsWrapper sweepSettings)
        {
            if (frequencySettings.Span(selectedTrace) == 0)
            {
                return sweepSettings.SweepTime(selectedTrace);
            }
            return frequencySettings.Stop(selectedTrace);
        }

        /// <summary>
        /// Zero span means a time axis that always starts at 0; otherwise the axis starts at the
        /// start frequency.
        /// </summary>
        public static double GetXMin(uint selectedTrace, SaFrequencySettingsWrapper frequencySettings)
        {
            if (frequencySettings.Span(selectedTrace) == 0)
            {
                return 0;
            }
            return frequencySettings.Start(selectedTrace);
        }

        public static double GetYMax(uint selectedTrace, SaAmplitudeSettingsWrapper amplitudeSettings)
        {
            var refPos = amplitudeSettings.ReferencePosition(selectedTrace);
            var scRange = amplitudeSettings.ScaleRange(selectedTrace);
            // The part of the scale range above the reference level. Example: range 100, reference
            // position 0.8 gives offset 20, so a reference level of -10 puts the top at 10.
            var offset = scRange / 1 * (1 - refPos);

            // Any non-logarithmic scale uses a fixed 0 to 100 axis, independent of reference level
            // and range.
            if (amplitudeSettings.ScaleType(selectedTrace) != ScaleTypeEnum.Log)
            {
                return 100;
            }
            return amplitudeSettings.ReferenceLevel(selectedTrace) + offset;
        }

        public static double GetYMin(uint selectedTrace, SaAmplitudeSettingsWrapper amplitudeSettings)
        {
            if (amplitudeSettings.ScaleType(selectedTrace) != ScaleTypeEnum.Log)
            {
                return 0;
            }
            // Logarithmic bottom is exactly one scale range below the top, so both limits must
            // come from the same settings.
            return GetYMax(selectedTrace, amplitudeSettings) - amplitudeSettings.ScaleRange(selectedTrace);
        }

        /// <summary>
        /// Subtracts the stored memory trace from the live trace in place, or the reverse, and
        /// shifts the result by an offset. Both memory series are read before the mode check, so
        /// series 1 must exist even when no band is drawn. The memory arrays must be at least as
        /// long as the live ones or indexing throws.
        /// </summary>
        public static void DoTraceMath(uint selectedTrace, bool drawBand, SaAmplitudeSettingsWrapper amplitudeSettings, SaTraceSettingsWrapper traceSettings,
            FsmMemoryDOBWrapper[] memoryTrace, ref Trace retVal)
        {
            double[] seriesData = memoryTrace[selectedTrace].GetYSeries(0);
            double[] seriesBandData = memoryTrace[selectedTrace].GetYSeries(1);

            var scaleRange = amplitudeSettings.ScaleRange(selectedTrace);
            var posY = traceSettings.TraceMathPos(selectedTrace);
            // Places the difference on screen, measured from its bottom edge as GetYAtX does.
            // Example: range 100, position 30, reference level 0 at reference position 1 gives
            // 30 - 100 + 0 = -70.
            var offset = (scaleRange * posY) / 100 - scaleRange * amplitudeSettings.ReferencePosition(selectedTrace) + amplitudeSettings.ReferenceLevel(selectedTrace);

            // Any other mode, including NONE, leaves the trace unchanged.
            switch (traceSettings.TraceMathMode(selectedTrace))
            {
                case TraceMathModeEnum.MeasMinMem:
                    for (int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        retVal.Yseries[i] = retVal.Yseries[i] - seriesData[i] + offset;
                        if (drawBand)
                        {
                            retVal.Yseries2[i] = retVal.Yseries2[i] - seriesBandData[i] + offset;
                        }
                    }
                    break;
                case TraceMathModeEnum.MemMinMeas:
                    for (int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        retVal.Yseries[i] = seriesData[i] - retVal.Yseries[i] + offset;
                        if (drawBand)
                        {
                            retVal.Yseries2[i] = seriesBandData[i] - retVal.Yseries2[i] + offset;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts the trace from dBm to volts in place. Call it after trace math, because the
        /// subtraction works on logarithmic values.
        /// </summary>
        public static void DoLinearScale(uint selectedTrace, bool drawBand, SaAmplitudeSettingsWrapper amplitudeSettings, ref Trace retVal)
        {
            var conv = new LevelConverterWrapper(UnitsEnum.dBm, UnitsEnum.Volt, amplitudeSettings.RfImpedance(),
                                                 amplitudeSettings.ReferenceLevel(selectedTrace), EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace))));
            for (int i = 0; i < retVal.Yseries.Length; i++)
            {
                retVal.Yseries[i] = conv.Convert(retVal.Yseries[i]);
            }
            if (drawBand)
            {
                for (int i = 0; i < retVal.Yseries2.Length; i++)
                {
                    retVal.Yseries2[i] = conv.Convert(retVal.Yseries2[i]);
                }
            }
        }

        /// <summary>
        /// Method responsible for finding data values in array for a given X coordinate. sampleIndex is calculated as this coordinate in reference to the axis orientation
        /// and the width of the chart in pixels. YMax and YMin are also used to convert amplitude accordingly to the display format defined in amplitudeSettings parameter.
        /// </summary>
        /// <param name="X">X coordinate in the range of (XMax, XMin) for which value has to be returned</param>
        /// <param name="XMax">Maximum X value on the screen. Determined by span/stop or sweep time in span=0 case</param>
        /// <param name="XMin">Starting X value on the screen. Determined by start frequency or 0, in span=0 case</param>
        /// <param name="YMax">Maximum Y value on the screen. Determined by reference level and reference position</param>
        /// <param name="YMin">Minimum Y value on the screen. Determined by reference level and reference position and scale type</param>
        /// <param name="selectedTrace">Selected trace</param>
        /// <param name="amplitudeSettings">Amplitude settings dob wrapper</param>
        /// <param name="traceSettings">Trace settings dob wrapper</param>
        /// <param name="trace">Spectrum analyzer dataset</param>
        /// <param name="memoryTrace">Spectrum analyzer memory dataset</param>
        /// <returns>Value of Y for a given X in selected trace</returns>
        public static double GetYAtX(double X, double XMax, double XMin, double YMax, double YMin, uint selectedTrace,
            SaAmplitudeSettingsWrapper amplitudeSettings, SaTraceSettingsWrapper traceSettings, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] memoryTrace)
        {
            // Maps X linearly onto a fractional sample position. Example: 501 samples, X halfway
            // between XMin and XMax gives 250.0. XMax equal to XMin divides by zero, and the
            // result is NaN or infinite, which the range check rejects.
            double sampleIndex = (X - XMin) / (XMax - XMin) * (Instr_SpecWrapper.NumberOfSamples - 1);
            // A position below 0 or beyond the last sample returns NaN instead of extrapolating.
            if (sampleIndex >= 0 && sampleIndex < Instr_SpecWrapper.NumberOfSamples)
            {
                double val = 0;

                switch (traceSettings.TraceMathMode(selectedTrace))
                {
                    case TraceMathModeEnum.Off:
                        val = GetYAtX(sampleIndex, false, 0, selectedTrace, trace, memoryTrace);
                        break;
                    case TraceMathModeEnum.MeasMinMem:
                        // For band only maximum difference is taken into account.
                        val = GetYAtX(sampleIndex, false, 0, selectedTrace, trace, memoryTrace) -
                            GetYAtX(sampleIndex, true, 0, selectedTrace, trace, memoryTrace);
                        // Series 1 holds the band. The larger of the two differences is kept, so
                        // the band can only raise the value.
                        val = Math.Max(val, GetYAtX(sampleIndex, false, 1, selectedTrace, trace, memoryTrace) -
                            GetYAtX(sampleIndex, true, 1, selectedTrace, trace, memoryTrace));

                        // The position term maps the percentage onto the visible Y range, so the
                        // result depends on the YMax and YMin passed in.
                        val = val + YMin + (YMax - YMin) * (traceSettings.TraceMathPos(selectedTrace) / 100);
                        break;
                    case TraceMathModeEnum.MemMinMeas:
                        // For band only maximum difference is taken into account.
                        val = GetYAtX(sampleIndex, true, 0, selectedTrace, trace, memoryTrace) -
                            GetYAtX(sampleIndex, false, 0, selectedTrace, trace, memoryTrace);
                        val = Math.Max(val, GetYAtX(sampleIndex, true, 1, selectedTrace, trace, memoryTrace) -
                            GetYAtX(sampleIndex, false, 1, selectedTrace, trace, memoryTrace));

                        val = val + YMin + (YMax - YMin) * (traceSettings.TraceMathPos(selectedTrace) / 100);
                        break;
                }

                if (amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.Lin)
                {
                    return (new LevelConverterWrapper(UnitsEnum.dBm, UnitsEnum.Volt, amplitudeSettings.RfImpedance(),
                        amplitudeSettings.ReferenceLevel(selectedTrace), EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace)))).Convert(val));
                }
                else
                {
                    return val;
                }
            }
            return Double.NaN;
        }

        /// <summary>
        /// Method returns trace array value for a given range. Addtionally there is two extreams length of trace case and negative range case which are handled.
        /// </summary>
        /// <param name="sampleIndex">Index as between 0 and number of samples of data array</param>
        /// <param name="isMTrace">Flag if Memory Trace is the source</param>
        /// <param name="SeriesID">Id of data series (y1 or y2)</param>
        /// <param name="TraceNumber">Source trace number (0-3)</param>
        /// <param name="trace">Spectrum analyzer trace dataset</param>
        /// <param name="mTrace">Spectrum analyzer memory trace dataset</param>
        /// <returns>Amplitude value for given indexes</returns>
        public static double GetYAtX(double sampleIndex, bool isMTrace, uint SeriesID, uint TraceNumber, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] mTrace)
        {
            // The two neighbouring samples of a fractional position. They are clamped to the array
            // bounds so an edge position still indexes safely.
            var floor = (int)Math.Floor(sampleIndex);
            var ceiling = (int)Math.Ceiling(sampleIndex);
            int b1 = floor < 0 ? 0 : floor;
            int b2 = ceiling > Instr_SpecWrapper.NumberOfSamples - 1 ? Instr_SpecWrapper.NumberOfSamples - 1 : ceiling;

            if (isMTrace)
            {
                var v1 = mTrace[TraceNumber].GetYSeries(SeriesID)[b1];
                // A whole-number position, or a clamped edge, needs no interpolation.
                if (b1 == b2)
                {
                    return v1;
                }
                var v2 = mTrace[TraceNumber].GetYSeries(SeriesID)[b2];

                // Linear interpolation. Example: position 2.25 between values 10 and 14 gives 10 +
                // 4 * 0.25 = 11.
                return v1 + ((v2 - v1) * (sampleIndex - b1));
            }
            else
            {
                var v1 = trace[TraceNumber].GetYSeries(SeriesID)[b1];
                if (b1 == b2)
                {
                    return v1;
                }
                var v2 = trace[TraceNumber].GetYSeries(SeriesID)[b2];

                return v1 + ((v2 - v1) * (sampleIndex - b1));
            }
        }
    }
}
