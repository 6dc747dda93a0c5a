/*
 * Read-only setup view for the power meter. Display mode and measurement mode are mapped from the
 * wrapper's native enums on each read, and the two unit lists give the choices for forwarded and
 * reflected power.
 */
using System.Collections.Generic;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data
{
  class PowerMeterSetup : iPowerMeterSetup
  {
    PmDatasetWrapper _data;

    public PowerMeterSetup(ref PmDatasetWrapper data)
    {
      _data = data;
    }

    public PMDisplayMode DisplayMode
    {
      get 
      {
        return EnumHelper.NativePmDisplaymodeToIface(_data.Setup.DisplayMode()); 
      }
    }

    public PmMeasMode MeasMode
    {
      get
      {
        return EnumHelper.NativePmMeasModeToIface(_data.Setup.MeasMode()); 
      }
    }

    public List<InstrumentViewInterface.UnitsEnum> ForwardedUnitsList
    {
      get
      {
        // A new list is returned on each read, so callers may change it without affecting later
        // reads.
        return new List<InstrumentViewInterface.UnitsEnum> {InstrumentViewInterface.UnitsEnum.Watt, InstrumentViewInterface.UnitsEnum.dBm, InstrumentViewInterface.UnitsEnum.dB};
      }
    }

    public List<InstrumentViewInterface.UnitsEnum> ReflectedUnitsList
    {
      get
      {
        // The reflected list adds PercentX100 to the forwarded choices.
        return new List<InstrumentViewInterface.UnitsEnum> {InstrumentViewInterface.UnitsEnum.Watt, InstrumentViewInterface.UnitsEnum.dBm, InstrumentViewInterface.UnitsEnum.PercentX100, InstrumentViewInterface.UnitsEnum.dB};
      }
    }
  }
}
