/*
 * Allocates a native quick-name table in unmanaged memory and exposes clearing and size queries on
 * it.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

using System.Runtime.InteropServices;

public unsafe partial class QuickNameTableWrapper : IDisposable
{
    private Osl.SA.QuickNameTableSetting* pQuickNameTable;

    public QuickNameTableWrapper()
    {
        // AllocHGlobal returns uninitialised memory, so a default table value is written into it
        // right after allocation.
        pQuickNameTable = (Osl.SA.QuickNameTableSetting*)Marshal.AllocHGlobal(sizeof(Osl.SA.QuickNameTableSetting));
        *pQuickNameTable = new Osl.SA.QuickNameTableSetting();
        
    } // QuickNameTableWrapper


    public  void Clear()
    {
        pQuickNameTable->refClear();
    } // Clear

    public uint GetNrOfRows()
    {
        // The distance between end and start of the setup range is divided by 12 to give rows, so
        // a span of 48 gives 4 and any remainder is dropped.
        return (uint)((pQuickNameTable->refPSMSetup().end- pQuickNameTable->refPSMSetup().start) / 12);
    } // GetNrOfRows

    public uint GetNrOfColumns()
    {
        return pQuickNameTable->_Inner->refVSize();
    } // GetNrOfColumns

    public static uint GetMaxEntryLength()
    {
        return 15;
    } // GetMaxEntryLength

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            this.DisposeManaged();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }

} // QuickNameTableWrapper
