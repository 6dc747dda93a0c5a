/*
 * Holds an indicator line's type, orientation and position; all three are set in the constructor
 * and have private setters.
 */
using System;
using InstrumentViewInterface;

namespace CallistoLib.Generic.Data.Spectrum {
    public class Indicator : iIndicator {
        public Indicator(IndicatorType type, LineOrientation orientation, double position) {

            Type = type;
            Orientation = orientation;
            Position = position;
        }

        public IndicatorType Type { get; private set; }
        public LineOrientation Orientation { get; private set; }
        public double Position { get; private set; }
    }
}
