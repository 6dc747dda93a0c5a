/*
 * Turns one power-meter dataset into CSV export content: a column header, an X axis and
 * level-converted Y values for one trace. The trace index is read once, in the constructor, and
 * every later property uses it. A non-zero span makes the X axis frequency; zero span makes it
 * time. Linear scaling shows amplitude as percent; otherwise the dataset's amplitude unit is used.
 * The header and trace both add a second Y column when the trace has two series.
 */
using System;

namespace NorviRio.PowerMeter.Data
{
    internal class CSVData : InstrumentViewInterface.Data.iCSVData
    {
        private PmDatasetWrapper _data;
        /// <summary>
        /// Cached at construction, so later changes to the selected trace in the setup are not seen
        /// by this object.
        /// </summary>
        private uint _selectedTrace;

        public CSVData(ref PmDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        public InstrumentViewInterface.Data.iDataContainer[] MeasurementData
        {
            get
            {
                // The whole export is built by DataResource from the same dataset passed by
                // reference.
                return DataResource.GetCSVData(ref _data);
            }
        }

        public InstrumentViewInterface.Data.iDataContainer[] TraceValuesHeader
        {
            get
            {
                // Columns are one X column plus one per Y series. With two series the array has
                // length 3 and becomes Frequency/Time, Minimum, Maximum.
                NorviRio.Generic.Data.DataContainer[] header = new NorviRio.Generic.Data.DataContainer[_data.Trace[_selectedTrace].GetySerieIDsSize() + 1];

                // Zero span shows the trace over time instead of frequency
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                {
                    header[0] = new NorviRio.Generic.Data.DataContainer("Frequency", 0.0, InstrumentViewInterface.UnitsEnum.Hertz);
                }
                else
                {
                    header[0] = new NorviRio.Generic.Data.DataContainer("Time", 0.0, InstrumentViewInterface.UnitsEnum.Second);
                }

                InstrumentViewInterface.UnitsEnum amplitudeUnit;
                // This follows the same unit choice as TraceValues below, so header units match
                // the converted values.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    amplitudeUnit = InstrumentViewInterface.UnitsEnum.Percent;
                }
                else
                {
                    amplitudeUnit = Helpers.EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
                }

                if (header.Length >= 3)
                {
                    header[1] = new NorviRio.Generic.Data.DataContainer("Minimum", 0.0, amplitudeUnit);
                    header[2] = new NorviRio.Generic.Data.DataContainer("Maximum", 0.0, amplitudeUnit);
                }
                else
                {
                    header[1] = new NorviRio.Generic.Data.DataContainer("Magnitude", 0.0, amplitudeUnit);
                }
                return header;
            }
        }

        private double[] XSeries
        {
            get
            {
                double[] xSeries = new double[Instr_SpecWrapper.NumberOfSamples];
                double start = 0.0;
                double step = 0.0;

                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                {
                    start = _data.Setup.FrequencySettings.Start(_selectedTrace);
                    // Samples are evenly spaced from start to stop inclusive: start 1 MHz, stop 2
                    // MHz, 3 samples gives step 0.5 MHz and points 1, 1.5, 2 MHz.
                    step = (_data.Setup.FrequencySettings.Stop(_selectedTrace) - start) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                else
                {
                    // In zero span the axis runs from 0 to the sweep time, so the last sample
                    // lands exactly on the sweep time.
                    step = _data.Setup.SweepSettings.SweepTime(_selectedTrace) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }

                for (int i = 0; i < Instr_SpecWrapper.NumberOfSamples; i++)
                {
                    // The frequency offset is added to a frequency axis only, not to a time axis.
                    xSeries[i] = start + i * step + (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0 ? _data.Setup.FrequencySettings.FrequencyOffset() : 0.0);
                }
                return xSeries;
            }
        }

        public InstrumentViewInterface.iTrace TraceValues
        {
            get
            {
                NorviRio.Generic.Data.Spectrum.Trace trace = new NorviRio.Generic.Data.Spectrum.Trace();
                trace.Xseries = XSeries;
                // Series 0 is always taken. Series 1 is taken only when the trace reports at least
                // two series IDs, and otherwise Yseries2 stays unset.
                trace.Yseries = _data.Trace[_selectedTrace].GetYSeries(0u);
                if (_data.Trace[_selectedTrace].GetySerieIDsSize() >= 2)
                {
                    trace.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1u);
                }

                UnitsEnum unit;
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    unit = UnitsEnum.Percent;
                }
                else
                {
                    // The amplitude unit goes through the interface enum and back to become the
                    // native UnitsEnum that the level converter accepts.
                    unit = Helpers.EnumHelper.IfaceUnitToNative(Helpers.EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
                }

                // Trace values are delivered in dBm and converted to the displayed unit
                LevelConverterWrapper converter = new LevelConverterWrapper(UnitsEnum.dBm, unit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), UnitsEnum.dBm);
                // Values are overwritten in place in the arrays from the dataset, changing each
                // dBm value into the display unit.
                for (int i = 0; i < trace.Yseries.Length; i++)
                {
                    trace.Yseries[i] = converter.Convert(trace.Yseries[i]);
                }
                if (trace.Yseries2 != null)
                {
                    for (int i = 0; i < trace.Yseries2.Length; i++)
                    {
                        trace.Yseries2[i] = converter.Convert(trace.Yseries2[i]);
                    }
                }
                return trace;
            }
        }
    }
}
