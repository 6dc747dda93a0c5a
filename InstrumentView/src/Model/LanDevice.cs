/*
 * Holds a named network device and its IP address. The address can be assigned directly, parsed
 * strictly in a constructor, or parsed through a method that reports success instead of throwing.
 */
namespace InstrumentView.Model
{
    using System.Net;

    public class LanDevice
    {
        public string DeviceName { get; set; }

        public IPAddress Address { get; set; }
        public string AddressString
        {
            get { return Address.ToString(); }
            private set { }
        }

        public LanDevice()
        {
            DeviceName = string.Empty;
            Address = IPAddress.None;
        }

        public LanDevice(string name, IPAddress address)
        {
            DeviceName = name;
            Address = address;
        }

        public LanDevice(string name, string address)
        {
            DeviceName = name;
            // IPAddress.Parse throws a FormatException for text that is not a valid address.
            Address = IPAddress.Parse(address);
        }

        /// <summary>
        /// Surrounding whitespace is trimmed before parsing. When parsing fails, the previous
        /// Address is kept and false is returned.
        /// </summary>
        public bool SafeSetAddress(string address)
        {
            var addressConverted = IPAddress.None;
            if (IPAddress.TryParse(address.Trim(), out addressConverted))
            {
                Address = addressConverted;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
