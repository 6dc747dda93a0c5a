/*
 * Carries instrument traffic over USB through visa32 VISA calls, whose status codes are turned
 * into exceptions. Connect opens a resource manager and an exclusive session to the device that
 * InstrumentConnection names, using a resource string built from its VID, PID and serial number.
 * Reads and writes use that session, and Disconnect closes both. A static lock, shared by every
 * instance, guards I/O, and FindDevices lists attached instruments without needing an instance.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using VelreFen;

namespace InstrumentView.Model
{
    class DataTransportUSB : IDataTransport
    {
        /// <summary>
        /// Milliseconds passed to viOpen as its open timeout.
        /// </summary>
        private readonly int _visaTimeout = 2000;

        private int _resourceManagerSession;
        private int _visaSession;
        /// <summary>
        /// Status of the most recent VISA call; each call overwrites it.
        /// </summary>
        private int _visaStatus;

        private static object LockObject = new object();

        private int OpenDefaultRM()
        {
            int status = 0;
            status = visa32.viOpenDefaultRM(out _resourceManagerSession);
            _visaStatus = status;

            if (_visaStatus != visa32.VI_SUCCESS)
            {
                throw new Exception("viOpenDefaultRM() failed. VisaStatus = " + new VisaErrorCode(status));
            }
            return status;
        }

        private void FindResource(UsbDevice device, CommProtocol protocol)
        {
            int status = OpenDefaultRM();

            StringBuilder findDesc = new StringBuilder(1000);
            int returnCount = 0;
            int findList = 0;

            status = visa32.viFindRsrc(_resourceManagerSession, "USB0::0x" + device.VID + "::0x" + device.PID + "::" + device.SN + "::INSTR", out findList, out returnCount, findDesc);
            
            _visaStatus = status;

            // VI_WARN_CONFIG_NLOADED is a warning, so it counts as success here, as in Connect.
            // The found list and count are not kept.
            if (_visaStatus != visa32.VI_SUCCESS && _visaStatus != visa32.VI_WARN_CONFIG_NLOADED)
            {
                throw new Exception("viOpen() failed. VisaStatus = " + new VisaErrorCode(status));
            }
        }

        /// <summary>
        /// The USB instruments VISA finds, from resource names "USB0::0xVID::0xPID::SN::INSTR";
        /// throws with VISA's status when it finds none or fails.
        /// </summary>
        public static List<UsbDevice> FindDevices()
        {
            int resourceManager, findList, count;
            StringBuilder desc = new StringBuilder(1000);
            int status = visa32.viOpenDefaultRM(out resourceManager);
            if (status != visa32.VI_SUCCESS)
                throw new Exception("viOpenDefaultRM() failed. VisaStatus = " + new VisaErrorCode(status));
            try
            {
                status = visa32.viFindRsrc(resourceManager, "USB?*INSTR", out findList, out count, desc);
                if (status != visa32.VI_SUCCESS)
                    throw new Exception("viFindRsrc() failed. VisaStatus = " + new VisaErrorCode(status));
                List<UsbDevice> devices = new List<UsbDevice>();
                for (int i = 0; i < count; i++)
                {
                    // viFindRsrc already put the first name in desc, and each later name needs
                    // viFindNext. The 0x prefix is dropped from VID and PID, so
                    // "USB0::0x1234::0x5678::SN1::INSTR" gives 1234, 5678 and SN1.
                    if (i > 0)
                        visa32.viFindNext(findList, desc);
                    string[] parts = desc.ToString().Split(new[] { "::" }, StringSplitOptions.None);
                    devices.Add(new UsbDevice(desc.ToString(), parts[1].Substring(2), parts[2].Substring(2), parts[3]));
                }
                return devices;
            }
            finally
            {
                visa32.viClose(resourceManager);
            }
        }

        public bool Connect(CommProtocol Protocol)
        {
            try
            {
                // Create resource session
                int status = OpenDefaultRM();

                // Connect using instrument connection variables
                UsbDevice Device = InstrumentConnection.Get().GetUsbDevice;
                // The exclusive lock keeps other VISA sessions off the instrument while this
                // session is open.
                int connMode = visa32.VI_EXCLUSIVE_LOCK;

                string dev = "USB0::0x" + Device.VID + "::0x" + Device.PID + "::" + Device.SN + "::INSTR";

                status = visa32.viOpen(_resourceManagerSession, dev, connMode, _visaTimeout, out _visaSession);
                _visaStatus = status;

                if (_visaStatus != visa32.VI_SUCCESS && _visaStatus != visa32.VI_WARN_CONFIG_NLOADED)
                {
                    throw new Exception("viOpen() failed. VisaStatus = " + new VisaErrorCode(status));
                }

                return true;
            }
            catch
            {
                // Any failure, including a device that cannot be found, becomes false and its
                // error text is dropped.
                return false;
            }
        }

        public void Disconnect()
        {
            int status = 0;
            status = visa32.viClose(_visaSession);
            _visaStatus = status;

            // The resource manager is still closed when closing the session fails, and only then
            // is the error thrown.
            if (status != visa32.VI_SUCCESS)
            {
                visa32.viClose(_resourceManagerSession);
                throw new Exception("viClose(VisaSession) failed, VisaStatus = " + new VisaErrorCode(status));
            }

            status = visa32.viClose(_resourceManagerSession);
            _visaStatus = status;

            if (_visaStatus != visa32.VI_SUCCESS)
            {
                throw new Exception("viClose(RessourceManagerSession) failed. VisaStatus = " + new VisaErrorCode(status));
            }
        }


        public void Write(byte data)
        {
            lock (LockObject)
            {
                byte[] dataField = new byte[1];
                dataField[0] = data;

                // The lock is re-entrant, so the nested Write takes it again on the same thread.
                Write(dataField, 1);
            }
        }

        public void Write(byte[] data, int size)
        {
            lock (LockObject)
            {
                int status = 0;
                int bytesWritten = 0;

                status = visa32.viWrite(_visaSession, data, size, out bytesWritten);
                _visaStatus = status;

                if (status != visa32.VI_SUCCESS)
                    throw new Exception("viWrite() failed. VisaStatus = " + new VisaErrorCode(status));

                // A short write counts as an error even when VISA reports success.
                if (bytesWritten != size)
                {
                    throw new Exception("Error writing data");
                }
            }
        }

        public byte ReadByte()
        {
            lock (LockObject)
            {
                byte[] dataField = new byte[1];

                if (ReadBytes(dataField, 0, 1) != 1)
                    throw new Exception("Byte read error: viRead() failed.");

                return dataField[0];
            }
        }

        public int ReadBytes(byte[] data, int offset, int size)
        {
            lock (LockObject)
            {
                int status = 0;
                int numBytesRead = 0;

                // viRead fills a buffer from index 0, so a nonzero offset reads into a temporary
                // buffer and copies numBytesRead bytes to data at offset. Here size is a byte
                // count.
                byte[] buffer = offset == 0 ? data : new byte[size];

                status = visa32.viRead(_visaSession, buffer, size, out numBytesRead);
                _visaStatus = status;

                // A read that ends on the termination character or on the size limit still counts
                // as successful.
                if (status != visa32.VI_SUCCESS && status != visa32.VI_SUCCESS_TERM_CHAR && status != visa32.VI_SUCCESS_MAX_CNT)
                    throw new Exception("viRead() failed. VisaStatus = " + new VisaErrorCode(status));

                if (buffer != data)
                    Array.Copy(buffer, 0, data, offset, numBytesRead);

                return numBytesRead;
            }
        }

        /// <summary>
        /// USB has no socket stream, so callers must use the read and write methods.
        /// </summary>
        public NetworkStream GetStream()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Holding the lock across several calls keeps other threads from interleaving commands.
        /// Each call needs a matching ReleaseTransport on the same thread.
        /// </summary>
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
