/*
 * Carries one gauge snapshot of forwarded and reflected power: raw and processed readings with
 * their units, validity flags, bar values, scale ranges and the optional forwarded limit markers.
 * DataResource.GetGaugeData sets every property.
 */
using InstrumentViewInterface;
using InstrumentViewInterface.Data.PowerMeter;

namespace NorviRio.PowerMeter.Data
{
    public struct GaugeDataContainer : iGaugeDataContainer
    {
        #region iGaugeDataContainer
        #region Measured Forwarded Power

        /// <summary>
        /// The raw value is the measurement's own reading in its own unit, kept alongside the
        /// processed ForwardedPowerValue.
        /// </summary>
        public double RawForwardedPowerValue { get; set; }
        public UnitsEnum RawForwardedPowerValueUnit { get; set; }

        public bool ForwardedPowerValueValid { get; set; }

        // calculated power after offset (ref level?) and unit transformation
        public double ForwardedPowerValue { get; set; }
        public double ForwardedPowerBarValue { get; set; }
        public UnitsEnum ForwardedPowerValueUnit { get; set; }

        // Display Settings
        public double ForwardedScaleMin { get; set; }
        public double ForwardedScaleMax { get; set; }
        // ref_offset
        public double ForwardedScaleOffset { get; set; }
        // normally dBm
        public UnitsEnum ForwardedScaleUnit { get; set; }
        public uint ForwardedScaleSteps { get; set; }

        /// <summary>
        /// A limit value is meaningful only when its Visible flag is true; GetGaugeData writes 0
        /// otherwise.
        /// </summary>
        public bool ForwardedLowerLimitVisible { get; set; }
        public double ForwardedLowerLimitValue { get; set; }
        public bool ForwardedUpperLimitVisible { get; set; }
        public double ForwardedUpperLimitValue { get; set; }
        /// <summary>
        /// Converted from the setup's forwarded measurement mode.
        /// </summary>
        public PmFwdMeasMode ForwardedMeasurementMode { get; set; }

        #endregion

        #region Measured Reflected Power

        /// <summary>
        /// The reflected side mirrors the forwarded readings but has no limit markers or
        /// measurement mode.
        /// </summary>
        public double RawReflectedPowerValue { get; set; }
        public UnitsEnum RawReflectedPowerValueUnit { get; set; }

        public bool ReflectedPowerValueValid { get; set; }

        // calculated power after offset (ref level?) and unit transformation
        public double ReflectedPowerValue { get; set; }
        public double ReflectedPowerBarValue { get; set; }
        public UnitsEnum ReflectedPowerValueUnit { get; set; }

        // Display Settings
        public double ReflectedScaleMin { get; set; }
        public double ReflectedScaleMax { get; set; }
        public double ReflectedScaleOffset { get; set; }
        // normally dBm
        public UnitsEnum ReflectedScaleUnit { get; set; }
        /// <summary>
        /// Set to 6 by GetGaugeData for the fixed 20 to 50 dBm range.
        /// </summary>
        public uint ReflectedScaleSteps { get; set; }

        #endregion

        #endregion
    }
}
