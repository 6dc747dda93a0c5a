/*
 * Supplies the measurement-result box for full-spectrum mode; Content is recomputed from the
 * dataset on every read.
 */
using System;
using NorviRio.Generic.Data;

namespace NorviRio.FullSpectrumMode.Data
{
    internal class MeasurementResultData : InstrumentViewInterface.Data.iMeasurementResultData
    {
        private SaDatasetWrapper _data;

        public MeasurementResultData(ref SaDatasetWrapper data)
        {
            _data = data;
        }

        #region iDataBox Implementation

        public InstrumentViewInterface.Data.iDataContainer[] Content
        {
            get
            {
               return DataResource.GetMeasurementResultData(ref _data);
            }
        }

        /// <summary>
        /// Only limit-line changes reach subscribers, so axis, trace or marker events do not
        /// refresh this box.
        /// </summary>
        public event Action DataChanged
        {
            add
            {
                EventHandlers.LimitLinesChanged += value;
            }
            remove
            {
                EventHandlers.LimitLinesChanged -= value;
            }
        }

        #endregion
    }
}
