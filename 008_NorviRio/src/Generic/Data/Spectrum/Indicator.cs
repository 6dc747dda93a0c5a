/*
 * Immutable indicator description: type, line orientation and position are fixed by the
 * constructor and can only be read afterwards.
 */
using System;
using InstrumentViewInterface;

namespace NorviRio.Generic.Data.Spectrum
{
    public class Indicator : iIndicator
    {
        public Indicator(IndicatorType type, LineOrientation orientation, double position)
        {
            this.Type = type;
            this.Orientation = orientation;
            this.Position = position;
        }

        public IndicatorType Type { get; private set; }

        public LineOrientation Orientation { get; private set; }

        public double Position { get; private set; }
    }
}
