/*
 * Gives managed code access to unmanaged channel table objects. ChannelTableSettingWrapper borrows
 * a pointer from its caller. ChannelTableWrapper allocates and constructs its own table and keeps
 * the pointer that construction returns. Each table get, set, create, delete, sort and check
 * method forwards that pointer, plus any band or channel number, to one Module1 function and does
 * no range checking on the managed side. The static length limits are fixed constants and do not
 * touch any unmanaged state.
 */
using System;
using System.Runtime.Serialization.Formatters.Soap;
using FPHIntLib;
using Sys.SA;
using Osl.SA;
using Sys.NetRte;
using Sys.S;

/// <summary> Wrapper for an interface to the CChannelTableSetting </summary> 
public partial class ChannelTableSettingWrapper
{
    // Pointer to the unmanaged DOB 
    unsafe ChannelTableSetting* pInternalData;

    /// <summary>
    /// Stores the pointer without checking it or taking ownership; IsValidChannelNr hands it
    /// unchanged to Module1.cvf.
    /// </summary>
    public unsafe ChannelTableSettingWrapper(ChannelTableSetting* pDOB)
    {
        pInternalData = pDOB;
    }

    unsafe public bool IsValidChannelNr(Int32 channelNr)
    {
        return Module1.cvf(pInternalData, channelNr);
    }

} // end class ChannelTableSettingWrapper

/// <summary> Wrapper for an interface to the CChannelTable </summary> 
public partial class ChannelTableWrapper : IDisposable
{
    unsafe ChannelTable* pChannelTable;

    /// <summary>
    /// Allocates raw memory with Module1.@new, initialises it through Module1.cvh and keeps the
    /// pointer that cvh returns. When the allocation returns null, pChannelTable stays null.
    /// </summary>
    public unsafe ChannelTableWrapper()
    {
        // Allocate the unmanaged memory
        ChannelTable* pCT = (ChannelTable*)Module1.@new(88);
        // The flag becomes true only after cvh returns. If cvh throws, the finally block still
        // sees false and deletes the raw block, so a failed construction does not leak it.
        bool isMemOwner = false;
        try
        {
            if (pCT != null)
            {
                pChannelTable = Module1.cvh(pCT);
                isMemOwner = true;
            }
        }
        finally
        {
            // Release memory if not owned.
            if (!isMemOwner && (pCT != null))
            {
                Module1.delete(pCT);
            }
        }
    }

    unsafe public void Clear()
    {
        Module1.cvi(pChannelTable);
    }

    unsafe public Int32 CreateBand()
    {
        return Module1.cvn(pChannelTable);
    }

    unsafe public Int32 CreateBandBefore(Int32 bandNr)
    {
        return Module1.cvo(pChannelTable, bandNr);
    }

    unsafe public Int32 CreateBandBehind(Int32 bandNr)
    {
        return Module1.cvp(pChannelTable, bandNr);
    }

    unsafe public void DeleteBand(Int32 bandNr)
    {
        Module1.cvq(pChannelTable, bandNr);
    }

    unsafe public void DeleteAllBands()
    {
        Module1.cvr(pChannelTable);
    }

    unsafe public Int32 GetMaxNofBands()
    {
        return Module1.cvs(pChannelTable);
    }

    unsafe public Int32 GetNofBands()
    {
        return Module1.cvt(pChannelTable);
    }

    /// <summary>
    /// bandNr is forwarded unchecked, here and in the other per-band methods. IsValidBandNr
    /// (Module1.cwj) can test a number before it is used.
    /// </summary>
    unsafe public void SetFirstChannelNr(Int32 bandNr, Int32 firstChannelNr)
    {
        Module1.cvw(pChannelTable, bandNr, firstChannelNr);
    }

    unsafe public Int32 GetFirstChannelNr(Int32 bandNr)
    {
        return Module1.cvx(pChannelTable, bandNr);
    }

    unsafe public void SetNofChannels(Int32 bandNr, Int32 nofChannels)
    {
        Module1.cvy(pChannelTable, bandNr, nofChannels);
    }

    unsafe public Int32 GetNofChannels(Int32 bandNr)
    {
        return Module1.cvz(pChannelTable, bandNr);
    }

    unsafe public void SetFirstCenterFrequency(Int32 bandNr, Double firstCenterFreq)
    {
        Module1.cwa(pChannelTable, bandNr, firstCenterFreq);
    }

    unsafe public Double GetFirstCenterFrequency(Int32 bandNr)
    {
        return Module1.cwb(pChannelTable, bandNr);
    }

    unsafe public void SetChannelSpacing(Int32 bandNr, Double channelSpacing)
    {
        Module1.cwc(pChannelTable, bandNr, channelSpacing);
    }

    unsafe public Double GetChannelSpacing(Int32 bandNr)
    {
        return Module1.cwd(pChannelTable, bandNr);
    }

    /// <summary>
    /// Sort and FrequencyBasedSort call different Module1 functions (cwe and cwf) on the same
    /// table.
    /// </summary>
    unsafe public void Sort()
    {
        Module1.cwe(pChannelTable);
    }

    unsafe public void FrequencyBasedSort()
    {
        Module1.cwf(pChannelTable);
    }

    unsafe public bool IsInterleaved()
    {
        return Module1.cwg(pChannelTable);
    }

    /// <summary>
    /// Verify returns nothing, while Check returns Module1.cwi's bool, so only Check reports an
    /// outcome to the caller.
    /// </summary>
    unsafe public void Verify()
    {
        Module1.cwh(pChannelTable);
    }

    unsafe public bool Check()
    {
        return Module1.cwi(pChannelTable);
    }

    unsafe public bool IsValidBandNr(Int32 bandNr)
    {
        return Module1.cwj(pChannelTable, bandNr);
    }

    unsafe public bool IsValidChannelNr(Int32 channelNr)
    {
        return Module1.cwk(pChannelTable, channelNr);
    }

    /// <summary>
    /// These limits are static constants (32, 32 and 15) that do not depend on any table instance.
    /// </summary>
    public static UInt32 GetMaxDescriptionLength() { return 32; }

    public static UInt32 GetMaxNameLength() { return 32; }

    public static UInt32 GetMaxBandNameLength() { return 15; }

    /// <summary>
    /// Only the disposing path does any work: it calls dim() and returns. Passing false does
    /// nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            dim();
            return;
        }

    }

    public void Dispose()
    {
        Dispose(true);
        // take this object off the finalization queue
        // and prevent finalization code for this object
        // from executing a second time.
        GC.SuppressFinalize(this);
    }

} // end class ChannelTableWrapper
