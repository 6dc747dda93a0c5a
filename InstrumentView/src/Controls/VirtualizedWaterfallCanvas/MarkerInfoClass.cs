using System;

namespace InstrumentView.Controls.VirtualizedWaterfallCanvas
{
    /// <summary>
    /// The times of the waterfall's two time markers, T1 and T2; a date in 1601 or earlier means
    /// the marker is not set.
    /// </summary>
    public class MarkerInfoClass
    {
        public DateTime[] TimeMarkers { get; set; } = new DateTime[2];
    }
}
