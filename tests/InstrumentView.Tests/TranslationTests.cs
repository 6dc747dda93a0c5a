/*
 * Builds an FSH4 analyser dataset from recorded bytes, adds a marker and runs each text the viewer
 * shows for it through TranslationHelpers: header, setup rows, marker rows and CSV. The joined
 * text must read as plain words, with no resource tokens left.
 */
using System.Linq;
using System.Text;
using InstrumentView.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using Xunit;
using static InstrumentView.Tests.Recording;

namespace InstrumentView.Tests
{
    /// <summary>The viewer's texts of a dataset: the plug-ins name their rows and enum values with
    /// tokens, which the viewer's resources turn into text.</summary>
    public class TranslationTests
    {
        [Fact]
        public void AnalyserHeaderSetupMarkerAndCsvTextsHoldNoResourceKeys()
        {
            // The sweep holds 711 zero levels between 1 and 2 GHz; the marker sits at 1.5 GHz, and
            // Single requires exactly one dataset back.
            byte[] data = Record("Sweep", Encoding.ASCII.GetBytes("DATASET FSH4 SpectrumAnalyzer\n"), 0u, 1e9, 2e9, new double[711]);
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Record("Marker", data, 0u, 1.5e9)).Single();
            iHeaderData header = ds.GetObject<iHeaderData>();
            // Setup and marker rows are read as iDataContainer arrays, so their names and values
            // go through the same Concatenate calls as the header rows.
            iDataContainer[] setup = ds.GetObject<iMeasurementSetupData>().Content;
            iDataContainer[] marker = ds.GetObject<iMarkerData>().Content;

            string text = string.Join("\n", new[] {
                TranslationHelpers.TranslateText(header.Header),
                string.Join("\n", header.Content.Select(c => TranslationHelpers.ConcatenateNameText(c, false) + TranslationHelpers.ConcatenateValueText(c, 2, false, false))),
                TranslationHelpers.ConcatenateNameText(setup, false), TranslationHelpers.ConcatenateValueText(setup, 2, false, false),
                TranslationHelpers.ConcatenateNameText(marker, true), TranslationHelpers.ConcatenateValueText(marker, 1, false, true, true),
                TranslationHelpers.CreateCSVText(new[] { ds.GetObject<iCSVData>() }) });

            // These three texts are known words from the header, setup and marker, so their
            // presence shows the translation ran.
            Assert.Contains("Ref Level", text);
            Assert.Contains("Clear/Write", text);
            Assert.Contains("M1", text);
            // Any leftover "Term_" or "ENUM_" text would be a token that was never replaced.
            Assert.DoesNotContain("Term_", text);
            Assert.DoesNotContain("ENUM_", text);
        }
    }
}
