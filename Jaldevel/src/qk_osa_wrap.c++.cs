/*
 * Wraps native measurement-setting objects so that managed code can read and write them. Each
 * class asks NativeMethods.New for a fixed-size raw block, builds the native object in it and
 * keeps the returned pointer; every getter and setter then forwards that pointer to a
 * NativeMethods function, turning Boolean into OffOnType and casting managed enums to native ones
 * by value. ACPStandard adds clamping of bandwidths and spacings and runs corrections after span
 * and channel-bandwidth changes, reaching the shared CHP functions by casting its own pointer. The
 * standards free their block in a finalizer, while QuickNameTableWrapper uses the Dispose pattern.
 * The pointer is null when New returned null.
 */
using System;
using System.Runtime.InteropServices;
using Tmf;
using Jaldevel.Orion.Core.HostAPI;

public partial class QuickNameTableWrapper : IDisposable {
  /// <summary>
  /// Native table object set once by the constructor; Clear and the row and column counts read it,
  /// the row count through raw byte offsets.
  /// </summary>
  private unsafe Osl.SA.QuickNameTableSetting *pQuickNameTable;
  public unsafe QuickNameTableWrapper() {
    // Asks for a 68-byte raw block; the native constructor runs only when the block is non-null,
    // otherwise the pointer stays null.
    Osl.SA.QuickNameTableSetting *memory = (Osl.SA.QuickNameTableSetting *) NativeMethods.New(68);
    try {
      pQuickNameTable = (memory != null) ? NativeMethods.ConstructQuickNameTableSetting(memory) : null;
    } catch {
      // If the native constructor throws, the raw block is freed before the exception is rethrown,
      // so the half-built block is not lost; the field is never assigned in that case.
      NativeMethods.Delete(memory);
      throw;
    }
  }
  public unsafe void Clear() {
      NativeMethods.ClearQuickNameTable(pQuickNameTable);
  }
  public unsafe UInt32 GetNrOfRows() {
      // Reads two Int32 values at byte offsets 44 and 48 of the native object, subtracts the first
      // from the second and divides by 12. Example: values 1000 and 1036 give 36 / 12 = 3 rows.
      return (UInt32) ((*(Int32 *)((byte *)pQuickNameTable + 48) - *(Int32 *)((byte *)pQuickNameTable + 44))/12);
  }
  public unsafe UInt32 GetNrOfColumns() {
      // Passes the address of the part of the native object at byte offset 40, not the object
      // start, to the column-count function.
      return NativeMethods.GetQuickNameTableColumnCount((byte *)pQuickNameTable + 40);
  }
  public static UInt32 GetMaxEntryLength() {
      // Fixed at 15 and not read from the native object.
      return 15;
  }

  /// <summary>
  /// Standard dispose pattern: only a call with disposing true reaches DestroyThis; with false this
  /// method does nothing.
  /// </summary>
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing) {
    if (disposing) {
      DestroyThis();
    }
  }
  public void Dispose() {
      Dispose(true);
      // Called after the native release so that finalization is skipped for an already disposed
      // object.
      GC.SuppressFinalize(this);
  }
}
public partial class ACPStandard {
  /// <summary>
  /// Public static and writable, so any caller can change it for all instances.
  /// </summary>
  public static UInt32 MinimalACPVersionNumber=1;
  /// <summary>
  /// Native ACP object. It is cast to Osl.SA.CHPStandard* for every CHP-prefixed call, so the CHP
  /// span, bandwidth and auto flags act on this same block.
  /// </summary>
  private unsafe Osl.SA.ACPStandard *pInternalData;
  /// <summary>
  /// The constructor seeds MaxNrAcpChannels - 1 Tx spacings, i.e. indices 0 to 10.
  /// </summary>
  public static UInt32 MaxNrAcpChannels = 12;
  /// <summary>
  /// The constructor seeds bandwidth and spacing for this many adjacent channels, indices 0 to 11.
  /// </summary>
  public static UInt32 MaxNrAcpAdjacentChannels = 12;
  /// <summary>
  /// Keeps span between 1.2x and 10x the channel bandwidth, then caps it at 20E9. Example:
  /// bandwidth 3.84E6 gives a window of 4.608E6 to 3.84E7, so a span of 1E6 becomes 4.608E6. The
  /// span is written through CHPSetSpan, not SetSpan, because SetSpan calls this method.
  /// </summary>
  private unsafe void AutoCorrectSpanAndBw() {
    Double span = GetSpan();
    if (span < 1.2*GetChannelBandwidth()) {
      span = 1.2*GetChannelBandwidth();
    }
    if (span > 10*GetChannelBandwidth()) {
      span = 10*GetChannelBandwidth();
    }
    // Reached when the window pushes span above 20E9, e.g. bandwidth 1E10 gives a lower bound of
    // 1.2E10; a span of 5E10 is cut to 2E10.
    if (span > 20E9) {
      span = 20E9;
      // 1.6666666666666668E10 is 20E9 / 1.2, so after the cap the 1.2x lower bound equals the
      // capped span. It is written through the native call so the clamping and corrections in
      // SetChannelBandwidth are not run again.
      NativeMethods.CHPSetChannelBandwidth((Osl.SA.CHPStandard *) pInternalData, 1.6666666666666668E10);
    }
    NativeMethods.CHPSetSpan((Osl.SA.CHPStandard *) pInternalData, span);
  }
  /// <summary>
  /// Walks adjacent spacings 0 to 10 and Tx spacings 0 to 9. Once one spacing is below the channel
  /// bandwidth, it and every later index are set to the bandwidth, even later ones that were
  /// already wider. Example: bandwidth 5E6 and spacings 6E6, 4E6, 8E6 become 6E6, 5E6, 5E6. The
  /// native setters skip the 100 to 20E9 clamp.
  /// </summary>
  private unsafe void AutoCorrectAdjSpacingForBw() {
    Double bandwidth = GetChannelBandwidth();
    Boolean correcting = false;
    for (UInt32 i = 0; i < 11; ++i) {
       if (GetAdjChannelSpacing(i) < bandwidth)
          correcting = true;
       if (correcting)
          NativeMethods.ACPSetAdjChannelSpacing(pInternalData, i, bandwidth);
    }
    // Reset so that a correction in the adjacent list does not force changes in the Tx list.
    correcting = false;
    for (UInt32 i = 0; i < 10; ++i) {
       if (GetTxChannelSpacing(i) < bandwidth)
          correcting = true;
       if (correcting)
          NativeMethods.ACPSetTxChannelSpacing(pInternalData, i, bandwidth);
    }
  }

  /// <summary>
  /// Releases the native block that the constructor allocated.
  /// </summary>
  unsafe ~ACPStandard() {
    // Only a finalizer frees the block; this class has no Dispose, so the native object lives
    // until garbage collection.
    NativeMethods.Delete(pInternalData);
  }
 public unsafe ACPStandard() {
    // 260-byte raw block; null handling and cleanup on a throwing constructor follow the same
    // pattern as the other wrappers.
    Osl.SA.ACPStandard *memory = (Osl.SA.ACPStandard *) NativeMethods.New(260);
    try {
      pInternalData = (memory != null) ? NativeMethods.ConstructACPStandard(memory) : null;
    } catch {
      NativeMethods.Delete(memory);
      throw;
    }
    // Writes the 3.84E6 default through the native call, bypassing SetChannelBandwidth, so no span
    // or spacing correction runs while the defaults are still being set.
    NativeMethods.CHPSetChannelBandwidth((Osl.SA.CHPStandard *) pInternalData, 3840000.0);
    SetTxChannelBandwidth(3840000.0);
    // The defaults of 3.84E6 and 5E6 lie inside the 100 to 20E9 clamp, so they are stored
    // unchanged for all 12 adjacent channels.
    for (Int32 i = 0; (UInt32) i < MaxNrAcpAdjacentChannels; ++i) {
      SetAdjChannelBandwidth((UInt32) i, 3840000.0);
      SetAdjChannelSpacing((UInt32) i, 5000000.0);
    }
    for (Int32 i = 0; (UInt32) i < MaxNrAcpChannels-1; ++i) {
      SetTxChannelSpacing((UInt32) i, 3840000.0);
    }
    // The four auto flags are turned on only after all bandwidths and spacings have been seeded.
    SetAutoSpan(true);
    SetAutoResolutionBandwidth(true);
    SetAutoVideoBandwidth(true);
    SetAutoSweepTime(true);
  }
  public unsafe void SetAutoSpan([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    // Maps true to TMF_ON and false to TMF_OFF; every flag setter in this file uses the same
    // mapping.
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoSpan((Osl.SA.CHPStandard *) pInternalData, offOn);
  }
  public unsafe void SetAutoResolutionBandwidth([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoResolutionBandwidth((Osl.SA.CHPStandard *) pInternalData, offOn);
  }
  public unsafe void SetAutoVideoBandwidth([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoVideoBandwidth((Osl.SA.CHPStandard *) pInternalData, offOn);
  }
  public unsafe void SetAutoSweepTime([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoSweepTime((Osl.SA.CHPStandard *) pInternalData, offOn);
  }
  public unsafe void SetSpan(Double span) {
    NativeMethods.CHPSetSpan((Osl.SA.CHPStandard *) pInternalData, span);
    // The raw span is stored first and then corrected, so GetSpan can return a different value
    // than the one passed in.
    AutoCorrectSpanAndBw();
  }
  public unsafe void SetSweepTime(Double sweepTime) {
    NativeMethods.CHPSetSweepTime((Osl.SA.CHPStandard *) pInternalData, sweepTime);
  }
  public unsafe void SetTraceDetector(TraceDetectorEnum detector) {
    // The managed enum is cast to the native TraceDetector by numeric value; no mapping table is
    // involved.
    NativeMethods.CHPSetTraceDetector((Osl.SA.CHPStandard *) pInternalData, (TraceDetector) detector);
  }
  public unsafe void SetChannelBandwidth(Double bandwidth) {
    // Clamps to the range 100 to 20E9: 50 becomes 100 and 3E10 becomes 2E10.
    if (bandwidth > 20E9) {
      bandwidth = 20E9;
    } else if (bandwidth < 100) {
      bandwidth = 100;
    }
    NativeMethods.CHPSetChannelBandwidth((Osl.SA.CHPStandard *) pInternalData,bandwidth);
    // Span is corrected before spacing because the span step can lower the bandwidth to
    // 1.6666666666666668E10, and the spacing step reads the bandwidth again. Example: 2E10 gives a
    // span of at least 2.4E10, which is capped to 2E10, the bandwidth drops to about 1.67E10, and
    // spacings are raised to that value.
    AutoCorrectSpanAndBw();
    AutoCorrectAdjSpacingForBw();
  }
  public unsafe void SetPowerUnit(AmptUnitEnum unit) {
    NativeMethods.CHPSetPowerUnit((Osl.SA.CHPStandard *) pInternalData, (AmptUnit) unit);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidSpan() {
    return NativeMethods.CHPIsValidSpan((Osl.SA.CHPStandard *) pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidResolutionBandwidth() {
    return NativeMethods.CHPIsValidResolutionBandwidth((Osl.SA.CHPStandard *) pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidVideoBandwidth() {
    return NativeMethods.CHPIsValidVideoBandwidth((Osl.SA.CHPStandard *) pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidSweepTime() {
    return NativeMethods.CHPIsValidSweepTime((Osl.SA.CHPStandard *) pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidTraceDetector() {
    return NativeMethods.CHPIsValidTraceDetector((Osl.SA.CHPStandard *) pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidChannelBandwidth() {
    return NativeMethods.CHPIsValidChannelBandwidth((Osl.SA.CHPStandard *) pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoSpan() {
    // Only TMF_ON gives true; any other native value reads as false. The other flag getters work
    // the same way.
    return (NativeMethods.CHPGetAutoSpan((Osl.SA.CHPStandard *) pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoResolutionBandwidth() {
    return (NativeMethods.CHPGetAutoResolutionBandwidth((Osl.SA.CHPStandard *) pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoVideoBandwidth() {
    return (NativeMethods.CHPGetAutoVideoBandwidth((Osl.SA.CHPStandard *) pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoSweepTime() {
    return (NativeMethods.CHPGetAutoSweepTime((Osl.SA.CHPStandard *) pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  public unsafe Double GetSpan() {
    return NativeMethods.CHPGetSpan((Osl.SA.CHPStandard *) pInternalData);
  }
  public unsafe Double GetResolutionBandwidth() {
    return NativeMethods.CHPGetResolutionBandWidth((Osl.SA.CHPStandard *) pInternalData);
  }
  public unsafe Double GetVideoBandwidth() {
    return NativeMethods.CHPGetVideoBandWidth((Osl.SA.CHPStandard *) pInternalData);
  }
  public unsafe Double GetSweepTime() {
    return NativeMethods.CHPGetSweepTime((Osl.SA.CHPStandard *) pInternalData);
  }
  public unsafe TraceDetectorEnum GetTraceDetector() {
    // The native detector is cast back to the managed enum by numeric value.
    return (TraceDetectorEnum) NativeMethods.CHPGetTraceDetector((Osl.SA.CHPStandard *) pInternalData);
  }
  public unsafe Double GetChannelBandwidth() {
    return NativeMethods.CHPGetChannelBandwidth((Osl.SA.CHPStandard *) pInternalData);
  }
  public unsafe AmptUnitEnum GetPowerUnit() {
    return (AmptUnitEnum) NativeMethods.CHPGetPowerUnit((Osl.SA.CHPStandard *) pInternalData);
  }

  public unsafe void SetTxChannelBandwidth(Double bandwidth) {
    // Same 100 to 20E9 clamp as the channel bandwidth, but no span or spacing correction follows.
    if (bandwidth > 20E9) {
      bandwidth = 20E9;
    } else if (bandwidth < 100) {
      bandwidth = 100;
    }
    NativeMethods.ACPSetTxChannelBandwidth(pInternalData,bandwidth);
  }
  public unsafe void SetTxChannelSpacing(UInt32 channel, Double spacing) {
      // Clamps to the range 100 to 20E9; the channel index goes to the native call unchanged.
      if (spacing > 20E9) {
        spacing = 20E9;
      } else if (spacing < 100) {
        spacing = 100;
      }
      NativeMethods.ACPSetTxChannelSpacing(pInternalData,channel, spacing);
  }
  public unsafe void SetNofAdjChannels(UInt32 count) {
    // The count is passed on without clamping; IsValidNofAdjChannels asks the native object
    // whether it is acceptable.
    NativeMethods.ACPSetNofAdjChannels(pInternalData,count);
  }
  public unsafe void SetAdjChannelBandwidth(UInt32 channel, Double bandwidth) {
      if (bandwidth > 20E9) {
        bandwidth = 20E9;
      } else if (bandwidth < 100) {
        bandwidth = 100;
      }
      NativeMethods.ACPSetAdjChannelBandwidth(pInternalData,channel, bandwidth);
  }
  public unsafe void SetAdjChannelSpacing(UInt32 channel, Double spacing) {
      if (spacing > 20E9) {
        spacing = 20E9;
      } else if (spacing < 100) {
        spacing = 100;
      }
      NativeMethods.ACPSetAdjChannelSpacing(pInternalData,channel, spacing);
  }
  public unsafe void SetAdjChannelAbsLimitEnabled(UInt32 channel, [MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.ACPSetAdjChannelAbsLimitEnabled(pInternalData,channel, offOn);
  }
  public unsafe void SetAdjChannelAbsLimit(UInt32 channel, Double limit) {
    // Limits are stored without any clamping, unlike bandwidths and spacings.
    NativeMethods.ACPSetAdjChannelAbsLimit(pInternalData,channel, limit);
  }
  public unsafe void SetAdjChannelRelLimitEnabled(UInt32 channel, [MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.ACPSetAdjChannelRelLimitEnabled(pInternalData,channel, offOn);
  }
  public unsafe void SetAdjChannelRelLimit(UInt32 channel, Double limit) {
    NativeMethods.ACPSetAdjChannelRelLimit(pInternalData,channel, limit);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidTxChannelBandwidth() {
    // All validity checks are decided by the native object; this wrapper only forwards the pointer
    // and channel.
    return NativeMethods.ACPIsValidTxChannelBandwidth(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidNofAdjChannels() {
    return NativeMethods.ACPIsValidNofAdjChannels(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidTxChannelSpacing(UInt32 channel) {
    return NativeMethods.ACPIsValidTxChannelSpacing(pInternalData,channel);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidAdjChannelBandwidth(UInt32 channel) {
    return NativeMethods.ACPIsValidAdjChannelBandwidth(pInternalData,channel);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidAdjChannelSpacing(UInt32 channel) {
    return NativeMethods.ACPIsValidAdjChannelSpacing(pInternalData,channel);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidAbsLimit(UInt32 channel) {
    return NativeMethods.ACPIsValidAbsLimit(pInternalData,channel);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidRelLimit(UInt32 channel) {
    return NativeMethods.ACPIsValidRelLimit(pInternalData,channel);
  }

  public unsafe Double GetTxChannelBandwidth() {
    return NativeMethods.ACPGetTxChannelBandwidth(pInternalData);
  }
  public unsafe Double GetTxChannelSpacing(UInt32 channel) {
    return NativeMethods.ACPGetTxChannelSpacing(pInternalData,channel);
  }
  public unsafe UInt32 GetNofAdjChannels() {
    return NativeMethods.ACPGetNofAdjChannels(pInternalData);
  }
  public unsafe Double GetAdjChannelBandwidth(UInt32 channel) {
    return NativeMethods.ACPGetAdjChannelBandwidth(pInternalData,channel);
  }
  public unsafe Double GetAdjChannelSpacing(UInt32 channel) {
    return NativeMethods.ACPGetAdjChannelSpacing(pInternalData,channel);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAdjChannelAbsLimitEnabled(UInt32 channel) {
    return (NativeMethods.ACPGetAdjChannelAbsLimitEnabled(pInternalData,channel)==OffOnType.TMF_ON)? true : false;
  }
  public unsafe Double GetAdjChannelAbsLimit(UInt32 channel) {
    return NativeMethods.ACPGetAdjChannelAbsLimit(pInternalData,channel);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAdjChannelRelLimitEnabled(UInt32 channel) {
    return (NativeMethods.ACPGetAdjChannelRelLimitEnabled(pInternalData,channel)==OffOnType.TMF_ON)? true : false;
  }
  public unsafe Double GetAdjChannelRelLimit(UInt32 channel) {
    return NativeMethods.ACPGetAdjChannelRelLimit(pInternalData,channel);
  }
  public static UInt32 GetMaxDescriptionLength() {
    // Fixed value, not read from the native object; GetMaxNameLength also returns 32.
    return 32;
  }
  public static UInt32 GetMaxNameLength() {
    return 32;
  }
}
/// <summary>
/// Forwards each call straight to the native CHP functions, with no clamping or correction as in
/// ACPStandard, and takes and returns the native TraceDetector and AmptUnit types directly. The
/// block is freed only by the finalizer.
/// </summary>
public class CHPStandard {
  private const UInt32 MaxDescriptionLength=32;
  private const UInt32 MaxNameLength=32;
  private unsafe Osl.SA.CHPStandard *pInternalData;
  /// <summary>
  /// Releases the native block that the constructor allocated.
  /// </summary>
  unsafe ~CHPStandard() {
    NativeMethods.Delete(pInternalData);
  }
  public unsafe CHPStandard() {
    // 172-byte raw block; it is freed again if the native constructor throws.
    Osl.SA.CHPStandard *memory = (Osl.SA.CHPStandard *) NativeMethods.New(172);
    try {
      pInternalData = (memory != null) ? NativeMethods.ConstructCHPStandard(memory) : null;
    } catch {
      NativeMethods.Delete(memory);
      throw;
    }
  }
  public unsafe void SetAutoSpan([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoSpan(pInternalData, offOn);
  }
  public unsafe void SetAutoResolutionBandwidth([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoResolutionBandwidth(pInternalData, offOn);
  }
  public unsafe void SetAutoVideoBandwidth([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoVideoBandwidth(pInternalData, offOn);
  }
  public unsafe void SetAutoSweepTime([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.CHPSetAutoSweepTime(pInternalData, offOn);
  }
  public unsafe void SetSpan(Double span) {
    // Stored as given; no span-to-bandwidth correction runs here.
    NativeMethods.CHPSetSpan(pInternalData, span);
  }
  public unsafe void SetResolutionBandwidth(Double bandwidth) {
    NativeMethods.CHPSetResolutionBandwidth(pInternalData, bandwidth);
  }
  public unsafe void SetVideoBandwidth(Double bandwidth) {
    NativeMethods.CHPSetVideoBandwidth(pInternalData, bandwidth);
  }
  public unsafe void SetSweepTime(Double sweepTime) {
    NativeMethods.CHPSetSweepTime(pInternalData, sweepTime);
  }
  public unsafe void SetTraceDetector(TraceDetector detector) {
    NativeMethods.CHPSetTraceDetector(pInternalData,detector);
  }
  public unsafe void SetChannelBandwidth(Double bandwidth) {
    NativeMethods.CHPSetChannelBandwidth(pInternalData,bandwidth);
  }
  public unsafe void SetPowerUnit(AmptUnit unit) {
    NativeMethods.CHPSetPowerUnit(pInternalData,unit);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidSpan() {
    return NativeMethods.CHPIsValidSpan(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidResolutionBandwidth() {
    return NativeMethods.CHPIsValidResolutionBandwidth(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidVideoBandwidth() {
    return NativeMethods.CHPIsValidVideoBandwidth(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidSweepTime() {
    return NativeMethods.CHPIsValidSweepTime(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidTraceDetector() {
    return NativeMethods.CHPIsValidTraceDetector(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean IsValidChannelBandwidth() {
    return NativeMethods.CHPIsValidChannelBandwidth(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoSpan() {
    return (NativeMethods.CHPGetAutoSpan(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoResolutionBandwidth() {
    return (NativeMethods.CHPGetAutoResolutionBandwidth(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoVideoBandwidth() {
    return (NativeMethods.CHPGetAutoVideoBandwidth(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoSweepTime() {
    return (NativeMethods.CHPGetAutoSweepTime(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  public unsafe Double GetSpan() {
    return NativeMethods.CHPGetSpan(pInternalData);
  }
  public unsafe Double GetResolutionBandwidth() {
    return NativeMethods.CHPGetResolutionBandWidth(pInternalData);
  }
  public unsafe Double GetVideoBandwidth() {
    return NativeMethods.CHPGetVideoBandWidth(pInternalData);
  }
  public unsafe Double GetSweepTime() {
    return NativeMethods.CHPGetSweepTime(pInternalData);
  }
  public unsafe TraceDetector GetTraceDetector() {
    return NativeMethods.CHPGetTraceDetector(pInternalData);
  }
  public unsafe Double GetChannelBandwidth() {
    return NativeMethods.CHPGetChannelBandwidth(pInternalData);
  }
  public unsafe AmptUnit GetPowerUnit() {
    return NativeMethods.CHPGetPowerUnit(pInternalData);
  }
  public static UInt32 GetMaxDescriptionLength() {
    // Returns the private constant 32, shared by name and description lengths.
    return CHPStandard.MaxDescriptionLength;
  }
  public static UInt32 GetMaxNameLength() {
    return CHPStandard.MaxNameLength;
  }
}
public partial class OBWStandard {
  /// <summary>
  /// Native OBW object; every call uses OBW-prefixed native functions, not the CHP ones.
  /// </summary>
  private unsafe Osl.SA.OBWStandard *pInternalData;
  /// <summary>
  /// Releases the native block that the constructor allocated.
  /// </summary>
  unsafe ~OBWStandard() {
    NativeMethods.Delete(pInternalData);
  }
  public unsafe OBWStandard() {
    // 168-byte raw block; null and exception handling match the other constructors.
    Osl.SA.OBWStandard *memory = (Osl.SA.OBWStandard *) NativeMethods.New(168);
    try {
      pInternalData = (memory != null) ? NativeMethods.ConstructOBWStandard(memory) : null;
    } catch {
      NativeMethods.Delete(memory);
      throw;
    }
  }
  public unsafe void SetAutoSpan([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.OBWSetAutoSpan(pInternalData, offOn);
  }
  public unsafe void SetAutoResolutionBandwidth([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.OBWSetAutoResolutionBandwidth(pInternalData, offOn);
  }
  public unsafe void SetAutoVideoBandwidth([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.OBWSetAutoVideoBandwidth(pInternalData, offOn);
  }
  public unsafe void SetAutoSweepTime([MarshalAs(UnmanagedType.U1)] Boolean enabled) {
    OffOnType offOn = (enabled==true)? OffOnType.TMF_ON : OffOnType.TMF_OFF;
    NativeMethods.OBWSetAutoSweepTime(pInternalData, offOn);
  }
  public unsafe void SetSpan(Double span) {
    NativeMethods.OBWSetSpan(pInternalData, span);
  }
  public unsafe void SetSweepTime(Double sweepTime) {
    NativeMethods.OBWSetSweepTime(pInternalData, sweepTime);
  }
  public unsafe void SetTraceDetector(TraceDetectorEnum detector) {
    // The managed enum is cast by numeric value to the native detector type, and cast back in
    // GetTraceDetector.
    NativeMethods.OBWSetTraceDetector(pInternalData,(TraceDetector) detector);
  }
  public unsafe void SetChannelBandwidth(Double bandwidth) {
    // Stored without clamping; this class runs no corrections after setters.
    NativeMethods.OBWSetChannelBandwidth(pInternalData,bandwidth);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoSpan() {
    return (NativeMethods.OBWGetAutoSpan(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoResolutionBandwidth() {
    return (NativeMethods.OBWGetAutoResolutionBandwidth(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoVideoBandwidth() {
    return (NativeMethods.OBWGetAutoVideoBandwidth(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean GetAutoSweepTime() {
    return (NativeMethods.OBWGetAutoSweepTime(pInternalData)==OffOnType.TMF_ON)? true : false;
  }
  public unsafe Double GetSpan() {
    return NativeMethods.OBWGetSpan(pInternalData);
  }
  public unsafe Double GetResolutionBandwidth() {
    return NativeMethods.OBWGetResolutionBandWidth(pInternalData);
  }
  public unsafe Double GetVideoBandwidth() {
    return NativeMethods.OBWGetVideoBandWidth(pInternalData);
  }
  public unsafe Double GetSweepTime() {
    return NativeMethods.OBWGetSweepTime(pInternalData);
  }
  public unsafe TraceDetectorEnum GetTraceDetector() {
    return (TraceDetectorEnum) NativeMethods.OBWGetTraceDetector(pInternalData);
  }
  public unsafe Double GetChannelBandwidth() {
    return NativeMethods.OBWGetChannelBandwidth(pInternalData);
  }
  public static UInt32 GetMaxDescriptionLength() {
    return 32;
  }
  public static UInt32 GetMaxNameLength() {
    return 32;
  }
}
public partial class SEMStandard {
  /// <summary>
  /// These static fields copy the native constants once, when the type is first used; as writable
  /// statics they do not change the native values.
  /// </summary>
  public static Double MIN_SEGMENT_FREQ_RANGE = NativeMethods.TMF_SEM_MIN_SEGMENT_FREQ_RANGE;
  public static UInt32 MIN_NO_OF_SEGMENTS = NativeMethods.TMF_SEM_MIN_NO_OF_SEGMENTS;
  public static UInt32 MAX_NO_OF_SEGMENTS = NativeMethods.TMF_SEM_MAX_NO_OF_SEGMENTS;
  public static Double MIN_REL_LIMIT = NativeMethods.TMF_SEM_MIN_REL_LIMIT;
  public static Double MAX_REL_LIMIT = NativeMethods.TMF_SEM_MAX_REL_LIMIT;
  public static Double MIN_ABS_LIMIT = NativeMethods.TMF_SEM_MIN_ABS_LIMIT;
  public static Double MAX_ABS_LIMIT = NativeMethods.TMF_SEM_MAX_ABS_LIMIT;
  private const UInt32 MaxDescriptionLength=32;
  private const UInt32 MaxNameLength=32;
  private unsafe Osl.SA.SEMStandard *pInternalData;
  /// <summary>
  /// Releases the native block that the constructor allocated.
  /// </summary>
  unsafe ~SEMStandard() {
    NativeMethods.Delete(pInternalData);
  }
  public unsafe SEMStandard() {
    // 192-byte raw block, freed again if the native constructor throws.
    Osl.SA.SEMStandard *memory = (Osl.SA.SEMStandard *) NativeMethods.New(192);
    try {
      pInternalData = (memory != null) ? NativeMethods.ConstructSEMStandard(memory) : null;
    } catch {
      NativeMethods.Delete(memory);
      throw;
    }
  }

  /// <summary>
  /// Each segment setter takes a segment index that goes unchanged to the native call, so segment
  /// fields are read and written one index at a time.
  /// </summary>
  public unsafe void SetRangeStart(UInt32 index, Double rangeStart) {
    NativeMethods.SEMSetRangeStart(pInternalData,index,rangeStart);
  }
  public unsafe void SetRangeStop(UInt32 index, Double rangeStop) {
    NativeMethods.SEMSetRangeStop(pInternalData,index,rangeStop);
  }
  public unsafe void SetRBW(UInt32 index, Double rbw) {
    NativeMethods.SEMSetRBW(pInternalData,index,rbw);
  }
  public unsafe void SetLimitCheckMode(UInt32 index, SemLimitCheckModeClass limitCheckMode) {
    // Converts the managed limit-check mode to the native SemLimitCheckMode by numeric value;
    // GetLimitCheckMode casts back.
    NativeMethods.SEMSetLimitCheckMode(pInternalData,index,(SemLimitCheckMode) limitCheckMode);
  }
  public unsafe void SetLimitStartAbs(UInt32 index, Double limitStartAbs) {
    NativeMethods.SEMSetLimitStartAbs(pInternalData,index,limitStartAbs);
  }
  public unsafe void SetLimitStopAbs(UInt32 index, Double limitStopAbs) {
    NativeMethods.SEMSetLimitStopAbs(pInternalData,index,limitStopAbs);
  }
  public unsafe void SetLimitStartRel(UInt32 index, Double limitStartRel) {
    NativeMethods.SEMSetLimitStartRel(pInternalData,index,limitStartRel);
  }
  public unsafe void SetLimitStopRel(UInt32 index, Double limitStopRel) {
    NativeMethods.SEMSetLimitStopRel(pInternalData,index,limitStopRel);
  }
  public unsafe void SetNrOfSegments(UInt32 nrOfSegments) {
    // The segment count is stored without checking it against MIN_NO_OF_SEGMENTS or
    // MAX_NO_OF_SEGMENTS here.
    NativeMethods.SEMSetNrOfSegments(pInternalData,nrOfSegments);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean SizeChecksOk() {
    // The native object checks the sizes; this wrapper only passes the pointer.
    return NativeMethods.SEMSizeChecksOk(pInternalData);
  }
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe Boolean AreSegmentsConsistent() {
    // Segment consistency is judged by the native object across all stored segments.
    return NativeMethods.SEMAreSegmentsConsistent(pInternalData);
  }
  public unsafe Double GetRangeStart(UInt32 index) {
    return NativeMethods.SEMGetRangeStart(pInternalData,index);
  }
  public unsafe Double GetRangeStop(UInt32 index) {
    return NativeMethods.SEMGetRangeStop(pInternalData,index);
  }
  public unsafe Double GetRBW(UInt32 index) {
    return NativeMethods.SEMGetRBW(pInternalData,index);
  }
  public unsafe SemLimitCheckModeClass GetLimitCheckMode(UInt32 index) {
    return (SemLimitCheckModeClass) NativeMethods.SEMGetLimitCheckMode(pInternalData,index);
  }
  public unsafe Double GetLimitStartAbs(UInt32 index) {
    return NativeMethods.SEMGetLimitStartAbs(pInternalData,index);
  }
  public unsafe Double GetLimitStopAbs(UInt32 index) {
    return NativeMethods.SEMGetLimitStopAbs(pInternalData,index);
  }
  public unsafe Double GetLimitStartRel(UInt32 index) {
    return NativeMethods.SEMGetLimitStartRel(pInternalData,index);
  }
  public unsafe Double GetLimitStopRel(UInt32 index) {
    return NativeMethods.SEMGetLimitStopRel(pInternalData,index);
  }
  public unsafe UInt32 GetNrOfSegments() {
    return NativeMethods.SEMGetNrOfSegments(pInternalData);
  }
  public static UInt32 GetMaxDescriptionLength() {
    // Returns the private constant 32, the same value as the name length.
    return SEMStandard.MaxDescriptionLength;
  }
  public static UInt32 GetMaxNameLength() {
    return SEMStandard.MaxNameLength;
  }
}
