/*
 * Supplies CSV export content for the trace that is selected when the object is built: measurement
 * metadata, column headers and the sample values. The constructor stores the dataset and reads the
 * selected trace index once, so a later change of selection in the setup does not reach this
 * instance. TraceValuesHeader and TraceValues follow the same rules. X is frequency when the span
 * is non-zero and time otherwise. A second Y column appears when the trace has at least two Y
 * series. Amplitudes are in dBm on linear scale and in the configured amplitude unit otherwise.
 */
using System;
using System.Text;

using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using InstrumentViewInterface.Utils;
using NorviRio.Generic.Data;
using NorviRio.Generic.Utils;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;

namespace NorviRio.FullSpectrumMode.Data
{
    class CSVData : iCSVData
    {
        SaDatasetWrapper _data;
        /// <summary>
        /// Selected trace index captured in the constructor; every property indexes _data.Trace and
        /// the per-trace settings with it.
        /// </summary>
        uint _selectedTrace;

        public CSVData(ref SaDatasetWrapper data)
        {
            _data = data;
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }

        public iDataContainer[] MeasurementData
        {
            // The field is passed by ref, so GetCSVData is able to replace the dataset reference
            // this object keeps.
            get { return DataResource.GetCSVData(ref _data); }
        }

        public iDataContainer[] TraceValuesHeader
        {
            get 
            {
                // One column for X plus one per Y series; for example, two Y series give three
                // entries: X, Minimum and Maximum.
                NorviRio.Generic.Data.DataContainer[] ret = new NorviRio.Generic.Data.DataContainer[_data.Trace[_selectedTrace].GetySerieIDsSize() + 1];
                // Zero span means the X axis holds sweep time instead of frequency.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                    ret[0] = new NorviRio.Generic.Data.DataContainer("Frequency", 0.0, InstrumentViewInterface.UnitsEnum.HERTZ);
                else
                    ret[0] = new NorviRio.Generic.Data.DataContainer("Time", 0.0, InstrumentViewInterface.UnitsEnum.SECOND);

                InstrumentViewInterface.UnitsEnum eAmpUnit;
                // On linear scale the header says dBm, which matches TraceValues converting to dBm
                // in that case.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LIN)
                    eAmpUnit = InstrumentViewInterface.UnitsEnum.DBM;
                else
                    eAmpUnit = EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));

                // At least three entries means a band of two Y series, labelled Minimum and
                // Maximum; a single series is labelled Magnitude.
                if (ret.Length >= 3)
                {
                    ret[1] = new NorviRio.Generic.Data.DataContainer("Minimum", 0.0, eAmpUnit);
                    ret[2] = new NorviRio.Generic.Data.DataContainer("Maximum", 0.0, eAmpUnit);
                }
                else
                {
                    ret[1] = new NorviRio.Generic.Data.DataContainer("Magnitude", 0.0, eAmpUnit);
                }

                return ret;
            }
        }

        private double[] XSeries
        {
            get {
                // Builds NumberOfSamples evenly spaced X values. For example, start 1 MHz, stop 2
                // MHz and 1001 samples give a step of 1 kHz, and the last value equals stop.
                double [] xValues = new double[Instr_SpecWrapper.NumberOfSamples];
                double fStart = 0;
                double dFStep = 0;
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    fStart = _data.Setup.FrequencySettings.Start(_selectedTrace);
                    // Dividing by NumberOfSamples - 1 makes the last sample land exactly on Stop
                    // instead of one step short.
                    dFStep = (_data.Setup.FrequencySettings.Stop(_selectedTrace) - fStart) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                else
                {
                    // fStart stays 0 here, so in zero span X runs from 0 to the sweep time.
                    dFStep = _data.Setup.SweepSettings.SweepTime(_selectedTrace) / (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                for(int i = 0; i < Instr_SpecWrapper.NumberOfSamples; i++)
                {
                    // The frequency offset is not added in zero span, where the X values are
                    // times.
                    xValues[i] = fStart + i* dFStep + (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0 ? _data.Setup.FrequencySettings.FrequencyOffset() : 0.0);
                }

                return xValues;
            }
        }

        public iTrace TraceValues
        {
            get 
            {
                NorviRio.Generic.Data.Spectrum.Trace ret = new NorviRio.Generic.Data.Spectrum.Trace();
                // Y values are converted in place in the arrays returned by GetYSeries, from watts
                // to the presentation unit chosen below.
                ret.Xseries = XSeries;
                ret.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                // Yseries2 is only set when the trace has a second series; the null check further
                // down relies on this.
                if (_data.Trace[_selectedTrace].GetySerieIDsSize() >= 2)
                    ret.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);

                UnitsEnum ePresentationUnit;
                // Same unit choice as TraceValuesHeader, so headers and values agree. The Iface
                // round trip turns the native amplitude unit into the UnitsEnum the converter
                // takes.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.LIN)
                    ePresentationUnit = UnitsEnum.DBM;
                else
                    ePresentationUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));

                // Source unit is WATT; the reference level is taken for the selected trace.
                LevelConverterWrapper converter = new LevelConverterWrapper(
                    UnitsEnum.WATT,
                    ePresentationUnit,
                    _data.Setup.AmplitudeSettings.RfImpedance(),
                    _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace),
                    UnitsEnum.WATT);

                for (int i = 0; i < ret.Yseries.Length; i++)
                {
                    ret.Yseries[i] = converter.Convert(ret.Yseries[i]);
                }
                // Yseries2 is converted only when it was filled above.
                if (ret.Yseries2 != null)
                {
                    for (int i = 0; i < ret.Yseries2.Length; i++)
                    {
                        ret.Yseries2[i] = converter.Convert(ret.Yseries2[i]);
                    }
                }

                return ret;
            }
        }
    }
}
