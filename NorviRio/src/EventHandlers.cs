/*
 * Serves as a static hub of change notifications shared by the data views: each event pairs with
 * an On method that raises it, and the data classes attach their DataChanged handlers to the
 * events that affect them. Raising runs the handlers synchronously on the caller's thread, in the
 * order they were attached, so code that changes markers, traces, axes or lines should call the
 * matching On method afterwards.
 */
using System;

namespace NorviRio
{
    internal static class EventHandlers
    {
        public static event Action AllMarkersChanged;
        public static void OnAllMarkersChanged()
        {
            // With no handler attached, raising does nothing; every On method below follows the
            // same pattern.
            if (AllMarkersChanged != null)
            {
                AllMarkersChanged();
            }
        }

        /// <summary>
        /// This is the only event that carries an argument: the number of the marker that changed,
        /// which subscribers may ignore.
        /// </summary>
        public static event Action<uint> MarkerChanged;
        public static void OnMarkerChanged(uint MarkerNumber)
        {
            if (MarkerChanged != null)
            {
                MarkerChanged(MarkerNumber);
            }
        }

        public static event Action TracesChanged;
        public static void OnTracesChanged()
        {
            if (TracesChanged != null)
            {
                TracesChanged();
            }
        }

        public static event Action AxisChanged;
        public static void OnAxisChanged()
        {
            if (AxisChanged != null)
            {
                AxisChanged();
            }
        }

        public static event Action IndicatorsChanged;
        public static void OnIndicatorsChanged()
        {
            if (IndicatorsChanged != null)
            {
                IndicatorsChanged();
            }
        }

        public static event Action LimitLinesChanged;
        public static void OnLimitLinesChanged()
        {
            if (LimitLinesChanged != null)
            {
                LimitLinesChanged();
            }
        }

        public static event Action DisplayLinesChanged;
        public static void OnDisplayLinesChanged()
        {
            if (DisplayLinesChanged != null)
            {
                DisplayLinesChanged();
            }
        }

        public static event Action GaugeDataChanged;
        public static void OnGaugeDataChanged()
        {
            if (GaugeDataChanged != null)
            {
                GaugeDataChanged();
            }
        }
    }
}
