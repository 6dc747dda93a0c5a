namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines a marker shown in the spectrum
    /// </summary>
    public interface iMarker
    {
        string Label { get; }

        MarkerType Type { get; }

        LineOrientation Orientation { get; }

        /// <summary>
        /// Position is meant to be set only when this is true.
        /// </summary>
        bool Movable { get; }

        bool ShowCrossLines { get; }

        double Position { get; set; }
    }
}
