/*
 * Checks that the type and mode named in a dataset's first line, "DATASET <type> <mode>", are read
 * the same from a file path and from bytes in memory. Bytes without that line, or with the mode
 * missing, are rejected with InvalidDataException.
 */
using System.IO;
using System.Text;
using InstrumentView.Helpers;
using Xunit;

namespace InstrumentView.Tests
{
    public class FileInspectorTests
    {
        [Fact]
        public void ReadsInstrumentTypeAndModeFromTheDatasetHeader()
        {
            // The bytes after the newline are not text, so only the header line settles type and
            // mode.
            var data = Encoding.ASCII.GetBytes("DATASET FSH4 SpectrumAnalyzer\n\u0001\u0002content");
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, data);
                Assert.Equal("FSH4", FileInspector.GetDatasetInstrumentType(file));
                Assert.Equal("SpectrumAnalyzer", FileInspector.GetDatasetInstrumentMode(file));
                Assert.Equal("FSH4", FileInspector.GetDatasetInstrumentType(data));
                Assert.Equal("SpectrumAnalyzer", FileInspector.GetDatasetInstrumentMode(data));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DataWithoutTheHeaderIsReportedAsNoDataset()
        {
            var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 };
            Assert.Throws<InvalidDataException>(() => FileTypeHelper.GetDatasetFromMemory(png));
            // A header that names a type but no mode fails only when the mode is asked for.
            Assert.Throws<InvalidDataException>(() => FileInspector.GetDatasetInstrumentMode(Encoding.ASCII.GetBytes("DATASET FSH4\n")));
        }
    }
}
