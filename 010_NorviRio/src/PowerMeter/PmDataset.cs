/*
 * Wraps one loaded power meter dataset so callers can look up view objects by interface type. The
 * constructor links the wrapper back to this dataset. Only for the POWER_METER application type
 * does it fill a pool with view objects that keep the same wrapper reference; other types leave
 * the pool empty and the setup type null. Lookups scan the pool by assignability, while saving,
 * serialising and the dirty flag go to the wrapper, which the finalizer disposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using NorviRio.Generic.Data;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.PowerMeter.Data.Gauge;
using NorviRio.PowerMeter.Data.Spectrum;
using InstrumentViewInterface.Setup;

namespace NorviRio.PowerMeter
{
    public class PmDataset : iDataset
    {
        PmDatasetWrapper _data;

        /// <summary>
        /// Insertion order decides which object GetObject returns when several implement the
        /// requested type.
        /// </summary>
        List<object> objectPool = new List<object>();

        Type setupType = null;

        public PmDataset(PmDatasetWrapper data)
        {
            _data = data;
            _data.Owner = this;

            if (_data.GetApplicationType() != InstrModeEnum.POWER_METER)
                return;

            setupType = typeof(InstrumentViewInterface.Setup.iPowerMeterSetup);
            objectPool.Add(new global::NorviRio.PowerMeter.Data.Spectrum.PmSpectrum(ref _data));

            objectPool.Add(new global::NorviRio.PowerMeter.Data.PowerMeterSetup(ref this._data));
            objectPool.Add(new NorviRio.PowerMeter.Data.HeaderData(ref _data));
            objectPool.Add(new NorviRio.PowerMeter.Data.MeasurementSetupData(ref _data));
            objectPool.Add(new NorviRio.PowerMeter.Data.MarkerData(ref _data));
            objectPool.Add(new NorviRio.PowerMeter.Data.MeasurementResultData(ref _data));
            objectPool.Add(new global::NorviRio.PowerMeter.Data.Gauge.GaugeData(ref this._data));
            objectPool.Add(new NorviRio.PowerMeter.Data.CSVData(ref this._data));
            objectPool.Add(new SystemApplicationData(_data.GetSystemApplicationDataWrapper()));

        }

        #region iDataset implementation
        ~PmDataset()
        {
            _data.Dispose();
        }

        public T GetObject<T>()
        {
            // Returns null for a reference type T when nothing matches, which holds for every type
            // when the application type did not match.
            return (T)objectPool.FirstOrDefault(x => typeof(T).IsAssignableFrom(x.GetType()));
        }

        public IEnumerable<T> GetObjects<T>()
        {
            var preResult = objectPool.Where(x => typeof(T).IsAssignableFrom(x.GetType()));
            return preResult.Cast<T>();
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

        public string GetModeString()
        {
            // The mode string is fixed and does not depend on the wrapper's content.
            return InstrModeEnum.POWER_METER.ToString();
        }

        public bool DirtyFlag()
        {
            return _data.DirtyFlag();
        }
        #endregion
    }
}
