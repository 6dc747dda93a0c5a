/*
 * Presents the waterfall part of a dataset wrapper to the viewer. Row counts, rows, validity,
 * cycle and write pointer come from the waterfall object. Frequency limits, the spectrogram
 * reference level and range come from the whole wrapper's setup. Each row can also be wrapped as a
 * spectrum view.
 */
namespace NorviRio.InterferenceAnalyzer {
  using System;
  using NorviRio.InterferenceAnalyzer.Data.Waterfall;

  internal class IanWaterfall : InstrumentViewInterface.iWaterfall {
    private WaterfallDOBWrapper _data;
    private IanDatasetWrapper _spectrumData;

    public IanWaterfall(ref IanDatasetWrapper data) {
      // Both are kept: rows come from the waterfall object, while the spectrum views and frequency
      // limits need the wrapper's setup.
      _data = data.Waterfall;
      _spectrumData = data;
    }

    public uint GetNumTraces() {
      return _data.GetNumTraces();
    }

    public double[] GetTrace(int traceNumber) {
      return _data.GetTrace(traceNumber);
    }

    public bool IsTraceValid(int traceNumber) {
      return _data.IsTraceValid(traceNumber);
    }

    public uint GetCycle() {
      return _data.GetCycle();
    }

    public uint GetWritePtr() {
      return _data.WritePtr();
    }

    public InstrumentViewInterface.iSpectrum GetISpectrumOfIndex(int index) {
      // Creates a new view on every call. Each view holds the row's samples and shares this
      // object's wrapper.
      var tmp = new IanWaterfallSpectrum(_data.GetTrace(index), ref _spectrumData);
      return tmp;
    }

    public void SetSampleTraceindex(int index) {
      _data.SetTraceNumber(index);
    }

    public DateTime? GetDateTime(int traceNumber) {
      long ticks = _data.GetTimestamp(traceNumber);
      DateTime res = new DateTime(0);

      // A zero timestamp yields null. Otherwise the ticks become a UTC DateTime shifted forward by
      // 1600 years.
      if (ticks != 0) {
        res = new DateTime(ticks, DateTimeKind.Utc);
        res = res.AddYears(1600);
        return res;
      }
      return null;
    }

    public double FrequencySettingsStart() {
      // Start and Stop read the settings of trace 0.
      return _spectrumData.Setup.FrequencySettings.Start(0);
    }

    public double FrequencySettingsStop() {
      return _spectrumData.Setup.FrequencySettings.Stop(0);
    }

    public int NumberOfSamples() {
      return Instr_SpecWrapper.NumberOfSamples;
    }

    public double ReferenceLevel() {
      return _spectrumData.Setup.SpgSettings.ReferenceLevel();
    }

    public double ReferenceRange() {
      return _spectrumData.Setup.SpgSettings.ReferenceRange();
    }
  }
}
