/*
 * Reports the power meter display and measurement modes, and keeps the units offered for forward
 * and reflected power in separate lists.
 */
using System.Collections.Generic;

namespace InstrumentViewInterface.Setup
{
    /// <summary>
    /// Defines the power meter setup
    /// </summary>
    public interface iPowerMeterSetup
    {
        PMDisplayMode DisplayMode { get; }

        PmMeasMode MeasMode { get; }

        List<UnitsEnum> ForwardedUnitsList { get; }

        List<UnitsEnum> ReflectedUnitsList { get; }
    }
}
