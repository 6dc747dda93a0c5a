/*
 * Exposes the marker setup: two search ranges with start and stop, an N dB down indicator with its
 * bounds, the x axis range and unit, and the marker array, plus commands that move markers to
 * peaks.
 */
using System;

namespace InstrumentViewInterface.MarkerSetup
{
    /// <summary>
    /// Defines the marker setup area of responsibility
    /// </summary>
    public interface iMarkerSetup
    {
        bool SearchRange1Available { get; }

        bool SearchRange2Available { get; }

        bool NdBDownIndicatorAvailable { get; }

        double SearchRange1Start { get; set; }

        double SearchRange1Stop { get; set; }

        double SearchRange2Start { get; set; }

        double SearchRange2Stop { get; set; }

        int MarkerCount { get; }

        double XMin { get; }

        double XMax { get; }

        UnitsEnum XUnit { get; }

        double NdBDownMin { get; }

        double NdBDownMax { get; }

        iMarker[] Markers { get; }

        bool NdBDownIndicatorEnabled { get; set; }

        double NdBDownIndicatorValue { get; set; }

        void SetMarkersToPeak();

        void SetMarkerToNextPeak(uint MarkerNumber);

        void SetMarkerToMaxPeak(uint MarkerNumber);

        void SetMarkerToMinPeak(uint MarkerNumber);

        event Action AllMarkersChanged;

        /// <summary>
        /// Passes a uint, the same type as iMarker.Number and the MarkerNumber parameter of the
        /// peak methods, while AllMarkersChanged carries nothing.
        /// </summary>
        event Action<uint> MarkerChanged;
    }
}
