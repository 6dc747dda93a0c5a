/*
 * Reads and validates the fixed header that opens a remote display connection; its width, height
 * and screen depth size every BitmapData buffer.
 */
using System.IO;

namespace InstrumentView.Model
{
    internal class BitmapHeader
    {
        public uint Width { get { return m_xscreen; } }
        public uint Height { get { return m_yscreen; } }
        public uint ScreenDepth { get { return m_screenDepth; } }

        public void ReadFrom(Stream inStream)
        {
            BinaryReader reader = new BinaryReader(inStream);
            if (reader.BaseStream.CanRead)
            {
                m_size = reader.ReadUInt32();
                m_magic = reader.ReadUInt32();
                m_xscreen = reader.ReadUInt32();
                m_yscreen = reader.ReadUInt32();
                m_screenDepth = reader.ReadUInt32();
                m_majorVersion = reader.ReadUInt32();
                m_minorVersion = reader.ReadUInt32();
                // ReadChars counts characters in the reader's default UTF-8 encoding. With
                // single-byte characters the header takes 28 + 128 + 128 + 17 + 3 = 304 bytes,
                // matching m_ExpectedSize.
                m_platformType = reader.ReadChars(128);
                m_oemInfo = reader.ReadChars(128);
                m_hostName = reader.ReadChars(17);
                reader.ReadBytes(3);

                if (!IsDataValid())
                {
                    Helpers.Log.Warn(GetType(), "Invalid data read.");
                }
            }
        }

        public bool IsDataValid()
        {
            // Products are computed in ulong so they cannot wrap, and they bound the buffers
            // BitmapData allocates; for example, 800 × 480 × 4 = 1,536,000. If nothing was read,
            // m_size is 0 and the check fails.
            return
                m_size == m_ExpectedSize &&
                m_magic == m_ExpectedMagicNumber &&
                (ulong)m_xscreen * m_yscreen * 4 <= int.MaxValue &&
                (ulong)m_xscreen * m_yscreen * (m_screenDepth / 8) <= int.MaxValue;
        }

		const uint m_ExpectedSize = 304;
		const uint m_ExpectedMagicNumber = 1785556229;
        uint m_size;
        uint m_magic;
        uint m_xscreen;
        uint m_yscreen;
        uint m_screenDepth;
        uint m_majorVersion;
        uint m_minorVersion;
        char[] m_platformType;
        char[] m_oemInfo;
        char[] m_hostName;
	};
}
