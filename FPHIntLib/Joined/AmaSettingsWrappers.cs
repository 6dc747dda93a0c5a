// The modulation analyser settings wrappers that AmaSetupWrapper builds and that no wrapper file
// holds; built from their caller (the constructor only).
using Osl.SA;

public unsafe partial class AmaFrequencySettingsWrapper
{
    AmaFrequencySettings* pInternalData;
    public AmaFrequencySettingsWrapper(AmaFrequencySettings* pDOB) { pInternalData = pDOB; }
}

public unsafe partial class AmaAmplitudeSettingsWrapper
{
    AmaAmplitudeSettings* pInternalData;
    public AmaAmplitudeSettingsWrapper(AmaAmplitudeSettings* pDOB) { pInternalData = pDOB; }
}

public unsafe partial class AmaBandwidthSettingsWrapper
{
    AmaBandwidthSettings* pInternalData;
    public AmaBandwidthSettingsWrapper(AmaBandwidthSettings* pDOB) { pInternalData = pDOB; }
}

public unsafe partial class AmaSweepSettingsWrapper
{
    AmaSweepSettings* pInternalData;
    public AmaSweepSettingsWrapper(AmaSweepSettings* pDOB) { pInternalData = pDOB; }
}
