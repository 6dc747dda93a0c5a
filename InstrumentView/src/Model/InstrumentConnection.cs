using System.Net;
using InstrumentView.Properties;

namespace InstrumentView.Model
{
    /// <summary>
    /// The one connection to the instrument, shared by the whole application: over LAN to an IP
    /// address (the SCPI port), or over USB to a VISA device.
    /// </summary>
    public class InstrumentConnection
    {
        private static InstrumentConnection _instance;
        private static readonly object InstanceLock = new object();

        private IDataTransport _dataTransport;
        private IPAddress _ipAddress;

        private InstrumentConnection()
        {
        }

        public static InstrumentConnection Get()
        {
            lock (InstanceLock)
            {
                if (_instance == null)
                    _instance = new InstrumentConnection();
                return _instance;
            }
        }

        /// <summary>
        /// The address the LAN transport connects to: the DefaultDeviceAddress setting until a
        /// connection to another address is made.
        /// </summary>
        public IPAddress GetIPAddress
        {
            get { return _ipAddress ?? (_ipAddress = IPAddress.Parse(Settings.Default.DefaultDeviceAddress)); }
            private set { _ipAddress = value; }
        }

        /// <summary>
        /// The device the USB transport opens; null while connecting over LAN.
        /// </summary>
        public UsbDevice GetUsbDevice { get; private set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Connects over LAN to the given address, closing any connection open before.
        /// </summary>
        public bool Connect(IPAddress address)
        {
            Disconnect();
            GetIPAddress = address;
            GetUsbDevice = null;
            return Open(new DataTransportLAN());
        }

        /// <summary>
        /// Connects over USB to the given device, closing any connection open before.
        /// </summary>
        public bool Connect(UsbDevice device)
        {
            Disconnect();
            GetUsbDevice = device;
            return Open(new DataTransportUSB());
        }

        private bool Open(IDataTransport transport)
        {
            IsConnected = transport.Connect(CommProtocol.SCPI);
            _dataTransport = IsConnected ? transport : null;
            return IsConnected;
        }

        public void Disconnect()
        {
            if (IsConnected)
                _dataTransport.Disconnect();
            _dataTransport = null;
            IsConnected = false;
        }

        /// <summary>
        /// The transport of the open connection; null while not connected.
        /// </summary>
        public IDataTransport GetDataTransport()
        {
            return _dataTransport;
        }

        /// <summary>
        /// Keeps other threads off the transport until ReleaseExclusiveAccess; the same thread may
        /// take it again, and releases it as often as it took it.
        /// </summary>
        public void GetExclusiveAccess()
        {
            _dataTransport.LockTransport();
        }

        public void ReleaseExclusiveAccess()
        {
            _dataTransport.ReleaseTransport();
        }

        /// <summary>
        /// Tells the instrument to serve its screen on the remote display port.
        /// </summary>
        public void EnableRemoteDisplay()
        {
            GetExclusiveAccess();
            try
            {
                SCPI.Execute(_dataTransport, SCPI.Command.EnableRemoteDisplay);
            }
            finally
            {
                ReleaseExclusiveAccess();
            }
        }
    }
}
