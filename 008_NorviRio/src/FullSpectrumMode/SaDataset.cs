/*
 * Builds the view objects for a full-spectrum dataset and lets callers look them up by interface
 * type. The constructor registers itself as the wrapper's owner. Only when the wrapper reports the
 * FSM application type does it fill a pool with spectrum, setup, marker, header, measurement, CSV
 * and optional waterfall objects, all built on the one wrapper. Otherwise the pool stays empty and
 * the setup type null. Saving, serialisation and part of the mode string are forwarded to the
 * wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using NorviRio.FullSpectrumMode.Data.Spectrum;
using NorviRio.FullSpectrumMode.Data;
using NorviRio.Generic.Data.Spectrum;

namespace NorviRio.FullSpectrumMode
{
    public class SaDataset : iDataset
    {
        private System.Type setupType;
        private SaDatasetWrapper _data;
        /// <summary>
        /// Lookups scan in insertion order, so GetObject returns the earliest added match.
        /// </summary>
        private List<Object> objectPool = new List<object>();

        public SaDataset(SaDatasetWrapper data)
	    {
            _data = data;
            _data.Owner = this;
            
            if (_data.GetApplicationType() == InstrModeEnum.FSM)
            {
                setupType = typeof(InstrumentViewInterface.Setup.iSpectrumSetup);
                objectPool.Add(new FsmSpectrum(ref _data));
                objectPool.Add(new FsmSpectrumSetup(ref _data));
                objectPool.Add(new MarkerSetup(ref _data));
                objectPool.Add(new HeaderData(ref _data));
                objectPool.Add(new MeasurementSetupData(ref _data));
                objectPool.Add(new MeasurementResultData(ref _data));
                objectPool.Add(new MarkerData(ref _data));
                objectPool.Add(new CSVData(ref _data));
                
                // The waterfall object is pooled only when the wrapper holds waterfall data, so
                // lookups for it find nothing otherwise.
                if (data.ContainsWaterfall)
                {
                    objectPool.Add(new Waterfall(ref _data));
                }
            }
	    }



        /// <summary>
        /// Finalizer disposes the shared wrapper when the garbage collector reclaims this dataset.
        /// </summary>
        ~SaDataset()
        {
            _data.Dispose();
        }

        public T GetObject<T>()
        {
            // Returns the first pooled object whose runtime type is T or derives from or
            // implements it; with no match the null result is cast, giving null for class and
            // interface types.
            return (T)objectPool.FirstOrDefault(x => typeof(T).IsAssignableFrom(x.GetType()));
        }

        public IEnumerable<T> GetObjects<T>()
        {
            var selection = objectPool.Where(x => typeof(T).IsAssignableFrom(x.GetType()));
            return selection.Cast<T>();

        }

        public Type GetSetupType()
        {
            return setupType;
        }

        public bool Has(Type type)
        {
            // True if at least one pooled object is assignable to the given type.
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
            // A dataset holding waterfall data reports WaterfallPlot instead of FSM.
            if (_data.ContainsWaterfall) return InstrModeEnum.WaterfallPlot.ToString();
            return InstrModeEnum.FSM.ToString();
        }

    }
}
