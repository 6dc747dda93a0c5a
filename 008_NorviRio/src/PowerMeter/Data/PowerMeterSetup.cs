/*
 * Exposes the power meter's display mode, translating the wrapper's native mode into the interface
 * enum through the enum helpers on every read.
 */
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;

namespace NorviRio.PowerMeter.Data
{
    internal class PowerMeterSetup : iPowerMeterSetup
    {
        private PmDatasetWrapper _data;

        public PowerMeterSetup(ref PmDatasetWrapper data)
        {
            _data = data;
        }

        public PMDisplayMode DisplayMode
        {
            get { return Helpers.EnumHelpers.NativePmDisplaymodeToIface(_data.Setup.DisplayMode()); }
        }
    }
}
