/*
 * Wraps one native transducer object from libvcrt behind managed methods, each forwarding the held
 * pointer and its arguments to a single native call. The object is created and given the
 * dBuVPerMeter unit in the constructor, then filled, queried and verified through the instance
 * methods, and released by Dispose or the finalizer. Factor data is kept per direction, one factor
 * table each, and the direction arguments choose the table.
 */
using System;
using System.Runtime.InteropServices;

public partial class TransducerWrapper : IDisposable
{
    /// <summary>
    /// Native transducer object created in the constructor; every method passes it through to
    /// libvcrt, and it is released through Dispose(true), by Dispose or by the finalizer.
    /// </summary>
    unsafe private Sys.SA.Transducer* pTransducer;

    /*Constructor*/

    unsafe public TransducerWrapper()
    {
        // The native object must exist before the unit call below, which needs a valid pointer;
        // the default unit is dBuVPerMeter, passed as 8.
        pTransducer = libvcrt.MakeTransducerObject();

        //Set default unit
        libvcrt.TransducerSetUnit(pTransducer, (uint)UnitsEnum.dBuVPerMeter);
    }

    /// <summary>
    /// Runs only if Dispose was not called, since Dispose suppresses finalization; it then takes
    /// the same release path, so the native object is freed once either way.
    /// </summary>
    ~TransducerWrapper()
    {
        Dispose(true);
    }


    /*Data Methods*/

    unsafe public void Clear()
    {
        libvcrt.TransducerClear(pTransducer);
    }
    unsafe public void SetUnit(UnitsEnum unit)
    {
        libvcrt.TransducerSetUnit(pTransducer, (uint)unit);
    }
    unsafe public UnitsEnum GetUnit()
    {
        // The unit is read back through the unit getter and cast to UnitsEnum, so any value the
        // native side returns outside this enum still gets cast unchanged.
        return (UnitsEnum)libvcrt.TransducerGetUnit(pTransducer);
    }
    /// <summary>
    /// direction picks one factor table, whose count SetNrOfDirections sets and GetNrOfDirections
    /// reads.
    /// </summary>
    unsafe public double GetFirstXVal(uint direction)
    {
        return libvcrt.TransducerGetFirstXVal(pTransducer, direction);
    }
    unsafe public double GetLastXVal(uint direction)
    {
        return libvcrt.TransducerGetLastXVal(pTransducer, direction);
    }
    unsafe public double GetYMax(uint direction)
    {
        return libvcrt.TransducerGetMaxY(pTransducer, direction);
    }
    /// <summary>
    /// Unlike GetYMax, this takes no direction and asks for the maximum over every table.
    /// </summary>
    unsafe public double GetYMaxOfAllDirection()
    {
        return libvcrt.TransducerGetMaxYOfAllDirection(pTransducer);
    }
    /// <summary>
    /// Reorders one table's factors natively; VerifyAscendingOrder reports whether the x values
    /// then ascend.
    /// </summary>
    unsafe public void Sort(uint direction)
    {
        libvcrt.TransducerSortFactorTable(pTransducer, direction);
    }
    unsafe public void DeleteFactor(uint idx, uint direction)
    {
        libvcrt.TransducerDeleteFactor(pTransducer, idx, direction);
    }
    unsafe public void SetNrOfDirections(uint nDirections)
    {
        libvcrt.TransducerSetNrOfFactorTables(pTransducer, nDirections);
    }

    /*Verification functions*/
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool Verify()
    {
        return libvcrt.TransducerVerifyData(pTransducer);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool IsLoaded()
    {
        return libvcrt.TransducerIsLoaded(pTransducer);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool IsIsotropicAntenna()
    {
        return libvcrt.TransducerIsIsotropicAntenna(pTransducer);
    }
    /// <summary>
    /// GetMinNrOfFactors and GetMaxNrOfFactors return native limits, while GetNrOfFactors returns
    /// the current count.
    /// </summary>
    unsafe public uint GetMaxNrOfFactors()
    {
        return libvcrt.TransducerGetMaxNofFactors(pTransducer);
    }
    unsafe public uint GetMinNrOfFactors()
    {
        return libvcrt.TransducerGetMinNofFactors(pTransducer);
    }
    unsafe public uint GetNrOfFactors()
    {
        return libvcrt.TransducerGetNofFactors(pTransducer);
    }
    unsafe public uint GetNrOfDirections()
    {
        return libvcrt.TransducerGetNofFactorTables(pTransducer);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool VerifyNrOfFactors()
    {
        return libvcrt.TransducerVerifyNrOfFactors(pTransducer);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool VerifyFactors()
    {
        return libvcrt.TransducerVerifyFactors(pTransducer);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool VerifyAscendingOrder()
    {
        return libvcrt.TransducerVerifyAscendingOrderOfXVals(pTransducer);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool VerifyNrOfDirections()
    {
        return libvcrt.TransducerVerifyNrOfFactorTables(pTransducer);
    }
    /// <summary>
    /// Both length limits are constants of 32 held in managed code with no native call, which is
    /// why they can be static.
    /// </summary>
    public static uint GetMaxDescriptionLength()
    {
        return 32;
    }
    public static uint GetMaxNameLength()
    {
        return 32;
    }
    /// <summary>
    /// Only a true bUnmanagedOnly releases anything, and both Dispose and the finalizer pass true;
    /// false does nothing here.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bUnmanagedOnly)
    {
        if (bUnmanagedOnly == true)
            DestroyUnmanagedObject();

    }
    /// <summary>
    /// Frees the native object, then stops the finalizer from running so the object is not released
    /// a second time.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

}
