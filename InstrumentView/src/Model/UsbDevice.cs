namespace InstrumentView.Model
{
    /// <summary>
    /// Stores USB device info.
    /// </summary>
    public class UsbDevice
    {
        /// <summary>
        /// Human-readable name for the device. If not set then shows VID/PID/SN.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// USB Vendor ID, a 4-digit hexadecimal number.
        /// </summary>
        public string VID { get; set; }

        /// <summary>
        /// USB Product ID, a 4-digit hexadecimal number.
        /// </summary>
        public string PID { get; set; }

        /// <summary>
        /// Serial number for the device.
        /// </summary>
        public string SN { get; set; }

        /// <summary>
        /// Constructor that takes only the Name.
        /// </summary>
        /// <param name="name"></param>
        public UsbDevice(string name)
        {
            // Identifier fields start empty rather than null, so display code can test them
            // without null checks.
            Name = name;
            VID = string.Empty;
            PID = string.Empty;
            SN = string.Empty;
        }

        /// <summary>
        /// Constructor that takes all the revelent information.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="vid"></param>
        /// <param name="pid"></param>
        /// <param name="sn"></param>
        public UsbDevice(string name, string vid, string pid, string sn)
        {
            // The values are stored as given, without checking the four-digit hex form.
            Name = name;
            VID = vid;
            PID = pid;
            SN = sn;
        }
    }
}
