/*
 * Double-buffers screen frames read from the remote display connection, so one thread can decode
 * while others copy out the latest complete frame. Initialize must run first: it reads the header
 * and allocates two frame slots of that size. ReceiveBitmapData decodes the next frame into the
 * write slot, using the last decoded slot as the base for partial updates, then swaps the slots
 * under m_Mutex. Readers hold m_Mutex while copying the read slot. When the receiver cannot get
 * m_Mutex within 50 ms, the frame stays unswapped, and WriteToBitmap swaps it in later.
 */
using System.IO;
using System.Threading;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;

namespace InstrumentView.Model
{
    internal class BitmapBuffer
    {
        public BitmapBuffer(OnMissedFramesDelegate onMissedFrames)
        {
            m_OnMissedFrames = onMissedFrames;
            m_Connection = null;
            m_BitmapData = new BitmapData[2];
            // -1 means no frame has been swapped in yet. Until the first swap, the read methods
            // have no frame to read.
            m_ReadIndex = -1;
            m_WriteIndex = 0;

            m_BitmapHeader = new BitmapHeader();
            m_Mutex = new Mutex();
            m_SkippedMutex = new Mutex();
            m_FramessSkipped = 0;
            // -1 means nothing has been decoded yet, so the first frame is decoded with a null
            // base.
            m_LastWrittenIndex = -1;
        }

        public void Initialize()
        {
            RemoteDisplayConnection connection = RemoteDisplayConnection.Get();
            m_Connection = connection;

            m_BitmapHeader.ReadFrom(connection.Stream);
            // With an invalid header both slots stay null, and every later ReceiveBitmapData call
            // throws InvalidOperationException.
            if (m_BitmapHeader.IsDataValid())
            {
                m_BitmapData[0] = new BitmapData(m_BitmapHeader);
                m_BitmapData[1] = new BitmapData(m_BitmapHeader);
            }
            else
            {
                Helpers.Log.Warn(GetType(), "Receive queue failed to initialize.");
            }
        }

        /// <summary>
        /// Counts frames decoded but not swapped in; it grows on each missed swap and returns to
        /// zero only when WriteToBitmap performs the deferred swap.
        /// </summary>
        public uint NumberOfSkippedFramess { get { return FramessSkipped; } }

        public void GenerateBitmap(out System.Drawing.Bitmap bitmap)
        {
            if (m_ReadIndex == -1)
            {
                Helpers.Log.Warn(GetType(), "No screens received yet.");
                bitmap = null;
                return;
            }

            // Holding m_Mutex blocks SwapBuffer, so m_ReadIndex and the slot it names stay fixed
            // while the new bitmap is built.
            m_Mutex.WaitOne();
            try
            {
                bitmap = m_BitmapData[m_ReadIndex].GenerateBitmap();
            }
            finally
            {
                m_Mutex.ReleaseMutex();
            }
        }

        public void GenerateBitmap(out System.Windows.Media.Imaging.WriteableBitmap bitmap)
        {
            if (m_ReadIndex == -1)
            {
                Helpers.Log.Warn(GetType(), "No screens received yet.");
                bitmap = null;
                return;
            }

            m_Mutex.WaitOne();
            try
            {
                bitmap = m_BitmapData[m_ReadIndex].GenerateWriteableBitmap();
            }
            finally
            {
                m_Mutex.ReleaseMutex();
            }
        }

        public void WriteToBitmap(System.Drawing.Bitmap bitmap)
        {
            // The method continues past the warning, because the deferred swap below can still
            // make the first frame readable.
            if (m_ReadIndex == -1)
            {
                Helpers.Log.Warn(GetType(), "No screens received yet.");
            }

            m_Mutex.WaitOne();
            try
            {
                m_SkippedMutex.WaitOne();
                try
                {
                    // A positive count means the newest decoded frame sits unswapped in the write
                    // slot, and m_Writing prevents swapping in a slot the receiver is still
                    // filling. The FramessSkipped property takes m_SkippedMutex again, which a
                    // Mutex allows for the thread that already owns it.
                    if (FramessSkipped > 0 && !m_Writing)
                    {
                        SwapBuffer();
                        FramessSkipped = 0;
                    }
                }
                finally
                {
                    m_SkippedMutex.ReleaseMutex();
                }
                if (m_ReadIndex != -1)
                {
                    m_BitmapData[m_ReadIndex].WriteTo(bitmap);
                }
            }
            finally
            {
                m_Mutex.ReleaseMutex();
            }
        }

        public void WriteToBitmap(System.Windows.Media.Imaging.WriteableBitmap bitmap)
        {
            if (m_ReadIndex == -1)
            {
                Helpers.Log.Warn(GetType(), "No screens received yet.");
            }

            m_Mutex.WaitOne();
            try
            {
                m_SkippedMutex.WaitOne();
                try
                {
                    if (FramessSkipped > 0 && !m_Writing)
                    {
                        SwapBuffer();
                        FramessSkipped = 0;
                    }
                }
                finally
                {
                    m_SkippedMutex.ReleaseMutex();
                }
                if (m_ReadIndex != -1)
                {
                    m_BitmapData[m_ReadIndex].WriteTo(bitmap);
                }
            }
            finally
            {
                m_Mutex.ReleaseMutex();
            }
        }

        public void ReceiveBitmapData()
        {
            try
            {
                if (m_Connection == null || m_Connection.Stream == null || m_BitmapData[m_WriteIndex] == null)
                {
                    Helpers.Log.Warn(GetType(), "Bitmap buffer not initialized.");
                    throw new System.InvalidOperationException("Bitmap buffer not initialized.");
                }
                // The base is captured before decoding. After a missed swap, m_LastWrittenIndex
                // equals m_WriteIndex, so the slot serves as its own base and partial updates
                // accumulate in place.
                BitmapData last = (m_LastWrittenIndex == -1) ? null : m_BitmapData[m_LastWrittenIndex];
                m_SkippedMutex.WaitOne();
                // Set under m_SkippedMutex because WriteToBitmap checks it under the same mutex;
                // this keeps the slot from being swapped in while ReadFrom fills it.
                m_Writing = true;
                m_SkippedMutex.ReleaseMutex();
                try
                {
                    m_BitmapData[m_WriteIndex].ReadFrom(m_Connection.Stream, last);
                }
                finally
                {
                    m_SkippedMutex.WaitOne();
                    m_Writing = false;
                    m_SkippedMutex.ReleaseMutex();
                }
                m_LastWrittenIndex = m_WriteIndex;
                // A successful read resets the count, so only consecutive IOExceptions lead to a
                // disconnect.
                _errorCount = 0;

                // Waiting at most 50 ms keeps the receiver from stalling behind a reader; on
                // timeout the write index is left unchanged.
                bool success = m_Mutex.WaitOne(50, false);
                if (success)
                {
                    try
                    {
                        SwapBuffer();
                    }
                    finally
                    {
                        m_Mutex.ReleaseMutex();
                    }
                }
                else
                {
                    FramessSkipped++;
                    m_OnMissedFrames(FramessSkipped);
                }

            }
            catch (IOException)
            {
                _errorCount++;
                // The third consecutive IOException disconnects. Every IOException is rethrown,
                // and other exception types leave the count untouched.
                if (_errorCount > 2)
                {
                    m_Connection.Disconnect();
                }
                throw;
            }
        }

        private uint FramessSkipped
        {
            get
            {
                m_SkippedMutex.WaitOne();
                uint retVal = m_FramessSkipped;
                m_SkippedMutex.ReleaseMutex();
                return retVal;
            }
            set
            {
                m_SkippedMutex.WaitOne();
                m_FramessSkipped = value;
                m_SkippedMutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Every caller holds m_Mutex. Trace: starting at write 0, the first swap gives read 0 and
        /// write 1, and the next gives read 1 and write 0, so the slots alternate.
        /// </summary>
        private void SwapBuffer()
        {
            m_ReadIndex = m_WriteIndex;
            m_WriteIndex = (m_WriteIndex + 1) % 2;
        }

        int _errorCount;
        private RemoteDisplayConnection m_Connection;
        private BitmapData[] m_BitmapData;
        private BitmapHeader m_BitmapHeader;
        /// <summary>
        /// Guards the swap of the read and write indices and the readers' copy from the read slot.
        /// </summary>
        private Mutex m_Mutex;
        private int m_ReadIndex;
        private int m_WriteIndex;
        private int m_LastWrittenIndex;
        /// <summary>
        /// Guards the skip count and m_Writing, which the receiver and readers both touch.
        /// </summary>
        private Mutex m_SkippedMutex;
        private uint m_FramessSkipped;
        private bool m_Writing;
        private OnMissedFramesDelegate m_OnMissedFrames;
    }
}
