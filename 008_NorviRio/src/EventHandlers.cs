/*
 * A static change-notification hub: each region pairs a public event with an On method that raises
 * it. Code that changes markers, traces, the axis, indicators, limit lines or display lines calls
 * the matching On method. The data box classes subscribe to the events they depend on. The class
 * keeps no state besides these subscriber lists.
 */
using System;

namespace NorviRio
{
    internal static class EventHandlers
    {
        #region AllMarkers

        public static event Action AllMarkersChanged;

        public static void OnAllMarkersChanged()
        {
            // Raising an event that has no subscribers would throw a NullReferenceException, so
            // every On method checks for null first and does nothing when nobody is listening.
            if (AllMarkersChanged != null)
            {
                AllMarkersChanged();
            }
        }

        #endregion

        #region Marker

        /// <summary>
        /// Carries the number of the changed marker. A subscriber that only needs a refresh, such
        /// as MarkerData, has to adapt it to a parameterless handler.
        /// </summary>
        public static event Action<UInt32> MarkerChanged;

        public static void OnMarkerChanged(UInt32 MarkerNumber)
        {
            if (MarkerChanged != null)
            {
                MarkerChanged(MarkerNumber);
            }
        }

        #endregion

        #region Measurement Settings
        #region Traces

        public static event Action TracesChanged;

        public static void OnTracesChanged()
        {
            if (TracesChanged != null)
            {
                TracesChanged();
            }
        }

        #endregion

        #region Axis

        public static event Action AxisChanged;

        public static void OnAxisChanged()
        {
            if (AxisChanged != null)
            {
                AxisChanged();
            }
        }

        #endregion
        #endregion

        #region Measurement Result

        #region Indicators

        public static event Action IndicatorsChanged;

        public static void OnIndicatorsChanged()
        {
            if (IndicatorsChanged != null)
            {
                IndicatorsChanged();
            }
        }

        #endregion

        #region Limit Lines

        public static event Action LimitLinesChanged;

        public static void OnLimitLinesChanged()
        {
            if (LimitLinesChanged != null)
            {
                LimitLinesChanged();
            }
        }

        #endregion

        #region Display Lines

        public static event Action DisplayLinesChanged;

        public static void OnDisplayLinesChanged()
        {
            if (DisplayLinesChanged != null)
            {
                DisplayLinesChanged();
            }
        }

        #endregion
        #endregion
    }
}
