/*
 * Prepares CSV export content for the interference analyzer from one trace of a dataset wrapper.
 * The trace index is fixed at construction, and every property reads that trace: MeasurementData
 * comes from DataResource, TraceValuesHeader names the columns, and TraceValues pairs a computed x
 * axis with y series converted into the display unit. The header and the values apply the same
 * rules for a frequency or time axis and for one or two y series, so the columns line up.
 */
using System;
using NorviRio;
using NorviRio.Generic.Data;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;
using InstrumentViewInterface.Data;
using InstrumentViewInterface;

namespace NorviRio.InterferenceAnalyzer.Data
{
    class IanCSVData : iCSVData
    {
        IanDatasetWrapper _data;
        uint _selectedTrace;
        public IanCSVData(ref IanDatasetWrapper data)
        {
            _data = data;
            // The selected trace is read once here, so a later change of selection is not picked
            // up by this instance.
            _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
        }
        public iDataContainer[] MeasurementData
        {
            get 
            {
                return DataResource.GetCSVData(ref _data);
            }
        }
        public iDataContainer[] TraceValuesHeader
        {
            get 
            {
                // There is one x column plus one column per y series; two series give 3 slots.
                DataContainer[] Header = new DataContainer[_data.Trace[_selectedTrace].GetySerieIDsSize() + 1];
                // A nonzero span means a swept frequency axis, and a zero span means the x axis is
                // time.
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                {
                    Header[0] = new DataContainer("Frequency", 0, InstrumentViewInterface.UnitsEnum.Hertz);
                }
                else
                {
                    Header[0] = new DataContainer("Time", 0, InstrumentViewInterface.UnitsEnum.Second);
                }
                InstrumentViewInterface.UnitsEnum IfAmplitudeUnit;
                // A linear scale is shown in percent, so the instrument's amplitude unit applies
                // only to a log scale.
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    IfAmplitudeUnit = InstrumentViewInterface.UnitsEnum.Percent;
                }
                else
                {
                    IfAmplitudeUnit = EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
                }
                // Two or more y series are labelled as a minimum/maximum pair, matching Yseries
                // and Yseries2 in TraceValues.
                if (Header.Length >= 3)
                {
                    Header[1] = new DataContainer("Minimum", 0, IfAmplitudeUnit);
                    Header[2] = new DataContainer("Maximum", 0, IfAmplitudeUnit);
                }
                else
                {
                    Header[1] = new DataContainer("Magnitude", 0, IfAmplitudeUnit);
                }
                return Header;
            }
        }
        /// <summary>
        /// Builds evenly spaced x values over NumberOfSamples points, with the first at start and
        /// the last at stop. For example, start 1 MHz, stop 2 MHz and 1001 samples give a step of
        /// 1000 Hz, while a zero span with a 0.1 s sweep gives steps of 0.0001 s starting at 0.
        /// </summary>
        double[] XSeries
        {
            get
            {
                double[] xSeries = new double[Instr_SpecWrapper.NumberOfSamples];
                double start = 0;
                double step = 0;
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0)
                {
                    start = _data.Setup.FrequencySettings.Start(_selectedTrace);
                    step = (_data.Setup.FrequencySettings.Stop(_selectedTrace) - start) /
                            (Instr_SpecWrapper.NumberOfSamples - 1);
                }
                else
                {
                    step = _data.Setup.SweepSettings.SweepTime(_selectedTrace) /
                            (Instr_SpecWrapper.NumberOfSamples - 1);
                }

                for (int i = 0; i < Instr_SpecWrapper.NumberOfSamples; i++)
                {
                    // The frequency offset is added only to a frequency axis, not to a time axis.
                    xSeries[i] = start + i * step + (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0.0 ? _data.Setup.FrequencySettings.FrequencyOffset() : 0.0);
                }
                return xSeries;
            }
        }
        /// <summary>
        /// Y values are treated as volts and overwritten element by element with values in the
        /// display unit; the second series exists only when the trace has at least two.
        /// </summary>
        public iTrace TraceValues
        {
            get 
            {
                Trace Values = new Trace();
                Values.Xseries = XSeries;
                Values.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
                if (_data.Trace[_selectedTrace].GetySerieIDsSize() >= 2)
                {
                    Values.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);
                }

                UnitsEnum AmplitudeUnit;
                if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Lin)
                {
                    AmplitudeUnit = UnitsEnum.Percent;
                }
                else
                {
                    AmplitudeUnit = EnumHelper.IfaceUnitToNative(EnumHelper.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
                }
                // The reference level is taken from the selected trace.
                LevelConverterWrapper unitConverter = new LevelConverterWrapper(UnitsEnum.Volt, AmplitudeUnit,
                                            _data.Setup.AmplitudeSettings.RfImpedance(),
                                            _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), UnitsEnum.Volt);
                // One converter, built from the RF impedance and the reference level, is applied
                // to both series so that they share a single scale.
                for (int i = 0; i < Values.Yseries.Length; i++)
                {
                    Values.Yseries[i] = unitConverter.Convert(Values.Yseries[i]);
                }
                if (Values.Yseries2 != null)
                {
                    for (int i = 0; i < Values.Yseries2.Length; i++)
                    {
                        Values.Yseries2[i] = unitConverter.Convert(Values.Yseries2[i]);
                    }
                }
                
                return Values;
            }
        }
    }
}
