using FPHIntLib;
using Sys.SA;
using Osl.SA;

/// <summary>
/// Wrapper for an interface to the CFsmMemoryDOB
/// </summary>
public partial class FsmMemoryDOBWrapper
{
    // Pointer to the unmanaged FsmMemoryDOB
    unsafe FsmMemoryDOB* pSpectrumDOB;

    /// <summary>
    /// Create an instance of the wrapper
    /// </summary>
    /// <param name="pDOB">Pointer to unmanaged object</param>
    public unsafe FsmMemoryDOBWrapper(FsmMemoryDOB* pDOB)
    {
        pSpectrumDOB = pDOB;
    }
} // end class

/// <summary>
/// Wrapper for an interface to the COccupiedBandwidthDOBBase
/// </summary>
public partial class OccupiedBandwidthDOBWrapper
{
    // Pointer to the unmanaged COccupiedBandwidthDOBBase
    unsafe COccupiedBandwidthDOBBase* pInternalData;

    /// <summary>
    /// Create an instance of the wrapper
    /// </summary>
    /// <param name="pDOB">Pointer to unmanaged object</param>
    public unsafe OccupiedBandwidthDOBWrapper(COccupiedBandwidthDOBBase* pDOB)
    {
        pInternalData = pDOB;
    }
} // end class
