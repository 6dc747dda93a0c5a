/*
 * Maps each ColorType.Enum member to its display label, filled in the constructor. The settings
 * form binds it to its color combo boxes, showing the Value and selecting the Key.
 */
using System;
using System.Collections.Generic;
namespace GeoTagMapping.Code.Model
{
    public class ColorType : Dictionary<ColorType.Enum,string>
    {
        public enum Enum
        {
            Magenta,
            LightBlue,
            Cyan,
            Green,
            Yellow,
            Red
        }

        public ColorType() : base()
        {
            this.Add(Enum.Magenta, "Magenta");
            this.Add(Enum.LightBlue, "Light Blue");
            this.Add(Enum.Cyan, "Cyan");
            this.Add(Enum.Green, "Green");
            this.Add(Enum.Yellow, "Yellow");
            this.Add(Enum.Red, "Red");
        }
    }
}
