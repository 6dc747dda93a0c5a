/*
 * Gives the interface view of the power meter setup. Display and measurement modes are read from
 * the wrapper on each access and translated to interface enums. The selectable forwarded and
 * reflected power units are fixed lists.
 */
using System.Collections.Generic;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data
{
    class PowerMeterSetup : InstrumentViewInterface.Setup.iPowerMeterSetup
    {
        PmDatasetWrapper _data;

        public PowerMeterSetup(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        new public InstrumentViewInterface.PMDisplayMode DisplayMode
        {
            get
            {
                return EnumHelper.NativePmDisplaymodeToIface(_data.Setup.DisplayMode());
            }
        }

        new public InstrumentViewInterface.PmMeasMode MeasMode
        {
            get
            {
                return EnumHelper.NativePmMeasModeToIface(_data.Setup.MeasMode());
            }
        }

        new public List<InstrumentViewInterface.UnitsEnum> ForwardedUnitsList
        {
            get
            {
                // A new list is built on every read, so a caller may change it without affecting
                // later reads.
                return new List<InstrumentViewInterface.UnitsEnum>
                        {
                            InstrumentViewInterface.UnitsEnum.dBm,
                            InstrumentViewInterface.UnitsEnum.dBmV,
                            InstrumentViewInterface.UnitsEnum.dBV,
                        };
            }
        }

        new public List<InstrumentViewInterface.UnitsEnum> ReflectedUnitsList
        {
            get
            {
                // Same units as the forwarded list plus VSWR, which is offered only for reflected
                // power.
                return new List<InstrumentViewInterface.UnitsEnum>
                        {
                            InstrumentViewInterface.UnitsEnum.dBm,
                            InstrumentViewInterface.UnitsEnum.dBmV,
                            InstrumentViewInterface.UnitsEnum.VSWR,
                            InstrumentViewInterface.UnitsEnum.dBV,
                        };
            }
        }
    }
}
