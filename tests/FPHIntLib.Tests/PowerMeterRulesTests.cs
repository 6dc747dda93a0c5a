using System.Text;
using Xunit;

/// <summary>The power meter's rules in the wrappers: the display mode that a sensor and
/// measurement give, and the forward unit that follows the display mode. (The native core's
/// computations are tested through the plug-ins, in InstrumentView.Tests.)</summary>
public unsafe class PowerMeterRulesTests
{
    [Fact]
    public void PowerMeterDisplayModeAndForwardUnitRules()
    {
        Assert.Equal(ManagedPmDisplayMode.ChannelPower, System.PmUtilWrapper.GetDisplayMode(true, ManagedPmModel.FshZ1, ManagedPmMeasMode.Numeric));
        Assert.Equal(ManagedPmDisplayMode.Directional, System.PmUtilWrapper.GetDisplayMode(false, ManagedPmModel.FshZ44, ManagedPmMeasMode.Numeric));
        Assert.Equal(ManagedPmDisplayMode.PulseTrace, System.PmUtilWrapper.GetDisplayMode(false, ManagedPmModel.NrpZ11, ManagedPmMeasMode.Trace));
        var ds = PmDatasetWrapper.FromMemory(Encoding.ASCII.GetBytes("DATASET FSH4 PowerMeter\n"));
        ds.Setup.ForwardedPowerUnit(ManagedPmFwdPowerUnit.Power_dB);
        ds.GetInternalDataPointer()->refSetup()->displayMode = (int)ManagedPmDisplayMode.Directional;
        ds.Setup.ForwardedPowerUnit(ManagedPmFwdPowerUnit.Power_Watt);
        Assert.Equal(ManagedPmFwdPowerUnit.Power_Watt, ds.Setup.ForwardedPowerUnit());
        ds.GetInternalDataPointer()->refSetup()->displayMode = (int)ManagedPmDisplayMode.Single;
        Assert.Equal(ManagedPmFwdPowerUnit.Power_dB, ds.Setup.ForwardedPowerUnit());
    }
}
