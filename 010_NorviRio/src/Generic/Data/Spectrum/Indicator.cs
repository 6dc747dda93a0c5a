/*
 * Immutable description of one indicator line for the view; type, orientation and position are set
 * only in the constructor, since their setters are private.
 */
using System;

namespace NorviRio.Generic.Data.Spectrum
{
    public class Indicator : InstrumentViewInterface.iIndicator
	{
        public Indicator(InstrumentViewInterface.IndicatorType type, InstrumentViewInterface.LineOrientation orientation, double position)
        {
            Type = type;
            Orientation = orientation;
            Position = position;
        }

        public InstrumentViewInterface.IndicatorType Type { get; private set; }
        public InstrumentViewInterface.LineOrientation Orientation { get; private set; }
        public double Position { get; private set; }
    }
}
