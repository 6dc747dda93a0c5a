/*
 * Wraps a native SaMeasurementSettings pointer and only reads its measurement mode, casting the
 * native SaMeasurementMode_value field to SaMeasModeEnum.
 */
using SpectrumAnalyzer;
using Osl.SA;


    public partial class SaMeasurementSettingsWrapper
    {
        unsafe private SaMeasurementSettings* pInternalData;

        unsafe public SaMeasurementSettingsWrapper(SaMeasurementSettings* pDOB)
        {
            pInternalData = pDOB;
        }

        unsafe public SaMeasModeEnum MeasurementMode()
        {
	        return (SaMeasModeEnum)SaMeasurementSettings_Get_MeasurementMode(pInternalData).SaMeasurementMode_value;
        }
    }
