/*
 * Checks that 2.5 GHz scales to prefix G with unit text Hz, and that an enum value's text comes
 * from the resources.
 */
using InstrumentView.Helpers;
using InstrumentViewInterface;
using Xunit;

namespace InstrumentView.Tests
{
    public class UnitTextTests
    {
        [Fact]
        public void FrequencyIsScaledToAPrefixAndTheUnitTextFromTheResources()
        {
            var scaled = UnitScaling.RawScale(2.5e9, UnitsEnum.Hertz);
            Assert.Equal("G", scaled.Prefix);
            Assert.Equal("Hz", scaled.UnitString);
            Assert.Equal("10 dB", TraceRangeEnum.Range10dB.GetEnumText());
        }
    }
}
