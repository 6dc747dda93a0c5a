/*
 * Holds one named cell of tabular output: a name plus either a text value or a numeric value with
 * a unit, optionally marked. Constructors that take the native UnitsEnum convert it with
 * EnumHelper.NativeUnitToIface, so Unit always holds the interface enum. Constructors that take
 * the interface enum store it unchanged. Name and TextValue stay writable, while the value, unit
 * and mark are fixed after construction.
 */
using InstrumentViewInterface.Data;
using NorviRio.Helpers;

namespace NorviRio.Generic.Data
{
    public class DataContainer : iDataContainer
    {
        /// <summary>
        /// Stays false unless one of the overloads with a marked argument is used.
        /// </summary>
        public bool Marked { get; private set; }
        public string Name { get; set; }
        public string TextValue { get; set; }
        /// <summary>
        /// Left null by the text-only constructors, which also leave Unit at its default.
        /// </summary>
        public double? OriginalValue { get; private set; }
        public InstrumentViewInterface.UnitsEnum Unit { get; private set; }

        public DataContainer(string name, string textValue)
        {
            Name = name;
            TextValue = textValue;
        }

        public DataContainer(string name, string textValue, UnitsEnum unit)
        {
            Name = name;
            TextValue = textValue;
            Unit = EnumHelper.NativeUnitToIface(unit);
        }

        public DataContainer(string name, double? originalValue, UnitsEnum unit)
        {
            Name = name;
            OriginalValue = originalValue;
            Unit = EnumHelper.NativeUnitToIface(unit);
        }

        public DataContainer(string name, double? originalValue, InstrumentViewInterface.UnitsEnum unit)
        {
            Name = name;
            OriginalValue = originalValue;
            Unit = unit;
        }

        public DataContainer(string name, string textValue, bool marked)
        {
            Marked = marked;
            Name = name;
            TextValue = textValue;
        }

        public DataContainer(string name, double? originalValue, UnitsEnum unit, bool marked)
        {
            Marked = marked;
            Name = name;
            OriginalValue = originalValue;
            Unit = EnumHelper.NativeUnitToIface(unit);
        }

        public DataContainer(string name, double? originalValue, InstrumentViewInterface.UnitsEnum unit, bool marked)
        {
            Marked = marked;
            Name = name;
            OriginalValue = originalValue;
            Unit = unit;
        }
    }
}
