using Sys.SA;

/// <summary>
/// Wrapper for an interface to the FsmSpectrumDOB
/// </summary>
public partial class FsmSpectrumDOBWrapper
{
    // Pointer to the unmanaged FsmSpectrumDOB
    unsafe FsmSpectrumDOB* pSpectrumDOB;

    /// <summary>
    /// Create an instance of the wrapper
    /// </summary>
    /// <param name="pDOB">Pointer to unmanaged object</param>
    public unsafe FsmSpectrumDOBWrapper(FsmSpectrumDOB* pDOB)
    {
        pSpectrumDOB = pDOB;
    }
} // end class
