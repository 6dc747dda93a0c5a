/*
 * Reports two on/off flags from unmanaged bandwidth settings. Each flag is true only when element
 * 11 of the object that Module1.cxd or cxf returns for index 0 equals 1.
 */
using Osl.SA;


public partial class SaBandwidthSettingsWrapper
{
    unsafe SaBandwidthSettings* pInternalData;
    public unsafe SaBandwidthSettingsWrapper(SaBandwidthSettings* pDOB)
    {
        pInternalData = pDOB;
    }

    public unsafe bool AutoRbw(uint channel)
    {
        return (int)(*((int*)Module1.cxd(pInternalData, 0) + 11)) == 1;
    }

    public unsafe bool AutoVbw(uint channel)
    {
        return (int)(*((int*)Module1.cxf(pInternalData, 0) + 11)) == 1;
    }
}
