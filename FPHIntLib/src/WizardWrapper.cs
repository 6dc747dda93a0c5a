/*
 * Wraps a native wizard measurement set, reading counts and IDs either through libvcrt calls or
 * straight from the object's memory at fixed word offsets.
 */
using System;
using System.Runtime.InteropServices;

public partial class WizardWrapper : IDisposable
{
    unsafe private Osl.SA.FphWizardMeasurementSet* pUnmanWizardMeasSet;

    /*Constructor*/
    unsafe public WizardWrapper()
    {
        // The native set has to exist before the dataset create functions are registered below.
        pUnmanWizardMeasSet = libvcrt.MakeWizardMeasurementSetObject();

        RegisterDatasetCreateFuncs();
    }

    unsafe public int GetNofSerialNumbers()
    {
        //IntPtr is designed to be int or long depending on the architecture
        int nSerialSize;
        IntPtr pIntPtr;
        pIntPtr = libvcrt.MeasSetGetSerialNumberView((libvcrt.MeasSetTag*)(pUnmanWizardMeasSet));
        // The view starts with two ints whose difference is a byte size, and each serial number
        // takes 24 bytes (6 × 4): a difference of 72 bytes gives 3.
        nSerialSize = *((int*)pIntPtr + 1) - *((int*)pIntPtr);
        return nSerialSize / (6 * 4);
    }


    unsafe public uint GetNofDatasets()
    {
        return ((uint*)(pUnmanWizardMeasSet))[28]; /*28 = (0x70 / 4)*/
    }


    unsafe public uint GetMeasDatasetID(uint measID)
    {
        // Returns the first uint of the summary that measID selects.
        return *((uint*)libvcrt.MeasSetGetMeasSummaryPtr((libvcrt.MeasSetTag*)(pUnmanWizardMeasSet), measID));
    }


    unsafe public uint GetNofMeasurements()
    {
        return ((uint*)(pUnmanWizardMeasSet))[29]; /*29 = (0x74 / 4)*/
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bUnmanagedOnly)
    {
        if (bUnmanagedOnly == true)
            DestroyUnmanagedObject();

    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

}
