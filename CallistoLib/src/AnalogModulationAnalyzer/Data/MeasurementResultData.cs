/*
 * Supplies the analyzer's measurement result list, which DataResource.GetMeasurementResultData
 * rebuilds on every read of Content, and signals changes through the static limit-line event.
 */
using System;
using CallistoLib.AnalogModulationAnalyzer.Data;
using InstrumentViewInterface.Data;
using InstrumentViewInterface.Data.AnalogModulationAnalyzer;
using EventHandlers = NorviRio.EventHandlers;

namespace CallistoLib.AnalogModulationAnalyzer.Data
{
    /// <summary>
    /// Container class that defines the Measurement Results for the
    /// VA3100
    /// </summary>
    internal class MeasurementResultData : iAmaMeasurementResultData
    {
        private AmaDatasetWrapper _data;

        public MeasurementResultData(ref AmaDatasetWrapper data)
        {
            _data = data;
        }

        #region iAmaMeasurementResultData Members

        public iAmaDataContainer[] Content
        {
            get { return DataResource.GetMeasurementResultData(ref _data); }
        }

        /// <summary>
        /// Only limit-line changes are forwarded: a handler added here is attached to
        /// LimitLinesChanged, and removing it detaches it from that event.
        /// </summary>
        public event System.Action DataChanged
        {
            add { EventHandlers.LimitLinesChanged += value; }
            remove { EventHandlers.LimitLinesChanged -= value; }
        }

        #endregion
    }
}
