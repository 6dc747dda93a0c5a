/*
 * Supplies the measurement data, the column headers and the per-sample trace values for the trace
 * that was selected when the object was built. The header and the trace values agree with each
 * other: both choose a frequency or time X column from the span, and both use volts on a linear
 * scale and the amplitude unit otherwise. The X values are rebuilt from the setup, and the Y
 * values are converted sample by sample from dBm.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using CallistoLib.Generic.Data;
using CallistoLib.Generic.Data.Spectrum;
using CallistoLib.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;
using Trace = NorviRio.Generic.Data.Spectrum.Trace;
using DataResource = NorviRio.PowerMeter.Data.DataResource;

namespace CallistoLib.PowerMeter.Data
{
    class CSVData : iCSVData
    {
        private PmDatasetWrapper _data;
        private uint _selectedTrace;

        public CSVData(ref PmDatasetWrapper data)
        {
            _data = data;
            // The selected trace is read once here, and every later header and value uses this
            // index.
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        public iDataContainer[] MeasurementData
        {
            get { return DataResource.GetCSVData(ref _data); }
        }

        public iDataContainer[] TraceValuesHeader
        {
            get
            {
                // There is one column for X plus one for each Y series. For example, two series (a
                // band) give three columns, named Minimum and Maximum.
                var retVal = new DataContainer[_data.Trace[_selectedTrace].GetySerieIDsSize() + 1];
                // A zero span means the samples were taken over time at one frequency, so the
                // first column is time.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    retVal[0] = new DataContainer("Frequency", 0.0, InstrumentViewInterface.UnitsEnum.Hertz);
                }
                else
                {
                    retVal[0] = new DataContainer("Time", 0.0, InstrumentViewInterface.UnitsEnum.Second);
                }

                InstrumentViewInterface.UnitsEnum utEnum;
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    utEnum = InstrumentViewInterface.UnitsEnum.Volt;
                }
                else
                {
                    utEnum = EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
                }

                // Fewer than three columns means a single Y series, which is labelled Magnitude.
                if (retVal.Length >= 3)
                {
                    retVal[1] = new DataContainer("Minimum", 0.0, utEnum);
                    retVal[2] = new DataContainer("Maximum", 0.0, utEnum);
                }
                else
                {
                    retVal[1] = new DataContainer("Magnitude", 0.0, utEnum);
                }

                return retVal;
            }
        }

        private double[] XSeries
        {
            get
            {
                var xseries = new double[Instr_SpecWrapper.NumberOfSamples];
                double min = 0;
                double deltaX = 0;
                // The samples are spread over NumberOfSamples - 1 steps so that the first lands on
                // the start and the last on the stop. For example, a start of 1 MHz, a stop of 2
                // MHz and 1001 samples give steps of 1 kHz.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    min = _data.Setup.FrequencySettings.Start(_selectedTrace);
                    double max = _data.Setup.FrequencySettings.Stop(_selectedTrace);
                    deltaX = (max - min) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                else
                {
                    // With a zero span, min stays 0, so the time axis runs from 0 to the sweep
                    // time.
                    deltaX = _data.Setup.SweepSettings.SweepTime(_selectedTrace) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                for (int i = 0; i < Instr_SpecWrapper.NumberOfSamples; i++)
                {
                    // The frequency offset is added to a frequency axis only, not to a time axis.
                    xseries[i] = min + (i * deltaX) + (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0 ? _data.Setup.FrequencySettings.FrequencyOffset() : 0);
                }
                return xseries;
            }
        }

        public iTrace TraceValues
        {
            get
            {
                var retVal = new Trace();
                retVal.Xseries = XSeries;
                retVal.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                // Yseries2 is set only when a second series exists, and it stays null otherwise;
                // the null check further down relies on this.
                if (_data.Trace[_selectedTrace].GetySerieIDsSize() >= 2)
                {
                    retVal.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);
                }
                UnitsEnum utEnum;
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    utEnum = UnitsEnum.Volt;
                }
                else
                {
                    // The unit goes through the interface enum and back to the native enum, which
                    // is the type the converter takes.
                    utEnum = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
                }
                // The source values are in dBm. This converter takes the reference level from
                // the selected trace.
                var conv = new LevelConverterWrapper(UnitsEnum.dBm, utEnum,
                    _data.Setup.AmplitudeSettings.RfImpedance(),
                    _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), UnitsEnum.dBm);

                for (int i = 0; i < retVal.Yseries.Length; i++)
                {
                    retVal.Yseries[i] = conv.Convert(retVal.Yseries[i]);
                }
                // When Yseries2 is null there is no band, so only the single series is converted.
                if (retVal.Yseries2 != null)
                {
                    for (int i = 0; i < retVal.Yseries2.Length; i++)
                    {
                        retVal.Yseries2[i] = conv.Convert(retVal.Yseries2[i]);
                    }
                }

                return retVal;
            }
        }
    }
}
