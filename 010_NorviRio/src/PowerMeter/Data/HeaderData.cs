/*
 * Supplies the power meter header block. Its rows come from DataResource, and the title combines
 * the display mode with application info. Change notification is tied to the shared display-lines
 * event.
 */
using System;
using InstrumentViewInterface.Data;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data
{
    class HeaderData: iHeaderData
    {
        PmDatasetWrapper _data;

        public HeaderData(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        new public iDataContainer[][] Content
        {
            get
            {
                return DataResource.GetHeaderData(ref _data);
            }
        }

        new public string Header
        {
            get
            {
                ManagedPmDisplayMode displayMode = _data.Setup.DisplayMode();

                // In FWD_RFL display mode the header has no title.
                if (displayMode == ManagedPmDisplayMode.FWD_RFL)
                    return string.Empty;

                return string.Format("{0} {1}", EnumHelper.PrivateEnumToTranslatableEnum(displayMode), DataResource.GetApplicationInfo(_data));
            }
        }
        new public int ColumnCount
        {
            get
            {
                // Fixed at two columns whatever rows DataResource returns.
                return 2;
            }
        }

        new public event Action DataChanged
        {
            add { EventHandlers.DisplayLinesChanged += value; }
            remove { EventHandlers.DisplayLinesChanged -= value; }
        }
    }
}
