/*
 * Builds analyser datasets in memory and opens them through FileTypeHelper, from a buffer or from
 * the temp file, then checks what the viewer reads from them. Empty writes a bare header, and each
 * Record call appends one recorded item and returns the grown buffer, so calls nest or chain to
 * build a dataset. Levels gives one fixed trace shape, so peak searches, n dB down widths, limit
 * checks and unit conversions all have exact expected values. xUnit builds a new instance for each
 * test, so every test gets its own temp file, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using InstrumentView.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using InstrumentViewInterface.MarkerSetup;
using InstrumentViewInterface.Setup;
using Xunit;
using static InstrumentView.Tests.Recording;

namespace InstrumentView.Tests.NorviRio
{
    /// <summary>Spectrum analyser datasets of NorviRioLib, opened as the viewer opens them
    /// (FileTypeHelper, DllLoader). The sweeps, markers and units in them are written by the native
    /// core stand-in's recorder, loaded from the viewer's Libraries folder.</summary>
    public class SaDatasetTests : IDisposable
    {
        /// <summary>
        /// Point indices into the Levels array (all below Points) and the recorder's unit code that
        /// makes the dataset report dBuV, as the YUnit assertions confirm.
        /// </summary>
        const int Points = 711, PeakPoint = 355, SecondPeakPoint = 100, DipPoint = 600, dBuV = 2;
        /// <summary>
        /// PeakX is X(PeakPoint): 1e9 + 355 * 1e9 / 710 = 1.5e9, the midpoint of the sweep.
        /// </summary>
        const double Start = 1e9, Stop = 2e9, PeakX = 1.5e9;
        /// <summary>
        /// GetTempFileName creates an empty file, so Save and WriteAllBytes overwrite an existing
        /// path.
        /// </summary>
        readonly string file = Path.GetTempFileName();

        public void Dispose() { File.Delete(file); }

        /// <summary>
        /// The header names the type and the mode; ModesTheLibraryDoesNotKnowAreRefused builds it
        /// by hand to vary the type.
        /// </summary>
        static byte[] Empty(string mode) { return Encoding.ASCII.GetBytes("DATASET FSH4 " + mode + "\n"); }

        /// <summary>
        /// Frequency of a point, with Points - 1 = 710 intervals over the span; X(100) = 1e9 +
        /// 100e9 / 710 ≈ 1.1408e9 Hz.
        /// </summary>
        static double X(int point) { return Start + point * (Stop - Start) / (Points - 1); }

        /// <summary>-80 dBm with a -20 dBm peak, a -40 dBm peak, a -100 dBm dip, and 3 dB steps
        /// around the main peak.</summary>
        static double[] Levels(double offset = 0)
        {
            // A fresh array on each call, so tests may compare or offset results freely.
            double[] y = Enumerable.Repeat(-80.0 + offset, Points).ToArray();
            y[PeakPoint] = -20 + offset;
            // The neighbours are only 1 dB down, so a 3 dB search must go past them.
            y[PeakPoint - 1] = y[PeakPoint + 1] = -21 + offset;
            // 5 dB down, the first points below the 3 dB level, which MarkerSearchesFollowTheTrace
            // expects as the n dB down lines.
            y[PeakPoint - 2] = y[PeakPoint + 2] = -25 + offset;
            // The second-highest local maximum, which the next-peak search should find instead of
            // the -21 dB shoulders.
            y[SecondPeakPoint] = -40 + offset;
            y[DipPoint] = -100 + offset;
            return y;
        }

        /// <summary>A sweep of trace 1 from 1 to 2 GHz, marker 1 on the peak, unit dBuV.</summary>
        static byte[] Sweep()
        {
            // Trace index 0u is trace 1; a second Sweep with 1u adds trace 2.
            byte[] data = Record("Sweep", Empty("SpectrumAnalyzer"), 0u, Start, Stop, Levels(0));
            data = Record("Marker", data, 0u, PeakX);
            // The unit record comes last; in ReportConvertsTheReferenceLevelToTheAmplitudeUnit a
            // later AmplitudeUnit record with code 4 yields Watt.
            return Record("AmplitudeUnit", data, 0u, dBuV);
        }

        /// <summary>
        /// Single throws if no row, or more than one row, has the name, so a duplicated report row
        /// fails the test.
        /// </summary>
        static iDataContainer Row(iDataContainer[] rows, string name) { return rows.Single(r => r.Name == name); }

        [Fact]
        public void FileGivesTheRecordedSweepMarkerAndUnit()
        {
            File.WriteAllBytes(file, Sweep());
            // One recorded trace gives exactly one dataset; BothTracesShownSplitIntoTwoDatasets
            // shows two traces give two.
            iDataset ds = FileTypeHelper.GetDatasetFromFile(file).Single();

            Assert.Equal(typeof(iSpectrumSetup), ds.GetSetupType());
            Assert.Equal("SpectrumAnalyzer", ds.GetModeString());
            // A freshly opened dataset is unchanged.
            Assert.False(ds.DirtyFlag());
            // Without spectrogram lines the dataset offers no waterfall.
            Assert.False(ds.Has(typeof(iWaterfall)));

            iSpectrum spectrum = ds.GetObject<iSpectrum>();
            Assert.Equal(Levels(), spectrum.Trace.Yseries);
            Assert.Null(spectrum.MemoryTrace);
            Assert.Equal(Start, spectrum.XMin);
            Assert.Equal(Stop, spectrum.XMax);
            Assert.Equal(UnitsEnum.Hertz, spectrum.XUnit);
            Assert.Equal(UnitsEnum.dBuV, spectrum.YUnit);
            Assert.True(spectrum.YLabelConvertionRequired);
            Assert.Equal(PeakX, spectrum.Markers.Single().Position);
            Assert.Equal("M1", spectrum.Markers.Single().Label);
            // Reads in dBm although the unit is dBuV, matching the -20 written at PeakPoint.
            Assert.Equal(-20, spectrum.GetYAtX(PeakX));
            Assert.Null(spectrum.DisplayLine);
            // No limit line was recorded or loaded, so every slot is null.
            Assert.All(spectrum.LimitLines, l => Assert.Null(l));

            iSpectrumSetup setup = ds.GetObject<iSpectrumSetup>();
            Assert.Equal(UnitsEnum.dBuV, setup.YUnit);
            Assert.True(setup.LogarithmicScale);
            Assert.Equal(100, setup.LogarithmicRange);

            iMarkerSetup markers = ds.GetObject<iMarkerSetup>();
            Assert.True(markers.Markers[0].Enabled);
            Assert.Equal(PeakX, markers.Markers[0].Value);
            // Only marker 1 was recorded; the second marker slot stays off.
            Assert.False(markers.Markers[1].Enabled);

            Assert.Equal(2, ds.GetObject<iHeaderData>().Content.Length);
            iDataContainer[] measurementSetup = ds.GetObject<iMeasurementSetupData>().Content;
            // Center is (1e9 + 2e9) / 2 = 1.5e9, which equals PeakX; span is 1e9.
            Assert.Equal(PeakX, Row(measurementSetup, "{CenterFrequency}").OriginalValue);
            Assert.Equal(Stop - Start, Row(measurementSetup, "{Span}").OriginalValue);
            // With no limit line the result row exists but is empty.
            Assert.Equal("", Row(ds.GetObject<iMeasurementResultData>().Content, "{ResultLimitLine1}").TextValue);
            Assert.Equal(PeakX, Row(ds.GetObject<iMarkerData>().Content, "{Marker_Short}1").OriginalValue);
            Assert.NotEmpty(ds.GetObject<iCSVData>().MeasurementData);
            Assert.Equal("", ds.GetObject<iSystemApplicationData>().GetSiteName());
        }

        [Fact]
        public void BufferWithSpectrogramGivesTheWaterfall()
        {
            // The 4 is the ring size that GetNumTraces reports; two lines fill slots 0 and 1, each
            // with its own time.
            byte[] data = Record("SpectrogramLine", Sweep(), 4, Levels(-10), new DateTime(2024, 5, 6, 7, 8, 9, DateTimeKind.Utc));
            data = Record("SpectrogramLine", data, 4, Levels(-5), new DateTime(2024, 5, 6, 7, 8, 10, DateTimeKind.Utc));
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(data).Single();

            // Spectrogram lines switch the mode string from SpectrumAnalyzer to Waterfall.
            Assert.Equal("Waterfall", ds.GetModeString());
            // Until a line is selected the spectrum still shows the plain sweep.
            Assert.Equal(Levels(), ds.GetObject<iSpectrum>().Trace.Yseries);
            iWaterfall waterfall = ds.GetObject<iWaterfall>();
            Assert.Equal(4u, waterfall.GetNumTraces());
            // Write pointer 2: the next free slot after the two written lines.
            Assert.Equal(2u, waterfall.GetWritePtr());
            Assert.True(waterfall.IsTraceValid(1));
            Assert.False(waterfall.IsTraceValid(2));
            Assert.Equal(Levels(-5), waterfall.GetTrace(1));
            // DateTime equality compares ticks only, so the UTC kind written at 104 does not
            // matter here.
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 10), waterfall.GetDateTime(1));
            // Slot 2 was never written, so it has no time.
            Assert.Null(waterfall.GetDateTime(2));
            Assert.Equal(Start, waterfall.FrequencySettingsStart());
            Assert.Equal(Levels(-10), waterfall.GetISpectrumOfIndex(0).Trace.Yseries);
            waterfall.SetSampleTraceindex(1);
            Assert.Equal(-25, ds.GetObject<iSpectrum>().GetYAtX(PeakX));
            // Opening and writing back changes no byte of the buffer.
            Assert.True(data.SequenceEqual(ds.ToMemory()));
        }

        [Fact]
        public void BothTracesShownSplitIntoTwoDatasets()
        {
            // Adds trace 2, 30 dB lower, to the Sweep buffer.
            byte[] data = Record("Sweep", Sweep(), 1u, Start, Stop, Levels(-30));
            iDataset[] datasets = FileTypeHelper.GetDatasetFromMemory(data);

            Assert.Equal(2, datasets.Length);
            Assert.Equal(Levels(), datasets[0].GetObject<iSpectrum>().Trace.Yseries);
            Assert.Equal(Levels(-30), datasets[1].GetObject<iSpectrum>().Trace.Yseries);
            Assert.True(datasets[0].GetObject<iSpectrumSetup>().ShowTrace);
            // Saving the second dataset writes a file that opens as a single dataset.
            Assert.Single(FileTypeHelper.GetDatasetFromMemory(datasets[1].ToMemory()));

            // n dB down is measured around marker 1 whichever trace the dataset shows
            datasets[1].GetObject<iMarkerSetup>().NdBDownIndicatorEnabled = true;
            // One line on each side of the peak that marker 1 reads.
            Assert.Equal(2, datasets[1].GetObject<iSpectrum>().Indicators.Count(i => i.Type == IndicatorType.NdBDownIndicatorLine));
        }

        [Fact]
        public void ChangesSetTheDirtyFlagAndSurviveSaveAndReopen()
        {
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Sweep()).Single();
            ds.GetObject<iSpectrumSetup>().YUnit = UnitsEnum.Watt;
            ds.GetObject<iMarkerSetup>().Markers[1].Enabled = true;
            ds.GetObject<iMarkerSetup>().Markers[1].Value = X(SecondPeakPoint);
            ds.GetObject<iSpectrum>().DisplayLineEnabled = true;
            ds.GetObject<iSpectrum>().DisplayLine.Position = -50;
            // Each of the four changes above is a change the dataset must count as unsaved.
            Assert.True(ds.DirtyFlag());

            Assert.True(ds.Save(file));
            // A successful save clears the flag.
            Assert.False(ds.DirtyFlag());
            iDataset reopened = FileTypeHelper.GetDatasetFromFile(file).Single();
            Assert.Equal(UnitsEnum.Watt, reopened.GetObject<iSpectrumSetup>().YUnit);
            // Both enabled markers are reopened in marker order.
            Assert.Equal(new[] { PeakX, X(SecondPeakPoint) }, reopened.GetObject<iSpectrum>().Markers.Select(m => m.Position));
            Assert.Equal(-50, reopened.GetObject<iSpectrum>().DisplayLine.Position);
            Assert.False(reopened.DirtyFlag());
        }

        [Fact]
        public void SelectedTraceIsShownAndReadInItsOwnScale()
        {
            // two traces: the second dataset of the split has trace 2 selected
            byte[] data = Record("Sweep", Record("Sweep", Empty("SpectrumAnalyzer"), 0u, Start, Stop, Levels()), 1u, Start, Stop, Levels());
            // Index 1 is the dataset with trace 2 selected.
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(data)[1];
            // trace 2 linear, trace 1 still logarithmic
            ds.GetObject<iSpectrumSetup>().LogarithmicScale = false;

            iSpectrum spectrum = ds.GetObject<iSpectrum>();
            // -20 dBm is 1e-5 W, so the linear trace is in watts; checked to 12 decimals.
            Assert.Equal(1e-5, spectrum.Trace.Yseries[PeakPoint], 12);
            Assert.Equal(1e-5, spectrum.GetYAtX(PeakX), 12);
        }

        [Fact]
        public void TraceMathIsDrawnWhereTheMarkerReadsIt()
        {
            byte[] data = Record("TraceToMemory", Record("MinMaxSweep", Empty("SpectrumAnalyzer"), 0u, Start, Stop, Levels(), Levels(5)), 0u);
            // ReferencePosition is appended after TraceToMemory, so the memory trace already holds
            // the min/max sweep.
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Record("ReferencePosition", data, 0u, 0.5)).Single();
            ds.GetObject<iSpectrumSetup>().TraceMath = TraceMathModeEnum.TraceMinMemory;

            iSpectrum spectrum = ds.GetObject<iSpectrum>();
            // Only equality between drawn and read values is checked, to 9 decimals, not the level
            // itself.
            Assert.Equal(spectrum.GetYAtX(PeakX), spectrum.Trace.Yseries[PeakPoint], 9);
        }

        /// <summary>
        /// NoInlining keeps the dataset a local of this method alone, so nothing in the test's
        /// frame holds it once the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static iSpectrum SpectrumOf(byte[] data) { return FileTypeHelper.GetDatasetFromMemory(data).Single().GetObject<iSpectrum>(); }

        [Fact]
        public void SpectrumStaysReadableAfterItsDatasetIsDropped()
        {
            iSpectrum spectrum = SpectrumOf(Sweep());
            double[] shown = spectrum.Trace.Yseries;
            // Several collections with finalizers between them, so the dropped dataset is
            // collected and finalized before the trace is read again.
            for (int i = 0; i < 3; i++) { GC.Collect(); GC.WaitForPendingFinalizers(); }
            // Fifty new datasets with other levels (base -110 dBm); the first spectrum must still
            // give its own values. KeepAlive at the end keeps them from being collected early.
            var others = Enumerable.Range(0, 50).Select(i => SpectrumOf(Record("Sweep", Empty("SpectrumAnalyzer"), 0u, Start, Stop, Levels(-30)))).ToList();

            Assert.Equal(shown, spectrum.Trace.Yseries);
            GC.KeepAlive(others);
        }

        [Fact]
        public void ModesTheLibraryDoesNotKnowAreRefused()
        {
            // A known type with an unknown mode, either an unrelated word or another mode name, is
            // refused by mode.
            Assert.Throws<ModeNotSupportedByLibraryException>(() => FileTypeHelper.GetDatasetFromMemory(Empty("png")));
            Assert.Throws<ModeNotSupportedByLibraryException>(() => FileTypeHelper.GetDatasetFromMemory(Empty("AmaAnalyzer")));
            // An unknown type is refused by type instead.
            Assert.Throws<TypeNotInLibraryException>(() => FileTypeHelper.GetDatasetFromMemory(Encoding.ASCII.GetBytes("DATASET Unknown SpectrumAnalyzer\n")));
        }

        [Fact]
        public void MarkerSearchesFollowTheTrace()
        {
            // Marker 1 starts at point 10, away from every feature, so each search has to move it.
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Record("Marker", Sweep(), 0u, X(10))).Single();
            iMarkerSetup setup = ds.GetObject<iMarkerSetup>();
            iSpectrum spectrum = ds.GetObject<iSpectrum>();

            setup.SetMarkerToMaxPeak(0);
            Assert.Equal(PeakX, setup.Markers[0].Value);
            // Next peak from the main peak is the -40 dB peak at point 100.
            setup.SetMarkerToNextPeak(0);
            Assert.Equal(X(SecondPeakPoint), setup.Markers[0].Value);
            setup.SetMarkerToMinPeak(0);
            Assert.Equal(X(DipPoint), setup.Markers[0].Value);
            setup.SetMarkersToPeak();
            // SetMarkersToPeak places the first two markers on the peak and then the next peak.
            Assert.Equal(new[] { PeakX, X(SecondPeakPoint) }, spectrum.Markers.Take(2).Select(m => m.Position));

            setup.NdBDownIndicatorValue = 3;
            setup.NdBDownIndicatorEnabled = true;
            // With 3 dB down, the lines fall on points 353 and 357, the first ones below -23.
            Assert.Equal(new[] { X(PeakPoint - 2), X(PeakPoint + 2) },
                spectrum.Indicators.Where(i => i.Type == IndicatorType.NdBDownIndicatorLine).Select(i => i.Position));
            // Bandwidth 4 * 1e9 / 710 ≈ 5.634e6 Hz; Last picks the final row named "3 dB".
            Assert.Equal(X(PeakPoint + 2) - X(PeakPoint - 2), ds.GetObject<iMarkerData>().Content.Last(r => r.Name == "3 dB").OriginalValue.Value, 3);

            setup.SearchRange1Start = 1.1e9;
            setup.Markers[2].LimitSearch = SearchRange.Range1;
            // Four search range lines; only range 1 start was set, and the others stay at 0.
            Assert.Equal(new[] { 1.1e9, 0, 0, 0 }, spectrum.Indicators.Where(i => i.Type == IndicatorType.SearchRangeIndicatorLine).Select(i => i.Position));
        }

        [Fact]
        public void LimitLineLoadedIntoTheSetupIsCheckedAgainstTheTrace()
        {
            iEditorLimitLine editor = DllLoader.GetInstance<iEditorLimitLine>("FSH4");
            editor.Clear();
            editor.Name = "Mask";
            // CreateDataPoint returns the new point's index, which SetX then uses; the two points
            // span the whole sweep.
            foreach (double x in new[] { Start, Stop }) editor.SetX(editor.CreateDataPoint(), x);
            for (int i = 0; i < 2; i++) editor.SetY(i, -30);
            editor.Save(file);

            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Sweep()).Single();
            iSpectrumSetup setup = ds.GetObject<iSpectrumSetup>();
            setup.LoadLimitLine1(file, true);
            setup.ShowLimitLine1 = true;

            iLimitLine line = ds.GetObject<iSpectrum>().LimitLines[0];
            Assert.True(line.IsUpperLimit);
            Assert.Equal(new[] { -30.0, -30.0 }, line.Yseries);
            Assert.Equal("Mask (Upper)", Row(ds.GetObject<iMeasurementSetupData>().Content, "{LimitLine1}").TextValue);
            // The -20 dBm peak is above the -30 upper line, so the check fails.
            Assert.Equal("{Fail}", Row(ds.GetObject<iMeasurementResultData>().Content, "{ResultLimitLine1}").TextValue);

            for (int i = 0; i < 2; i++) editor.SetY(i, -10);
            editor.Save(file);
            setup.LoadLimitLine1(file, true);
            // Reloading after the save checks again: at -10 every level is below, so it passes.
            Assert.Equal("{Pass}", Row(ds.GetObject<iMeasurementResultData>().Content, "{ResultLimitLine1}").TextValue);

            // At zero span on a linear scale the line is still given.
            iDataset zeroSpan = FileTypeHelper.GetDatasetFromMemory(Record("Sweep", Empty("SpectrumAnalyzer"), 0u, Start, Start, Levels())).Single();
            // Start equals Stop here, giving zero span.
            setup = zeroSpan.GetObject<iSpectrumSetup>();
            setup.LogarithmicScale = false;
            setup.LoadLimitLine1(file, true);
            setup.ShowLimitLine1 = true;
            Assert.NotNull(zeroSpan.GetObject<iSpectrum>().LimitLines[0]);
        }

        [Fact]
        public void CsvRowsGiveTheTraceInTheDisplayUnit()
        {
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Sweep()).Single();
            iCSVData csv = ds.GetObject<iCSVData>();

            Assert.Equal(new[] { "Frequency", "Magnitude" }, csv.TraceValuesHeader.Select(h => h.Name));
            Assert.Equal(UnitsEnum.dBuV, csv.TraceValuesHeader[1].Unit);
            Assert.Equal(Start, csv.TraceValues.Xseries[0]);
            // X is computed, so the last frequency is compared to 3 decimals.
            Assert.Equal(Stop, csv.TraceValues.Xseries[Points - 1], 3);
            // dBuV is the dBm level plus 106.99, so the peak is 86.99.
            Assert.Equal(-20 + 106.99, csv.TraceValues.Yseries[PeakPoint], 2);
            Assert.Equal(PeakX, Row(csv.MeasurementData, "{Marker}1").OriginalValue);
            Assert.Equal(-20 + 106.99, Row(csv.MeasurementData, "{Marker}1 {Value}").OriginalValue.Value, 2);
            GC.KeepAlive(ds);
        }

        [Fact]
        public void TraceWithTwoSeriesGivesTheMinimumAndMaximumColumns()
        {
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Record("MinMaxSweep", Empty("SpectrumAnalyzer"), 0u, Start, Stop, Levels(-10), Levels())).Single();
            // The second series of MinMaxSweep is the maximum.
            Assert.Equal(Levels(), ds.GetObject<iSpectrum>().Trace.Yseries2);

            iCSVData csv = ds.GetObject<iCSVData>();
            Assert.Equal(new[] { "Frequency", "Minimum", "Maximum" }, csv.TraceValuesHeader.Select(h => h.Name));
            Assert.Equal(Levels(-10), csv.TraceValues.Yseries);
            Assert.Equal(Levels(), csv.TraceValues.Yseries2);
            GC.KeepAlive(ds);
        }

        [Fact]
        public void TransducerUnitsShowTheLevelsInTheUnitChosen()
        {
            // Recorder codes for a transducer unit and a field-strength amplitude unit.
            const int dBuVPerMeter = 8, AmptdBuVPerMeter = 5;
            byte[] data = Record("Transducer", Sweep(), dBuVPerMeter);
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Record("AmplitudeUnit", data, 0u, AmptdBuVPerMeter)).Single();
            iSpectrumSetup setup = ds.GetObject<iSpectrumSetup>();
            // With a transducer only these three units are offered; index 2 is dBpT.
            Assert.Equal(new[] { UnitsEnum.dBuVPerMeter, UnitsEnum.dBpW, UnitsEnum.dBpT }, setup.UnitsList.ToArray());

            // a plane wave of -20 dBuV/m: B = E / c, -69.54 dBpT
            setup.YUnit = setup.UnitsList[2];
            iDataContainer marker = Row(ds.GetObject<iMarkerData>().Content, "{Marker_Short}1 {Value}");
            Assert.Equal(UnitsEnum.dBpT, marker.Unit);
            // The marker row follows the chosen unit, not the recorded one.
            Assert.Equal(-69.54, marker.OriginalValue.Value, 2);
        }

        [Fact]
        public void ReportConvertsTheReferenceLevelToTheAmplitudeUnit()
        {
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Sweep()).Single();
            iDataContainer refLevel = Row(ds.GetObject<iMeasurementSetupData>().Content, "{RefLevel}");
            Assert.Equal(UnitsEnum.dBuV, refLevel.Unit);
            // The same 106.99 offset as in the CSV test, so the recorded reference level reads 0
            // dBm.
            Assert.Equal(106.99, refLevel.OriginalValue.Value, 2);

            ds = FileTypeHelper.GetDatasetFromMemory(Record("AmplitudeUnit", Sweep(), 0u, 4)).Single();
            iDataContainer marker = Row(ds.GetObject<iMarkerData>().Content, "{Marker_Short}1 {Value}");
            Assert.Equal(UnitsEnum.Watt, marker.Unit);
            // Unit code 4 gives watts, and the -20 dBm peak is 1e-5 W.
            Assert.Equal(1e-5, marker.OriginalValue.Value, 12);
        }
    }
}
