/*
 * Data holders for a spectrogram gauge: TracePathInfo ties one spectrum to the WPF paths of its
 * live and memory traces, their value ranges and its limit lines, and Marker pairs marker data
 * with its line, triangle, title and level lines.
 */
using System.Collections.Generic;
using System.Windows;
using InstrumentViewInterface;

namespace InstrumentView.Controls
{
    class TracePathInfo
    {
        public iSpectrum Spectrum;

        public double TraceMinValue = 0;
        public double TraceMaxValue = 0;

        public double MemoryTraceMinValue = 0;
        public double MemoryTraceMaxValue = 0;

        public System.Windows.Shapes.Path TracePath = null;
        public System.Windows.Shapes.Path MemoryTracePath = null;

        /// <summary>
        /// Starts as an empty array rather than null, so a loop over it runs zero times before any
        /// limit lines are set.
        /// </summary>
        public System.Windows.Shapes.Path[] LimitLinePaths = new System.Windows.Shapes.Path[0];
        public Marker DisplayLine = null;

        public double YOffset = 0;
        public bool DrawTraceBand = false;
        public bool DrawMemoryTraceBand = false;
    }

    class Marker
    {
        public iMarker Data;

        public System.Windows.Shapes.Line MainLine = null;
        public System.Windows.Shapes.Path Triangle = null;
        public System.Windows.Controls.TextBlock Title = null;

        public List<System.Windows.Shapes.Line> LevelLines = new List<System.Windows.Shapes.Line>();

        public Marker(iMarker markerData)
        {
            Data = markerData;
        }
    }
}
