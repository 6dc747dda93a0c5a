/*
 * Applies trace math and scaling to spectrum traces and reads a trace value at an arbitrary X
 * position. DoTraceMath and DoLinearScale rewrite the Yseries arrays of a Trace in place; Yseries2
 * is touched only when a band is drawn. GetYAtX turns an X position into a fractional sample index
 * and interpolates between neighbouring live or memory samples. It applies the same delta rules
 * before converting to volts on non-log scales.
 */
using System;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.Helpers
{
    public class TraceHelpers
    {
        /// <summary>
        /// Subtracts the stored memory trace from the live trace in place, or the reverse for
        /// TM_INV_DELTA, then adds a fixed offset. Any other math mode leaves retVal unchanged. The
        /// memory series must hold at least as many points as retVal.Yseries.
        /// </summary>
        public static void DoTraceMath(uint selectedTrace, double scaleRange, double referenceLevel, bool drawBand, TraceMathModeEnum mathMode, FsmMemoryDOBWrapper[] memoryTrace, ref Trace retVal)
        {
            double[] memoryTraceLastGroupPoints = memoryTrace[selectedTrace].GetYSeries(0);
            double[] memoryTraceLastGroupPoints2 = memoryTrace[selectedTrace].GetYSeries(1);
            double percent = 0;

            // With percent fixed at 0 this reduces to referenceLevel - scaleRange. For example, a
            // reference of 0 and a range of 100 give -100, so a zero difference lands at -100.
            double val = ((scaleRange * percent / 100) - scaleRange + referenceLevel);

            switch (mathMode)
            {
                case TraceMathModeEnum.TM_DELTA:
                    for (int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        retVal.Yseries[i] = retVal.Yseries[i] - memoryTraceLastGroupPoints[i] + val;
                        if (drawBand)
                        {
                            retVal.Yseries2[i] = retVal.Yseries2[i] - memoryTraceLastGroupPoints2[i] + val;
                        }
                    }
                    break;

                case TraceMathModeEnum.TM_INV_DELTA:
                    for (int i = 0; i < retVal.Yseries.Length; i++)
                    {
                        retVal.Yseries[i] = memoryTraceLastGroupPoints[i] - retVal.Yseries[i] + val;
                        if (drawBand)
                        {
                            retVal.Yseries2[i] = memoryTraceLastGroupPoints2[i] - retVal.Yseries2[i] + val;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts every dBuV value of the trace to volts in place. One converter, built from the
        /// impedance, reference level and base unit, is used for both series.
        /// </summary>
        public static void DoLinearScale(double rfImpedance, double referenceLevel, bool drawBand, UnitsEnum baseUnit, ref Trace retVal)
        {
            LevelConverterWrapper converter = new LevelConverterWrapper(UnitsEnum.U_DBUV, UnitsEnum.U_VOLT, rfImpedance, referenceLevel, baseUnit);
            for (int i = 0; i < retVal.Yseries.Length; i++)
            {
                retVal.Yseries[i] = converter.Convert(retVal.Yseries[i]);
            }
            if (drawBand)
            {
                for (int i = 0; i < retVal.Yseries2.Length; i++)
                {
                    retVal.Yseries2[i] = converter.Convert(retVal.Yseries2[i]);
                }

            }

        }

        public static double GetYAtX(double X, double XMax, double XMin, double YMax, double YMin, double rfImpedance, double referenceLevel, TraceMathModeEnum mathMode, ScaleTypeEnum scaleType, UnitsEnum baseUnit, uint selectedTrace, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] memoryTrace)
        {

            // Maps X linearly to a sample index: XMin gives 0, XMax gives NumberOfSamples - 1, and
            // the midpoint gives half of that. If XMax equals XMin, the index is NaN or infinite,
            // fails the range check, and NaN is returned.
            double sampleIndex = ((X - XMin) / (XMax - XMin)) * (Instr_SpecWrapper.NumberOfSamples - 1);

            if (sampleIndex >= 0 && sampleIndex < Instr_SpecWrapper.NumberOfSamples)
            {
                double val = 0;
                switch (mathMode)
                {
                    case TraceMathModeEnum.TM_OFF:
                        val = GetYAtX(sampleIndex, false, 0, selectedTrace, trace, memoryTrace);
                        break;
                    case TraceMathModeEnum.TM_DELTA:

                        // The delta is live minus memory for both series at the same index, and
                        // the larger difference is kept before the shift.
                        val = (GetYAtX(sampleIndex, false, (uint)0, selectedTrace, trace, memoryTrace) - GetYAtX(sampleIndex, true, (uint)0, selectedTrace, trace, memoryTrace));
                        val = Math.Max(val, GetYAtX(sampleIndex, false, (uint)1, selectedTrace, trace, memoryTrace) - GetYAtX(sampleIndex, true, (uint)1, selectedTrace, trace, memoryTrace));
                        //this should be a shift of the +-difference is YMin + (YMax - YMin) 
                        //because the corresponding drawing function (ShapeConverterWrapper.Convert) adds YMin to shift)
                        val += YMin + (YMax - YMin);
                        break;//does not need to invert the value (YMax - (value - YMin))
                    case TraceMathModeEnum.TM_INV_DELTA:
                        val = (GetYAtX(sampleIndex, true, (uint)0, selectedTrace, trace, memoryTrace) - GetYAtX(sampleIndex, false, (uint)0, selectedTrace, trace, memoryTrace));
                        val = Math.Max(val, GetYAtX(sampleIndex, true, (uint)1, selectedTrace, trace, memoryTrace) - GetYAtX(sampleIndex, false, (uint)1, selectedTrace, trace, memoryTrace));
                        //this should be a shift of the +-difference is YMin + (YMax - YMin) 
                        //because the corresponding drawing function (ShapeConverterWrapper.Convert) adds YMin to shift)
                        val += YMin + (YMax - YMin);
                        break;//does not need to invert the value (YMax - (value - YMin))

                }

                // Every scale other than GridScale_LOG is treated as linear and converted from
                // dBuV to volts.
                if (scaleType != ScaleTypeEnum.GridScale_LOG)
                {
                    var converter = new LevelConverterWrapper(UnitsEnum.U_DBUV, UnitsEnum.U_VOLT, rfImpedance, referenceLevel, baseUnit);
                    return converter.Convert(val);

                }
                else
                {
                    return val;
                }

            }
            else
            {
                return double.NaN;
            }


        }

        /// <summary>
        /// Interpolates linearly between the samples below and above a fractional index, clamping
        /// both to the valid range; an exact integer index reads a single sample. For example,
        /// index 2.25 with values 10 and 14 at indexes 2 and 3 gives 10 + 4 * 0.25 = 11.
        /// </summary>
        public static double GetYAtX(double sampleIndex, bool MemoryTrace, uint SeriesID, uint TraceNumber, FsmSpectrumDOBWrapper[] trace, FsmMemoryDOBWrapper[] memoryTrace)
        {
            //calculating the y at a certain index - linear interpoliation

            int indexLower = (int)Math.Floor(sampleIndex);
            int indexUpper = (int)Math.Ceiling(sampleIndex);
            //check for overshoot
            int lowerIndex = indexLower < 0 ? 0 : indexLower;
            // For an index between NumberOfSamples - 1 and NumberOfSamples, the upper index clamps
            // to the last sample. Lower then equals upper, and the last value is returned without
            // extrapolation.
            int upperIndex = indexUpper > Instr_SpecWrapper.NumberOfSamples - 1 ? Instr_SpecWrapper.NumberOfSamples - 1 : indexUpper;
            if (MemoryTrace)
            {
                double valY_lowerIndex = memoryTrace[(int)TraceNumber].GetYSeries(SeriesID)[lowerIndex];
                if (lowerIndex == upperIndex)
                {//we hit exactly an index so the precalculated values are ok...
                    return valY_lowerIndex;
                }
                else
                {// the point lies between indices, so we need to interpolate...
                    double valY_upperIndex = memoryTrace[(int)TraceNumber].GetYSeries(SeriesID)[upperIndex];
                    return (valY_lowerIndex + ((valY_upperIndex - valY_lowerIndex) * (sampleIndex - lowerIndex)));
                }
            }
            else
            {
                double valY_lowerIndex = trace[(int)TraceNumber].GetYSeries(SeriesID)[lowerIndex];
                if (lowerIndex == upperIndex)
                {//we hit exactly an index so the precalculated values are ok...
                    return valY_lowerIndex;
                }
                else
                {// the point lies between indices, so we need to interpolate...
                    double valY_upperIndex = trace[(int)TraceNumber].GetYSeries(SeriesID)[upperIndex];
                    return (valY_lowerIndex + ((valY_upperIndex - valY_lowerIndex) * (sampleIndex - lowerIndex)));
                }
            }
        }
    }
}
