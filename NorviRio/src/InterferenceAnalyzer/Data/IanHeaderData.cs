/*
 * Supplies a two-column header block for the interference analyzer view. Its content comes from
 * DataResource, built on the shared dataset wrapper, and its title is the current measurement mode
 * converted to a translatable enum.
 */
using System;
using InstrumentViewInterface.Data;
using NorviRio.Helpers;

namespace NorviRio.InterferenceAnalyzer.Data {
    class IanHeaderData : iHeaderData {
        IanDatasetWrapper _data = null;

        public IanHeaderData(ref IanDatasetWrapper data) {
            _data = data;
        }

        public iDataContainer[][] Content {
            get { return DataResource.GetHeaderData(ref _data); }
        }

        public string Header {
            get { return EnumHelper.PrivateEnumToTranslatableEnum(_data.Setup.MeasurementSettings.MeasurementMode()); }
        }

        public int ColumnCount {
            get { return 2; }
        }

        /// <summary>
        /// Handlers are not stored here. Each delegate is attached to both global events, so
        /// removing it needs the same delegate instance.
        /// </summary>
        public event System.Action DataChanged {
            add {
                EventHandlers.AxisChanged += value;
                EventHandlers.DisplayLinesChanged += value;
            }
            remove {
                EventHandlers.AxisChanged -= value;
                EventHandlers.DisplayLinesChanged -= value;
            }
        }
    }
}
