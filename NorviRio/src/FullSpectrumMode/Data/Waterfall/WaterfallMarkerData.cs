/*
 * Merges several shared EventHandlers change events into one parameterless DataChanged event for
 * waterfall marker data. Each subscriber is attached directly to the indicator and all-markers
 * events. The per-marker event carries a marker number, so it is routed through one converter that
 * drops the number and calls every collected marker subscriber.
 */
using System;
using InstrumentViewInterface.Data;

namespace NorviRio.FullSpectrumMode.Data.Waterfall
{
    internal class WaterfallMarkerData : iMarkerData
    {
        #region iMarkerData Members
        public InstrumentViewInterface.Data.iDataContainer[] Content
        {
            get { throw new NotImplementedException(); }
        }

        public event Action DataChanged
        {
            add
            {
                EventHandlers.IndicatorsChanged += value;
                EventHandlers.AllMarkersChanged += value;
                // Example: add A, then B. The converter is attached once, on A. Removing A keeps
                // it; removing B empties MarkerAction and detaches it. Adding null leaves
                // MarkerAction null, so the second test skips attaching.
                bool firstMarkerHandler = MarkerAction == null;
                MarkerAction += value;
                if (firstMarkerHandler && MarkerAction != null)
                    EventHandlers.MarkerChanged += MarkerChangedConverter;
            }
            remove
            {
                EventHandlers.IndicatorsChanged -= value;
                EventHandlers.AllMarkersChanged -= value;
                MarkerAction -= value;
                if (MarkerAction == null)
                    EventHandlers.MarkerChanged  -= MarkerChangedConverter;
            }
        }

        private Action MarkerAction;

        /// <summary>
        /// The marker number is discarded because DataChanged subscribers take no arguments.
        /// </summary>
        private void MarkerChangedConverter(uint MarkerNumber)
        {
            MarkerAction();
        }
        #endregion
    }
}
