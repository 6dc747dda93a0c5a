// The modulation analyser settings wrappers that AmaSetupWrapper builds and that no wrapper file
// holds; built from their caller (the constructor only).
using Osl.SA;

public unsafe class AmaFrequencySettingsWrapper
{
    AmaFrequencySettings* pInternalData;
    public AmaFrequencySettingsWrapper(AmaFrequencySettings* pDOB) { pInternalData = pDOB; }
}

public unsafe class AmaAmplitudeSettingsWrapper
{
    AmaAmplitudeSettings* pInternalData;
    public AmaAmplitudeSettingsWrapper(AmaAmplitudeSettings* pDOB) { pInternalData = pDOB; }
}

public unsafe class AmaBandwidthSettingsWrapper
{
    AmaBandwidthSettings* pInternalData;
    public AmaBandwidthSettingsWrapper(AmaBandwidthSettings* pDOB) { pInternalData = pDOB; }
}

public unsafe class AmaSweepSettingsWrapper
{
    AmaSweepSettings* pInternalData;
    public AmaSweepSettingsWrapper(AmaSweepSettings* pDOB) { pInternalData = pDOB; }
}
