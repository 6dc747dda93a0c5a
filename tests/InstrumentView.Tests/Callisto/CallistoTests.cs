/*
 * Drives the FPH plug-in the way the viewer does: dataset bytes start as a bare "DATASET FPH
 * <mode>" line, recorder calls found by name through Recording.Record append measured data, and
 * each call takes the previous call's bytes, so calls chain in order. FileTypeHelper then opens
 * the bytes or a written file, and the tests read the parts through GetObject<T>. Limits files,
 * limit lines, channel tables and quick name tables are checked by saving one instance from
 * DllLoader and loading the file into a second, fresh instance. Every file goes into a
 * per-instance temporary directory that the constructor creates and Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using InstrumentView.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using InstrumentViewInterface.Data.AnalogModulationAnalyzer;
using InstrumentViewInterface.Data.PowerMeter;
using InstrumentViewInterface.MarkerSetup;
using InstrumentViewInterface.Setup;
using Xunit;
using static InstrumentView.Tests.Recording;

namespace InstrumentView.Tests.Callisto
{
    /// <summary>CallistoLib, the plug-in of the FPH family, as the viewer reaches it (FileTypeHelper,
    /// DllLoader with instrument type FPH). Measured data is written by the native core stand-in's
    /// recorders, loaded from the viewer's Libraries folder.</summary>
    public class CallistoTests : IDisposable
    {
        // ManagedAmaMeasurementMode and ManagedAmaAmResults / ManagedAmaFmResults numbers
        const int AmSummary = 0, AmTimeDomain = 2, FmTimeDomain = 3, CarrierPower = 1, ModulationIndex = 3, FreqDiv = 3, THD = 10;
        /// <summary>
        /// Sweep time in seconds; the time-domain spectrum and the CSV trace both run from 0 to
        /// this value.
        /// </summary>
        const double SweepTime = 0.01;
        /// <summary>
        /// A new Guid per test class instance keeps tests that save files from sharing a directory.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "callisto-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The directory must exist before any Save or WriteAllBytes into it.
        /// </summary>
        public CallistoTests() { Directory.CreateDirectory(dir); }
        /// <summary>
        /// The delete is recursive, so every file a test saved goes with the directory.
        /// </summary>
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Hides System.IO.File inside this class, which is why the file API is written out in full
        /// where the tests use it.
        /// </summary>
        string File(string name) { return Path.Combine(dir, name); }
        /// <summary>
        /// The tests rely on each call giving a separate instance: a just-loaded limits file
        /// reports IsEnabled false even after another instance was enabled and saved.
        /// </summary>
        static T Get<T>() { return DllLoader.GetInstance<T>("FPH"); }
        /// <summary>
        /// Only the header line; the mode word chooses which dataset kind the plug-in builds.
        /// </summary>
        static byte[] Empty(string mode) { return Encoding.ASCII.GetBytes("DATASET FPH " + mode + "\n"); }

        /// <summary>
        /// Pads the given values with zeros to the 11 result slots, e.g. Results(100e6, -10, 0, 30)
        /// gives those four and seven zeros, and Results() gives 11 zeros. More than 11 values
        /// makes the array size negative, which throws OverflowException.
        /// </summary>
        static double[] Results(params double[] values) { return values.Concat(new double[11 - values.Length]).ToArray(); }

        /// <summary>An AM measurement in the time domain: carrier -10 dBm, modulation index 30 %
        /// (upper limit 25 %, lower limit 10 %), THD 2 %, and a signal rising from -20 to 0.</summary>
        static byte[] AmMeasurement()
        {
            // 631 samples from -20 up to exactly 0: i = 0 gives -20 and i = 630 gives -20 + 20 =
            // 0, the last value the test checks.
            double[] signal = Enumerable.Range(0, 631).Select(i => -20 + 20.0 * i / 630).ToArray();
            // Result slots follow the constants: slot 1 is the carrier at -10, slot 3 the
            // modulation index at 30 and slot 10 the THD at 2.
            var data = (byte[])Record("NativeCore.AmaRecorder", "Measure", Empty("AmaAnalyzer"), AmTimeDomain, SweepTime, Results(100e6, -10, 0, 30, 0, 0, 0, 0, 0, 0, 2), signal);
            // Limits are appended to the measured bytes; the third argument picks an upper (true)
            // or lower (false) limit, which the 25 % upper and 10 % lower in the summary bear out.
            data = (byte[])Record("NativeCore.AmaRecorder", "Limit", data, false, ModulationIndex, true, 25.0);
            return (byte[])Record("NativeCore.AmaRecorder", "Limit", data, false, ModulationIndex, false, 10.0);
        }

        /// <summary>
        /// Single throws when the row is missing or named twice, so the FM test checks an absent
        /// row with DoesNotContain instead of this helper.
        /// </summary>
        static iAmaDataContainer Row(iDataset ds, string name) { return ds.GetObject<iAmaMeasurementResultData>().Content.Single(r => r.Name == name); }

        /// <summary>
        /// Goes through the file path of FileTypeHelper and checks results, limit states, header,
        /// setup, signal and CSV of one AM dataset.
        /// </summary>
        [Fact]
        public void ModulationAnalyserFileGivesItsResultsLimitsAndSignal()
        {
            System.IO.File.WriteAllBytes(File("am.set"), AmMeasurement());
            iDataset ds = FileTypeHelper.GetDatasetFromFile(File("am.set")).Single();
            Assert.Equal("AmaAnalyzer", ds.GetModeString());

            iAmaDataContainer index = Row(ds, "ModulationIndex");
            Assert.Equal(30, index.OriginalValue);
            Assert.Equal(UnitsEnum.Percent, index.Unit);
            Assert.Equal(25, index.UpperLimit);
            // The index of 30 is above the 25 upper limit, so it fails; it is not below the 10
            // lower limit, so that one passes.
            Assert.Equal(PassFailEnum.Fail, index.UpperLimitStatus);
            Assert.Equal(10, index.LowerLimit);
            Assert.Equal(PassFailEnum.Pass, index.LowerLimitStatus);
            Assert.Equal(UnitsEnum.dBm, Row(ds, "CarrierPower").Unit);
            Assert.Equal(11, ds.GetObject<iAmaMeasurementResultData>().Content.Length);

            iHeaderData header = ds.GetObject<iHeaderData>();
            // The header is a placeholder key made from the measurement mode enum, not display
            // text.
            Assert.Equal("{ENUM_AmaMeasurementModeEnum_AmTimeDomain}", header.Header);
            Assert.Equal(30, header.Content[0].Single(c => c.Name == "{ModDepth}").OriginalValue);
            Assert.Equal(2, header.Content[1].Single(c => c.Name == "{THD}").OriginalValue);
            iDataContainer sweepTime = ds.GetObject<iMeasurementSetupData>().Content.Single(c => c.Name == "{SWT}");
            Assert.Equal(SweepTime, sweepTime.OriginalValue);
            Assert.Equal(UnitsEnum.Second, sweepTime.Unit);

            iSpectrum spectrum = ds.GetObject<iSpectrum>();
            Assert.Equal(0, spectrum.XMin);
            Assert.Equal(SweepTime, spectrum.XMax);
            Assert.Equal(UnitsEnum.Second, spectrum.XUnit);
            Assert.Equal(631, spectrum.Trace.Yseries.Length);
            Assert.Equal(0, spectrum.Trace.Yseries.Last(), 9);
            Assert.NotNull(ds.GetObject<iLimitsFileAmaAm>());
            // The CSV measurement rows are all setup rows plus the 11 result rows.
            Assert.Equal(ds.GetObject<iMeasurementSetupData>().Content.Length + 11, ds.GetObject<iCSVData>().MeasurementData.Length);

            // a summary measurement has no signal to draw
            var summary = (byte[])Record("NativeCore.AmaRecorder", "Measure", Empty("AmaAnalyzer"), AmSummary, SweepTime, Results(), new double[] { 0 });
            // A summary has no signal, so its spectrum has no trace and asks for no label
            // conversion.
            spectrum = FileTypeHelper.GetDatasetFromMemory(summary).Single().GetObject<iSpectrum>();
            Assert.Null(spectrum.Trace);
            Assert.False(spectrum.YLabelConvertionRequired);
        }

        [Fact]
        public void ModulationAnalyserBufferIsSavedAndGivenBack()
        {
            // A dataset that was only opened is not dirty, yet Save still writes it.
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(AmMeasurement()).Single();
            Assert.False(ds.DirtyFlag());
            Assert.True(ds.Save(File("saved.set")));
            iDataset reopened = FileTypeHelper.GetDatasetFromFile(File("saved.set")).Single();
            Assert.Equal(PassFailEnum.Fail, Row(reopened, "ModulationIndex").UpperLimitStatus);
            // Saving and reopening gives the same bytes, and the reopened Fail status shows that
            // the limits came back with the file.
            Assert.Equal(ds.ToMemory(), reopened.ToMemory());
            Assert.StartsWith("DATASET FPH AmaAnalyzer\n", Encoding.ASCII.GetString(reopened.ToMemory(), 0, 30));
        }

        [Fact]
        public void ResultsPassUpToTheirLimitsAndFailBeyond()
        {
            // FM time domain: slot 3 now holds the frequency deviation, 5000 Hz.
            var data = (byte[])Record("NativeCore.AmaRecorder", "Measure", Empty("AmaAnalyzer"), FmTimeDomain, SweepTime, Results(100e6, -10, 0, 5000), new double[] { 0 });
            // Upper limit equal to the value: 5000 is not above 5000, so it passes.
            data = (byte[])Record("NativeCore.AmaRecorder", "Limit", data, true, FreqDiv, true, 5000.0);
            // Lower limit 5000.5 is above the 5000 value, so it fails.
            data = (byte[])Record("NativeCore.AmaRecorder", "Limit", data, true, FreqDiv, false, 5000.5);
            // Carrier lower limit -10 equals the -10 carrier, so it passes; no upper limit is set
            // for it.
            data = (byte[])Record("NativeCore.AmaRecorder", "Limit", data, true, CarrierPower, false, -10.0);
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(data).Single();

            iAmaDataContainer deviation = Row(ds, "FreqDiv");
            Assert.Equal(UnitsEnum.Hertz, deviation.Unit);
            Assert.Equal(PassFailEnum.Pass, deviation.UpperLimitStatus);
            Assert.Equal(PassFailEnum.Fail, deviation.LowerLimitStatus);
            Assert.Equal(PassFailEnum.Pass, Row(ds, "CarrierPower").LowerLimitStatus);
            // a limit that is off is not tested
            Assert.Equal(PassFailEnum.Unknown, Row(ds, "CarrierPower").UpperLimitStatus);
            // In FM mode no ModulationIndex row is made, even though slot 3 holds a value.
            Assert.DoesNotContain(ds.GetObject<iAmaMeasurementResultData>().Content, r => r.Name == "ModulationIndex");
        }

        [Fact]
        public void CsvGivesTheSignalOverTheSweepTimeInTheModulationUnit()
        {
            // The AM CSV trace uses time in seconds on X and percent on Y, matching the measured
            // modulation.
            iCSVData am = FileTypeHelper.GetDatasetFromMemory(AmMeasurement()).Single().GetObject<iCSVData>();
            Assert.Equal(new[] { "Time", "Magnitude" }, am.TraceValuesHeader.Select(h => h.Name));
            Assert.Equal(new[] { UnitsEnum.Second, UnitsEnum.Percent }, am.TraceValuesHeader.Select(h => h.Unit).ToArray());
            iTrace trace = am.TraceValues;
            Assert.Equal(631, trace.Xseries.Length);
            Assert.Equal(0, trace.Xseries[0]);
            // The 631 X values span 0 to the sweep time, and the last one equals it to 12 digits.
            Assert.Equal(SweepTime, trace.Xseries.Last(), 12);
            Assert.Equal(631, trace.Yseries.Length);

            // the FM signal is its deviation, in Hertz as it was measured
            var fm = (byte[])Record("NativeCore.AmaRecorder", "Measure", Empty("AmaAnalyzer"), FmTimeDomain, SweepTime, Results(), new double[] { 2500 });
            // A one-sample FM signal of 2500; every exported Y value must keep it unchanged in
            // Hertz.
            iCSVData fmCsv = FileTypeHelper.GetDatasetFromMemory(fm).Single().GetObject<iCSVData>();
            Assert.Equal(UnitsEnum.Hertz, fmCsv.TraceValuesHeader[1].Unit);
            Assert.All(fmCsv.TraceValues.Yseries, y => Assert.Equal(2500, y));
        }

        [Fact]
        public void AmAndFmLimitsFilesAreSavedAndLoaded()
        {
            // AM limits files use the amlim extension, FM ones fmlim.
            var am = Get<iLimitsFileAmaAm>();
            Assert.Equal("amlim", am.GetFileExtentions().Single());
            am.SetUpperLimit("ModulationIndex", 80, UnitsEnum.Percent);
            am.SetUpperLimitEnabled("ModulationIndex", true);
            // Enabling one limit is enough for the file to report itself enabled.
            Assert.True(am.IsEnabled());
            am.Save(File("a.amlim"));

            var fm = Get<iLimitsFileAmaFm>();
            Assert.Equal("fmlim", fm.GetFileExtentions().Single());
            fm.SetLowerLimit("FreqDiv", 2500, UnitsEnum.Hertz);
            fm.SetLowerLimitEnabled("FreqDiv", true);
            fm.Save(File("f.fmlim"));

            var loadedAm = Get<iLimitsFileAmaAm>();
            Assert.False(loadedAm.IsEnabled());
            loadedAm.Load(File("a.amlim"));
            Assert.Equal(80, loadedAm.GetUpperLimitValue("ModulationIndex"));
            Assert.Equal(UnitsEnum.Percent, loadedAm.GetUpperLimitUnit("ModulationIndex"));
            Assert.True(loadedAm.GetUpperLimitEnabled("ModulationIndex"));
            // Only the upper limit was enabled, so the lower one loads disabled.
            Assert.False(loadedAm.GetLowerLimitEnabled("ModulationIndex"));
            var loadedFm = Get<iLimitsFileAmaFm>();
            loadedFm.Load(File("f.fmlim"));
            Assert.Equal(2500, loadedFm.GetLowerLimitValue("FreqDiv"));
            Assert.Equal(UnitsEnum.Hertz, loadedFm.GetLowerLimitUnit("FreqDiv"));
            Assert.True(loadedFm.GetLowerLimitEnabled("FreqDiv"));

            // The AM file knows the range of its own rows, a maximum of 100 for the modulation
            // index, and throws ArgumentException for a row name of the FM kind.
            Assert.Equal(100, loadedAm.GetMaximum("ModulationIndex"));
            Assert.Equal(UnitsEnum.Hertz, loadedFm.GetUnit("FreqDiv"));
            Assert.Throws<ArgumentException>(() => loadedAm.GetUpperLimitValue("FreqDiv"));
        }

        [Fact]
        public void LimitsFileOfTheOtherKindIsRefused()
        {
            var fm = Get<iLimitsFileAmaFm>();
            fm.SetUpperLimit("THD", 5, UnitsEnum.Percent);
            fm.Save(File("f.fmlim"));
            var am = Get<iLimitsFileAmaAm>();
            am.SetUpperLimit("THD", 3, UnitsEnum.Percent);

            // Loading an FM file into an AM one throws InvalidDataException, and the THD limit set
            // before is still 3 afterwards, so the failed load left the object as it was.
            Assert.Throws<InvalidDataException>(() => am.Load(File("f.fmlim")));
            Assert.Equal(3, am.GetUpperLimitValue("THD"));
        }

        [Fact]
        public void PowerMeterAndAnalyserDatasetsOpenThroughCallisto()
        {
            const int FshZ1 = 1, SingleMode = 1, NumericMeas = 0;
            // Arguments after the header: model, display mode, measurement mode, then 1e9 Hz,
            // reference level -20, offset 3, forward -10 and reflected 0; the shown forward power
            // is -10 + 3 = -7.
            var pm = (byte[])Record("Osl.SA.PmRecorder", "Reading", Empty("PowerMeter"), FshZ1, SingleMode, NumericMeas, 1e9, -20.0, 3.0, -10.0, 0.0);
            iDataset meter = FileTypeHelper.GetDatasetFromMemory(pm).Single();
            Assert.Equal("PowerMeter", meter.GetModeString());
            Assert.Equal(typeof(iPowerMeterSetup), meter.GetSetupType());
            Assert.Equal(-7, meter.GetObject<iGaugeData>().Content.FwdPowerValue, 9);

            // 711 levels at -80 with a -20 peak at index 355; trace 1 gets every level 10 lower,
            // and marker 0 is set at 1.5e9.
            double[] levels = Enumerable.Range(0, 711).Select(i => i == 355 ? -20.0 : -80.0).ToArray();
            byte[] sa = (byte[])Record("NativeCore.Recorder", "Sweep", Empty("SpectrumAnalyzer"), 0u, 1e9, 2e9, levels);
            sa = (byte[])Record("NativeCore.Recorder", "Sweep", sa, 1u, 1e9, 2e9, levels.Select(l => l - 10).ToArray());
            sa = Record("Marker", sa, 0u, 1.5e9);
            iDataset[] split = FileTypeHelper.GetDatasetFromMemory(sa);
            // One buffer with two traces opens as two datasets, one per trace, as the -80 and -90
            // first samples show.
            Assert.Equal(2, split.Length);
            Assert.Equal("SpectrumAnalyzer", split[0].GetModeString());
            Assert.Equal(-80, split[0].GetObject<iSpectrum>().Trace.Yseries[0]);
            Assert.Equal(-90, split[1].GetObject<iSpectrum>().Trace.Yseries[0]);
            Assert.Equal(typeof(iSpectrumSetup), split[1].GetSetupType());

            // n dB down is measured around marker 1 whichever trace the dataset shows
            split[1].GetObject<iMarkerSetup>().NdBDownIndicatorEnabled = true;
            // With the indicator enabled, two n dB down lines appear on the second dataset's
            // spectrum.
            Assert.Equal(2, split[1].GetObject<iSpectrum>().Indicators.Count(i => i.Type == IndicatorType.NdBDownIndicatorLine));
        }

        [Fact]
        public void LimitLineIsSavedAndLoaded()
        {
            var line = Get<iEditorLimitLine>();
            line.Name = "AM mask";
            line.XUnit = UnitsEnum.Hertz;
            line.YUnit = UnitsEnum.dBm;
            line.XScaling = XScalingEnum.Relative;
            // CreateDataPoint returns the index of the new point, which SetX and SetY address;
            // after loading it is read back as point 0.
            int point = line.CreateDataPoint();
            line.SetX(point, 1e6);
            line.SetY(point, -30);
            line.Save(File("mask.lim"));
            var loadedLine = Get<iEditorLimitLine>();
            loadedLine.Load(File("mask.lim"));
            Assert.Equal("AM mask", loadedLine.Name);
            Assert.Equal(XScalingEnum.Relative, loadedLine.XScaling);
            Assert.Equal(-30, loadedLine.GetY(0));
        }

        [Fact]
        public void ChannelTableIsSavedAndLoaded()
        {
            var table = Get<iChannelTable>();
            table.TableName = "FM broadcast";
            // CreateBand returns the index that the band's name and channel count are set through.
            int band = table.CreateBand();
            table.SetBandName(band, "VHF");
            table.SetNofChannels(band, 204);
            table.Save(File("fm.chn"));
            var loadedTable = Get<iChannelTable>();
            loadedTable.Load(File("fm.chn"));
            Assert.Equal("FM broadcast", loadedTable.TableName);
            Assert.Equal("VHF", loadedTable.GetBandName(0));
            Assert.Equal(204, loadedTable.GetNofChannels(0));
        }

        [Fact]
        public void QuickNameTableIsSavedAndLoaded()
        {
            var names = Get<iQuickNameTable>();
            // Stored at position (0, 1) and read back at the same position from a fresh instance.
            names.SetValue(0, 1, "Tower");
            names.Save(File("names.qnt"));
            var loadedNames = Get<iQuickNameTable>();
            loadedNames.Load(File("names.qnt"));
            Assert.Equal("Tower", loadedNames.GetValue(0, 1));
        }

        [Fact]
        public void EachInstrumentTypeReachesItsOwnLibrary()
        {
            var info = Get<iLibraryInformation>();
            Assert.Equal(new[] { "FPH" }, info.GetSupportedInstrumentTypes());
            Assert.Equal("FPH", info.GetKeyboardDesign());
            Assert.True(info.IsFeatureSupported(Features.MenuLimitsFileAmaFm));
            Assert.False(info.IsFeatureSupported("MenuStandards"));
            Assert.True(info.IsHardwareSupported(HardwareType.Bias_T));
            // The three arguments are placed into the resource string in the order second, first,
            // third: "0AAD" comes before "015C", then "123".
            Assert.Equal("USB0::0x0AAD::0x015C::123::2::INSTR", info.GetVisaResourceID("015C", "0AAD", "123"));

            Assert.True(DllLoader.InstrumentTypeIsSupported("FPH"));
            Assert.True(DllLoader.InstrumentTypeIsSupported("FSH4"));
            // FSH4 is supported too, but by a different library, as its keyboard design differs.
            Assert.NotEqual("FPH", DllLoader.GetInstance<iLibraryInformation>("FSH4").GetKeyboardDesign());
            // A mode the reached library does not have throws ModeNotSupportedByLibraryException,
            // whichever of the two instrument types is named.
            Assert.Throws<ModeNotSupportedByLibraryException>(() => FileTypeHelper.GetDatasetFromMemory(Encoding.ASCII.GetBytes("DATASET FSH4 AmaAnalyzer\n")));
            Assert.Throws<ModeNotSupportedByLibraryException>(() => FileTypeHelper.GetDatasetFromMemory(Encoding.ASCII.GetBytes("DATASET FPH InterferenceAnalyzer\n")));
        }
    }
}
