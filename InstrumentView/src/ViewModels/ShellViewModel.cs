/*
 * Drives the main window's use of the shared InstrumentConnection. The user connects over LAN by a
 * typed address, or over USB by a device picked from a search, and each attempt reports on Status,
 * giving the instrument's identification on success. A LAN address that connects and is not yet
 * known is stored in the settings. Commands sent from here hold the connection's exclusive access
 * around each exchange. Closing the shell disconnects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using InstrumentView.Helpers;
using InstrumentView.Model;

namespace InstrumentView.ViewModels
{
    /// <summary>
    /// The main window: the connection to the instrument (LAN or USB), the remote display and the
    /// file manager as dialogs, and the workspaces as tabs.
    /// </summary>
    public class ShellViewModel : Conductor<IWorkspace>.Collection.OneActive
    {
        private readonly InstrumentConnection _connection = InstrumentConnection.Get();
        private string _status = string.Empty;

        public ShellViewModel()
        {
            DisplayName = "InstrumentView";
            // Each stored pair becomes a LanDevice; the first one fills the address box, and an
            // empty list leaves the box blank.
            KnownDevices = SettingsHelper.GetKnownIPDevices().Select(d => new LanDevice(d.Key, d.Value)).ToList();
            Address = KnownDevices.Count > 0 ? KnownDevices[0].AddressString : string.Empty;
            UsbDevices = new List<UsbDevice>();
        }

        /// <summary>The devices kept in the settings; a typed address that connects is added.</summary>
        public List<LanDevice> KnownDevices { get; private set; }
        public string Address { get; set; }
        public List<UsbDevice> UsbDevices { get; private set; }
        public UsbDevice SelectedUsbDevice { get; set; }
        public bool IsConnected { get { return _connection.IsConnected; } }

        public string Status
        {
            get { return _status; }
            private set
            {
                _status = value;
                NotifyOfPropertyChange(() => Status);
            }
        }

        public void ConnectLan()
        {
            IPAddress address;
            // Address may be null before anything is typed; surrounding spaces are dropped before
            // parsing.
            if (!IPAddress.TryParse((Address ?? string.Empty).Trim(), out address))
            {
                Status = "Not an IP address: " + Address;
                return;
            }
            // Connected runs first; the known list is searched only after a successful connect,
            // and it is matched by parsed address value rather than by text.
            if (Connected(_connection.Connect(address), address.ToString()) && !KnownDevices.Any(d => d.Address.Equals(address)))
            {
                // A new list is built rather than added to, so the property gets a new reference
                // before it is saved and announced.
                KnownDevices = KnownDevices.Concat(new[] { new LanDevice(address.ToString(), address) }).ToList();
                SettingsHelper.SetKnownIPDevices(KnownDevices);
                NotifyOfPropertyChange(() => KnownDevices);
            }
        }

        public void FindUsbDevices()
        {
            try
            {
                // FindDevices may throw; the message then becomes the status and the list is
                // emptied, so an earlier result never stays after a failed search.
                UsbDevices = DataTransportUSB.FindDevices();
                Status = UsbDevices.Count + " USB instrument(s) found";
            }
            catch (Exception e)
            {
                UsbDevices = new List<UsbDevice>();
                Status = e.Message;
            }
            NotifyOfPropertyChange(() => UsbDevices);
        }

        public void ConnectUsb()
        {
            if (SelectedUsbDevice != null)
                Connected(_connection.Connect(SelectedUsbDevice), SelectedUsbDevice.Name);
        }

        private bool Connected(bool success, string device)
        {
            // Identification is asked for only on success, since a transport exists only then.
            Status = success ? "Connected to " + Identification() : "No connection to " + device;
            NotifyOfPropertyChange(() => IsConnected);
            return success;
        }

        private string Identification()
        {
            _connection.GetExclusiveAccess();
            try
            {
                return SCPI.ExecuteAndReadAscii(_connection.GetDataTransport(), SCPI.Command.GetType).Trim();
            }
            finally
            {
                _connection.ReleaseExclusiveAccess();
            }
        }

        public void Disconnect()
        {
            _connection.Disconnect();
            Status = "Disconnected";
            NotifyOfPropertyChange(() => IsConnected);
        }

        /// <summary>Sets the instrument's clock to this computer's.</summary>
        public void SetInstrumentClock()
        {
            if (!IsConnected)
                return;
            var now = DateTime.Now;
            _connection.GetExclusiveAccess();
            try
            {
                // The date and time go as two commands under one exclusive access, so no other
                // thread's command falls between them; now is read once, so both carry the same
                // moment, and a status of 0 is reported as success.
                SCPI.Execute(_connection.GetDataTransport(), SCPI.Command.SyncDate, now.Year, now.Month, now.Day);
                SCPI.Execute(_connection.GetDataTransport(), SCPI.Command.SyncTime, now.Hour, now.Minute, now.Second);
                int status = SCPI.GetStatus(_connection.GetDataTransport());
                Status = status == 0 ? "Instrument clock set to " + now : "Instrument error " + status;
            }
            finally
            {
                _connection.ReleaseExclusiveAccess();
            }
        }

        public void ShowRemoteDisplay()
        {
            // The remote display needs an open connection; the file manager below opens anyway and
            // then shows only the computer's folders.
            if (IsConnected)
                new WindowManager().ShowDialog(new RemoteDisplayViewModel());
            else
                Status = "Connect to an instrument first";
        }

        public void ShowFileManager()
        {
            new WindowManager().ShowDialog(new FileManagerViewModel(_connection));
        }

        public void OpenSpectrogram()
        {
            // The file type matched by the name Waterfall gives the workspace, which is activated
            // as a tab of this conductor.
            ActivateItemAsync(FileTypeHelper.Activate(FileTypeHelper.Match("Waterfall")));
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            // Only a real close disconnects; deactivation alone keeps the connection open.
            if (close)
                _connection.Disconnect();
        }
    }
}
