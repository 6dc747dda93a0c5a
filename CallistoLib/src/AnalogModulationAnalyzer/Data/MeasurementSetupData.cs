/*
 * Exposes measurement-setup data for an analog modulation dataset to the instrument view. The
 * content is rebuilt from the wrapped dataset on every read, and a single change event is built by
 * joining three shared axis, trace and limit-line events.
 */
namespace CallistoLib.AnalogModulationAnalyzer.Data
{
    using CallistoLib.FullSpectrumMode;
    using CallistoLib.Generic.Data;
    using CallistoLib.Helpers;
    using InstrumentViewInterface;
    using InstrumentViewInterface.Data;
    using System;
    using EventHandlers = NorviRio.EventHandlers;
    
    internal class MeasurementSetupData : iMeasurementSetupData
    {
        private AmaDatasetWrapper _data;

        public MeasurementSetupData(ref AmaDatasetWrapper data)
        {
            _data = data;
        }
        
        /// <summary>
        /// Runs the lookup on every get, so callers see the dataset's current setup rather than a
        /// snapshot.
        /// </summary>
        public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMeasurementSetupData(ref _data);
            }
        }
        
        public event Action DataChanged
        {
            // The same handler joins all three shared events, so it runs on any axis, trace or
            // limit-line change, and must be removed through this event to detach it from all
            // three.
            add
            {
                EventHandlers.AxisChanged += value;
                EventHandlers.TracesChanged += value;
                EventHandlers.LimitLinesChanged += value;
            }
            remove
            {
                EventHandlers.AxisChanged -= value;
                EventHandlers.TracesChanged -= value;
                EventHandlers.LimitLinesChanged -= value;
            }
        }
    }
}
