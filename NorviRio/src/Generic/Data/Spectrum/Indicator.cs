/*
 * Immutable indicator record: type, orientation and position are fixed in the constructor, and the
 * private setters allow no later change.
 */
using InstrumentViewInterface;

namespace NorviRio.Generic.Data.Spectrum
{
  public class Indicator : iIndicator
  {
    public Indicator(IndicatorType type, LineOrientation orientation, double position)
    {
      Type = type;
      Orientation = orientation;
      Position = position;
    }

    public IndicatorType Type { get; private set; }
    public LineOrientation Orientation { get; private set; }
    public double Position { get; private set; }
  }
}
