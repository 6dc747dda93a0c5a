namespace InstrumentView.Model
{
    /// <summary>Which transport protocol to use</summary>
    public enum CommProtocol
    {
        /// <summary>
        /// These values are the network ports for command traffic and the remote display, so they
        /// must match what the instrument listens on.
        /// </summary>
        SCPI = 5555,
        RemoteDisplay = 6666
    }

    /// <summary>
    /// Callers on a background thread must call LockTransport first and ReleaseTransport
    /// afterwards, as the comment on LockTransport says.
    /// </summary>
    public interface IDataTransport
    {
        /// <summary>Connect using the default network and specified protocol</summary>
        bool Connect(CommProtocol protocol);

        /// <summary>Close the data transport</summary>
        void Disconnect();

        void Write(byte data);
        void Write(byte[] data, int size);
        byte ReadByte();
        /// <summary>
        /// Returns how many bytes were actually read, which may be fewer than size.
        /// </summary>
        int ReadBytes(byte[] data, int offset, int size);

        /// <summary>
        /// The transport interface may not support Streaming so can be null
        /// </summary>
        System.Net.Sockets.NetworkStream GetStream();

        /// <summary>Lock the transport before accessing it from a background thread</summary>
        void LockTransport();
        void ReleaseTransport();
    }
}
