/*
 * Carries instrument traffic over TCP to the instrument's IP address, on the port given by the
 * protocol value. One static lock, shared by every instance, guards each read and write.
 * LockTransport and ReleaseTransport let a caller hold that lock across a whole exchange.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace InstrumentView.Model
{
    class DataTransportLAN : IDataTransport
    {
        private NetworkStream _stream = null;
        private static object LockObject = new object();

        public bool Connect(CommProtocol protocol)
        {
            try
            {
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                socket.ReceiveTimeout = 4000;
                socket.SendTimeout = 4000;

                // Waits at most 3 s to connect, and a timeout or failure closes the socket and
                // returns false. After connecting, reads and writes time out after 4 s.
                IAsyncResult result = socket.BeginConnect(InstrumentConnection.Get().GetIPAddress, (int)protocol, null, null);
                bool success = result.AsyncWaitHandle.WaitOne(3000, true);

                if(!success || !socket.Connected) 
                {
                    socket.Close();
                    return false;
                }

                // The stream owns the socket, so closing it in Disconnect also closes the socket.
                _stream = new NetworkStream(socket, true);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public void Disconnect()
        {
            if (_stream != null)
                _stream.Close();
            _stream = null;
        }

        public void Write(byte data)
        {
            lock (LockObject)
            {
                _stream.WriteByte(data);
            }
        }

        public void Write(byte[] data, int size)
        {
            lock (LockObject)
            {
                _stream.Write(data, 0, size);
                _stream.Flush();
            }
        }
         
        public byte ReadByte()
        {
            lock (LockObject)
            {
                int value = _stream.ReadByte();
                if (value < 0)
                    throw new System.IO.EndOfStreamException();
                return (byte)value;
            }
        }

        public int ReadBytes(byte[] data, int offset, int size)
        {
            lock (LockObject)
            {
                // Returns 0 instead of blocking when nothing has arrived. It reads at most size -
                // offset bytes, so size is an end position in data; for example, offset 10 and
                // size 50 read up to 40 bytes.
                if (_stream.DataAvailable)
                    return _stream.Read(data, offset, size - offset);
                else
                    return 0;
            }
        }

        public NetworkStream GetStream()
        {
            lock (LockObject)
            {
                return _stream;
            }
        }


        public void LockTransport()
        {
            Monitor.Enter(LockObject);
        }

        public void ReleaseTransport()
        {
            Monitor.Exit(LockObject);
        }
    }
}
