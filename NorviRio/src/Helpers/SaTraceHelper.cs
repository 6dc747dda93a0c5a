/*
 * Static helpers that map between the selected trace's sample array and the screen axes. GetXMin
 * and GetXMax give the x axis: 0 to the sweep time in zero span, start to stop otherwise. GetYMax
 * and GetYMin give the y range on a log scale, or fixed bounds 0 and 100 on a linear one.
 * DoTraceMath and DoLinearScale rewrite a Trace's y series in place. The two GetYAtX overloads
 * read a value at a fractional x position by interpolating between neighbouring samples, applying
 * the selected trace math mode and the linear-scale conversion.
 */
using InstrumentViewInterface;
using NorviRio.Generic.Data;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.Helpers
{
    public class SaTraceHelper
    {
        public static double GetXMax(uint selectedTrace, SaFrequencySettingsWrapper frequencySettings, SaSweepSettingsWrapper sweepSettings)
        {
            return frequencySettings.Span(selectedTrace) == 0
                ? sweepSettings.SweepTime(selectedTrace)
                : frequencySettings.Stop(selectedTrace);
        }

        public static double GetXMin(uint selectedTrace, SaFrequencySettingsWrapper frequencySettings)
        {
            return frequencySettings.Span(selectedTrace) == 0 ? 0 : frequencySettings.Start(selectedTrace);
        }

        public static double GetYMax(uint selectedTrace, SaAmplitudeSettingsWrapper amplitudeSettings)
        {
            // Example: a 100 dB range with reference position 0.9 puts the top 10 dB above the
            // reference level, so a reference of -10 dBm gives a top of 0 dBm.
            double refLevelPos = amplitudeSettings.ScaleRange(selectedTrace) / 1 * ((1) - amplitudeSettings.ReferencePosition(selectedTrace));
            return amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.Log
                ? amplitudeSettings.ReferenceLevel(selectedTrace) + refLevelPos
                : 100.0;
        }

        public static double GetYMin(uint selectedTrace, SaAmplitudeSettingsWrapper amplitudeSettings)
        {
            // Continuing the example, the bottom is 0 - 100 = -100 dBm.
            return amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.Log
                ? GetYMax(selectedTrace, amplitudeSettings) - amplitudeSettings.ScaleRange(selectedTrace)
                : 0.0;
        }

        public static void DoTraceMath(uint selectedTrace, bool drawBand, SaAmplitudeSettingsWrapper amplitudeSettings, SaTraceSettingsWrapper traceSettings, FsmMemoryDOBWrapper[] memoryTrace, ref Trace retVal)
        {
            // The second memory series is always read but is used only when drawBand is set.
            double[] data = memoryTrace[selectedTrace].GetYSeries(0);
            double[] data2 = memoryTrace[selectedTrace].GetYSeries(1);
            double refLevelToDevice = amplitudeSettings.ScaleRange(selectedTrace);
            double MathPos = traceSettings.TraceMathPos(selectedTrace);
            // Offset places the difference at TraceMathPos percent of the screen, measured from its
            // bottom edge as GetYAtX does. Example: range 100, pos 50, ref 0 at the top of the
            // screen (reference position 1) gives offset -50.
            double offset = refLevelToDevice * MathPos / 100 - refLevelToDevice * amplitudeSettings.ReferencePosition(selectedTrace) + amplitudeSettings.ReferenceLevel(selectedTrace);

            // Any other mode, including Off, leaves retVal unchanged.
            switch (traceSettings.TraceMathMode(selectedTrace))
            {
                case TraceMathModeEnum.MeasMinMem:
                    for (int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        // The memory series are indexed with the positions of Yseries, so they
                        // must be at least as long as it.
                        retVal.Yseries[i] = retVal.Yseries[i] - data[i] + offset;
                        // drawBand requires Yseries2 to be present in retVal.
                        if (drawBand)
                            retVal.Yseries2[i] = retVal.Yseries2[i] - data2[i] + offset;
                    }
                    break;
                case TraceMathModeEnum.MemMinMeas:
                    for (int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        retVal.Yseries[i] = data[i] - retVal.Yseries[i] + offset;
                        if (drawBand)
                            retVal.Yseries2[i] = data2[i] - retVal.Yseries2[i] + offset;
                    }
                    break;
            }
        }

        public static void DoLinearScale(uint selectedTrace, bool drawBand, SaAmplitudeSettingsWrapper amplitudeSettings, ref Trace retVal)
        {
            // Converts every y value from dBm to watts in place, including the second series when
            // a band is drawn.
            LevelConverterWrapper lvlConv = new LevelConverterWrapper(UnitsEnum.dBm, UnitsEnum.Watt, amplitudeSettings.RfImpedance(), amplitudeSettings.ReferenceLevel(selectedTrace), EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace))));
            for (int i = 0; i < retVal.Yseries.Length; i++)
                retVal.Yseries[i] = lvlConv.Convert(retVal.Yseries[i]);

            if (drawBand)
            {
                for (int i = 0; i < retVal.Yseries2.Length; i++)
                    retVal.Yseries2[i] = lvlConv.Convert(retVal.Yseries2[i]);
            }
        }

        public static double GetYAtX(double X, double XMax, double XMin, double YMax, double YMin, uint selectedTrace, SaAmplitudeSettingsWrapper amplitudeSettings, SaTraceSettingsWrapper traceSettings, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] memoryTrace, WaterfallDOBWrapper waterfall)
        {
            // Example: X = 1.25 MHz on a 1 to 2 MHz axis with 1001 samples gives index 250.
            // Positions outside the axis return NaN, and the upper edge is clamped by the other
            // overload.
            double sampleIndex = (X - XMin) / (XMax - XMin) * (Instr_SpecWrapper.NumberOfSamples - 1);
            if (sampleIndex >= 0 && sampleIndex < Instr_SpecWrapper.NumberOfSamples)
            {
                double retVal = 0;

                // For each difference mode, the difference is taken for both series and the larger
                // one is kept. It is then shifted by TraceMathPos percent of the y range; for
                // example, yMin -100, yMax 0 and a position of 50 add -50.
                switch (traceSettings.TraceMathMode(selectedTrace))
                {
                    case TraceMathModeEnum.Off:
                        retVal = GetYAtX(sampleIndex, false, 0, selectedTrace, trace, memoryTrace, waterfall);
                        break;
                    case TraceMathModeEnum.MeasMinMem:
                        retVal = GetYAtX(sampleIndex, false, 0, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(sampleIndex, true, 0, selectedTrace, trace, memoryTrace, waterfall);
                        retVal = System.Math.Max(retVal, GetYAtX(sampleIndex, false, 1, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(sampleIndex, true, 1, selectedTrace, trace, memoryTrace, waterfall));
                        retVal += YMin + ((YMax - YMin) * (traceSettings.TraceMathPos(selectedTrace) / 100.0));
                        break;
                    case TraceMathModeEnum.MemMinMeas:
                        retVal = GetYAtX(sampleIndex, true, 0, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(sampleIndex, false, 0, selectedTrace, trace, memoryTrace, waterfall);
                        retVal = System.Math.Max(retVal, GetYAtX(sampleIndex, true, 1, selectedTrace, trace, memoryTrace, waterfall) - GetYAtX(sampleIndex, false, 1, selectedTrace, trace, memoryTrace, waterfall));
                        retVal += YMin + ((YMax - YMin) * (traceSettings.TraceMathPos(selectedTrace) / 100.0));
                        break;
                }

                // On a linear scale the result is converted from dBm to watts, as DoLinearScale
                // does for whole traces.
                if (amplitudeSettings.ScaleType(selectedTrace) == ScaleTypeEnum.Lin)
                {
                    LevelConverterWrapper lvlConv = new LevelConverterWrapper(UnitsEnum.dBm, UnitsEnum.Watt, amplitudeSettings.RfImpedance(), amplitudeSettings.ReferenceLevel(selectedTrace), EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(amplitudeSettings.AmplitudeUnit(selectedTrace))));
                    return lvlConv.Convert(retVal);
                }
                else
                    return retVal;
            }
            return double.NaN;
        }

        public static double GetYAtX(double sampleIndex, bool isMTrace, uint SeriesID, uint selectedTrace, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] mTrace, WaterfallDOBWrapper waterfall)
        {
            // The floor and ceiling are clamped to valid samples. Example: index 250.4 blends
            // samples 250 and 251 with a weight of 0.4; an integer index returns that sample
            // directly.
            int floor = (int)System.Math.Floor(sampleIndex);
            int ceiling = (int)System.Math.Ceiling(sampleIndex);
            int i1 = floor < 0 ? 0 : floor;
            int i2 = ceiling > Instr_SpecWrapper.NumberOfSamples - 1 ? Instr_SpecWrapper.NumberOfSamples - 1 : ceiling;

            // A waterfall holding traces takes precedence over both trace arrays, so isMTrace and
            // SeriesID are ignored in that case.
            if (waterfall != null && waterfall.GetNumTraces() > 0)
            {
                double X1 = waterfall.GetSample(i1);
                if (i1 == i2)
                    return X1;
                double X2 = waterfall.GetSample(i2);
                return X1 + ((X2 - X1) * (sampleIndex - i1));

            }
            else if (isMTrace)
            {
                // Reads the memory trace series selected by SeriesID.
                double X1 = mTrace[selectedTrace].GetYSeries(SeriesID)[i1];
                if (i1 == i2)
                    return X1;
                double X2 = mTrace[selectedTrace].GetYSeries(SeriesID)[i2];
                return X1 + ((X2 - X1) * (sampleIndex - i1));
            }
            else
            {
                double X1 = trace[selectedTrace].GetYSeries(SeriesID)[i1];
                if (i1 == i2)
                    return X1;
                double X2 = trace[selectedTrace].GetYSeries(SeriesID)[i2];
                return X1 + ((X2 - X1) * (sampleIndex - i1));

            }
        }
    }
}
