/*
 * Adapts a store of limits for FM analysis results to a limits interface keyed by strings, in the
 * same way as the AM limits class. Each method parses the result name into ManagedAmaFmResults and
 * forwards the call to an AmaFmLimitsWrapper. Units are mapped between the interface enum and the
 * native enum by EnumHelper in both directions. Only a default constructor exists, so each
 * instance starts with a fresh wrapper of its own, and data reaches it only through the setters or
 * Load.
 */
using System;

using InstrumentViewInterface;
using CallistoLib.Helpers;

namespace CallistoLib.AnalogModulationAnalyzer.Data.Limits
{
    public class FmLimit : iLimitsFileAmaFm
    {
        /// <summary>
        /// Created with the object and never replaced, so every FmLimit owns its own separate
        /// store.
        /// </summary>
        private AmaFmLimitsWrapper _data = new AmaFmLimitsWrapper();
       
        public void Load(string name)
        {
            _data.Load(name);
        }
        public void Save(string name)
        {
            _data.Save(name);
        }

        public string[] GetLimitTypes()
        {
            // The names returned here are the only strings the methods below accept as type.
            return Enum.GetNames(typeof(ManagedAmaFmResults));
        }
        public double GetUpperLimitValue(string type)
        {
            // Enum.Parse is case-sensitive here: a misspelt or wrongly cased name throws
            // ArgumentException before the wrapper is reached.
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            return _data.GetUpperLimitValue(result);
        }
        public double GetLowerLimitValue(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            return _data.GetLowerLimitValue(result);
        }
        public InstrumentViewInterface.UnitsEnum GetUpperLimitUnit(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            // The native unit from the wrapper is translated to the interface enum.
            return EnumHelper.NativeUnitToIface(_data.GetUpperLimitUnit(result));
        }
        public InstrumentViewInterface.UnitsEnum GetLowerLimitUnit(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            return EnumHelper.NativeUnitToIface(_data.GetLowerLimitUnit(result));
        }
        public void SetUpperLimit(string type, double value, InstrumentViewInterface.UnitsEnum unit)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            // The unit is converted to the native enum before storage and mapped back by the unit
            // getters.
            _data.SetUpperLimit(result, value, EnumHelper.IfaceUnitToNative(unit));
        }
        public void SetLowerLimit(string type, double value, InstrumentViewInterface.UnitsEnum unit)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            _data.SetLowerLimit(result, value, EnumHelper.IfaceUnitToNative(unit));
        }
        public bool IsEnabled()
        {
            // Reports one flag for the whole file, independent of the per-type enable flags.
            return _data.IsEnabled();
        }
        public bool GetUpperLimitEnabled(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            return _data.GetUpperLimitEnabled(result);
        }
        public bool GetLowerLimitEnabled(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            return _data.GetLowerLimitEnabled(result);
        }
        public void SetUpperLimitEnabled(string type, bool value)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            // Only the enable flag changes; the stored limit value and unit stay as they were.
            _data.SetUpperLimitEnabled(result, value);
        }
        public void SetLowerLimitEnabled(string type, bool value)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            _data.SetLowerLimitEnabled(result, value);
        }
        public double GetMaximum(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            // Gives the wrapper's allowed range for the result, not a configured limit.
            return _data.GetMaximum(result);
        }
        public double GetMinimum(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            return _data.GetMinimum(result);
        }
        public InstrumentViewInterface.UnitsEnum GetUnit(string type)
        {
            ManagedAmaFmResults result = (ManagedAmaFmResults)Enum.Parse(typeof(ManagedAmaFmResults), type);
            return EnumHelper.NativeUnitToIface(_data.GetUnit(result));
        }
        public string GetFileFilter()
        {
            // Filter in the "description|pattern" form of Windows file dialogs.
            return "FM Limit files (*.fmlim)|*.fmlim";
        }
        public string[] GetFileExtentions()
        {
            // No leading dot, matching the *.fmlim pattern above.
            return new string[] { "fmlim" };
        }
    }
}
