/*
 * Computes one snapshot of forward and reflected power readings, bar values and gauge scales for
 * the power meter. The constructor runs the calculation once and caches the results in fields, so
 * those getters return values as of construction. Validity flags, units, mode and offset are read
 * live from the wrapper. Changing either power unit writes it to the setup, recalculates and
 * raises the gauge-data event.
 */
using System;
using InstrumentViewInterface;
using InstrumentViewInterface.Data.PowerMeter;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data.Gauge
{
    public class GaugeDataContainer: iGaugeDataContainer
    {
        PmDatasetWrapper _data;

        LimitLineSettingWrapper _lowerSetting;
        LimitLineSettingWrapper _upperSetting;

        public GaugeDataContainer(ref PmDatasetWrapper data)
        {
            // _data has to be set before DetermineCalculation, which reads Mode and the
            // measurement through it.
            _data = data;

            DetermineCalculation();

            LimitLineSettingWrapper limitLine1 = data.Setup.LineSettings.LimitLine((uint)(data.Setup.TraceSettings.SelectedTrace()*2));
            LimitLineSettingWrapper limitLine2 = data.Setup.LineSettings.LimitLine((uint)(data.Setup.TraceSettings.SelectedTrace() * 2 + 1));

            // The first of the pair that reports itself as lower becomes the lower setting,
            // otherwise null; the upper setting is picked the same way, so both can refer to one
            // line.
            _lowerSetting = limitLine1.IsLowerLimitLine() ? limitLine1 : limitLine2.IsLowerLimitLine() ? limitLine2 : null;
            _upperSetting = limitLine1.IsUpperLimitLine() ? limitLine1 : limitLine2.IsUpperLimitLine() ? limitLine2 : null;
        }

        public new PMDisplayMode Mode { get { return Helpers.EnumHelper.NativePmDisplaymodeToIface(_data.Setup.DisplayMode()); } }

        #region Forwarded Power
        public bool FwdPowerValueValid
        {
            get { return _data.Measurement.GetForwardedPowerValid(); }
        }
        /// <summary>
        /// Cached by CalculatePower or CalculateFwdRflPower; it stays 0 until a supported display
        /// mode has run a calculation.
        /// </summary>
        double _fwdPowerValue = 0;
        public double FwdPowerValue
        {
            get { return _fwdPowerValue; }
        }
        double _fwdPowerBarValue = 0;
        public double FwdPowerBarValue
        {
            get { return _fwdPowerBarValue; }
        }

        public InstrumentViewInterface.UnitsEnum FwdPowerValueUnit
        {
            get { return EnumHelper.PmFwdPowerUnitToCommonUnit(_data.Setup.ForwardedPowerUnit()); }

            set
            {
                _data.Setup.ForwardedPowerUnit(EnumHelper.CommonUnitToPmFwdPowerUnit(value));
                DetermineCalculation();
                EventHandlers.OnGaugeDataChanged();
            }
        }

        /// <summary>
        /// Filled by DetermineCalculation from the wrapper's forward scale parameters for the
        /// current display mode.
        /// </summary>
        double _fwdScaleMin = 0;
        public double FwdScaleMin
        {
            get { return _fwdScaleMin; }
        }
        double _fwdScaleMax = 0;
        public double FwdScaleMax
        {
            get { return _fwdScaleMax; }
        }
        UInt32 _fwdScaleSteps = 0;
        public UInt32 FwdScaleSteps
        {
            get { return _fwdScaleSteps; }
        }
        public InstrumentViewInterface.UnitsEnum FwdScaleUnit
        {
            get { return EnumHelper.NativeUnitToIface(_data.Setup.ForwardedScaleUnit()); }
        }
        public double ScaleOffset { get { return _data.Setup.RefOffset(); } }

        public bool LowerLimitVisible
        {
            get { return _lowerSetting != null ? _lowerSetting.IsEnabled() : false; }
        }
        public double LowerLimitValue
        {
            // Uses the Y value at point 0 of the limit line, and 0 when the line is missing or
            // disabled.
            get { return LowerLimitVisible ? _lowerSetting.GetY(0) : 0; }
        }
        public bool UpperLimitVisible
        {
            get { return _upperSetting != null ? _upperSetting.IsEnabled() : false; }
        }
        public double UpperLimitValue
        {
            get { return UpperLimitVisible ? _upperSetting.GetY(0) : 0; }
        }
        #endregion

        #region Reflected Power
        public InstrumentViewInterface.PmFwdMeasMode MeasurementMode
        {
            get { return Helpers.EnumHelper.NativePmFwdMeasModeToIface(_data.Setup.ForwardedMeasMode()); }
        }

        public bool RflPowerValueValid
        {
            get { return _data.Measurement.GetReflectedPowerValid(); }
        }

        double _rflPowerValue = 0;
        public double RflPowerValue
        {
            get { return _rflPowerValue; }
        }

        double _rflPowerBarValue = 0;
        public double RflPowerBarValue
        {
            get { return _rflPowerBarValue; }
        }
        public InstrumentViewInterface.UnitsEnum RflPowerValueUnit
        {
            get { return EnumHelper.PmRflPowerUnitToCommonUnit(_data.Setup.ReflectedPowerUnit()); }

            set
            {
                _data.Setup.ReflectedPowerUnit(EnumHelper.CommonUnitToPmRflPowerUnit(value));
                DetermineCalculation();
                EventHandlers.OnGaugeDataChanged();
            }
        }

        double _rflScaleMin = 0;
        public double RflScaleMin
        {
            get { return _rflScaleMin; }
        }
        double _rflScaleMax = 0;
        public double RflScaleMax
        {
            get { return _rflScaleMax; }
        }

        UInt32 _rflScaleSteps = 0;
        public UInt32 RflScaleSteps
        {
            get { return _rflScaleSteps; }
        }
        /// <summary>
        /// Unit of the reflected bar; it starts as mW and takes whatever unit the wrapper writes
        /// back from CalculateFwdRflPower.
        /// </summary>
        UnitsEnum _rflPowerBarUnit = UnitsEnum.mW;
        public InstrumentViewInterface.UnitsEnum RflScaleUnit
        {
            get { return EnumHelper.NativeUnitToIface(_rflPowerBarUnit); }
        }

        #endregion

        /// <summary>
        /// ABSOLUTE, RELATIVE, LOG_INTEGRAL and LIN_INTEGRAL compute forward values only, and
        /// FWD_RFL computes forward and reflected values. Any other mode returns before the scale
        /// lookups, leaving all cached values and scales unchanged.
        /// </summary>
        void DetermineCalculation()
        {
            switch (Mode)
            {
                case PMDisplayMode.ABSOLUTE:
                case PMDisplayMode.RELATIVE:
                case PMDisplayMode.LOG_INTEGRAL:
                case PMDisplayMode.LIN_INTEGRAL:
                    CalculatePower();
                    break;
                case PMDisplayMode.FWD_RFL:
                    CalculateFwdRflPower();
                    break;
                default:
                    return;
            }

            PmUtilWrapper.GetForwardScaleParams(EnumHelper.IfacePmDisplaymodeToNative(Mode), ref _fwdScaleMin,
                                                      ref _fwdScaleMax, ref _fwdScaleSteps);

            // Runs after the calculation because RflScaleUnit comes from _rflPowerBarUnit, which
            // CalculateFwdRflPower may just have changed; the unit passes through interface and
            // native forms to reach the reflected unit type.
            PmUtilWrapper.GetReflectedScaleParams(EnumHelper.CommonUnitToPmRflPowerUnit(EnumHelper.IfaceUnitToNative(RflScaleUnit)), 
                                                        ref _rflScaleMin,
                                                      ref _rflScaleMax, ref _rflScaleSteps);
        }

        /// <summary>
        /// Converts the raw forward reading from its measured unit to the configured forward unit,
        /// applying the reference and its offset, and writes the display and bar values into the
        /// cached fields.
        /// </summary>
        public void CalculatePower()
        {
            PmUtilWrapper.CalculatePower(_data.Measurement.GetRawForwardedPower(),this._data.Measurement.GetForwardedPowerUnit(), 
                                          EnumHelper.PmFwdPowerUnitToCommonUnit(this._data.Setup.ForwardedPowerUnit()),
                                          _data.Setup.Reference(), _data.Setup.RefOffset(), 
                                          ref _fwdPowerValue, ref _fwdPowerBarValue);   
        }
        public void CalculateFwdRflPower()
        {
            // The current bar unit goes in through a local and the wrapper's result is written
            // back, so the next reflected scale lookup uses it.
            UnitsEnum rflPowerBarUnit = this._rflPowerBarUnit;
            PmUtilWrapper.CalculateFwdRflPower(_data.Measurement.GetRawForwardedPower(), this._data.Measurement.GetForwardedPowerUnit(),
                                               EnumHelper.PmFwdPowerUnitToCommonUnit(this._data.Setup.ForwardedPowerUnit()),
                                               _data.Measurement.GetRawReflectedPower(), this._data.Measurement.GetReflectedPowerUnit(),
                                               EnumHelper.PmRflPowerUnitToCommonUnit(this._data.Setup.ReflectedPowerUnit()),
                                               _data.Setup.Reference(), _data.Setup.RefOffset(),
                                               ref _fwdPowerValue, ref _fwdPowerBarValue, ref _rflPowerValue, ref _rflPowerBarValue, 
                                               ref rflPowerBarUnit);
            this._rflPowerBarUnit = rflPowerBarUnit;
        }
    }
}
