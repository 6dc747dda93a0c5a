/*
 * Supplies the header box for full-spectrum mode from the dataset wrapper stored at construction.
 * Content and Header are computed on each read, and DataChanged forwards subscriptions to the
 * shared static events.
 */
using System;
using NorviRio.Generic.Data;

namespace NorviRio.FullSpectrumMode.Data
{
    internal class HeaderData : InstrumentViewInterface.Data.iHeaderData
    {
        private SaDatasetWrapper _data;

        public HeaderData(ref SaDatasetWrapper data)
        {
            _data = data;
        }

        public InstrumentViewInterface.Data.iDataContainer[][] Content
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
                // Reads the current measurement mode from the setup on each access and converts it
                // to its translatable form, so the header follows mode changes.
                return DataHelper.PrivateEnumToTranslatableEnum(_data.Setup.MeasurementSettings.MeasurementMode());
            }
        }

        public int ColumnCount
        {
            get
            {
                // A constant two, independent of the dataset.
                return (2);
            }
        }

        /// <summary>
        /// A handler added here is registered on both AxisChanged and DisplayLinesChanged, so it
        /// fires on either one; removing the same delegate takes it off both.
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
