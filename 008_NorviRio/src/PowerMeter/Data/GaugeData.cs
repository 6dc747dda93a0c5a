/*
 * Keeps the dataset wrapper it was given and builds a fresh gauge snapshot through
 * DataResource.GetGaugeData on every read of Content.
 */
using InstrumentViewInterface.Data.PowerMeter;

namespace NorviRio.PowerMeter.Data
{
    public class GaugeData : iGaugeData
    {
        PmDatasetWrapper _data;

        public GaugeData(ref PmDatasetWrapper data)
        {
            _data = data;
        }


        #region iGaugeData Members

        public iGaugeDataContainer Content
        {
            // Nothing is cached, so every read reflects the wrapper's current measurement.
            get { return DataResource.GetGaugeData(ref _data); }
        }

        #endregion
    }
}
