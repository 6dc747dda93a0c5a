/*
 * Lists what a wizard offers: calibration types, BNC1, BNC2 and bias-tee modes each with a
 * default, the bias-tee level range and default, and the device screen size.
 */
using System.Collections.Generic;
using static InstrumentViewInterface.Wizard.BiasTInterfaces;

namespace InstrumentViewInterface.Wizard
{
	public interface iWizardSetup
	{
		List<CalibrationType> CalibrationTypes { get; }
		List<Bnc1Mode> Bnc1Modes { get; }
		Bnc1Mode DefaultBnc1Mode { get; }
		List<Bnc2Mode> Bnc2Modes { get; }
		Bnc2Mode DefaultBnc2Mode { get; }
		List<BiasTMode> BiasTModes { get; }
		BiasTMode DefaultBiasTMode { get; }
		double MinBiasTLevel { get; }
		double MaxBiasTLevel { get; }
		double DefaultBiasTLevel { get; }
		int DeviceScreenWidth { get; }
		int DeviceScreenHeight { get; }
	}
}
