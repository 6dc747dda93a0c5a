/*
 * Supplies the measurement-setup box for full-spectrum mode, recomputing Content from the dataset
 * on each read.
 */
using System;

namespace NorviRio.FullSpectrumMode.Data
{
    internal class MeasurementSetupData : InstrumentViewInterface.Data.iMeasurementSetupData
    {
        private SaDatasetWrapper _data;

        public MeasurementSetupData(ref SaDatasetWrapper data)
        {
            _data = data;
        }

        #region iDataBox Implementation

        public InstrumentViewInterface.Data.iDataContainer[] Content
        {
            get
            {
               return DataResource.GetMeasurementSetupData(ref _data);
            }
        }

        /// <summary>
        /// A subscriber is attached to AxisChanged, TracesChanged and LimitLinesChanged, so it
        /// fires once for each of these events raised; removal detaches it from all three.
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

        #endregion
    }
}
