/*
 * Supplies the power meter marker table from DataResource and signals changes when indicators, all
 * markers or a single marker change.
 */
using System;
using InstrumentViewInterface.Data;

namespace NorviRio.PowerMeter.Data
{
    class MarkerData: iMarkerData
    {
        PmDatasetWrapper _data;

        public MarkerData(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        new public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMarkerData(ref _data);
            }
        }

        Action MarkerAction;

        /// <summary>
        /// Adapts the per-marker event, which carries a marker number, to the parameterless
        /// handlers collected in MarkerAction; the number is dropped.
        /// </summary>
        void MarkerChangedConverter(uint MarkerNumber)
        {
            MarkerAction();
        }

        /// <summary>
        /// Each subscriber is added to three shared events and to MarkerAction, and removal undoes
        /// the same four steps.
        /// </summary>
        new public event Action DataChanged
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
