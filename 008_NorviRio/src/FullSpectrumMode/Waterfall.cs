/*
 * Adapts the dataset's waterfall buffer to the interface. Trace counts, validity, cycle, write
 * pointer and timestamps are forwarded to the buffer. GetISpectrumOfIndex pairs one stored row
 * with the whole dataset to build a spectrum view.
 */
using System;
using NorviRio.FullSpectrumMode.Data.Waterfall;

namespace NorviRio.FullSpectrumMode
{
    class Waterfall : InstrumentViewInterface.iWaterfall
    {

        private WaterfallDOBWrapper _data;
        /// <summary>
        /// Kept so that each spectrum view reads axis and marker settings from the dataset's
        /// current setup rather than from the row.
        /// </summary>
        private SaDatasetWrapper _spectrumData;
        public Waterfall(ref SaDatasetWrapper data)
        {
            _data = data.Waterfall;
            _spectrumData = data;
        }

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

        public InstrumentViewInterface.iSpectrum GetISpectrumOfIndex(int index)
        {
            WaterfallSpectrum val = new WaterfallSpectrum(_data.GetTrace(index), ref _spectrumData);

            return val;
        }

        public void SetSampleTraceindex(int index)
        {
            _data.SetTraceNumber(index);
        }

        public DateTime? GetDateTime(int traceNumber)
        {
            Int64 time = _data.GetTimestamp(traceNumber);
            // A zero timestamp gives null; otherwise it is read as a UTC tick count and moved 1600
            // calendar years later, which puts its origin at year 1601 instead of year 1.
            DateTime dt = new DateTime(0);

            if (time != 0)
            {
                dt = new DateTime(time, DateTimeKind.Utc);
                dt = dt.AddYears(1600);
                return dt;
            }

            return null;
        }
    }
}
