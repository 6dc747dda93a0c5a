/*
 * Supplies the power meter header. Content is rebuilt by DataResource on every read, ColumnCount
 * is a fixed two, and the Header text is the display mode followed by application info.
 */
using System;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data
{
  class HeaderData : iHeaderData
  {
    private const int _dataColumnCount = 2;

    PmDatasetWrapper _data;
  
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
        string Header = string.Empty;

        ManagedPmDisplayMode displayMode = _data.Setup.DisplayMode();
        // In Directional mode the header stays empty.
        if (displayMode != ManagedPmDisplayMode.Directional)
        {
          Header = string.Format("{0} {1}", EnumHelper.PrivateEnumToTranslatableEnum(displayMode),
                                            DataResource.GetApplicationInfo(_data));
        }

        return Header;
      }
    }

    public int ColumnCount
    {
      get { return _dataColumnCount; }
    }

    public event Action DataChanged
    {
      add
      {
        // Header subscribers are attached to the shared DisplayLinesChanged event, so they fire
        // whenever any display line changes.
        EventHandlers.DisplayLinesChanged += value;
      }
      remove
      {
        EventHandlers.DisplayLinesChanged -= value;
      }
    }
  }
}
