/*
 * Exposes one IanDatasetWrapper to the viewer as a pool of typed view objects that all share that
 * wrapper. The pool is filled only for the spectrum-analyzer application type. Requests by
 * interface or base type return the pooled objects whose runtime type can be assigned to it, in
 * the order they were added. Saving, serialising, the dirty flag and the mode string all delegate
 * to the wrapper.
 */
namespace NorviRio.InterferenceAnalyzer {

  using NorviRio.InterferenceAnalyzer.Data.Spectrum;
  using NorviRio.InterferenceAnalyzer.Data;
  using NorviRio.InterferenceAnalyzer.Data.Waterfall;
  using NorviRio.Generic.Data;
  using InstrumentViewInterface;
  using InstrumentViewInterface.Setup;
  using System.Collections.Generic;
  using System.Linq;
  using System;


  public class IanDataset : InstrumentViewInterface.iDataset {
    IanDatasetWrapper _data;
    private Type setupType;
    private List<object> objectPool = new List<object>();

    public IanDataset(IanDatasetWrapper data) {
      _data = data;
      _data.Owner = this;
      // For any other application type, the pool stays empty and setupType stays null. GetObject
      // then yields nothing and Has returns false.
      if (_data.GetApplicationType() == InstrModeEnum.SpectrumAnalyzer) {
        setupType = typeof(iSpectrumSetup);
        objectPool.Add(new IanSpectrum(ref _data));
        objectPool.Add(new IanSpectrumSetup(ref _data));
        objectPool.Add(new IanMarkerSetup(ref _data));
        objectPool.Add(new IanHeaderData(ref _data));
        objectPool.Add(new IanMeasurementSetupData(ref _data));
        objectPool.Add(new IanMeasurementResultData(ref _data));
        objectPool.Add(new IanMarkerData(ref _data));
        objectPool.Add(new IanCSVData(ref _data));
        objectPool.Add(new SystemApplicationData(_data.GetSystemApplicationDataWrapper()));
        // The waterfall view is added last and only when the data holds waterfall rows.
        if (data.ContainsWaterfall)
          objectPool.Add(new IanWaterfall(ref _data));
      }
    }
    /// <summary>
    /// The finalizer disposes the wrapper that every pooled object shares. The wrapper's Owner
    /// keeps this dataset reachable while any of them is.
    /// </summary>
    ~IanDataset() {
      _data.Dispose();
    }

    public T GetObject<T>() {
      // The first match in insertion order wins, so the order of the Add calls above matters. For
      // example, GetObject<object>() returns the IanSpectrum.
      return (T)objectPool.FirstOrDefault(x => typeof(T).IsAssignableFrom(x.GetType()));
    }

    public IEnumerable<T> GetObjects<T>() {
      var v = objectPool.Where(x => typeof(T).IsAssignableFrom(x.GetType()));
      return v.Cast<T>();
    }

    public System.Type GetSetupType() {
      return setupType;
    }

    public bool Has(Type type) {
      // Counts every match; any count above zero means the type is available.
      return objectPool.Count(x => type.IsAssignableFrom(x.GetType())) > 0;
    }

    public bool Save(string filename) {
      return _data.SaveToFile(filename);
    }

    public byte[] ToMemory() {
      return _data.ToMemory();
    }

    public string GetModeString() {
      // Datasets that carry waterfall data report the waterfall mode. All others report the
      // interference-analyzer mode.
      if (_data.ContainsWaterfall) {
        return InstrModeEnum.Waterfall.ToString();
      }
      else {
        return InstrModeEnum.InterferenceAnalyzer.ToString();
      }
    }

    public bool DirtyFlag() {
      return _data.DirtyFlag();
    }
  }
}
