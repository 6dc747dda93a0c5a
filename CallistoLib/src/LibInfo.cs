/*
 * Describes this library to its host for one instrument type, FPH. Fixed lists answer feature and
 * hardware queries, and fixed USB identifiers can be combined with a serial number into a VISA
 * resource string for connecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InstrumentViewInterface;
using System.Net;

namespace CallistoLib
{
  public class LibInfo : iLibraryInformation
  {
    private List<String> SupportedFeatures = new List<string>() { 
            Features.MenuRemoteDisplay, 
            Features.MenuFileTransfer, 
            Features.MenuMultiTransfer, 
            Features.MenuScreenshot, 
            Features.MenuDateTimeSync, 
            Features.MenuTransducer,
            Features.MenuLimitLine,
            Features.MenuChannelTable,
            Features.MenuQuickNameTable,
            Features.MenuLimitsFileAmaAm,
            Features.MenuLimitsFileAmaFm
    };

    private List<HardwareType> SupportedHardware = new List<HardwareType>() { HardwareType.RNDIS, HardwareType.Bias_T };
    #region iLibraryInformation Members

    public string[] GetSupportedInstrumentTypes()
    {
      string[] retval = new string[] { InstrumentTypes.FPH };
      return retval;
    }

    public string GetSupportedInstrumentsString()
    {
        return InstrumentTypes.FPH;
    }

    public string GetKeyboardDesign()
    {
      return "FPH";
    }

    /// <summary>
    /// Uses an exact, case-sensitive List.Contains match, so any feature string not in
    /// SupportedFeatures gives false.
    /// </summary>
    public bool IsFeatureSupported(string feature)
    {
      return SupportedFeatures.Contains(feature);
    }

    public bool IsHardwareSupported(HardwareType hardware)
    {
        return SupportedHardware.Contains(hardware);
    }

    /// <summary>
    /// Always returns a one-element array holding a single product ID.
    /// </summary>
    public string[] GetPID()
    {
        string[] m = new string[1];
        m[0] = "015C";
        return m;
    }

    public string GetVID()
    {
        return "0AAD";
    }

    /// <summary>
    /// Example: vid "0AAD", pid "015C" and serial "123" give "USB0::0x0AAD::0x015C::123::2::INSTR".
    /// The vendor ID comes first in the string even though pid is the first parameter.
    /// </summary>
    public string GetVisaResourceID(string pid, string vid, string serial)
    {
      string id = string.Format("USB0::0x{0}::0x{1}::{2}::2::INSTR", vid, pid, serial);
      return id;
    }

    public IPAddress GetRNDISIPAddress()
    {
      return new IPAddress(new byte[]{172,16,10,10});
    }

    #endregion
  }
}
