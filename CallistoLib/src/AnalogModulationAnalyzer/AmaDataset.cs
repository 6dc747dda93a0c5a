/*
 * Builds the set of data objects for one analog modulation analyzer dataset and lets callers fetch
 * them by type. The constructor registers itself as owner of the wrapped data. Only when the
 * wrapper reports the AMA analyzer mode does it fill a pool with spectrum, header, setup, result,
 * limit and CSV objects that share that wrapper; in any other mode the pool stays empty. Lookups
 * match by assignability, so asking for an interface or base type finds any object that implements
 * it. Saving, serialising and dirty checks go straight to the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CallistoLib.AnalogModulationAnalyzer.Data;
using CallistoLib.AnalogModulationAnalyzer.Data.Spectrum;
using CallistoLib.AnalogModulationAnalyzer.Data.Limits;
using InstrumentViewInterface;
using CallistoLib.Generic.Data;
using CallistoLib.Generic.Data.Spectrum;
using FPHIntLib;

namespace CallistoLib.AnalogModulationAnalyzer
{
    public class AmaDataset : iDataset
    {
        private AmaDatasetWrapper _data;
        private List<object> objectPool = new List<object>();

        public AmaDataset(AmaDatasetWrapper data)
        {
            _data = data;
            _data.Owner = this;

            if (_data.GetApplicationType() == InstrModeEnum.AmaAnalyzer)
            {
                objectPool.Add(new AmaSpectrum(ref _data));

                objectPool.Add(new HeaderData(ref _data));
                objectPool.Add(new MeasurementSetupData(ref _data));
                objectPool.Add(new MeasurementResultData(ref _data));
                objectPool.Add(new AmLimit());
                objectPool.Add(new CSVData(ref _data));
            }
        }

        ~AmaDataset()
        {
            _data.Dispose();
        }

        public T GetObject<T>()
        {
            // Returns the first match in pool insertion order. When nothing matches, as in a
            // non-AMA mode, the result is null for a reference type T.
            object o = objectPool.Where(x => (typeof(T)).IsAssignableFrom(x.GetType())).FirstOrDefault();
            return (T)o;
        }

        public IEnumerable<T> GetObjects<T>()
        {
            var objs = from o in objectPool.Where(x => (typeof(T)).IsAssignableFrom(x.GetType()))
                       select o;

            return objs.Cast<T>();
        }

        public bool Has(Type type)
        {
            // Uses the same assignability test as GetObject, so an interface type counts every
            // pooled implementation.
            int numberOfInstances = (from x in objectPool
                                     where type.IsAssignableFrom(x.GetType())
                                     select x).Count();
            return numberOfInstances > 0;
        }

        public Type GetSetupType()
        {
            return null;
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
            return InstrModeEnum.AmaAnalyzer.ToString();
        }



        public bool DirtyFlag()
        {
            return _data.DirtyFlag();
        }
    }
}
