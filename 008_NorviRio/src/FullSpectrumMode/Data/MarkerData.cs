/*
 * Supplies the marker box for full-spectrum mode, rebuilding Content from the dataset on each
 * read. DataChanged listens to indicator, all-marker and single-marker notifications. The
 * single-marker event carries a number, so it is routed through a private converter to the
 * handlers held in MarkerAction.
 */
using System;

namespace NorviRio.FullSpectrumMode.Data
{
    internal class MarkerData : InstrumentViewInterface.Data.iMarkerData
    {
        private SaDatasetWrapper _data;
        /// <summary>
        /// Holds the parameterless handlers that MarkerChangedConverter invokes when MarkerChanged
        /// fires.
        /// </summary>
        Action MarkerAction;

        public MarkerData(ref SaDatasetWrapper data)
        {
            _data = data;
        }

        #region iDataBox Implementation

        public InstrumentViewInterface.Data.iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMarkerData(ref _data);
            }
        }

        private void MarkerChangedConverter(UInt32 MarkerNumber)
        {
            // Drops the marker number, so any single marker change triggers the same refresh as
            // the other events.
            MarkerAction();
        }

        public event Action DataChanged
        {
            add
            {
                EventHandlers.IndicatorsChanged += value;
                EventHandlers.AllMarkersChanged += value;
                // MarkerChanged passes a UInt32, which an Action cannot take, so the converter is
                // attached in place of value.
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

        #endregion
    }
}
