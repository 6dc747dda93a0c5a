/*
 * Computes a snapshot of power meter gauge values from the dataset wrapper. The constructor runs
 * DetermineCalculation, which picks a forward-only or a forward-plus-reflected calculation by
 * display mode and then fills the scale ranges. Results are cached in fields, so readings do not
 * follow later measurements until a new container is built. Mode, units, validity flags and limit
 * enable states are instead read live from the wrapper. Setting a power unit writes it to the
 * setup, recomputes and raises GaugeDataChanged.
 */
using System;
using InstrumentViewInterface;
using InstrumentViewInterface.Data.PowerMeter;
using NorviRio.Helpers;

namespace NorviRio.PowerMeter.Data.Gauge
{
  public class GaugeDataContainer : iGaugeDataContainer
  {
    PmDatasetWrapper _data;

    double _fwdPowerValue;
    double _fwdPowerBarValue;
    double _fwdScaleMin;
    double _fwdScaleMax;
    uint _fwdScaleSteps;
    /// <summary>
    /// Unit of the reflected bar. It starts as dBm, is overwritten only by the directional
    /// calculation, and also selects the reflected scale range.
    /// </summary>
    UnitsEnum _rflPowerBarUnit = UnitsEnum.dBm;

    double _rflPowerValue;
    double _rflPowerBarValue;
    double _rflScaleMin;
    double _rflScaleMax;
    uint _rflScaleSteps;

    /// <summary>
    /// Limit line slots chosen in the constructor for the lower and upper gauge limits; each is
    /// null when neither slot of the selected trace is of that kind.
    /// </summary>
    LimitLineSettingWrapper _lowerSetting;
    LimitLineSettingWrapper _upperSetting;


    public GaugeDataContainer(ref PmDatasetWrapper data)
    {
      _data = data;
      DetermineCalculation();
      // Each trace owns two limit line slots, 2*trace and 2*trace+1; with trace 1 selected these
      // are slots 2 and 3.
      LimitLineSettingWrapper LimitLineAbsoluteTrace0 = data.Setup.LineSettings.LimitLine(2 * data.Setup.TraceSettings.SelectedTrace());
      LimitLineSettingWrapper LimitLineAbsoluteTrace1 = data.Setup.LineSettings.LimitLine(2 * data.Setup.TraceSettings.SelectedTrace() + 1);

      // The first slot wins when both are lower limits; the same preference holds for the upper
      // setting below.
      _lowerSetting = LimitLineAbsoluteTrace0.IsLowerLimitLine() ? LimitLineAbsoluteTrace0 : (LimitLineAbsoluteTrace1.IsLowerLimitLine() ? LimitLineAbsoluteTrace1 : null);
      _upperSetting = LimitLineAbsoluteTrace0.IsUpperLimitLine() ? LimitLineAbsoluteTrace0 : (LimitLineAbsoluteTrace1.IsUpperLimitLine() ? LimitLineAbsoluteTrace1 : null);
    }

    #region Mode

    public PMDisplayMode Mode
    {
      get
      {
        return EnumHelper.NativePmDisplaymodeToIface(_data.Setup.DisplayMode()); 
      }
    }

    #endregion

    #region ForwardedPower

    public bool FwdPowerValueValid
    {
      get { return _data.Measurement.GetForwardedPowerValid(); }
    }

    public double FwdPowerValue
    {
      get { return _fwdPowerValue; }
    }

    public double FwdPowerBarValue
    {
      get { return _fwdPowerBarValue; }
    }

    public InstrumentViewInterface.UnitsEnum FwdPowerValueUnit
    {
      get
      {
        // The setup's forwarded unit is mapped through the common unit enum into the interface
        // enum; the setter runs the chain in reverse.
        return EnumHelper.NativeUnitToIface(EnumHelper.PmFwdPowerUnitToCommonUnit(_data.Setup.ForwardedPowerUnit()));
      }
      set
      {
        _data.Setup.ForwardedPowerUnit(EnumHelper.CommonUnitToPmFwdPowerUnit(EnumHelper.IfaceUnitToNative(value)));
        // Recomputing before raising the event makes this container's cached values match the new
        // unit before listeners are notified.
        DetermineCalculation();
        EventHandlers.OnGaugeDataChanged();
      }
    }

    #endregion

    #region Forwarded Scale

    public double FwdScaleMin
    {
      get { return _fwdScaleMin; }
    }

    public double FwdScaleMax
    {
      get { return _fwdScaleMax; }
    }

    public UInt32 FwdScaleSteps
    {
      get { return _fwdScaleSteps; }
    }

    public InstrumentViewInterface.UnitsEnum FwdScaleUnit
    {
      get
      {
        return EnumHelper.NativeUnitToIface(_data.Setup.ForwardedScaleUnit());
      }
    }
    
    public double ScaleOffset
    {
      get { return _data.Setup.RefOffset(); }
    }

    #endregion

    #region LimitLine
    
    public bool LowerLimitVisible
    {
      get 
      {
        if (_lowerSetting == null)
        {
          return false;
        }
        return _lowerSetting.IsEnabled();
      }
    }

    /// <summary>
    /// The limit line is sampled at X = 0.0 to give a single level for the gauge. 0.0 is returned
    /// when the limit is hidden or missing.
    /// </summary>
    public double LowerLimitValue
    {
      get 
      {
        if (!LowerLimitVisible)
        {
          return 0.0;
        }
        return _lowerSetting.GetY(0.0); 
      }
    }

    public bool UpperLimitVisible
    {
      get 
      {
        if (_upperSetting == null)
        {
          return false;
        }
        return _upperSetting.IsEnabled(); 
      }
    }

    public double UpperLimitValue
    {
      get 
      {
        if (!UpperLimitVisible)
        {
          return 0.0;
        }
        return _upperSetting.GetY(0.0);
      }
    }

    #endregion


    #region Reflected Power

    public PmFwdMeasMode MeasurementMode
    {
      get { return EnumHelper.NativePmFwdMeasModeToIface(_data.Setup.ForwardedMeasMode()); }
    }

    public bool RflPowerValueValid
    {
      get { return _data.Measurement.GetReflectedPowerValid(); }
    }

    public double RflPowerValue
    {
      get { return _rflPowerValue; }
    }

    public double RflPowerBarValue
    {
      get { return _rflPowerBarValue; }
    }


    public InstrumentViewInterface.UnitsEnum RflPowerValueUnit
    {
      get
      {
        return EnumHelper.NativeUnitToIface(EnumHelper.PmRflPowerUnitToCommonUnit(_data.Setup.ReflectedPowerUnit()));
      }
      set
      {
        _data.Setup.ReflectedPowerUnit(EnumHelper.CommonUnitToPmRflPowerUnit(EnumHelper.IfaceUnitToNative(value)));
        DetermineCalculation();
        EventHandlers.OnGaugeDataChanged();
      }
    }

    public double RflScaleMin
    {
      get { return _rflScaleMin; }
    }

    public double RflScaleMax
    {
      get { return _rflScaleMax; }
    }

    public uint RflScaleSteps
    {
      get { return _rflScaleSteps; }
    }

    public InstrumentViewInterface.UnitsEnum RflScaleUnit
    {
      get
      {
        // Reports the bar unit produced by the last directional calculation, or dBm if none has
        // run.
        return EnumHelper.NativeUnitToIface(_rflPowerBarUnit);
      }
    }
    #endregion

    #region Private Functions
    
    private void DetermineCalculation()
    {
      // Modes other than the five listed leave power values and scale ranges untouched, which in
      // the constructor means they all stay zero.
      switch(Mode)
      {
        default:
          return;
        case PMDisplayMode.Single:
        case PMDisplayMode.PulseTrace:
        case PMDisplayMode.PulseNumeric:
        case PMDisplayMode.ChannelPower:
          CalculatePower();
          break;
        case PMDisplayMode.Directional:
          CalculateFwdRflPower();
          break;
      }

      // The forward scale range depends only on the display mode.
      PmUtilWrapper.GetForwardScaleParams(EnumHelper.IfacePmDisplaymodeToNative(Mode), ref _fwdScaleMin ,ref _fwdScaleMax, ref _fwdScaleSteps);
      // Must follow the calculation above, because CalculateFwdRflPower can change the reflected
      // bar unit that RflScaleUnit reports and that selects this range.
      PmUtilWrapper.GetReflectedScaleParams(EnumHelper.CommonUnitToPmRflPowerUnit(EnumHelper.IfaceUnitToNative(RflScaleUnit)), ref _rflScaleMin, ref _rflScaleMax, ref _rflScaleSteps);
    }

    public void CalculatePower()
    {
      // Converts the raw forwarded reading from its measured unit to the setup's chosen unit, with
      // the setup's reference and offset. It writes both the numeric value and the bar value.
      PmUtilWrapper.CalculatePower(_data.Measurement.GetRawForwardedPower(),
                                   _data.Measurement.GetForwardedPowerUnit(),
                                   EnumHelper.PmFwdPowerUnitToCommonUnit(_data.Setup.ForwardedPowerUnit()),
                                   _data.Setup.Reference(),
                                   _data.Setup.RefOffset(),
                                   ref _fwdPowerValue,
                                   ref _fwdPowerBarValue);
    }

    public void CalculateFwdRflPower()
    {
      // Same as CalculatePower for the forwarded path, plus the reflected path, which also returns
      // the unit its bar value is expressed in.
      PmUtilWrapper.CalculateFwdRflPower(_data.Measurement.GetRawForwardedPower(),
                                         _data.Measurement.GetForwardedPowerUnit(),
                                         EnumHelper.PmFwdPowerUnitToCommonUnit(_data.Setup.ForwardedPowerUnit()),
                                         _data.Measurement.GetRawReflectedPower(),
                                         _data.Measurement.GetReflectedPowerUnit(),
                                         EnumHelper.PmRflPowerUnitToCommonUnit(_data.Setup.ReflectedPowerUnit()),
                                         _data.Setup.Reference(),
                                         _data.Setup.RefOffset(),
                                         ref _fwdPowerValue,
                                         ref _fwdPowerBarValue,
                                         ref _rflPowerValue,
                                         ref _rflPowerBarValue,
                                         ref _rflPowerBarUnit);
    }

    #endregion
  }
}
