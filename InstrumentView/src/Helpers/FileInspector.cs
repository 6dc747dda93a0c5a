using System;
using System.IO;
using System.Text;

namespace InstrumentView.Helpers
{
    /// <summary>
    /// Reads the header that starts every persisted dataset, a file or a memory buffer: one ASCII
    /// line "DATASET &lt;instrumentType&gt; &lt;instrumentMode&gt;\n", e.g. "DATASET FSH4 SpectrumAnalyzer\n".
    /// Data without it is not a dataset and gets an InvalidDataException.
    /// </summary>
    public static class FileInspector
    {
        private const string Magic = "DATASET";
        /// <summary>
        /// The header line is short; a longer first line means the data is not a dataset.
        /// </summary>
        private const int MaxHeaderLength = 256;

        public static string GetDatasetInstrumentType(string filename)
        {
            return ReadHeader(filename)[1];
        }

        public static string GetDatasetInstrumentType(byte[] data)
        {
            return ParseHeader(data, data.Length)[1];
        }

        public static string GetDatasetInstrumentMode(string filename)
        {
            return ReadHeader(filename)[2];
        }

        public static string GetDatasetInstrumentMode(byte[] data)
        {
            return ParseHeader(data, data.Length)[2];
        }

        private static string[] ReadHeader(string filename)
        {
            var buffer = new byte[MaxHeaderLength];
            int length = 0;
            using (var stream = File.OpenRead(filename))
            {
                int read;
                while (length < buffer.Length && (read = stream.Read(buffer, length, buffer.Length - length)) > 0)
                    length += read;
            }
            return ParseHeader(buffer, length);
        }

        private static string[] ParseHeader(byte[] data, int length)
        {
            int end = Array.IndexOf(data, (byte)'\n', 0, Math.Min(length, MaxHeaderLength));
            string[] words = end < 0 ? null : Encoding.ASCII.GetString(data, 0, end).Split(' ');
            if (words == null || words.Length != 3 || words[0] != Magic || words[1].Length == 0 || words[2].Length == 0)
                throw new InvalidDataException("The data is not a dataset: it does not start with the line \"" + Magic + " <instrument type> <instrument mode>\".");
            return words;
        }
    }
}
