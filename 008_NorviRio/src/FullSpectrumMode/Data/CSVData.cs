/*
 * Adapts a spectrum analyzer dataset to the CSV export interface by supplying the measurement
 * rows, a header naming the trace columns, and the trace values. The trace index is read once in
 * the constructor, so every property reports the trace that was selected when the object was
 * built. The span decides the x axis: a nonzero span gives frequencies, and a zero span gives time
 * across the sweep.
 */
using System;
using InstrumentViewInterface.Data;
using NorviRio.Helpers;
using NorviRio.Generic.Data;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode.Data
{
  internal class CSVData : InstrumentViewInterface.Data.iCSVData
  {
    /// <summary>
    /// Every property reads from this dataset, and the constructor stores the reference it is
    /// given.
    /// </summary>
    SaDatasetWrapper _data;
    uint _selectedTrace;

    public CSVData(ref SaDatasetWrapper data)
    {
      _data = data;
      // Captured once, so a trace selected on the dataset later does not change what this object
      // reports.
      _selectedTrace = _data.Setup.TraceSettings.SelectedTrace();
    }

    public iDataContainer[] MeasurementData
    {
      get
      {
        // Building the rows is left to DataResource, and they are rebuilt on every read.
        return DataResource.GetCSVData(ref _data);
      }
    }

    public iDataContainer[] TraceValuesHeader
    {
      get
      {
        // One column for the x axis plus one column per y series of the selected trace.
        DataContainer[] ret = new DataContainer[_data.Trace[_selectedTrace].GetySerieIDsSize() + 1];
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
          ret[0] = new DataContainer("Frequency", 0.0, InstrumentViewInterface.UnitsEnum.Hz);
        else
          ret[0] = new DataContainer("Time", 0.0, InstrumentViewInterface.UnitsEnum.s);
        InstrumentViewInterface.UnitsEnum amplitudeUnit;
        if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Linear)
          amplitudeUnit = InstrumentViewInterface.UnitsEnum.Unitless;
        else
          amplitudeUnit = EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace));
        // With two y series the value columns are Minimum and Maximum, and with one it is a single
        // Magnitude column.
        if (ret.Length >= 3)
        {
          ret[1] = new DataContainer("Minimum", 0.0, amplitudeUnit);
          ret[2] = new DataContainer("Maximum", 0.0, amplitudeUnit);
        }
        else
          ret[1] = new DataContainer("Magnitude", 0.0, amplitudeUnit);

        return ret;
      }
    }

    private double[] XSeries
    {
      get
      {
        double[] ret = new double[Instr_SpecWrapper.NumberOfSamples];
        double sampleStep = 0;
        double start = 0;

        // Example: start 1e6 and stop 2e6 with three samples gives a step of 0.5e6, so the points
        // are 1e6, 1.5e6 and 2e6 before the offset is added.
        if (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0)
        {
          start = _data.Setup.FrequencySettings.Start(_selectedTrace);
          sampleStep = (_data.Setup.FrequencySettings.Stop(_selectedTrace) - start) / (Instr_SpecWrapper.NumberOfSamples - 1);
        }
        else
          sampleStep = _data.Setup.SweepSettings.SweepTime(_selectedTrace) / (Instr_SpecWrapper.NumberOfSamples - 1);

        for (int i = 0; i < Instr_SpecWrapper.NumberOfSamples; i++)
          ret[i] = start + i * sampleStep + (_data.Setup.FrequencySettings.Span(_selectedTrace) != 0 ? _data.Setup.FrequencySettings.FrequencyOffset() : 0);

        return ret;
      }
    }

    public InstrumentViewInterface.iTrace TraceValues
    {
      get
      {
        Trace ret = new Trace();
        ret.Xseries = XSeries;
        ret.Yseries = _data.Trace[_selectedTrace].GetYSeries(0);
        if (_data.Trace[_selectedTrace].GetySerieIDsSize() >= 2)
          ret.Yseries2 = _data.Trace[_selectedTrace].GetYSeries(1);

        UnitsEnum amplitudeUnit;
        if (_data.Setup.AmplitudeSettings.ScaleType(_selectedTrace) == ScaleTypeEnum.Linear)
          amplitudeUnit = UnitsEnum.Unitless;
        else
          amplitudeUnit = EnumHelpers.IfaceUnitToNative(EnumHelpers.NativeAmpUnitToIface(_data.Setup.AmplitudeSettings.AmplitudeUnit(_selectedTrace)));
        // The converter goes from watts to the display unit, using the RF impedance and the
        // trace's reference level.
        LevelConverterWrapper conv = new LevelConverterWrapper(UnitsEnum.W, amplitudeUnit, _data.Setup.AmplitudeSettings.RfImpedance(), _data.Setup.AmplitudeSettings.ReferenceLevel(_selectedTrace), UnitsEnum.W);
        for (int i = 0; i < ret.Yseries.Length; i++)
          ret.Yseries[i] = conv.Convert(ret.Yseries[i]);
        if (ret.Yseries2 != null)
          for (int i = 0; i < ret.Yseries2.Length; i++)
            ret.Yseries2[i] = conv.Convert(ret.Yseries2[i]);

        return ret;
      }
    }
  }
}
