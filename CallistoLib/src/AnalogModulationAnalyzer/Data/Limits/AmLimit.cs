/*
 * Adapts a store of limits for AM analysis results to a limits interface keyed by strings. Each
 * per-result call takes a result name, parses it with Enum.Parse into ManagedAmaAmResults, and
 * forwards it to the held AmaAmLimitsWrapper. Units are converted through EnumHelper on the way in
 * and on the way out, so callers only ever see the interface unit enum. All limit state lives in
 * the wrapper; Load and Save only pass a file name to it.
 */
using System;

using InstrumentViewInterface;
using CallistoLib.Helpers;

namespace CallistoLib.AnalogModulationAnalyzer.Data.Limits
{
    public class AmLimit : iLimitsFileAmaAm
    {
        /// <summary>
        /// Default store, used unless the second constructor supplies another wrapper.
        /// </summary>
        private AmaAmLimitsWrapper _data = new AmaAmLimitsWrapper();
       
        public AmLimit()
        {
            
        }
        /// <summary>
        /// Uses the given wrapper in place of the default one, so limits already held in it are
        /// visible through this object at once.
        /// </summary>
        public AmLimit(AmaAmLimitsWrapper data)
        {
            _data = data;
        }
        public void Load(string name)
        {
            _data.Load(name);
        }
        public void Save(string name)
        {
            _data.Save(name);
        }

        /// <summary>
        /// These names are the strings every other method expects as type, because each one is
        /// parsed back with the same enum.
        /// </summary>
        public string[] GetLimitTypes()
        {
            return Enum.GetNames(typeof(ManagedAmaAmResults));
        }
        public double GetUpperLimitValue(string type)
        {
            // Enum.Parse here is case-sensitive: an unknown or wrongly cased name throws
            // ArgumentException and null throws ArgumentNullException. A numeric string such as
            // "1" is accepted and cast even if no member has that value.
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            return _data.GetUpperLimitValue(result);
        }
        public double GetLowerLimitValue(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            return _data.GetLowerLimitValue(result);
        }
        public InstrumentViewInterface.UnitsEnum GetUpperLimitUnit(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            // The wrapper reports a native unit, which is mapped to the interface enum before it
            // is returned.
            return EnumHelper.NativeUnitToIface(_data.GetUpperLimitUnit(result));
        }
        public InstrumentViewInterface.UnitsEnum GetLowerLimitUnit(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            return EnumHelper.NativeUnitToIface(_data.GetLowerLimitUnit(result));
        }
        public void SetUpperLimit(string type, double value, InstrumentViewInterface.UnitsEnum unit)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            // The interface unit is converted to the native enum before storage, which is the
            // reverse of the mapping the unit getters apply.
            _data.SetUpperLimit(result, value, EnumHelper.IfaceUnitToNative(unit));
        }
        public void SetLowerLimit(string type, double value, InstrumentViewInterface.UnitsEnum unit)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            _data.SetLowerLimit(result, value, EnumHelper.IfaceUnitToNative(unit));
        }
        /// <summary>
        /// A single flag for the whole limits set, separate from the per-type upper and lower
        /// enable flags below.
        /// </summary>
        public bool IsEnabled()
        {
            return _data.IsEnabled();
        }
        public bool GetUpperLimitEnabled(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            return _data.GetUpperLimitEnabled(result);
        }
        public bool GetLowerLimitEnabled(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            return _data.GetLowerLimitEnabled(result);
        }
        public void SetUpperLimitEnabled(string type, bool value)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            _data.SetUpperLimitEnabled(result, value);
        }
        public void SetLowerLimitEnabled(string type, bool value)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            _data.SetLowerLimitEnabled(result, value);
        }
        public double GetMaximum(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            // Returns the wrapper's value range for this result, not the limit values set above.
            return _data.GetMaximum(result);
        }
        public double GetMinimum(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            return _data.GetMinimum(result);
        }
        public InstrumentViewInterface.UnitsEnum GetUnit(string type)
        {
            ManagedAmaAmResults result = (ManagedAmaAmResults)Enum.Parse(typeof(ManagedAmaAmResults), type);
            return EnumHelper.NativeUnitToIface(_data.GetUnit(result));
        }
        public string GetFileFilter()
        {
            // Uses the pipe-separated "description|pattern" form that Windows file dialogs take.
            return "AM Limit files (*.amlim)|*.amlim";
        }
        public string[] GetFileExtentions()
        {
            // The extension is given without a leading dot and matches the *.amlim pattern in the
            // filter.
            return new string[] { "amlim" };
        }
    }
}
