using System.Collections.Generic;
using System;
using InstrumentViewInterface.Wizard;
using InstrumentViewInterface;

namespace NorviRio.Wizard
{
  using Bnc1Mode = InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode;
  using Bnc2Mode = InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode;
  using BiasTMode = InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode;

	/// <summary>
	/// Static description of the choices the editor offers; each call returns a freshly built list.
	/// </summary>
	public class WizardSetup : iWizardSetup
	{
    /// <summary>
    /// List order sets the order in which the choices are shown to the user.
    /// </summary>
    public List<CalibrationType> CalibrationTypes 
    { 
      get
      {
        List<CalibrationType> retList = new List<CalibrationType>();
        retList.Add(CalibrationType.MeasurementDevice);
        retList.Add(CalibrationType.SignalGenerator);
        retList.Add(CalibrationType.PowerSensor);
        retList.Add(CalibrationType.SpectrumAnalyser);
        retList.Add(CalibrationType.NetworkAnalyser);
        retList.Add(CalibrationType.FrequencyCounter);
        retList.Add(CalibrationType.Reflection_N1992);
        retList.Add(CalibrationType.DifferentialMode_N19210);
        retList.Add(CalibrationType.CommonMode_N19211);
        retList.Add(CalibrationType.Fsh4SingleEnded50OhmSMA);
        retList.Add(CalibrationType.Fsh4SingleEnded75OhmMcx);
        retList.Add(CalibrationType.Fsh4Spectum);
        retList.Add(CalibrationType.Fsh4Howland50Ohm);
        retList.Add(CalibrationType.Fsh4AnalyserProbe);
        retList.Add(CalibrationType.Fsh4CurrentProbe);
        return retList;
      } 
    }
    public List<Bnc1Mode> Bnc1Modes
    {
      get
      {
        List<Bnc1Mode> retList = new List<Bnc1Mode>();
        retList.Add(Bnc1Mode.ExternalTrigger);
        retList.Add(Bnc1Mode.TriggerOut);
        retList.Add(Bnc1Mode.OscilloscopeDigitalLow);
        retList.Add(Bnc1Mode.OscilloscopeDigitalHigh);
        return retList;
      }
    }
    /// <summary>
    /// Defaults and bias-T limits are taken from BiasTInterfaces so the editor and the interface
    /// stay in agreement.
    /// </summary>
    public Bnc1Mode DefaultBnc1Mode
    {
      get { return InstrumentViewInterface.Wizard.BiasTInterfaces.defaultBnc1Mode; }
    }
    public List<Bnc2Mode> Bnc2Modes
    {
      get
      {
        List<Bnc2Mode> retList = new List<Bnc2Mode>();
        retList.Add(Bnc2Mode.BiasTControl);
        retList.Add(Bnc2Mode.OscilloscopeVoltage);
        retList.Add(Bnc2Mode.OscilloscopeIndicator);
        return retList;
      }
    }
    public Bnc2Mode DefaultBnc2Mode
    {
      get { return InstrumentViewInterface.Wizard.BiasTInterfaces.defaultBnc2Mode; }
    }
    public List<BiasTMode> BiasTModes
    {
      get
      {
        List<BiasTMode> retList = new List<BiasTMode>();
        retList.Add(BiasTMode.Off);
        retList.Add(BiasTMode.On);
        retList.Add(BiasTMode.Auto);
        return retList;
      }
    }
    public BiasTMode DefaultBiasTMode
    {
      get { return InstrumentViewInterface.Wizard.BiasTInterfaces.defaultBiasTMode; }
    }
    /// <summary>
    /// Minimum and maximum together bound any value passed to SetBiasTLevel.
    /// </summary>
    public Double MinBiasTLevel
    {
      get {return InstrumentViewInterface.Wizard.BiasTInterfaces.minBiasTLevel;}
    }
    public Double MaxBiasTLevel
    {
      get {return InstrumentViewInterface.Wizard.BiasTInterfaces.maxBiasTLevel;}
    }
    public Double DefaultBiasTLevel
    {
      get {return InstrumentViewInterface.Wizard.BiasTInterfaces.defaultBiasTLevel;}
    }
    /// <summary>
    /// Screen size of 640 by 480 pixels; the wizard uses these as the bitmap width and height.
    /// </summary>
    public int DeviceScreenWidth
    {
      get { return 640; }
    }
    public int DeviceScreenHeight
    {
      get { return 480; }
    }
	}
}
