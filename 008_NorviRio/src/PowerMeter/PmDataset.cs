/*
 * Builds the view objects for a power-meter dataset and serves them by interface type. When the
 * wrapper reports the power-meter application type, the constructor pools spectrum, setup, header,
 * measurement-setup, measurement-result and gauge objects around the one shared wrapper. For any
 * other type the pool stays empty and GetSetupType returns null. Save and ToMemory forward to the
 * wrapper, and the mode string is always the power-meter name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using NorviRio.PowerMeter.Data;
using NorviRio.PowerMeter.Data.Spectrum;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.PowerMeter
{
    public class PmDataset : iDataset
    {
        private PmDatasetWrapper _data;
        private System.Type setupType;
        private List<Object> objectPool = new List<object>();


        public PmDataset(PmDatasetWrapper data)
	    {
            _data = data;
            // The wrapper gets its back reference to this dataset before any view object is
            // created.
            _data.Owner = this;

            if (_data.GetApplicationType() == InstrModeEnum.PwrMeter)
            {
                setupType = typeof(iPowerMeterSetup);
                objectPool.Add(new PmSpectrum(ref _data));
                objectPool.Add(new PowerMeterSetup(ref _data));
                objectPool.Add(new HeaderData(ref _data));
                objectPool.Add(new MeasurementSetupData(ref _data));
                objectPool.Add(new MeasurementResultData(ref _data));
                objectPool.Add(new GaugeData(ref _data));
            }
	    }
	
        /// <summary>
        /// Finalizer disposes the shared wrapper when the garbage collector reclaims this dataset.
        /// </summary>
        ~PmDataset()
        {
            _data.Dispose();
        }

        public T GetObject<T>()
        {
            // First pooled object assignable to T in insertion order, or null when none matches.
            return (T)objectPool.FirstOrDefault(x => typeof(T).IsAssignableFrom(x.GetType()));
        }

        public IEnumerable<T> GetObjects<T>()
        {
            var selection = objectPool.Where(x => typeof(T).IsAssignableFrom(x.GetType()));
            return selection.Cast<T>();

        }

        public bool Has(System.Type type)
        {
            // True if at least one pooled object is assignable to the given type.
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
            return InstrModeEnum.PwrMeter.ToString();
        }

    }
}
