/*
 * Wraps one loaded dataset so callers can look up view objects by interface type. The constructor
 * links the wrapper back to this dataset. Only for the SPECTRUM application type does it fill a
 * pool with view objects built on the same wrapper, adding a waterfall object when the data
 * contains one. Lookups scan the pool by assignability, while saving, serialising and the dirty
 * flag go straight to the wrapper, which the finalizer disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using NorviRio.FullSpectrumMode.Data.Spectrum;
using NorviRio.Generic.Data;

namespace NorviRio.FullSpectrumMode
{
    public class SaDataset : iDataset
    {
        SaDatasetWrapper _data;

        /// <summary>
        /// Insertion order decides which object GetObject returns when several implement the
        /// requested type.
        /// </summary>
        List<Object> objectPool = new List<object>();
        Type setupType = null;

        public SaDataset(SaDatasetWrapper data)
        {
            this._data = data;
            // Owner is set before the type check, so the wrapper points back to this dataset even
            // when the pool stays empty.
            this._data.Owner = this;

            // Any other application type leaves the pool empty and setupType null, so Has returns
            // false and GetSetupType returns null.
            if (_data.GetApplicationType() != InstrModeEnum.SPECTRUM)
                return;
            setupType = typeof(InstrumentViewInterface.Setup.iSpectrumSetup);
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.Spectrum.FsmSpectrum(ref _data));
            
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.Spectrum.FsmSpectrumSetup(ref _data));
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.Spectrum.MarkerSetup(ref _data));            
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.HeaderData(ref _data));
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.MeasurementSetupData(ref _data));
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.MeasurementResultData(ref _data));
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.MarkerData(ref _data));            
            objectPool.Add(new NorviRio.FullSpectrumMode.Data.CSVData(ref _data));            
            objectPool.Add(new SystemApplicationData(_data.GetSystemApplicationDataWrapper()));

            if (data.ContainsWaterfall)            
                objectPool.Add(new Waterfall(ref _data));
        }

        #region iDataset Members
        /// <summary>
        /// Disposes the wrapper that every pool object was built from when this dataset is
        /// finalized.
        /// </summary>
        ~SaDataset()
        {
            _data.Dispose();
        }

        public T GetObject<T>()
        {
            // Returns null for a reference type T when nothing in the pool matches.
            return (T)objectPool.FirstOrDefault(x => typeof(T).IsAssignableFrom(x.GetType()));
        }

        public IEnumerable<T> GetObjects<T>()
        {
            // Where and Cast are deferred, so the pool is scanned when the caller enumerates the
            // result, not when this method returns.
            IEnumerable<Object> result = objectPool.Where(x => typeof(T).IsAssignableFrom(x.GetType()));
            
            return result.Cast<T>();
        }

        public Type GetSetupType()
        {
            return setupType;
        }

        public bool Has(Type type)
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

        public string GetModeString()
        {
            // A dataset with waterfall data reports WATERFALL, although the constructor only
            // accepted the SPECTRUM application type.
            if (_data.ContainsWaterfall)
                return InstrModeEnum.WATERFALL.ToString();
            else
                return InstrModeEnum.SPECTRUM.ToString();
        }

        public bool DirtyFlag()
        {
            return _data.DirtyFlag();
        }
        #endregion
    }
}
