/*
 * Static helpers that cast managed enum arguments to native types through their integer values,
 * call native lookups, and cast the results back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Osl.SA;

namespace System {
    public partial class PmUtilWrapper {
        /// <summary>
        /// The flag is marshalled as a one-byte value; the mode comes from that flag, the model and
        /// measurement mode.
        /// </summary>
        public static ManagedPmDisplayMode GetDisplayMode([MarshalAs(UnmanagedType.U1)] bool channelPmActive, ManagedPmModel model, ManagedPmMeasMode measMode) {
            return (ManagedPmDisplayMode) GetDisplayModeEnum(channelPmActive, (PmModel.Type) ((int) model), (PmMeasMode.Type) ((int) measMode));
        }

        public static ManagedPmFwdPowerUnit GetForwardedPowerUnit(ManagedPmDisplayMode dispMode, ManagedPmFwdPowerUnit extFwdPowerUnit, ManagedPmPowerUnit powerUnit) {
            return (ManagedPmFwdPowerUnit) GetForwardedPowerUnitEnum((PmDisplayMode.Type) ((int) dispMode), (PmFwdPowerUnit.Type) ((int) extFwdPowerUnit), (PmPowerUnit.Type) ((int) powerUnit));
        }
    }
}
