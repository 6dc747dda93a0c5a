namespace NorviRio {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Net;
  using InstrumentViewInterface;

  /// <summary>
  /// Static description of the instruments, features and hardware this library handles.
  /// </summary>
  public class LibInfo : iLibraryInformation {
    /// <summary>
    /// Feature names are compared exactly and are case-sensitive.
    /// </summary>
    List<string> SupportedFeatures = new List<string>() { 
      "MenuRemoteDisplay",
      "MenuFileTransfer",
      "MenuMultiTransfer",
      "MenuScreenshot",
      "MenuDateTimeSync",
      "MenuTransducer",
      "MenuLimitLine",
      "MenuChannelTable",
      "MenuStandards",
      "MenuQuickNameTable"
    };

    List<HardwareType> SupportedHardware = new List<HardwareType>() { 
      HardwareType.Harddisk,
      HardwareType.USB,
      HardwareType.LAN,
      HardwareType.Clock,
      HardwareType.LocalHeap,
      HardwareType.Printer,
      HardwareType.NoiseSource
    };

    public string[] GetSupportedInstrumentTypes() {
      string[] tmpInstumentArray = new string[] { 
				"FSH4",	
				"FSH8",
				"FSH13",
				"FSH14",
				"FSH18",
				"FSH20",
				"FSH23",
				"FSH24",
				"FSH28",
				"FSH30",
				"FSC3",
				"FSC6"
			};
      return tmpInstumentArray;
    }

    /// <summary>
    /// Allows Orion to know what instrument the library supports since this might
    /// remove binary files.
    /// </summary>
    /// <returns>A comma separated string, no spaces in between.</returns>
    public string GetSupportedInstrumentsString() {
      // Returns every instrument type listed above.
      return string.Join(",", GetSupportedInstrumentTypes());
    }

    /// <summary>
    /// This function is called to get information about what GUI design file should
    /// be loaded. Return a string of the design name and Orion will find
    /// BtnBoxDefault.xml and LEDBoxDefault.xml from the GUI folder.
    /// </summary>
    public string GetKeyboardDesign() {
      return "FSH";
    }

    /// <summary>
    /// This function is called to make sure that the Feature files are not out of sync.
    /// It should return true, when the features in a focused object exist in the comma
    /// separated string of a feature file or visa versa.
    /// </summary>
    public bool IsFeatureSupported(string feature) {
      return SupportedFeatures.Contains(feature);
    }

    /// <summary>
    /// This function is called to make sure that the Hardware files are not out of sync.
    /// It should return true, when the features in a focused object exist in the semi-
    /// colon string of a feature file or visa versa.
    /// </summary>
    public bool IsHardwareSupported(HardwareType hardware) {
      return SupportedHardware.Contains(hardware);
    }

    public string[] GetPID() {

      // USB product IDs as four-digit upper-case hex strings; they go with the vendor ID below.
      string[] pid = 
      {
				"0059",
				"0067",
				"0068",
				"0069",
				"006A",
				"006B",
				"006C",
				"00F2",
				"00F3",
				"012A",
				"012B"	
			};
      return pid;
    }

    public string GetVID() {
      string vid = "0AAD";
      return vid;
    }

    public string GetVisaResourceID(string pid, string vid, string serial) {
      // No VISA resource is given for any device.
      return string.Empty;
    }

    public IPAddress GetRNDISIPAddress() {
      // Fixed address used to reach the instrument over its USB network link.
      return new IPAddress(new byte[] { 172, 16, 10, 10 });
    }
  }
}
