/*
 * Supplies what a spectrum view draws: a trace and a memory trace, axis bounds and units, markers,
 * a display line, indicators and limit lines. Each group has its own event, so listeners can
 * refresh only what changed.
 */
using System;

namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the spectrum area of responsibility
    /// </summary>
    public interface iSpectrum
    {
        iTrace Trace { get; }

        iTrace MemoryTrace { get; }

        UnitsEnum XUnit { get; }

        double XMin { get; }

        double XMax { get; }

        double YMin { get; }

        double YMax { get; }

        double YOffset { get; set; }

        UnitsEnum YUnit { get; }

        bool YLabelConvertionRequired { get; }

        /// <summary>
        /// Pairs with YLabelConvertionRequired, which tells whether y labels need this conversion.
        /// </summary>
        double YLabelConvertion(double y);

        bool DisplayLineEnabled { get; set; }

        iMarker[] Markers { get; }

        iMarker DisplayLine { get; }

        iIndicator[] Indicators { get; }

        iLimitLine[] LimitLines { get; }

        double GetYAtX(double x);

        event Action AllMarkersChanged;

        event Action<uint> MarkerChanged;

        event Action TracesChanged;

        event Action AxisChanged;

        event Action IndicatorsChanged;

        event Action LimitLinesChanged;
    }
}
