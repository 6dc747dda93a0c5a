/*
 * Owns one unmanaged limits structure for the wrapper's lifetime. The constructor allocates and
 * initializes it, the setters write per-result values, units and enable flags into it, and Dispose
 * or the finalizer releases it.
 */
using System;
using System.Runtime.InteropServices;

public partial class AmaAmLimitsWrapper : IDisposable
{
    private unsafe Sys.SA.AmaAmLimits* pData;

    public unsafe AmaAmLimitsWrapper()
    {
            // Unmanaged heap memory is not zeroed, so a default-constructed structure is written
            // over the block before any setter touches its fields.
            pData = (Sys.SA.AmaAmLimits*)Marshal.AllocHGlobal(sizeof(Sys.SA.AmaAmLimits));
            *pData = new Sys.SA.AmaAmLimits();
    }

    ~AmaAmLimitsWrapper()
    {
        Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        unsafe
        {
            if (pData != null)
            {
                Marshal.FreeHGlobal((IntPtr)pData);
                // Nulling the pointer makes a second Dispose, or the finalizer running after
                // Dispose, skip the free.
                pData = null;
            }
        }
    }

    public unsafe void Clear()
    {
        pData->Clear();
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsEnabled()
    {
        return pData->isEnabled();
    }

    public unsafe void SetUpperLimit(ManagedAmaAmResults what, double value, UnitsEnum unit)
    {
        // The result enum's integer value selects the same slot in both the value and unit fields.
        pData->upperLimits[(int)what].value = value;
        pData->upperLimits[(int)what].unit = (TOleEnum) unit;
    }

    public unsafe void SetLowerLimit(ManagedAmaAmResults what, double value, UnitsEnum unit)
    {
        pData->lowerLimits[(int)what].value = value;
        pData->lowerLimits[(int)what].unit = (TOleEnum) unit;
    }

    public unsafe void SetLowerLimitEnabled(ManagedAmaAmResults what, [MarshalAs(UnmanagedType.U1)] bool enabled)
    {
        pData->lowerLimitsEnabled[(int)what] = enabled;
    }

    public unsafe void SetUpperLimitEnabled(ManagedAmaAmResults what, [MarshalAs(UnmanagedType.U1)] bool enabled)
    {
        pData->upperLimitsEnabled[(int)what] = enabled;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

}
