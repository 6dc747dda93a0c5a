/*
 * Turns the waterfall's marker events into one parameterless DataChanged event. A subscriber is
 * attached directly to the shared IndicatorsChanged and AllMarkersChanged events, and reaches
 * MarkerChanged through MarkerChangedConverter.
 */
using System;

namespace NorviRio.FullSpectrumMode.Data.Waterfall
{
    class WaterfallMarkerData : InstrumentViewInterface.Data.iMarkerData
    {
        public InstrumentViewInterface.Data.iDataContainer[] Content
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Drops the marker number, since DataChanged carries no arguments, and invokes every
        /// handler collected in MarkerAction.
        /// </summary>
        private void MarkerChangedConverter(uint MarkerNumber)
        {
            MarkerAction();
        }

        private Action MarkerAction;

        public event Action DataChanged
        {
            add 
            {
                EventHandlers.IndicatorsChanged += value;
                EventHandlers.AllMarkersChanged += value; 
                EventHandlers.MarkerChanged += MarkerChangedConverter;
                MarkerAction += value;
            }
            remove 
            {
                EventHandlers.IndicatorsChanged -= value;
                EventHandlers.AllMarkersChanged -= value; 
                EventHandlers.MarkerChanged -= MarkerChangedConverter;
                MarkerAction -= value;
            }
        }
    }
}
