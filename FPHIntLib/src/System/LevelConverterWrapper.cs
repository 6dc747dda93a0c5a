/*
 * Holds managed wrappers around native helpers for level conversion, limit-line results and marker
 * peak search. LevelConverterWrapper allocates its native object in unmanaged memory and frees it
 * in its finalizer. In SaMarkerPeakSearchWrapper, each search method first calls RequestValid.
 * That check needs both pointers set, an index below Instr_SpecWrapper.NumberOfMarkers and that
 * marker enabled. The method then maps the trace number to a trace id and forwards to the
 * searcher.
 */
using System;

using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

using System.Runtime.InteropServices;

public unsafe partial class LevelConverterWrapper
{
    Osl.Sys.LevelConverter* pInternalData;
    public LevelConverterWrapper()
    {
        // AllocHGlobal returns memory with no object in it, so a default converter is written
        // there before use.
        pInternalData = (Osl.Sys.LevelConverter*)Marshal.AllocHGlobal(sizeof(Osl.Sys.LevelConverter));
        *pInternalData = new Osl.Sys.LevelConverter();
    }

    ~LevelConverterWrapper()
    {
        // The null check skips freeing when no block is held, and the pointer is cleared after
        // FreeHGlobal.
        if (pInternalData != null)
        {
            Marshal.FreeHGlobal((IntPtr)pInternalData);
            pInternalData = null;
        }
    }

  } // LevelConverterWrapper    

namespace System
{
    public partial class SaCalcLimitLineResultWrapper
    {
        /// <summary>
        /// Static, so one value is shared by all instances, and each new instance sets it back to
        /// null.
        /// </summary>
        private static unsafe Osl.SA.SaDataset* pInternalData;
        public unsafe SaCalcLimitLineResultWrapper()
        
        {
            pInternalData = null;
        } // SaCalcLimitLineResultWrapper

        static Osl.TraceId.Type IntToTraceId(int i)
        {
            Osl.TraceId.Type eTrace;
            // Only 0 selects Tra0; any other value, such as -1 or 5, selects Tra1.
            if (i == 0)
                eTrace = Osl.TraceId.Type.Tra0;
            else
                eTrace = Osl.TraceId.Type.Tra1;

            return eTrace;
        } // IntToTraceId
   } // SaCalcLimitLineResultWrapper    

    public partial class SaCalcNoiseWrapper
    {
    } // SaCalcNoiseWrapper    

    public partial class SaFindNdbDownPosWrapper
    {
    } // SaFindNdbDownPosWrapper    

}

public unsafe partial class SaMarkerPeakSearchWrapper : IDisposable
{
    private Osl.SA.MarkerPeakSearcherFrequency* pMarkerPeakSearcherFrequency;
    private Osl.SA.SaDataset* pInternalData;

    public SaMarkerPeakSearchWrapper()
    {
        // Both pointers start null, so RequestValid, and with it every search method, returns
        // false until they are set.
        pMarkerPeakSearcherFrequency = null;
        pInternalData = null;
    } // SaMarkerPeakSearchWrapper

    [return: MarshalAs(UnmanagedType.U1)]
    public bool RequestValid(uint i)
    {
        if (pMarkerPeakSearcherFrequency == null ||
            pInternalData == null ||
            i >= Instr_SpecWrapper.NumberOfMarkers)
        {
            return false;
        }
        // The index is checked before the enabled flag is read, so the native accessor is only
        // called with i below Instr_SpecWrapper.NumberOfMarkers.
        return pInternalData->refSetup()->refMarkerSettings()->refMarkerEnabled(i) == Nested_Instr_Gen.OffOnType.On;
    } // RequestValid

    public Osl.TraceId.Type IntToTraceId(int i)
    {
        Osl.TraceId.Type eTrace;
        if (i == 0)
            eTrace = Osl.TraceId.Type.Tra0;
        else
            eTrace = Osl.TraceId.Type.Tra1;

        return eTrace;
    } // IntToTraceId

    [return: MarshalAs(UnmanagedType.U1)]
    public bool SetMarkerToPeak(uint i, int trace)
    {
        if (RequestValid(i) == true)
        {
            Osl.TraceId.Type eTrace = IntToTraceId(trace);
            // Returns the native searcher's own result, so a native failure and a failed check
            // both reach the caller as false.
            return pMarkerPeakSearcherFrequency->refMarkerToPeak(i, eTrace);
        }
        return false;

    } // SetMarkerToPeak


	// This function places a new marker at the position of the next peak
    [return: MarshalAs(UnmanagedType.U1)]
    public bool SetNewMarkerToNextPeak(uint i, int trace)
    {
        if (RequestValid(i) == true)
        {
            Osl.TraceId.Type eTrace = IntToTraceId(trace);
            return pMarkerPeakSearcherFrequency->refNewMarkerToNextPeak(i, eTrace);
        }
        return false;
    }


	// This function moves the new marker to the position of the next peak
    [return: MarshalAs(UnmanagedType.U1)]
    public bool MoveMarkerToNextPeak(uint i, int trace)
    {
        if (RequestValid(i) == true)
        {
            Osl.TraceId.Type eTrace = IntToTraceId(trace);
            return pMarkerPeakSearcherFrequency->refMoveMarkerToNextPeak(i, eTrace);
        }
        return false;
    } // MoveMarkerToNextPeak

    [return: MarshalAs(UnmanagedType.U1)]
    public bool SetMarkerToMinimum(uint i, int trace)
    {
        if (RequestValid(i) == true)
        {
            Osl.TraceId.Type eTrace = IntToTraceId(trace);
            return pMarkerPeakSearcherFrequency->refMarkerToMinimum(i, eTrace);
        }
        return false;
    } // SetMarkerToMinimum

    [return: MarshalAs(UnmanagedType.U1)]
    public bool AllMarkersToPeak(int trace)
    {
        // Marker 0 stands in for the validity check, so moving all markers needs marker 0 enabled
        // even though no index is passed.
        if (RequestValid(0) == true)
        {
            Osl.TraceId.Type eTrace = IntToTraceId(trace);
            return pMarkerPeakSearcherFrequency->refAllMarkersToPeak(eTrace);
        }
        return false;
    } // AllMarkersToPeak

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

}
