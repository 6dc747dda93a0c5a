/*
 * Holds one named CSV cell, which is either a text value or a numeric value with a unit, and can
 * be flagged as marked. Constructors that take the native UnitsEnum convert it through
 * EnumHelpers, so Unit always holds the interface enum type.
 */
using System;
using NorviRio.Helpers;

namespace NorviRio.Generic.Data
{
  internal class DataContainer : InstrumentViewInterface.Data.iDataContainer
  {
    /// <summary>
    /// Stays false unless a constructor with the marked argument sets it.
    /// </summary>
    public bool Marked { get; private set; }
    public string Name { get; set; }
    public string TextValue { get; set; }
    /// <summary>
    /// Null after the text-only constructors, which also leave Unit at its default value.
    /// </summary>
    public Double? OriginalValue { get; private set; }
    public InstrumentViewInterface.UnitsEnum Unit { get; private set; }

    public DataContainer(string name, string textValue)
    {
      Name = name;
      TextValue = textValue;
    }

    public DataContainer(string name, double originalValue, InstrumentViewInterface.UnitsEnum unit)
    {
      Name = name;
      OriginalValue = originalValue;
      Unit = unit;
    }

    public DataContainer(string name, double originalValue, UnitsEnum unit)
    {
      Name = name;
      OriginalValue = originalValue;
      // The native unit is mapped to the interface enum here, so callers can pass either kind of
      // unit.
      Unit = EnumHelpers.NativeUnitToIface(unit);
    }

    public DataContainer(string name, string textValue, bool marked)
    {
      Marked = marked;
      Name = name;
      TextValue = textValue;
    }

    public DataContainer(string name, double originalValue, InstrumentViewInterface.UnitsEnum unit, bool marked)
    {
      Marked = marked;
      Name = name;
      OriginalValue = originalValue;
      Unit = unit;
    }

    public DataContainer(string name, double originalValue, UnitsEnum unit, bool marked)
    {
      Marked = marked;
      Name = name;
      OriginalValue = originalValue;
      Unit = EnumHelpers.NativeUnitToIface(unit);
    }
  }
}
