/*
 * Describes a power meter gauge with a forward and a reflected channel, each with a validity flag,
 * a value, a bar value, a unit and a scale, plus a shared offset, limit markers and modes.
 * CalculatePower and CalculateFwdRflPower return nothing, so any result they produce must show up
 * through these properties.
 */
namespace InstrumentViewInterface.Data.PowerMeter
{
    /// <summary>
    /// Defines the data shown on a power meter gauge
    /// </summary>
    public interface iGaugeDataContainer
    {
        PMDisplayMode Mode { get; }

        bool FwdPowerValueValid { get; }

        double FwdPowerValue { get; }

        double FwdPowerBarValue { get; }

        /// <summary>
        /// This and RflPowerValueUnit are the only settable members; the scale units stay
        /// read-only.
        /// </summary>
        UnitsEnum FwdPowerValueUnit { get; set; }

        double FwdScaleMin { get; }

        double FwdScaleMax { get; }

        uint FwdScaleSteps { get; }

        UnitsEnum FwdScaleUnit { get; }

        bool RflPowerValueValid { get; }

        double RflPowerValue { get; }

        double RflPowerBarValue { get; }

        UnitsEnum RflPowerValueUnit { get; set; }

        double RflScaleMin { get; }

        double RflScaleMax { get; }

        uint RflScaleSteps { get; }

        UnitsEnum RflScaleUnit { get; }

        double ScaleOffset { get; }

        bool LowerLimitVisible { get; }

        double LowerLimitValue { get; }

        bool UpperLimitVisible { get; }

        double UpperLimitValue { get; }

        PmFwdMeasMode MeasurementMode { get; }

        void CalculatePower();

        void CalculateFwdRflPower();
    }
}
