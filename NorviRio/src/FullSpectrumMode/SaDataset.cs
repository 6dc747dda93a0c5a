/*
 * Exposes a spectrum analyzer dataset wrapper through a pool of view objects that is keyed by
 * type. The constructor fills the pool once. GetObject, GetObjects and Has then search the pool by
 * assignability to a requested type. Saving, serialization and dirty state are handed to the
 * wrapper, and the mode string is derived from whether it holds waterfall data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using NorviRio.Generic.Data;

namespace NorviRio.FullSpectrumMode
{
  public class SaDataset : iDataset
  {
    private SaDatasetWrapper _data;
    private Type setupType;
    
    List<object> objectPool = new List<object>(); // holds instances of all objects that should be available to external code through the GetObjects method.

    #region Constructor and Destructor

    public SaDataset(SaDatasetWrapper data)
    {
      _data = data;
      _data.Owner = this;
      // For any other application type the pool stays empty and setupType stays null, so every
      // lookup finds nothing.
      if (_data.GetApplicationType() == InstrModeEnum.SpectrumAnalyzer)
      {
        setupType = typeof(iSpectrumSetup);
        {// Each of those instances must be at least accessible to the  Plugin.cs of Setup modules of this project.
          objectPool.Add(new Data.Spectrum.FsmSpectrum(ref _data));
          objectPool.Add(new Data.Spectrum.FsmSpectrumSetup(ref _data));
          objectPool.Add(new Data.Spectrum.MarkerSetup(ref _data));
          objectPool.Add(new Data.HeaderData(ref _data));
          objectPool.Add(new Data.MeasurementSetupData(ref _data));
          objectPool.Add(new Data.MeasurementResultData(ref _data));
          objectPool.Add(new Data.MarkerData(ref _data));
          objectPool.Add(new Data.CSVData(ref _data));
          objectPool.Add(new Generic.Data.SystemApplicationData(_data.GetSystemApplicationDataWrapper()));
          // The waterfall view is added only when the wrapper holds waterfall data, the same
          // condition GetModeString reports.
          if(data.ContainsWaterfall)
          {
            objectPool.Add(new Waterfall(ref _data));
          }
        }
      }
    }

    /// <summary>
    /// The finalizer disposes the wrapper, so the wrapper's lifetime ends when this dataset is
    /// collected.
    /// </summary>
    ~SaDataset()
    {
      _data.Dispose();
    }

    #endregion
    
    /// <summary>
    /// Returns the first pooled object, in insertion order, whose type is assignable to T, so
    /// constructor order decides the winner when several match. With no match FirstOrDefault gives
    /// null, which the cast passes through for reference types.
    /// </summary>
    public T GetObject<T>()
    {
      return (T)objectPool.FirstOrDefault(x => typeof(T).IsAssignableFrom(x.GetType()));
    }

    public IEnumerable<T> GetObjects<T>()
    {
      IEnumerable<object> objects = objectPool.Where(x => typeof(T).IsAssignableFrom(x.GetType()));
      return objects.Cast<T>();
    }

    public System.Type GetSetupType()
    {
      return setupType;
    }

    public bool Has(System.Type type)
    {
      return objectPool.Count(x => type.IsAssignableFrom(x.GetType())) > 0;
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
      if(_data.ContainsWaterfall)
      {
        return InstrModeEnum.Waterfall.ToString();
      }
      return InstrModeEnum.SpectrumAnalyzer.ToString();
    }

    public bool DirtyFlag()
    {
      return _data.DirtyFlag();
    }
  }
}
