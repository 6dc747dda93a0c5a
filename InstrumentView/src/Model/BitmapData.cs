/*
 * Holds one screen frame as 16-bit RGB565 pixel words and decodes run-length-encoded updates into
 * it. ReadFrom reads an object type, then either rebuilds the whole frame or first copies a base
 * frame and overwrites single rows or word ranges. Each block passes through m_ReadBuffer, and
 * DecompressDataBlock expands its count-value word pairs into m_BitmapBuffer at a word offset. The
 * output methods copy m_BitmapBuffer unchanged into a System.Drawing bitmap or a WPF
 * WriteableBitmap, with rows taken as width times two bytes apart.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace InstrumentView.Model
{
    internal class BitmapData
    {
        public BitmapData(BitmapHeader bitmapHeader)
        {
            m_Width = bitmapHeader.Width;
            m_Height = bitmapHeader.Height;
            m_ScreenDepth = bitmapHeader.ScreenDepth;
            // The read buffer allows 4 bytes per pixel, while the frame buffer holds ScreenDepth /
            // 8 bytes per pixel. At 800 × 480 and depth 16 that is 1,536,000 and 768,000 bytes.
            // Integer division makes a depth below 8 give an empty frame buffer.
            uint numPixels = m_Width * m_Height;
            m_WorstCaseReadBufferSize = numPixels * 4;
            m_ReadBuffer = new byte[m_WorstCaseReadBufferSize];
            m_BitmapBuffer = new byte[numPixels * (m_ScreenDepth / 8)];
        }

        public uint Width { get { return m_Width; } }
        public uint Height { get { return m_Height; } }
        public uint ScreenDepth { get { return m_ScreenDepth; } }
        public System.Drawing.Imaging.PixelFormat PixelFormat { get { return m_PixelFormat; } }

        public void ReadFrom(Stream inStream, BitmapData original)
        {
            // Leaving the reader undisposed keeps the connection stream open; disposing a
            // BinaryReader closes its stream.
            BinaryReader reader = new BinaryReader(inStream);
            ObjectType type = (ObjectType)reader.ReadUInt32();
            switch (type)
            {
                case ObjectType.Rect:
                    ReadFullScreenUpdate(reader);
                    break;
                // Row and multi-word updates change only part of the frame, so the base frame is
                // copied first and the updates land on top of it.
                case ObjectType.RowUpdate:
                    CopyFrom(original);
                    ReadRowUpdates(reader);
                    break;
                case ObjectType.MultiWord:
                    CopyFrom(original);
                    ReadMultiWordUpdates(reader);
                    break;
                // Palette (value 1) and unknown values are only logged, and the frame keeps its
                // previous contents.
                default:
                    Helpers.Log.Warn(GetType(), "Unsupported object type received.");
                    break;
            }
        }

        public bool IsCompatibleWith(BitmapData bitmapData)
        {
            return
                Width == bitmapData.Width &&
                Height == bitmapData.Height &&
                ScreenDepth == bitmapData.ScreenDepth &&
                PixelFormat == bitmapData.PixelFormat;
        }

        public void CopyFrom(BitmapData bitmapData)
        {
            // An incompatible base is only logged, which leaves this frame's old pixels under the
            // update. PixelFormat is a constant, so only size and depth can differ.
            if (IsCompatibleWith(bitmapData))
            {
                bitmapData.m_BitmapBuffer.CopyTo(m_BitmapBuffer, 0);
            }
            else
            {
                Helpers.Log.Warn(GetType(), "Incompatible bitmap data.");
            }
        }

        /// <summary>
        /// Writes the raw pixel bytes with no header or dimensions.
        /// </summary>
        public void WriteTo(Stream outStream)
        {
            BinaryWriter writer = new BinaryWriter(outStream);
            writer.Write(m_BitmapBuffer);
        }

        public void WriteTo(Bitmap bitmap)
        {
            CopyBitmapBufferToBitmap(bitmap);
        }

        public void WriteTo(System.Windows.Media.Imaging.WriteableBitmap bitmap)
        {
            CopyBitmapBufferToBitmap(bitmap);
        }

        public Bitmap GenerateBitmap()
        {
            Bitmap bitmap = null;

            if (m_Width <= int.MaxValue && m_Height <= int.MaxValue)
            {
                bitmap = new Bitmap((int)m_Width, (int)m_Height, m_PixelFormat);
                CopyBitmapBufferToBitmap(bitmap);
            }
            else
            {
                Helpers.Log.Warn(GetType(), "Bitmap dimensions out of range.");
            }
            // A null result means a dimension exceeded the int range.
            return bitmap;
        }

        public System.Windows.Media.Imaging.WriteableBitmap GenerateWriteableBitmap()
        {
            System.Windows.Media.Imaging.WriteableBitmap retVal = new System.Windows.Media.Imaging.WriteableBitmap(
                (int)m_Width, (int)m_Height, 96.0, 96.0, 
                System.Windows.Media.PixelFormats.Bgr565, 
                null);
            // The stride is two bytes per pixel times the width, for example 1,600 bytes for 800
            // pixels.
            retVal.WritePixels(new System.Windows.Int32Rect(0, 0, (int)m_Width, (int)m_Height), m_BitmapBuffer, m_WordSize * (int)m_Width, 0, 0);
            return retVal;
        }

        void ReadFullScreenUpdate(BinaryReader reader)
        {
            if (reader.BaseStream.CanRead)
            {
                // A full update is a word count, 16 bytes the reader skips, and then the encoded
                // words, which are decoded from the first pixel.
                uint nrOfWords = reader.ReadUInt32();
                reader.ReadBytes(16);
                ReadDataBlock(reader, nrOfWords);
                DecompressDataBlock(nrOfWords, 0);
            }
        }

        void ReadRowUpdates(BinaryReader reader)
        {
            if (reader.BaseStream.CanRead)
            {
                for (ushort line = reader.ReadUInt16(); line != m_EndMarker; line = reader.ReadUInt16())
                {
                    ushort nrOfWords = reader.ReadUInt16();
                    ReadDataBlock(reader, nrOfWords);
                    DecompressDataBlock(nrOfWords, line * m_Width);
                }
            }
        }

        void ReadMultiWordUpdates(BinaryReader reader)
        {
            if (reader.BaseStream.CanRead)
            {
                for (ushort line = reader.ReadUInt16(); line != m_EndMarker; line = reader.ReadUInt16())
                {
                    ushort wordIndex = reader.ReadUInt16();
                    ushort nrOfWords = reader.ReadUInt16();
                    ReadDataBlock(reader, nrOfWords);
                    DecompressDataBlock(nrOfWords, line * m_Width + wordIndex);
                }
            }
        }

        void ReadDataBlock(BinaryReader reader, uint nrOfWords)
        {
            if (reader.BaseStream.CanRead)
            {
                // Two bytes per word. The size warning is only logged, and the read still happens.
                uint numBytes = nrOfWords * m_WordSize;
                if (numBytes > m_WorstCaseReadBufferSize)
                {
                    Helpers.Log.Warn(GetType(), "BitmapData read buffer too small.");
                }

                if (numBytes <= Int32.MaxValue)
                {
                    // ReadBytes can return fewer bytes at the end of the stream, and m_ReadBuffer
                    // takes the returned array, so decoding uses its real length.
                    m_ReadBuffer = reader.ReadBytes((int)numBytes);
                }
                else
                {
                    Helpers.Log.Warn(GetType(), "Size too large.");
                }
            }
        }

        void DecompressDataBlock(uint nrOfWords, uint wordOffset)
        {
            // decompress run length encoded data
            int readIndex = 0;
            if (wordOffset > Int32.MaxValue)
            {
                Helpers.Log.Warn(GetType(), "Offset too large.");
                return;
            }
            int writeIndex = (int)wordOffset;
            int availableWords = m_ReadBuffer.Length / m_WordSize;
            int bufferWords = m_BitmapBuffer.Length / m_WordSize;
            // nrOfWords counts both words of every pair, so the 4 words 3, 0xF800, 2, 0x001F write
            // three pixels of 0xF800 and then two of 0x001F. The second condition requires both
            // words of a pair to be present, so an odd trailing word is skipped.
            while (readIndex < nrOfWords && readIndex + 1 < availableWords)
            {
                ushort number = BitConverter.ToUInt16(m_ReadBuffer, readIndex++ * m_WordSize);
                ushort uValue = BitConverter.ToUInt16(m_ReadBuffer, readIndex++ * m_WordSize);
                // GetBytes reverses ToUInt16 with the same byte order, so pixel bytes reach the
                // frame buffer as received.
                byte[] valueBytes = BitConverter.GetBytes(uValue);
                for (uint i = 0; i < number; ++i)
                {
                    // Writing stops at the first pixel outside the frame buffer, and the rest of
                    // the block is dropped.
                    if (writeIndex < 0 || writeIndex >= bufferWords)
                    {
                        Helpers.Log.Warn(GetType(), "Update exceeds bitmap buffer.");
                        return;
                    }
                    valueBytes.CopyTo(m_BitmapBuffer, writeIndex++ * m_WordSize);
                }
            }
        }

        void CopyBitmapBufferToBitmap(Bitmap bitmap)
        {
            // Locking the bitmap serializes this copy with other code that locks the same
            // instance.
            lock (bitmap)
            {
                Size size = bitmap.Size;
                // Size and format mismatches are only logged; LockBits still uses this frame's
                // width, height and format.
                if (size.Height != m_Height)
                {
                    Helpers.Log.Warn(GetType(), "Incorrect bitmap height.");
                }
                if (bitmap.Size.Width != m_Width)
                {
                    Helpers.Log.Warn(GetType(), "Incorrect bitmap width.");
                }
                if (bitmap.PixelFormat != m_PixelFormat)
                {
                    Helpers.Log.Warn(GetType(), "Incorrect bitmap pixelformat.");
                }
                System.Drawing.Imaging.BitmapData image =
                    bitmap.LockBits(new System.Drawing.Rectangle(0, 0, (int)m_Width, (int)m_Height),
                                    ImageLockMode.ReadWrite, m_PixelFormat);
                try
                {
                    // Stride is negative for bottom-up bitmaps, hence Math.Abs. The copy is capped
                    // at the smaller of the frame buffer and the locked region; at 800 × 480 both
                    // are 1,600 × 480 = 768,000 bytes.
                    int length = Math.Min(m_BitmapBuffer.Length, Math.Abs(image.Stride) * image.Height);
                    Marshal.Copy(m_BitmapBuffer, 0, image.Scan0, length);
                }
                finally
                {
                    bitmap.UnlockBits(image);
                }
            }
        }

        void CopyBitmapBufferToBitmap(System.Windows.Media.Imaging.WriteableBitmap bitmap)
        {
            // WritePixels must run on the thread that owns the WriteableBitmap.
            bitmap.WritePixels(new System.Windows.Int32Rect(0, 0, (int)m_Width, (int)m_Height), m_BitmapBuffer, m_WordSize * (int)m_Width, 0, 0);
        }

		/// <summary>
		/// One pixel word is two bytes, matching the 16-bit formats used on output.
		/// </summary>
		const ushort m_WordSize = 2;
		enum ObjectType
		{
			Rect,
			Palette,
			RowUpdate,
			MultiWord
		};
        const ushort m_EndMarker = 0xffff;
        const System.Drawing.Imaging.PixelFormat m_PixelFormat = System.Drawing.Imaging.PixelFormat.Format16bppRgb565;
        uint m_Width;
        uint m_Height;
        uint m_ScreenDepth;
        byte[] m_ReadBuffer;
        uint m_WorstCaseReadBufferSize;
		byte[] m_BitmapBuffer;
	};
}
