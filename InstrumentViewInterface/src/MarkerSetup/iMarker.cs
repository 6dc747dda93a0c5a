namespace InstrumentViewInterface.MarkerSetup
{
    /// <summary>
    /// Defines a marker in the marker setup
    /// </summary>
    public interface iMarker
    {
        /// <summary>
        /// Identifies the marker in SetMarkerTo... calls and MarkerChanged events, and is separate
        /// from its index in Markers.
        /// </summary>
        uint Number { get; }

        string Label { get; }

        bool Enabled { get; set; }

        bool IsDeltaMarker { get; set; }

        double Value { get; set; }

        SearchRange LimitSearch { get; set; }
    }
}
