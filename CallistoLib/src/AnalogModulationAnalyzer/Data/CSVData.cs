/*
 * Supplies CSV export data for an AMA dataset: measurement rows, trace column headers and trace
 * values, all read from the shared wrapper on each property get. The trace side depends on the
 * measurement mode. AM time domain uses the AM trace in percent, other modes use the FM trace in
 * hertz, and the AM and FM summary modes give no trace headers. The X axis is a fixed 631-point
 * grid built from the setup of the trace that was selected when the object was constructed.
 */
using System;
using System.Text;
using FPHIntLib;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using CallistoLib.Generic.Data.Spectrum;
using CallistoLib.Generic.Data;
using NorviRio.Generic.Data;
using Trace = NorviRio.Generic.Data.Spectrum.Trace;

namespace CallistoLib.AnalogModulationAnalyzer.Data
{
    internal class CSVData : iCSVData
    {
        /// <summary>
        /// Fixed length of the X axis; the grid is split into NumberOfPoints - 1 = 630 equal steps.
        /// </summary>
        private const int NumberOfPoints = 631;

        AmaDatasetWrapper _data;
        uint _selectedTrace;

        public CSVData(ref AmaDatasetWrapper data)
        {
            this._data = data;
            // Read once here, so a later change of the selected trace in the setup does not reach
            // XSeries.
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
                ManagedAmaMeasurementMode measMode = _data.Setup.MeasurementSettings.MeasurementMode();
                if (measMode == ManagedAmaMeasurementMode.AmSummary || measMode == ManagedAmaMeasurementMode.FmSummary)
                    return new iDataContainer[0];

                // One column per Y series plus one for the X column; for example, two series give
                // three columns.
                DataContainer[] data = new DataContainer[measMode == ManagedAmaMeasurementMode.AmTimeDomain ? _data.AmTrace.GetySerieIDsSize() + 1 : _data.FmTrace.GetySerieIDsSize() + 1];
                data[0] = new DataContainer("Time", 0, InstrumentViewInterface.UnitsEnum.Second);
                InstrumentViewInterface.UnitsEnum unit = measMode == ManagedAmaMeasurementMode.AmTimeDomain ? InstrumentViewInterface.UnitsEnum.Percent : InstrumentViewInterface.UnitsEnum.Hertz;
                // Three or more columns mean at least two series, which are labelled minimum and
                // maximum; a single series is labelled magnitude.
                if (data.Length >= 3)
                {
                    data[1] = new DataContainer("Minimum", 0, unit);
                    data[2] = new DataContainer("Maximum", 0, unit);
                }
                else
                {
                    data[1] = new DataContainer("Magnitude", 0, unit);
                }
                return data;
            }
        }

        private double[] XSeries
        {
            get
            {
                double[] series = new double[NumberOfPoints];

                double start = 0;
                double step = 0;

                //Spectrum!
                if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
                {
                    start = _data.Setup.FrequencySettings.Start(_selectedTrace);
                    // The start is added to each value, so the values run from start up to
                    // stop.
                    step = (_data.Setup.FrequencySettings.Stop(_selectedTrace) - start) / ((double)NumberOfPoints - 1);
                }
                //Zero span!
                else
                {
                    // With zero span, start stays 0 and the grid covers the sweep time; for
                    // example, 0.063 s over 630 steps gives 0.1 ms per point.
                    step = _data.Setup.SweepSettings.SweepTime(_selectedTrace) / ((double)(NumberOfPoints - 1));
                }

                for (int x = 0; x < NumberOfPoints; x++)
                {
                    series[x] = start + x * step;
                }
                return series;
            }
        }

        public iTrace TraceValues
        {
            get
            {
                Trace trace = new Trace();

                trace.Xseries = XSeries;

                FsmSpectrumDOBWrapper dataObject = (_data.Setup.MeasurementSettings.MeasurementMode() == ManagedAmaMeasurementMode.AmTimeDomain) ?
                                    _data.AmTrace : _data.FmTrace;

                // The second series is attached only when the data object reports at least two
                // series; otherwise Yseries2 stays null and is skipped below.
                trace.Yseries = dataObject.GetYSeries(0);
                if (dataObject.GetySerieIDsSize() >= 2)
                {
                    trace.Yseries2 = dataObject.GetYSeries(1);
                }

                UnitsEnum unit_dest = _data.Setup.MeasurementSettings.MeasurementMode() == ManagedAmaMeasurementMode.AmTimeDomain ? UnitsEnum.Percent : UnitsEnum.Hertz;

                // Converts from watts to the mode's unit using the RF impedance and the reference
                // level of index 0. Each element of the attached arrays is overwritten in place.
                LevelConverterWrapper converter = new LevelConverterWrapper(UnitsEnum.Watt, unit_dest, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(0), UnitsEnum.Watt);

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
