/*
 * Wraps a native spectrum dataset as a general dataset whose view objects are looked up by
 * interface type. For spectrum-analyzer data, the constructor fills a pool with view objects that
 * share the wrapper and records the setup interface type. For any other application type, the pool
 * stays empty and GetSetupType returns null. Saving, serialization and the dirty flag go straight
 * to the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using InstrumentViewInterface;

namespace CallistoLib.FullSpectrumMode {
    public class SaDataset : iDataset {
        private SaDatasetWrapper _data;
        private System.Type setupType;

        /// <summary>
        /// Lookups search this list in insertion order, so the order of the Add calls decides which
        /// object wins.
        /// </summary>
        List<object> objectPool = new List<object>();

        public SaDataset(SaDatasetWrapper data) {

            _data = data;
            // Set before the pool is built, so the wrapper points back to this object from the
            // start.
            _data.Owner = this;

            if (_data.GetApplicationType() == InstrModeEnum.SpectrumAnalyzer) {

                setupType = typeof(InstrumentViewInterface.Setup.iSpectrumSetup);

                // If two entries implement the same interface, GetObject returns the earlier one.
                objectPool.Add(new NorviRio.FullSpectrumMode.Data.Spectrum.FsmSpectrum(ref _data));
                objectPool.Add(new NorviRio.FullSpectrumMode.Data.Spectrum.FsmSpectrumSetup(ref _data));
                objectPool.Add(new CallistoLib.FullSpectrumMode.Data.Spectrum.MarkerSetup(ref _data));
                objectPool.Add(new NorviRio.FullSpectrumMode.Data.HeaderData(ref _data));
                objectPool.Add(new NorviRio.FullSpectrumMode.Data.MeasurementSetupData(ref _data));
                objectPool.Add(new NorviRio.FullSpectrumMode.Data.MeasurementResultData(ref _data));
                objectPool.Add(new NorviRio.FullSpectrumMode.Data.MarkerData(ref _data));
                objectPool.Add(new NorviRio.FullSpectrumMode.Data.CSVData(ref _data));
                objectPool.Add(new CallistoLib.Generic.Data.SystemApplicationData(_data.GetSystemApplicationDataWrapper()));
            }
        }

        /// <summary>
        /// The wrapper is released only when this object is finalized; the wrapper's Owner keeps
        /// it reachable while a view in the pool is.
        /// </summary>
        ~SaDataset() {
            _data.Dispose();
        }

        public T GetObject<T>() {

            // With no match, FirstOrDefault yields null. That is returned as null for a reference
            // type T, but unboxing it to a value type T throws NullReferenceException.
            return (T)objectPool.FirstOrDefault(x => typeof(T).IsAssignableFrom(x.GetType()));
        }

        public IEnumerable<T> GetObjects<T>() {
            // Returns every matching object in pool order; the result is empty when none match.
            IEnumerable<object> temp = objectPool.Where(x => typeof(T).IsAssignableFrom(x.GetType()));
            return temp.Cast<T>();
        }

        public System.Type GetSetupType() {
            return setupType;
    }

        public bool Has(System.Type type) {
            // Counts the whole pool, but the answer is only whether at least one object matches.
            return objectPool.Count(x => type.IsAssignableFrom(x.GetType())) > 0;
    }

        public bool Save(string filename) {
            return _data.SaveToFile(filename);
    }

        public byte[] ToMemory() {
            return _data.ToMemory();
        }

        public string GetModeString() {
            // Always reports the spectrum analyzer mode, whatever application type the wrapper
            // holds.
            return InstrModeEnum.SpectrumAnalyzer.ToString();
        }

        public bool DirtyFlag() {
            return _data.DirtyFlag();
        }
    }
}
