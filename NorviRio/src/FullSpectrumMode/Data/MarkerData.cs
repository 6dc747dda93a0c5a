/*
 * Supplies the marker table for full spectrum mode, reading rows from DataResource on each access
 * and notifying subscribers when indicators, all markers or a single marker change.
 */
using System;
using NorviRio;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;

namespace NorviRio.FullSpectrumMode.Data
{
    class MarkerData : iMarkerData
    {
        SaDatasetWrapper _data;
        Action MarkerAction;
        public MarkerData(ref SaDatasetWrapper data)
        {
            _data = data;
        }
        public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMarkerData(ref _data);
            }
        }
        /// <summary>
        /// MarkerChanged passes a marker number that this view does not use, so the number is
        /// dropped and the combined DataChanged handlers in MarkerAction run instead, which
        /// refreshes the whole table for any one marker.
        /// </summary>
        void MarkerChangedConverter(uint MarkerNumber)
        {
            MarkerAction();
        }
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
