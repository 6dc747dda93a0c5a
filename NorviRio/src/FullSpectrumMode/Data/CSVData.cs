/*
 * Exposes the selected trace of a spectrum dataset as CSV content. It supplies measurement rows
 * from DataResource, a header row of column names and units, and the trace samples themselves. The
 * selected trace index is read once in the constructor, so later changes to the setup's selection
 * are not seen by an existing instance. The header and TraceValues use the same column layout: one
 * x column, then either a single magnitude column or minimum and maximum columns when the trace
 * holds two y series. X values are computed from the frequency or sweep settings rather than read
 * from the trace.
 */
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;

namespace NorviRio.FullSpectrumMode.Data
{
    internal class CSVData : iCSVData
    {
        SaDatasetWrapper _data;
        /// <summary>
        /// Cached at construction; every property uses it to index _data.Trace and the per-trace
        /// settings.
        /// </summary>
        uint _selectedTrace;

        public CSVData(ref SaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        public iDataContainer[] MeasurementData
        {
            get
            {
                // _data is passed by reference, so this call is able to replace the dataset that
                // this instance reads afterwards.
                return DataResource.GetCSVData(ref _data);
            }
        }

        public iDataContainer[] TraceValuesHeader
        {
            get
            {
                // One column for the x axis plus one for each y series of the trace.
                DataContainer[] retVal = new DataContainer[_data.Trace[_selectedTrace].GetySerieIDsSize() + 1];
                // A span of zero is zero-span mode, where the x axis is time rather than
                // frequency.
                retVal[0] = _data.Setup.FrequencySettings.Span(_selectedTrace) != 0
                    ? new DataContainer("Frequency", 0, InstrumentViewInterface.UnitsEnum.Hertz)
                    : new DataContainer("Time", 0, InstrumentViewInterface.UnitsEnum.Second);

                // A linear scale reports watts, matching the conversion that TraceValues applies;
                // a log scale uses the configured amplitude unit.
                InstrumentViewInterface.UnitsEnum ampUnit = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin
                    ? InstrumentViewInterface.UnitsEnum.Watt
                    : EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));

                // With two or more y series, the first two are labelled as minimum and maximum, in
                // the same order TraceValues fills Yseries and Yseries2.
                if (retVal.Length >= 3)
                {
                    retVal[1] = new DataContainer("Minimum", 0, ampUnit);
                    retVal[2] = new DataContainer("Maximum", 0, ampUnit);
                }
                else
                    retVal[1] = new DataContainer("Magnitude", 0, ampUnit);

                return retVal;
            }
        }

        private double[] XSeries
        {
            get
            {
                // Zero span uses a time axis from 0 to the sweep time. The frequency offset is
                // added to every point of the frequency axis only.
                double[] retVal = new double[Instr_SpecWrapper.NumberOfSamples];
                double xmin = 0;
                double difference = 0;

                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    xmin = _data.Setup.FrequencySettings.Start(_selectedTrace);
                    // Example: start 1 MHz, stop 2 MHz and 1001 samples give a step of 1 kHz, so
                    // the last point lands exactly on the stop frequency.
                    difference = (_data.Setup.FrequencySettings.Stop(_selectedTrace) - xmin) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                else
                {
                    difference = _data.Setup.SweepSettings.SweepTime(_selectedTrace) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                for (int i = 0; i < Instr_SpecWrapper.NumberOfSamples; i++)
                    retVal[i] = xmin + i * difference + (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0 ? _data.Setup.FrequencySettings.FrequencyOffset() : 0);

                return retVal;
            }
        }

        public iTrace TraceValues
        {
            get
            {
                Trace retVal = new Trace();
                retVal.Xseries = XSeries;
                retVal.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                if (_data.Trace[_selectedTrace].GetySerieIDsSize() >= 2)
                    retVal.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);

                // On a log scale the display unit is mapped to the interface enum and back to the
                // native enum that LevelConverterWrapper takes.
                UnitsEnum ampUnit = _data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin
                    ? UnitsEnum.Watt
                    : EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));

                // Trace data is taken as dBm and converted to the display unit, or to watts on a
                // linear scale. The reference level is read from the selected trace.
                LevelConverterWrapper lvlConv = new LevelConverterWrapper(UnitsEnum.dBm, ampUnit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), UnitsEnum.dBm);
                // Each sample is converted in place; the second series uses the same converter, so
                // minimum and maximum end up in one unit.
                for (int i = 0; i < retVal.Yseries.Length; i++)
                    retVal.Yseries[i] = lvlConv.Convert(retVal.Yseries[i]);

                // Yseries2 is set only when the trace has at least two series.
                if (retVal.Yseries2 != null)
                {
                    for (int i = 0; i < retVal.Yseries2.Length; i++)
                    retVal.Yseries2[i] = lvlConv.Convert(retVal.Yseries2[i]);
                }
                return retVal;
            }
        }
    }
}
