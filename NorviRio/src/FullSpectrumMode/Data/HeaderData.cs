/*
 * Supplies the header panel for full spectrum mode from a dataset wrapper. Its rows come from
 * DataResource, its title is the measurement mode turned into translatable text, and its refresh
 * notices follow axis and display-line changes.
 */
using System;
using NorviRio;
using NorviRio.Generic.Data.Spectrum;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using NorviRio.Helpers;

namespace NorviRio.FullSpectrumMode.Data
{
    class HeaderData : iHeaderData
    {
        SaDatasetWrapper _data;
        public HeaderData(ref SaDatasetWrapper data)
        {
            _data = data;
        }

        /// <summary>
        /// The rows are rebuilt on every read, so callers see the current dataset values without
        /// any caching here.
        /// </summary>
        public iDataContainer[][] Content
        {
            get
            {
                return DataResource.GetHeaderData(ref _data);
            }
        }

        public string Header
        {
            get
            {
                return EnumHelper.PrivateEnumToTranslatableEnum(_data.Setup.MeasurementSettings.MeasurementMode());
            }
        }

        public int ColumnCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// One handler is attached to two shared events, so removing it must pass the same delegate
        /// to detach it from both.
        /// </summary>
        public event Action DataChanged
        {
            add
            {
                EventHandlers.AxisChanged += value;
                EventHandlers.DisplayLinesChanged += value;
            }
            remove
            {
                EventHandlers.AxisChanged -= value;
                EventHandlers.DisplayLinesChanged -= value;
            }
        }
    }
    
}
