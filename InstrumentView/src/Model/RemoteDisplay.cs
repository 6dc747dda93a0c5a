/*
 * RemoteDisplay streams frames from an instrument's remote display. Start needs a connected
 * instrument; it enables the remote display, opens the remote display connection, prepares the
 * bitmap buffer and starts a background loop. That loop receives bitmap data and raises
 * NewImageReady after each frame, and readers then take DisplayImage, which builds a bitmap from
 * the buffer. Stop only requests cancellation, and the connection is closed in RunWorkerCompleted
 * once the loop has ended. RemoteDisplayConnection is a lazily created singleton holding the
 * transport, and it sends key presses as four-byte messages.
 */
namespace InstrumentView.Model
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Caliburn.Micro;
    using InstrumentView.Helpers;

    public class RemoteDisplay
    {
        BitmapBuffer _bitmapBuffer = null;

        /// <summary>
        /// Both connections come from Get(), so they are shared with every other caller of the same
        /// accessor rather than owned by this object.
        /// </summary>
        InstrumentConnection _instrumentConnection = InstrumentConnection.Get();
        RemoteDisplayConnection _remoteDisplayConnection = RemoteDisplayConnection.Get();
        BackgroundWorker ReceiveWorker = new BackgroundWorker();
        EventWaitHandle _newBitmapDataReceivedEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Raised from the background worker's thread after each received frame, so handlers that
        /// touch UI objects must marshal to the UI thread.
        /// </summary>
        public event Action NewImageReady;
        public RemoteDisplay()
        {
            ReceiveWorker = new BackgroundWorker();
            _bitmapBuffer = new BitmapBuffer(OnMissedFrames);
            // Set up the Background workers
            ReceiveWorker.DoWork += new DoWorkEventHandler(ReceiveWorker_DoWork);
            // RunWorkerCompleted runs after DoWork ends, whether by cancellation or by a rethrown
            // exception, and is where the display connection is closed.
            ReceiveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ReceiveWorker_RunWorkerCompleted);
            ReceiveWorker.WorkerSupportsCancellation = true;
            ReceiveWorker.WorkerReportsProgress = false;
        }

        void ReceiveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (_remoteDisplayConnection.IsConnected)
                _remoteDisplayConnection.Disconnect();
        }

        public void Start()
        {
            // Start is a no-op without an instrument connection or while a display session is
            // already connected, so calling it twice does not start a second loop.
            if (!_instrumentConnection.IsConnected || _remoteDisplayConnection.IsConnected) return;

            _instrumentConnection.EnableRemoteDisplay();
            _remoteDisplayConnection.Connect(_instrumentConnection.GetIPAddress);
            // The buffer is initialized before the worker starts, because the first thing the loop
            // does is receive into it.
            _bitmapBuffer.Initialize();
            ReceiveWorker.RunWorkerAsync();
        }

        public void Stop()
        {
            // Only sets CancellationPending; the loop checks it between frames, so a receive in
            // progress finishes first.
            ReceiveWorker.CancelAsync();
        }

        public void TransmitKey(int KeyID)
        {
            if (_remoteDisplayConnection.IsConnected)
                _remoteDisplayConnection.TransmitKey(KeyID);
        }


        public void TransmitTouch(double X, double Y)
        {
            if (_instrumentConnection.IsConnected)
            {
            }
        }


        public ImageSource DisplayImage {
            get {
                WriteableBitmap bitmap;
                // Each read of the property generates a new bitmap from the current buffer
                // contents.
                _bitmapBuffer.GenerateBitmap(out bitmap);
                return bitmap;
             }
        }

        void ReceiveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // An IOException from a single receive is swallowed so one bad frame does not end the
            // loop; once the buffer has dropped the connection, or on any other exception, the
            // loop ends and RunWorkerCompleted gets the error.
            while (!ReceiveWorker.CancellationPending)
            {
                try
                {
                    _bitmapBuffer.ReceiveBitmapData();
                    if (NewImageReady != null)
                        NewImageReady();
                }
                catch (IOException)
                {
                    // While the connection still reports connected the IOException is dropped and
                    // the next frame is tried.
                    if (!_remoteDisplayConnection.IsConnected)
                        throw;
                }
            }
            // Marks the run as cancelled so RunWorkerCompleted sees Cancelled set when the loop
            // leaves normally.
            e.Cancel = true;
        }

        private void OnMissedFrames(uint nrOfMissedFrames)
        {
        }

    }

    class RemoteDisplayConnection
    {

        static RemoteDisplayConnection _instance;
        /// <summary>
        /// Static, and replaced with a new LAN transport on every Connect.
        /// </summary>
        static IDataTransport _dataTransport;

        public bool IsConnected { get; private set; }
        public string InstrumentType { get; private set; }

        #region constructor

        private RemoteDisplayConnection()
        {
        }

        public static RemoteDisplayConnection Get()
        {
            if (_instance == null)
                _instance = new RemoteDisplayConnection();

            return _instance;
        }
        #endregion

        public bool Connect(System.Net.IPAddress address )
        {
            // An existing session is closed first so the old transport is not left open when it is
            // replaced.
            if (IsConnected)
                Disconnect();

            _dataTransport = new DataTransportLAN();
            IsConnected = _dataTransport.Connect(CommProtocol.RemoteDisplay);

            return IsConnected;
        }

        public void Disconnect()
        {
            if (IsConnected && _dataTransport != null)
                _dataTransport.Disconnect();
            // Disconnect clears state even when nothing was connected, so calling it twice is
            // harmless.
            InstrumentType = string.Empty;
            IsConnected = false;
        }


        public void TransmitKey(int KeyID)
        {
            // The key ID is cut to 16 bits and sent low byte first after two fixed bytes; for
            // KeyID 300 the bytes are 0, 128, 44, 1, and -1 wraps to 65535, giving 255, 255.
            ushort usKeyID = (ushort)KeyID;
            _dataTransport.Write(new byte[] {
                                                    0,
                                                    128,
                                                    (byte)usKeyID,
                                                    (byte)(usKeyID / 256)
                                                    }, 4);
        }



        #region data transfer
        //--------------------------------------------------------------

        public System.Net.Sockets.NetworkStream Stream
        {
            get
            {
                // Returns null instead of throwing when there is no connection.
                if (IsConnected)
                    return _dataTransport.GetStream();
                else
                    return null;
            }
        }

        private void EnsureConnected()
        { // Throws an exception when not connected so write() and read() will be safe.
            if (!this.IsConnected)
                throw new System.Exception("Can not communicate with instrument when not connected.");
        }
        #endregion
    }
}
