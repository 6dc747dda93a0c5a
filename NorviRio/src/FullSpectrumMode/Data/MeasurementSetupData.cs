/*
 * Supplies the measurement setup table for full spectrum mode, which DataResource rebuilds on each
 * read of Content.
 */
using System;
using NorviRio;
using NorviRio.Generic.Data.Spectrum;
using NorviRio.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
namespace NorviRio.FullSpectrumMode.Data
{
    class MeasurementSetupData : iMeasurementSetupData
    {
        SaDatasetWrapper _data;
        public MeasurementSetupData(ref SaDatasetWrapper data)
        {
            _data = data;
        }

        public iDataContainer[] Content
        {
            get
            {
                return DataResource.GetMeasurementSetupData(ref _data);
            }
        }
        /// <summary>
        /// Setup rows depend on axis, trace and limit-line settings, so one handler is attached to
        /// all three events and must be removed with the same delegate to detach it from each.
        /// </summary>
        public event Action DataChanged
        {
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
