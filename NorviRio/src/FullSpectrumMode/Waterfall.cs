/*
 * Exposes the instrument's waterfall history through iWaterfall. Row, cycle, write-pointer and
 * timestamp queries are forwarded to the dataset's waterfall wrapper. Frequency and reference
 * settings are read from the same dataset. GetISpectrumOfIndex joins the two by wrapping one
 * stored row and the dataset into a WaterfallSpectrum.
 */
using System;
using InstrumentViewInterface;
using NorviRio.FullSpectrumMode.Data.Waterfall;

namespace NorviRio.FullSpectrumMode
{
    class Waterfall : iWaterfall
    {
        private WaterfallDOBWrapper _data;
        private SaDatasetWrapper _spectrumData;

        public Waterfall(ref SaDatasetWrapper data)
        {
            // The waterfall wrapper is taken once, when the object is built; the dataset reference
            // is kept for the settings queries.
            _data = data.Waterfall;
            _spectrumData = data;
        }

        #region iWaterfall Members

        public uint GetNumTraces()
        {
            return _data.GetNumTraces();
        }

        public double[] GetTrace(int traceNumber)
        {
            return _data.GetTrace(traceNumber);
        }

        public bool IsTraceValid(int traceNumber)
        {
            return _data.IsTraceValid(traceNumber);
        }

        public uint GetCycle()
        {
            return _data.GetCycle();
        }

        public uint GetWritePtr()
        {
            return _data.WritePtr();
        }

        public iSpectrum GetISpectrumOfIndex(int index)
        {
            // The row array is fetched once, when the spectrum is created, and is shared by every
            // trace that spectrum later returns.
            WaterfallSpectrum spectrum = new WaterfallSpectrum(_data.GetTrace(index), ref _spectrumData);
            return spectrum;
        }

        public void SetSampleTraceindex(int index)
        {
            _data.SetTraceNumber(index);
        }

        public DateTime? GetDateTime(int traceNumber)
        {
            long nativeDateTiem = _data.GetTimestamp(traceNumber);
            DateTime result = new DateTime(0);
            // A native timestamp of 0 means no time and yields null. Any other value is taken as
            // UTC ticks and moved forward 1600 years. Ticks outside the DateTime range, or a shift
            // past year 9999, throw ArgumentOutOfRangeException.
            if (nativeDateTiem != 0)
            {
                result = new DateTime(nativeDateTiem, DateTimeKind.Utc);
                result = result.AddYears(1600);
                return result;
            }
 
            return null;
        }

        public double FrequencySettingsStart()
        {
            return _spectrumData.Setup.FrequencySettings.Start(0);
        }

        public double FrequencySettingsStop()
        {
            return _spectrumData.Setup.FrequencySettings.Stop(0);
        }

        public int NumberOfSamples()
        {
            // The unsigned sample count is cast to int unchecked in the default context, so a
            // count above int.MaxValue would turn negative.
            return (int) Instr_SpecWrapper.NumberOfSamples;
        }

        public double ReferenceLevel()
        {
            return _spectrumData.Setup.SpgSettings.ReferenceLevel();
        }

        public double ReferenceRange()
        {
            return _spectrumData.Setup.SpgSettings.ReferenceRange();
        }

        #endregion
    }
}
