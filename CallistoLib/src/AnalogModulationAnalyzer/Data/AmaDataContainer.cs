/*
 * Holds one named measurement value with its unit and, optionally, an upper and a lower limit,
 * each with a unit and a pass/fail status. Each constructor converts the native unit and pass/fail
 * enums into the interface enums through EnumHelper, so callers pass instrument-side types and
 * readers get interface-side types. Only Name and TextValue can change after construction, and no
 * constructor sets TextValue.
 */
using System;
using InstrumentViewInterface;
using InstrumentViewInterface.Data.AnalogModulationAnalyzer;
using FPHIntLib;

namespace CallistoLib.AnalogModulationAnalyzer.Data
{
    public class AmaDataContainer : iAmaDataContainer
    {
        public bool Marked { get; private set; }
        public string Name { get; set; }
        public string TextValue { get; set; }
        public double? OriginalValue { get; private set; }
        public InstrumentViewInterface.UnitsEnum Unit { get; private set; }
        public double? UpperLimit { get; private set; }
        public InstrumentViewInterface.UnitsEnum UpperLimitUnit { get; private set; }
        public InstrumentViewInterface.PassFailEnum UpperLimitStatus { get; private set; }
        public double? LowerLimit { get; private set; }
        public InstrumentViewInterface.UnitsEnum LowerLimitUnit { get; private set; }
        public InstrumentViewInterface.PassFailEnum LowerLimitStatus { get; private set; }

        #region AmaDataContainer constructors
        /// <summary>
        /// Leaves Marked false and all limit fields unset: both limits stay null, and the limit
        /// units and statuses keep their enum defaults.
        /// </summary>
        public AmaDataContainer(string name, double originalValue, UnitsEnum unit)
        {
            this.Name = name;
            this.OriginalValue = originalValue;
            this.Unit = CallistoLib.Helpers.EnumHelper.NativeUnitToIface(unit);
        }

        /// <summary>
        /// Same as the basic form but also records whether the value is marked; the limits stay
        /// unset.
        /// </summary>
        public AmaDataContainer(string name, double originalValue, UnitsEnum unit, Boolean marked)
        {
            this.Marked = marked;
            this.Name = name;
            this.OriginalValue = originalValue;
            this.Unit = CallistoLib.Helpers.EnumHelper.NativeUnitToIface(unit);
        }

        /// <summary>
        /// Fills every limit field. The limit parameters are non-nullable, so a container built
        /// this way always has both UpperLimit and LowerLimit set, while Marked stays false.
        /// </summary>
        public AmaDataContainer(string name, double originalValue, UnitsEnum unit, double upperLimit, UnitsEnum upperLimtUnit,
                    PassFailEnum upperLimitStatus, double lowerLimit, UnitsEnum lowerLimitUnit, PassFailEnum lowerLimitStatus)
        {
            this.Name = name;
            this.OriginalValue = originalValue;
            this.Unit = CallistoLib.Helpers.EnumHelper.NativeUnitToIface(unit);
            
            this.UpperLimit = upperLimit;
            this.UpperLimitUnit = CallistoLib.Helpers.EnumHelper.NativeUnitToIface(upperLimtUnit);
            this.UpperLimitStatus = CallistoLib.Helpers.EnumHelper.NativePassFailToIFace(upperLimitStatus);
            
            this.LowerLimit = lowerLimit;
            this.LowerLimitUnit = CallistoLib.Helpers.EnumHelper.NativeUnitToIface(lowerLimitUnit);
            this.LowerLimitStatus = CallistoLib.Helpers.EnumHelper.NativePassFailToIFace(lowerLimitStatus);
        }
        #endregion
    }
}
