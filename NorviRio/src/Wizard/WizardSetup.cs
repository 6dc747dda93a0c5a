/*
 * Supplies the fixed choices and limits that the wizard offers: calibration types, BNC1, BNC2 and
 * bias-tee modes, and a constant 640 by 480 device screen. The mode defaults and the bias-tee
 * level range are read from static members of BiasTInterfaces. No state is kept, and every list
 * getter builds a new list in a fixed order on each access.
 */
using System.Collections.Generic;
using System;
using InstrumentViewInterface.Wizard;
using InstrumentViewInterface;

namespace NorviRio.Wizard
{
  using Bnc1Mode = InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc1Mode;
  using Bnc2Mode = InstrumentViewInterface.Wizard.BiasTInterfaces.Bnc2Mode;
  using BiasTMode = InstrumentViewInterface.Wizard.BiasTInterfaces.BiasTMode;

	public class WizardSetup : iWizardSetup
	{
    public List<CalibrationType> CalibrationTypes 
    { 
      get
      {
        // Fifteen types are added, in the order callers will see them, with Factory first.
        List<CalibrationType> retList = new List<CalibrationType>();
        retList.Add(CalibrationType.Factory);
        retList.Add(CalibrationType.Calibrate_S11);
        retList.Add(CalibrationType.Calibrate_S12);
        retList.Add(CalibrationType.Calibrate_S21);
        retList.Add(CalibrationType.Calibrate_S22);
        retList.Add(CalibrationType.Normalize_S11);
        retList.Add(CalibrationType.Normalize_S12);
        retList.Add(CalibrationType.Normalize_S21);
        retList.Add(CalibrationType.Normalize_S22);
        retList.Add(CalibrationType.Full_2_Port);
        retList.Add(CalibrationType.Normalize_Full_2_Port);
        retList.Add(CalibrationType.SelfAlignment);
        retList.Add(CalibrationType.CalibrateFull1Port);
        retList.Add(CalibrationType.Full_2_Port_High_Accuracy);
        retList.Add(CalibrationType.NormalizeTransmissionFull2Port);
        return retList;
      } 
    }
    public List<Bnc1Mode> Bnc1Modes
    {
      get
      {
        // Four BNC1 modes are listed; the default below is read separately and is not checked
        // against this list.
        List<Bnc1Mode> retList = new List<Bnc1Mode>();
        retList.Add(Bnc1Mode.BNC1MODE_EXT_TRIG);
        retList.Add(Bnc1Mode.BNC1MODE_EXT_REF);
        retList.Add(Bnc1Mode.BNC1MODE_BIAS_TG);
        retList.Add(Bnc1Mode.BNC1MODE_INTERNAL_BIAS);
        return retList;
      }
    }
    public Bnc1Mode DefaultBnc1Mode
    {
      get { return InstrumentViewInterface.Wizard.BiasTInterfaces.defaultBnc1Mode; }
    }
    public List<Bnc2Mode> Bnc2Modes
    {
      get
      {
        // Three BNC2 modes, returned in a new list on every access.
        List<Bnc2Mode> retList = new List<Bnc2Mode>();
        retList.Add(Bnc2Mode.BNC2MODE_IF3);
        retList.Add(Bnc2Mode.BNC2MODE_BIAS_RF);
        retList.Add(Bnc2Mode.BNC2MODE_INTERNAL_BIAS);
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
        // Three bias-tee modes, with off listed first.
        List<BiasTMode> retList = new List<BiasTMode>();
        retList.Add(BiasTMode.BIAS_T_MODE_OFF);
        retList.Add(BiasTMode.BIAS_T_MODE_PORT_1);
        retList.Add(BiasTMode.BIAS_T_MODE_PORT_2);
        return retList;
      }
    }
    public BiasTMode DefaultBiasTMode
    {
      get { return InstrumentViewInterface.Wizard.BiasTInterfaces.defaultBiasTMode; }
    }
    public Double MinBiasTLevel
    {
      // The minimum, maximum and default levels are each read per access from shared statics;
      // nothing here checks that the default lies within the range.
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
    /// Wizard.GetBitmapWidth and GetBitmapHeight return these fixed values.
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
