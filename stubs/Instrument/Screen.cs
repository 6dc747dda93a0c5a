// Stands in for the handheld instrument's screen (not on this machine), served on the remote
// display port once SYST:REM:DISP has switched it on. A client first gets the 304-byte header
// (size, magic, width, height, depth, version, then platform, OEM and host names) and a full
// screen; then, five times a second, a row update as the sweep line moves down. Keys the client
// sends (0, 128, key code as a little-endian 16-bit word) colour the status bar at the top, and
// the screen is sent whole again. Pixels are 16-bit RGB565 words, run-length coded as pairs of
// words (count, value). All numbers are little-endian.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace InstrumentStandIn
{
    public class Screen : IDisposable
    {
        public const int Width = 320, Height = 240, Depth = 16, StatusBarHeight = 12;
        const uint HeaderSize = 304, Magic = 1785556229;
        const uint Rect = 0, RowUpdate = 2;
        const ushort Background = 0x0004, Grid = 0x4208, SweepLine = 0xFFE0;

        private readonly TcpListener _listener;

        public volatile bool Enabled;

        public Screen(IPAddress address, int port)
        {
            _listener = new TcpListener(address, port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        /// <summary>
        /// The screen after the given number of sweep steps, with the status bar in the colour of
        /// the last key pressed (0 for none).
        /// </summary>
        public static ushort[] Render(int step, ushort key)
        {
            var pixels = new ushort[Width * Height];
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                    pixels[y * Width + x] = y < StatusBarHeight ? key
                        : y == SweepRow(step) ? SweepLine
                        : x % 32 == 0 || y % 32 == 0 ? Grid : Background;
            return pixels;
        }

        public static int SweepRow(int step)
        {
            return StatusBarHeight + step % (Height - StatusBarHeight);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var client = _listener.AcceptTcpClient();
                    // The switch comes over the SCPI port and may still be on its way.
                    for (int wait = 0; wait < 20 && !Enabled; wait++)
                        Thread.Sleep(50);
                    if (Enabled)
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    else
                        client.Close();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var writer = new BinaryWriter(stream);
                int step = 0;
                ushort key = 0;
                try
                {
                    WriteHeader(writer);
                    WriteFull(writer, Render(step, key));
                    while (Enabled)
                    {
                        Thread.Sleep(200);
                        bool keyPressed = false;
                        while (stream.DataAvailable)
                        {
                            var bytes = new byte[4];
                            for (int read = 0; read < 4; read += stream.Read(bytes, read, 4 - read)) { }
                            key = (ushort)(bytes[2] | bytes[3] << 8);
                            keyPressed = true;
                        }
                        step++;
                        var pixels = Render(step, key);
                        if (keyPressed)
                            WriteFull(writer, pixels);
                        else
                            WriteRows(writer, pixels, SweepRow(step - 1), SweepRow(step));
                    }
                }
                catch (IOException) { }
            }
        }

        private static void WriteHeader(BinaryWriter writer)
        {
            foreach (uint value in new uint[] { HeaderSize, Magic, Width, Height, Depth, 1, 0 })
                writer.Write(value);
            writer.Write(Text("Stand-in", 128));
            writer.Write(Text("Stand-in instrument", 128));
            writer.Write(Text(Dns.GetHostName(), 17));
            writer.Write(new byte[3]);
        }

        private static byte[] Text(string text, int length)
        {
            var bytes = new byte[length];
            Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, length - 1), bytes, 0);
            return bytes;
        }

        private static void WriteFull(BinaryWriter writer, ushort[] pixels)
        {
            var words = Encode(pixels, 0, pixels.Length);
            writer.Write(Rect);
            writer.Write((uint)words.Count);
            foreach (uint value in new uint[] { 0, 0, Width, Height })
                writer.Write(value);
            words.ForEach(writer.Write);
            writer.Flush();
        }

        private static void WriteRows(BinaryWriter writer, ushort[] pixels, params int[] rows)
        {
            writer.Write(RowUpdate);
            foreach (int row in rows)
            {
                var words = Encode(pixels, row * Width, Width);
                writer.Write((ushort)row);
                writer.Write((ushort)words.Count);
                words.ForEach(writer.Write);
            }
            writer.Write((ushort)0xFFFF);
            writer.Flush();
        }

        /// <summary>Run-length codes the pixels as (count, value) word pairs.</summary>
        private static List<ushort> Encode(ushort[] pixels, int start, int count)
        {
            var words = new List<ushort>();
            for (int i = start; i < start + count; )
            {
                int run = 1;
                while (i + run < start + count && run < ushort.MaxValue && pixels[i + run] == pixels[i])
                    run++;
                words.Add((ushort)run);
                words.Add(pixels[i]);
                i += run;
            }
            return words;
        }
    }
}
