/*
 * Supplies the power meter header: a table of content from the shared data resource, a title line
 * built from the current display mode, and a fixed two-column layout. Its DataChanged event stores
 * nothing here. Instead, it subscribes the handler to both the axis-changed and the
 * display-lines-changed events, so the header refreshes on either.
 */
using System;
using InstrumentViewInterface.Data;
using NorviRio.Generic.Data;

namespace NorviRio.PowerMeter.Data
{
    internal class HeaderData : iHeaderData
    {
        private PmDatasetWrapper _data;

        public HeaderData(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        public iDataContainer[][] Content
        {
            get { return DataResource.GetHeaderData(ref _data); }
        }

        public string Header
        {
            get
            {
                // _title is set in every case; _description starts empty so modes that set none,
                // such as the peak-hold gauge, end with just the title and a trailing space.
                string _title, _description = "";
                switch (_data.Setup.DisplayMode())
                {
                    case ManagedPmDisplayMode.Trace:
                    case ManagedPmDisplayMode.AutoTrace:
                        _title = DataHelper.PrivateEnumToTranslatableEnum(_data.Setup.DisplayMode());
                        _description = _data.Identifier.GetModelType().ToString();
                        break;
                    case ManagedPmDisplayMode.Gauge:
                        _title = DataHelper.PrivateEnumToTranslatableEnum(_data.Setup.DisplayMode());
                        // Gauge example: the model text, then " Std: ", then the translated
                        // standard name.
                        _description = string.Format("{0} Std: {1}", _data.Identifier.GetModelType().ToString(),
                            DataHelper.PrivateEnumToTranslatableEnum(_data.Setup.Standard()));
                        break;
                    case ManagedPmDisplayMode.PeakHoldGauge:
                        _title = DataHelper.PrivateEnumToTranslatableEnum(_data.Setup.DisplayMode());
                        break;
                    case ManagedPmDisplayMode.TimeSlotPowerGauge:
                    case ManagedPmDisplayMode.TimeSlotPowerTrace:
                        _title = DataHelper.PrivateEnumToTranslatableEnum(_data.Setup.DisplayMode());
                        // Time-slot modes append either a fixed word or the trace algorithm name,
                        // chosen by the measurement mode.
                        _description = string.Format("{0} {1}", _data.Identifier.GetModelType().ToString(),
                            _data.Setup.MeasMode() == ManagedPmMeasMode.Peak ? "Average" : _data.Setup.TrcAlgorithm().ToString());
                        break;
                    // Unknown modes yield a single space, since both parts are empty.
                    default:
                        _title = string.Empty;
                        _description = string.Empty;
                        break;
                }

                return string.Format("{0} {1}", _title, _description);
            }
        }

        public int ColumnCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Adding subscribes the same delegate to two static events, so the same delegate must be
        /// passed on removal to detach it from both.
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
