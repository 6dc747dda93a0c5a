namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines an indicator line
    /// </summary>
    public interface iIndicator
    {
        IndicatorType Type { get; }

        LineOrientation Orientation { get; }

        /// <summary>
        /// Position is along the axis given by Orientation: an x value for a Vertical line, a y
        /// value for a Horizontal one.
        /// </summary>
        double Position { get; }
    }
}
