using System;
using System.Runtime.Serialization.Formatters.Soap;
using FPHIntLib;
using Sys.SA;
using Osl.SA;
using Sys.S;
using Sys.UI;
using Sys.Resph;
using Sys.Path;
using Sys.IO;
using Sys.Exc;
using Sys.StdL;
using Sys.Rte;
using Osl.I;
using Sys.NetRte;


/// <summary>
/// Wrapper class for CAdjacentChannelPowerLimits
/// </summary>
public class AdjacentChannelPowerLimitsWrapper
{
    // Pointer to unmanaged CAdjacentChannelPowerLimitsDOB 
    unsafe AdjacentChannelPowerLimitsDOB* pInternalData;
    public unsafe AdjacentChannelPowerLimitsWrapper(AdjacentChannelPowerLimitsDOB* pDOB)
    {
        pInternalData = pDOB;
    }
    public UInt32 maxNrAdjacentChannels() { return 12; }


} // end class AdjacentChannelPowerLimitsWrapper

/// <summary>
/// Wrapper class for CAdjacentChannelPowerDOB
/// </summary>
public partial class AdjacentChannelPowerWrapper
{
    // Pointer to unmanaged CAdjacentChannelPowerDOB 
    unsafe AdjacentChannelPowerDOB* pInternalData;
    public unsafe AdjacentChannelPowerWrapper(AdjacentChannelPowerDOB* pDOB)
    {
        this.pInternalData = pDOB;
    }
    /// <summary>
    /// These statics are mutable and shared by all instances. Writing to them changes the limit
    /// everywhere.
    /// </summary>
    public static UInt32 maxNrTxChannels = 12;

    public static UInt32 maxNrAdjacentChannels = 12;
} // end class AdjacentChannelPowerWrapper
