using System;

namespace InstrumentView.Helpers
{
    /// <summary>
    /// An enum value together with its display text, for lists the user picks from.
    /// </summary>
    public class EnumString<T> where T : struct
    {
        public EnumString(T unit)
        {
            Unit = unit;
            Name = ((Enum)(object)unit).GetEnumText();
        }

        public T Unit { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public static class EnumTextExtensions
    {
        /// <summary>
        /// The display text of an enum value, from the "ENUM_&lt;type&gt;_&lt;member&gt;" resource.
        /// </summary>
        public static string GetEnumText(this Enum item)
        {
            return TranslationHelpers.GetEnumText(item);
        }
    }
}
