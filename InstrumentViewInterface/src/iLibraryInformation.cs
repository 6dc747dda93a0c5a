/*
 * Describes what an instrument library supports: instrument types, features and hardware. GetPID
 * returns several product IDs but GetVID returns one vendor ID, and GetVisaResourceID takes one
 * pid, a vid and a serial.
 */
using System.Net;

namespace InstrumentViewInterface
{
    /// <summary>
    /// Provides information about an instrument library
    /// </summary>
    public interface iLibraryInformation
    {
        string[] GetSupportedInstrumentTypes();

        string GetSupportedInstrumentsString();

        string GetKeyboardDesign();

        bool IsFeatureSupported(string feature);

        bool IsHardwareSupported(HardwareType hardware);

        string[] GetPID();

        string GetVID();

        string GetVisaResourceID(string pid, string vid, string serial);

        IPAddress GetRNDISIPAddress();
    }
}
