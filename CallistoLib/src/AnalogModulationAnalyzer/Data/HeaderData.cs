/*
 * Supplies the analyzer's header block. DataResource.GetHeaderData rebuilds its two value columns
 * on every read of Content, the title comes from the measurement mode, and the change event is
 * tied to axis and display-line changes.
 */
using System;
using CallistoLib.AnalogModulationAnalyzer.Data;
using InstrumentViewInterface.Data;
using CallistoLib.Helpers;
using EventHandlers = NorviRio.EventHandlers;

namespace CallistoLib.AnalogModulationAnalyzer.Data
{
    /// <summary>
    /// Container class that defines the data that is shown in the 
    /// header of the Analog Modulation Meter
    /// </summary>
    internal class HeaderData : iHeaderData
    {
        private AmaDatasetWrapper _data;

        /// <summary>
        /// Keeps the dataset that every later property read uses.
        /// </summary>
        public HeaderData(ref AmaDatasetWrapper data)
        {
            _data = data;
        }

        #region iHeaderData Members

        public iDataContainer[][] Content
        {
            get { return DataResource.GetHeaderData(ref _data); }
        }

        public string Header
        {
            get { return EnumHelper.PrivateEnumToTranslatableEnum(_data.Setup.MeasurementSettings.MeasurementMode()); }
        }

        public int ColumnCount
        {
            // Fixed at two, matching the two column slots that GetHeaderData always returns.
            get { return 2; }
        }

        /// <summary>
        /// A handler added here is attached to both AxisChanged and DisplayLinesChanged, so it runs
        /// when either fires; removing it detaches it from both.
        /// </summary>
        public event System.Action DataChanged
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

        #endregion
    }
}
