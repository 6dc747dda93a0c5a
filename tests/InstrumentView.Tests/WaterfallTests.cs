using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using InstrumentView.Controls;
using InstrumentView.Helpers;
using InstrumentView.Model;
using InstrumentView.ViewModels;
using InstrumentViewInterface;
using InstrumentViewInterface.Setup;
using Xunit;
using static InstrumentView.Tests.Recording;

namespace InstrumentView.Tests
{
    /// <summary>The spectrogram workspace's parts over NorviRioLib's datasets, as the workspace
    /// joins them. The workspace, the sweep setup and the colour manager hold WPF types that Mono
    /// lacks; their plain parts are called as they call them. Sweeps are written by the native core
    /// stand-in's recorder, loaded from the viewer's Libraries folder.</summary>
    public class WaterfallTests : IDisposable
    {
        const int Points = 711, Lines = 3;
        const double Start = 1e9, Stop = 2e9;
        static readonly DateTime Began = new DateTime(2024, 5, 6, 7, 8, 0, DateTimeKind.Utc);
        readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public WaterfallTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        static double X(int point) { return Start + point * (Stop - Start) / (Points - 1); }

        /// <summary>-80 dBm with a -20 dBm peak, a -40 dBm peak and a -100 dBm dip, all lowered by
        /// offset.</summary>
        static double[] Levels(double offset, int peak = 355, int secondPeak = 100)
        {
            double[] y = Enumerable.Repeat(-80.0 + offset, Points).ToArray();
            y[peak] = -20 + offset;
            y[secondPeak] = -40 + offset;
            y[600] = -100 + offset;
            return y;
        }

        static byte[] Sweep(int peak = 355, int secondPeak = 100)
        {
            return Record("Sweep", Encoding.ASCII.GetBytes("DATASET FSH4 SpectrumAnalyzer\n"), 0u, Start, Stop, Levels(0, peak, secondPeak));
        }

        /// <summary>Sweeps of a recording in a ring of 1024 lines, as the instrument writes a sweep
        /// file: sweep n of the recording (counted over all files) is a second after sweep n - 1;
        /// its peak sits at point 200 + n % 400 and its levels are n % 3 dB low.</summary>
        static byte[] Recorded(int firstSweep, int lines)
        {
            int[] sweeps = Enumerable.Range(firstSweep, lines).ToArray();
            return Record("SpectrogramLines", Sweep(), 1024, sweeps.Select(RecordedLevels).ToArray(), sweeps.Select(n => Began.AddSeconds(n)).ToArray());
        }

        static double[] RecordedLevels(int n) { return Levels(-(n % 3), 200 + n % 400); }

        /// <summary>A sweep file of a recording, saved through the plug-in.</summary>
        string SweepFile(string name, int firstSweep, int lines)
        {
            string path = Path.Combine(folder, name);
            Assert.True(FileTypeHelper.GetDatasetFromMemory(Recorded(firstSweep, lines)).Single().Save(path));
            return path;
        }

        /// <summary>What WaterfallFolder does with a folder that has no index.cwf.</summary>
        CompressedWaterfall Compress(List<int> missing, List<string> groups)
        {
            var compressor = new CompressedWaterfallGenerator();
            compressor.SetTargetFolder(folder);
            compressor.CheckFileSequence(ref missing, ref groups);
            var complete = new ManualResetEventSlim();
            compressor.CompressionComplete += complete.Set;
            compressor.Compress();
            Assert.True(complete.Wait(TimeSpan.FromSeconds(30)));
            return compressor.ResultWaterfall;
        }

        static double[] Row(CompressedWaterfall waterfall, int row)
        {
            return Enumerable.Range(0, Points).Select(i => waterfall.Data[row, i]).ToArray();
        }

        [Fact]
        public void RecordingOfFullSweepFilesIsCompressedIntoIndexCwfAndReadBack()
        {
            const int Last = 5, Total = 2 * 1024 + Last;
            string[] files = { SweepFile("REC_001.spm", 0, 1024), SweepFile("REC_002.spm", 1024, 1024), SweepFile("REC_003.spm", 2048, Last) };
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a sweep");
            var missing = new List<int>();
            var groups = new List<string>();

            CompressedWaterfall waterfall = Compress(missing, groups);

            Assert.Empty(missing);
            Assert.Equal(new[] { "REC" }, groups);
            Assert.False(waterfall.Error);
            Assert.Equal(Total, waterfall.TotalNumberOfLines);
            Assert.Equal(new[] { 1000, Points }, new[] { waterfall.Data.GetLength(0), waterfall.Data.GetLength(1) });
            // 2053 sweeps in 1000 rows: row r holds the sweeps n with n * 1000 / 2053 == r, the
            // highest level of each point over them.
            for (int r = 0; r < 1000; r++)
            {
                double[][] sweeps = Enumerable.Range(0, Total).Where(n => n * 1000 / Total == r).Select(RecordedLevels).ToArray();
                Assert.Equal(Enumerable.Range(0, Points).Select(i => sweeps.Max(y => y[i])), Row(waterfall, r));
            }
            Assert.Equal(files, waterfall.FileList.Select(f => f.Path));
            Assert.Equal(new[] { Began.AddSeconds(1024), Began.AddSeconds(2047) },
                new[] { waterfall.FileList[1].StartDateTime, waterfall.FileList[1].EndDateTime }.Select(d => d.ToUniversalTime()));

            string index = Path.Combine(folder, "index.cwf");
            Assert.True(CompressedWaterfall.ToFile(index, waterfall));
            CompressedWaterfall read = CompressedWaterfall.FromFile(index);
            Assert.True(read.CheckVersion());
            Assert.True(read.AllFilesAvailable());
            Assert.Equal(waterfall.TotalNumberOfLines, read.TotalNumberOfLines);
            Assert.Equal(waterfall.ReferenceLevel, read.ReferenceLevel);
            Assert.Equal(waterfall.Data.Cast<double>(), read.Data.Cast<double>());
            Assert.Equal(files, read.FileList.Select(f => f.Path));

            File.Delete(files[2]);
            Assert.False(CompressedWaterfall.FromFile(index).AllFilesAvailable());
        }

        [Fact]
        public void SelectedSweepIsTheOneTheMarkerReadoutReads()
        {
            // A sweep file of 1024 sweeps with marker 1 at point 355, where sweep n is at
            // -80 - n % 3 dBm.
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(Record("Marker", Recorded(0, 1024), 0u, X(355))).Single();

            // What the workspace does when a row or an index selects sweep 1000 (the workspace's
            // own type holds WPF fields, which Mono cannot load).
            iWaterfall waterfall = ds.GetObject<iWaterfall>();
            waterfall.SetSampleTraceindex(1000);
            iSpectrum shown = waterfall.GetISpectrumOfIndex(1000);

            Assert.Equal(RecordedLevels(1000), shown.Trace.Yseries);
            Assert.Equal(-81, ds.GetObject<InstrumentViewInterface.Data.iMarkerData>().Content.Single(r => r.Name == "{Marker_Short}1 {Value}").OriginalValue);
        }

        [Fact]
        public void FolderWithoutNumberedSweepsHoldsNoRecording()
        {
            File.WriteAllBytes(Path.Combine(folder, "REC.spm"), Sweep());
            File.WriteAllText(Path.Combine(folder, "REC_001.txt"), "not a sweep");
            var missing = new List<int>();
            var groups = new List<string>();

            var compressor = new CompressedWaterfallGenerator();
            compressor.SetTargetFolder(folder);
            compressor.CheckFileSequence(ref missing, ref groups);

            Assert.Empty(groups);
            Assert.Empty(missing);
        }

        [Fact]
        public void GapInTheSequenceMarksTheResultWhichIsNotSaved()
        {
            SweepFile("REC_001.spm", 0, Lines);
            SweepFile("REC_003.spm", Lines, Lines);
            var missing = new List<int>();
            var groups = new List<string>();

            CompressedWaterfall waterfall = Compress(missing, groups);

            Assert.Equal(new[] { 2 }, missing);
            Assert.True(waterfall.Error);
            Assert.False(CompressedWaterfall.ToFile(Path.Combine(folder, "index.cwf"), waterfall));
            Assert.False(File.Exists(Path.Combine(folder, "index.cwf")));
        }

        [Fact]
        public void CanceledCompressionLeavesNoResult()
        {
            SweepFile("REC_001.spm", 0, Lines);
            SweepFile("REC_002.spm", Lines, Lines);
            var compressor = new CompressedWaterfallGenerator();
            compressor.SetTargetFolder(folder);
            var complete = new ManualResetEventSlim();
            compressor.CompressionComplete += complete.Set;

            compressor.Compress();
            compressor.Cancel();

            Assert.True(complete.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(CompressedWaterfallGenerator.CompressionStatus.Canceled, compressor.Status);
            Assert.Null(compressor.ResultWaterfall);
        }

        [Fact]
        public void AutoRangeSpansTheMeasuredValuesOnly()
        {
            var waterfall = new CompressedWaterfall(2, 3);
            waterfall.Data = new[,] { { -50.04, -20.04, double.MinValue }, { -90.0, double.NaN, double.PositiveInfinity } };
            // The dialog's constructor reads the colour manager, whose WPF colours Mono cannot load.
            var dialog = (ColorRangeDialogViewModel)FormatterServices.GetUninitializedObject(typeof(ColorRangeDialogViewModel));
            typeof(ColorRangeDialogViewModel).GetField("_compressedWaterfall", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, waterfall);

            dialog.ButtonAuto();

            Assert.Equal(-20.0, dialog.Level);
            Assert.Equal(70.0, dialog.Range);

            // with nothing measured yet the scale stays as it is
            waterfall.Data = new[,] { { double.MinValue, double.NaN } };
            dialog.ButtonAuto();
            Assert.Equal(-20.0, dialog.Level);
            Assert.Equal(70.0, dialog.Range);
        }

        [Fact]
        public void MarkerSetupSearchesPeakAndNextPeakOfTheShownDataset()
        {
            var datasets = new ObservableCollection<iDataset>(FileTypeHelper.GetDatasetFromMemory(Sweep()));
            var setup = new MarkerSetupViewModel(ref datasets);
            MarkerInfo marker = setup.MarkerData[0];

            marker.MarkerType = 1;
            setup.ButtonClickToPeak(marker);
            Assert.Equal(X(355), marker.MarkerFrequency);
            setup.ButtonClickToNextPeak(marker);
            Assert.Equal(X(100), marker.MarkerFrequency);

            // The workspace shows another file of the recording: its dataset replaces the first.
            datasets.Clear();
            datasets.Add(FileTypeHelper.GetDatasetFromMemory(Sweep(500, 200)).Single());
            marker = setup.MarkerData[0];
            marker.MarkerType = 1;
            setup.ButtonClickToPeak(marker);
            Assert.Equal(X(500), marker.MarkerFrequency);
            setup.ButtonClickToNextPeak(marker);
            Assert.Equal(X(200), datasets[0].GetObject<InstrumentViewInterface.MarkerSetup.iMarkerSetup>().Markers[0].Value);

            // A file with both traces shown gives two datasets; the selected second one is closed.
            datasets.Clear();
            foreach (iDataset trace in FileTypeHelper.GetDatasetFromMemory(Record("Sweep", Sweep(), 1u, Start, Stop, Levels(-30))))
                datasets.Add(trace);
            setup.SelectedTrace = 1;
            datasets.RemoveAt(1);
            Assert.Equal(0, setup.SelectedTrace);
            Assert.Equal(datasets[0].GetObject<InstrumentViewInterface.MarkerSetup.iMarkerSetup>().Markers.Length, setup.MarkerData.Count);
        }

        class Workspace : EnhancedScreen { }

        [Fact]
        public async Task DeactivatedWorkspaceReportsItIsNotActive()
        {
            var shell = new Conductor<EnhancedScreen>.Collection.OneActive();
            Workspace first = new Workspace(), second = new Workspace();
            await shell.ActivateAsync();
            await shell.ActivateItemAsync(first);
            shell.Items.Add(second);
            var reported = new List<bool>();
            first.PropertyChanged += (s, e) => { if (e.PropertyName == "Active") reported.Add(first.Active); };

            second.Active = true;

            Assert.Same(second, shell.ActiveItem);
            Assert.Equal(new[] { false }, reported);
        }
    }
}
