/*
 * Follows the same pattern as SaDataset, for power meter data. The constructor fills a pool of
 * view objects only when the wrapper reports the PowerMeter application type. Lookups search the
 * pool by type assignability, and saving, serialization and dirty state are handed to the wrapper.
 * No waterfall view is added, and the mode string is always PowerMeter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using NorviRio.Generic.Data;

namespace NorviRio.PowerMeter
{
  public class PmDataset : iDataset
  {
    private PmDatasetWrapper _data;
    private Type setupType;

    List<object> objectPool = new List<object>(); // holds instances of all objects that should be available to external code through the GetObjects method.

    #region Constructor and Destructor

    public PmDataset(PmDatasetWrapper data)
    {
      _data = data;
      _data.Owner = this;
      // Any other application type leaves the pool empty and the setup type null.
      if (_data.GetApplicationType() == InstrModeEnum.PowerMeter)
      {
        setupType = typeof (iPowerMeterSetup);
        { // Each of those instances must be at least accessible to the  Plugin.cs of Setup modules of this project.
          objectPool.Add(new Data.Spectrum.PmSpectrum(ref _data));
          objectPool.Add(new Data.PowerMeterSetup(ref _data));
          objectPool.Add(new Data.HeaderData(ref _data));
          objectPool.Add(new Data.MeasurementSetupData(ref _data));
          objectPool.Add(new Data.MarkerData(ref _data));
          objectPool.Add(new Data.MeasurementResultData(ref _data));
          objectPool.Add(new Data.Gauge.GaugeData(ref _data));
          objectPool.Add(new Data.CSVData(ref _data));
          objectPool.Add(new Generic.Data.SystemApplicationData(_data.GetSystemApplicationDataWrapper()));
        }
      }
    }

    /// <summary>
    /// The finalizer disposes the wrapper when this dataset is collected.
    /// </summary>
    ~PmDataset()
    {
      _data.Dispose();
    }

    #endregion

    public T GetObject<T>()
    {
      // The first match in insertion order is returned, so the order of the Add calls above
      // matters when two pooled objects share a type. No match gives null for reference types.
      return (T) objectPool.FirstOrDefault(x => typeof (T).IsAssignableFrom(x.GetType()));
    }

    public IEnumerable<T> GetObjects<T>()
    {
      IEnumerable<object> objects = objectPool.Where(x => typeof (T).IsAssignableFrom(x.GetType()));
      return objects.Cast<T>();
    }

    public bool Has(Type type)
    {
      return objectPool.Count(x => type.IsAssignableFrom(x.GetType())) > 0;
    }

    public Type GetSetupType()
    {
      return setupType;
    }

    public bool Save(string filename)
    {
      return _data.SaveToFile(filename);
    }

    public byte[] ToMemory()
    {
      return _data.ToMemory();
    }

    public String GetModeString()
    {
      return InstrModeEnum.PowerMeter.ToString();
    }

    public bool DirtyFlag()
    {
      return _data.DirtyFlag();
    }
  }
}
