using System;
using System.Collections.Generic;
namespace GeoTagMapping.Code.Model
{
    /// <summary>
    /// Maps each map indicator (the icon shape of a point) to its display text for the Key/Value
    /// binding in the settings combo box. Insertion order sets the drop-down order.
    /// </summary>
    public class ValueIndicatorType : Dictionary<ValueIndicatorType.Enum,string>
    {
        public enum Enum
        {
            Circle,
            Square,
            Pushpin
        }

        public ValueIndicatorType() : base()
        {
            this.Add(Enum.Circle, "Circle");
            this.Add(Enum.Square, "Square");
            this.Add(Enum.Pushpin, "Pushpin");
        }
    }
}
