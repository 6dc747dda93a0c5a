/*
 * Maps display settings to axis bounds, and trace samples to displayed values, for the selected
 * trace. GetXMin and GetXMax give the X range: start to stop frequency, or 0 to sweep time in zero
 * span. GetYMin and GetYMax give the Y range on log scale and a fixed 0 to 100 on linear scale.
 * DoTraceMath and DoLinearScale change a whole Trace in place. The GetYAtX pair reads one value:
 * the public overload maps X to a fractional sample index and applies trace math and linear
 * conversion, and the index overload interpolates neighbouring samples of waterfall, memory or
 * live data.
 */
using System;
using System.Linq;
using System.Text;
using NorviRio.Generic.Data.Spectrum;
using InstrumentViewInterface;

namespace NorviRio.Helpers
{
    public class SaTraceHelper
    {
        public static double GetXMax(
            uint selectedTrace,
            SaFrequencySettingsWrapper frequencySettings,
            SaSweepSettingsWrapper sweepSettings)
        {
            // In zero span the X axis is time, running from 0 up to the sweep time.
            return frequencySettings.Span(selectedTrace) != 0.0 ? frequencySettings.Stop(selectedTrace) : sweepSettings.SweepTime(selectedTrace);
        }

        public static double GetXMin(uint selectedTrace, SaFrequencySettingsWrapper frequencySettings)
        {
            return frequencySettings.Span(selectedTrace) != 0.0 ? frequencySettings.Start(selectedTrace) : 0.0;
        }

        public static double GetYMax(uint selectedTrace, SaAmplitudeSettingsWrapper amplitudeSettings)
        {
            // ReferencePosition is a fraction of the range measured from the bottom. Example:
            // range 100, position 0.9 and reference level 0 give YMax 10 and YMin -90.
            double ret = amplitudeSettings.ScaleRange(selectedTrace) * (1.0 - amplitudeSettings.ReferencePosition(selectedTrace));

            // Any scale other than LOG uses a fixed top of 100.
            return amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.LOG ? amplitudeSettings.ReferenceLevel(selectedTrace) + ret : 100.0;
        }

        public static double GetYMin(uint selectedTrace, SaAmplitudeSettingsWrapper amplitudeSettings)
        {
            // YMin lies exactly one scale range below YMax on log scale.
            return amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.LOG ? GetYMax(selectedTrace, amplitudeSettings) - amplitudeSettings.ScaleRange(selectedTrace) : 0.0;
        }

        public static void DoTraceMath(
            uint selectedTrace,
            bool drawBand,
            SaAmplitudeSettingsWrapper amplitudeSettings,
            SaTraceSettingsWrapper traceSettings,
            FsmMemoryDOBWrapper[] memoryTrace,
            ref Trace retVal)
        {
            double[] yMTrace1 = memoryTrace[selectedTrace].GetYSeries(0);
            // Memory series 0 pairs with Yseries and series 1 with Yseries2; series 1 is only used
            // when drawBand is true.
            double[] yMTrace2 = memoryTrace[selectedTrace].GetYSeries(1);

            double referenceRange = amplitudeSettings.ScaleRange(selectedTrace);
            double referenceLevelPosition = traceSettings.TraceMathPos(selectedTrace);

            // Shifts the difference so the math reference sits at TraceMathPos percent of the
            // range, from the bottom of the screen as in GetYAtX. Example: range 100, pos 50 and
            // reference level 0 at reference position 1 give -50.
            double mathReferenceLevelOffset = (referenceRange * referenceLevelPosition / 100.0 - referenceRange * amplitudeSettings.ReferencePosition(selectedTrace)) + amplitudeSettings.ReferenceLevel(selectedTrace);
            // Modes without a case, such as Off_Normal, leave retVal unchanged.
            switch(traceSettings.TraceMathMode(selectedTrace))
            {
                case TraceMathModeEnum.Document_vs_Ref:
                    for(int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        // Live minus memory, shifted by the offset. Example: live -40, memory -45
                        // and offset -50 give -45.
                        retVal.Yseries[i] = retVal.Yseries[i] - yMTrace1[i] + mathReferenceLevelOffset;
                        if (drawBand == true)
                            retVal.Yseries2[i] = retVal.Yseries2[i] - yMTrace2[i] + mathReferenceLevelOffset;
                    }
                    break;

                case TraceMathModeEnum.Ref_vs_Document:
                    for (int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        // Same as above with the operands swapped: memory minus live, plus the
                        // offset.
                        retVal.Yseries[i] = yMTrace1[i] - retVal.Yseries[i] + mathReferenceLevelOffset;
                        if (drawBand == true)
                            retVal.Yseries2[i] = yMTrace2[i] - retVal.Yseries2[i] + mathReferenceLevelOffset;
                    }
                    break;
            }
        }

        public static void DoLinearScale(
            uint selectedTrace,
            bool drawBand,
            SaAmplitudeSettingsWrapper amplitudeSettings,
            ref Trace retVal)
        {
            // Converts from watts to dBm, using the selected trace's impedance, reference level
            // and amplitude unit. GetYAtX uses the same settings for single values.
            LevelConverterWrapper converter = new LevelConverterWrapper(
                UnitsEnum.WATT,
                UnitsEnum.DBM,
                amplitudeSettings.RfImpedance(),
                amplitudeSettings.ReferenceLevel(selectedTrace),
                EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace)))
                );

            for (int i = 0; i < retVal.Yseries.Length; i++)
            {
                retVal.Yseries[i] = converter.Convert(retVal.Yseries[i]);
            }
            // Yseries2 is only touched when drawBand is true, so callers must fill it in that
            // case.
            if (drawBand == true)
            {
                for (int i = 0; i < retVal.Yseries2.Length; i++)
                {
                    retVal.Yseries2[i] = converter.Convert(retVal.Yseries2[i]);
                }
            }
        }

        public static double GetYAtX(
            double X,
            double XMax,
            double XMin,
            double YMax,
            double YMin,
            uint selectedTrace,
            SaAmplitudeSettingsWrapper amplitudeSettings,
            SaTraceSettingsWrapper traceSettings,
            FsmSpectrumDOBWrapper[] trace,
            FsmMemoryDOBWrapper[] memoryTrace,
            WaterfallDOBWrapper waterfall)
        {
            // Fractional sample index of X. Example: XMin 1e6, XMax 2e6, N 1001 and X 1.5e6 give
            // 500.
            double X_index = ((X - XMin) / (XMax - XMin)) * (Instr_SpecWrapper.NumberOfSamples - 1);

            // Positions outside the trace return NaN. An index between N - 1 and N passes this
            // check and is clamped to the last sample by the other overload.
            if ((X_index >= 0) && (X_index < Instr_SpecWrapper.NumberOfSamples))
            {
                double val = 0;
                switch (traceSettings.TraceMathMode(selectedTrace))
                {
                    case TraceMathModeEnum.Off_Normal:
                        // Reads live series 0 only, with no memory trace involved.
                        val = GetYAtX(X_index, false, 0, selectedTrace, trace, memoryTrace, waterfall);
                        break;
                    case TraceMathModeEnum.Document_vs_Ref:
                        // The larger of the series 0 and series 1 differences is used, so the
                        // band's upper edge decides the value.
                        val = GetYAtX(X_index, false, 0, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(X_index, true, 0, selectedTrace, trace, memoryTrace, waterfall);
                        val = Math.Max(val, GetYAtX(X_index, false, 1, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(X_index, true, 1, selectedTrace, trace, memoryTrace, waterfall));
                        // Places a zero difference at TraceMathPos percent of the Y range from the
                        // bottom. Example: YMin -90, YMax 10 and pos 50 add -40.
                        val += YMin + ((YMax - YMin) * (traceSettings.TraceMathPos(selectedTrace) / 100.0));
                        break;
                    case TraceMathModeEnum.Ref_vs_Document:
                        val = GetYAtX(X_index, true, 0, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(X_index, false, 0, selectedTrace, trace, memoryTrace, waterfall);
                        val = Math.Max(val, GetYAtX(X_index, true, 1, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(X_index, false, 1, selectedTrace, trace, memoryTrace, waterfall));
                        val += YMin + ((YMax - YMin) * (traceSettings.TraceMathPos(selectedTrace) / 100.0));
                        break;
                }

                // On linear scale the value goes through the same watts-to-dBm converter settings
                // as DoLinearScale.
                if (amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.LIN)
                {
                    LevelConverterWrapper converter = new LevelConverterWrapper(
                        UnitsEnum.WATT,
                        UnitsEnum.DBM,
                        amplitudeSettings.RfImpedance(),
                        amplitudeSettings.ReferenceLevel(selectedTrace),
                        EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace)))
                    );

                    return converter.Convert(val);
                }
                return val;
            }
            return double.NaN;
        }

        public static double GetYAtX(
            double sampleIndex,
            bool isMTrace,
            uint SeriesID,
            uint selectedTrace,
            FsmSpectrumDOBWrapper[] trace,
            FsmMemoryDOBWrapper[] mTrace, 
            WaterfallDOBWrapper waterfall)
        {
            // The floor and ceiling neighbours are clamped to [0, N-1]. A whole-number index makes
            // both equal, and that exact sample is returned.
            int preSampleIndex = (int)Math.Floor(sampleIndex);
            int postSampleIndex = (int)Math.Ceiling(sampleIndex);
            int sampleIndex1 = preSampleIndex < 0 ? 0 : preSampleIndex;
            int sampleIndex2 = postSampleIndex > (Instr_SpecWrapper.NumberOfSamples - 1) ? (Instr_SpecWrapper.NumberOfSamples - 1) : postSampleIndex;

            // Waterfall data, when given, takes priority: isMTrace and SeriesID are ignored in
            // that case.
            if (waterfall != null)
            {
                double y_prev = waterfall.GetSample(sampleIndex1);

                if (sampleIndex1 == sampleIndex2)
                {
                    return y_prev;
                }

                double y_post = waterfall.GetSample(sampleIndex2);

                // Linear interpolation between the two neighbours. Example: index 10.25 with
                // samples -50 and -46 gives -49.
                return y_prev + (y_post - y_prev) * (sampleIndex - sampleIndex1);
            }

            // Memory and live traces are read the same way, from the chosen series of the selected
            // trace.
            if (isMTrace)
            {
                var y_prev = mTrace[selectedTrace].GetYSeries(SeriesID)[sampleIndex1];

                if (sampleIndex1 == sampleIndex2)
                {
                    return y_prev;
                }

                var y_post = mTrace[selectedTrace].GetYSeries(SeriesID)[sampleIndex2];

                return y_prev + (y_post - y_prev) * (sampleIndex - sampleIndex1);
            }
            else
            {
                var y_prev = trace[selectedTrace].GetYSeries(SeriesID)[sampleIndex1];

                if (sampleIndex1 == sampleIndex2)
                {
                    return y_prev;
                }

                var y_post = trace[selectedTrace].GetYSeries(SeriesID)[sampleIndex2];

                return y_prev + (y_post - y_prev) * (sampleIndex - sampleIndex1);
            }
        }
    }
}
