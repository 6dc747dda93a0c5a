/*
 * Opens power meter and interference analyser datasets of the FSH4 type through FileTypeHelper,
 * building their bytes by chaining recorder calls on a bare "DATASET FSH4 <mode>" header. The
 * power meter tests read the gauge, results, setup and CSV, and follow the reading through
 * offsets, limits, thresholds and unit changes. The interference analyser tests check spectrum,
 * markers, CSV conversion and saving, then read the spectrogram ring through iWaterfall. Each test
 * instance owns one temporary file, created by GetTempFileName and deleted in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using InstrumentView.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Data;
using InstrumentViewInterface.Data.PowerMeter;
using InstrumentViewInterface.MarkerSetup;
using InstrumentViewInterface.Setup;
using Xunit;
using static InstrumentView.Tests.Recording;

namespace InstrumentView.Tests.NorviRio
{
    /// <summary>The power meter and interference analyser datasets of NorviRioLib, opened as the
    /// viewer opens them (FileTypeHelper, DllLoader). Their measured data is written by the native
    /// core stand-in's recorders, loaded from the viewer's Libraries folder.</summary>
    public class PmIanTests : IDisposable
    {
        /// <summary>
        /// Passed to the recorder as plain ints, in the order model, display mode, measurement
        /// mode.
        /// </summary>
        const int FshZ1 = 1, FshZ14 = 3, SingleMode = 1, DirectionalMode = 2, NumericMeas = 0;
        /// <summary>
        /// GetTempFileName creates the empty file at once, so Dispose always has one to delete.
        /// </summary>
        readonly string file = Path.GetTempFileName();

        public void Dispose() { File.Delete(file); }

        static byte[] Empty(string mode) { return Encoding.ASCII.GetBytes("DATASET FSH4 " + mode + "\n"); }

        /// <summary>A power sensor reading: reference level -20 dBm, offset 3 dB, at 1 GHz.</summary>
        static byte[] PmReading(int model, int displayMode, double forwardDbm, double reflectedDbm)
        {
            // The shown forward power is the reading plus the 3 dB offset, e.g. -10 gives -7; the
            // reflected reading gets the same offset.
            return (byte[])Record("Osl.SA.PmRecorder", "Reading", Empty("PowerMeter"), model, displayMode, NumericMeas, 1e9, -20.0, 3.0, forwardDbm, reflectedDbm);
        }

        /// <summary>
        /// Throws when the name is missing or repeated, or when the row has no value, since Value
        /// is read from a nullable.
        /// </summary>
        static double Value(iDataContainer[] items, string name) { return items.Single(i => i.Name == name).OriginalValue.Value; }

        [Fact]
        public void PowerMeterDatasetGivesTheRecordedReading()
        {
            File.WriteAllBytes(file, PmReading(FshZ1, SingleMode, -10, 0));
            iDataset ds = FileTypeHelper.GetDatasetFromFile(file).Single();

            var setup = ds.GetObject<iPowerMeterSetup>();
            Assert.Equal(PMDisplayMode.Single, setup.DisplayMode);
            Assert.Equal(PmMeasMode.Numeric, setup.MeasMode);
            Assert.Equal(typeof(iPowerMeterSetup), ds.GetSetupType());

            iGaugeDataContainer gauge = ds.GetObject<iGaugeData>().Content;
            Assert.True(gauge.FwdPowerValueValid);
            Assert.Equal(-7, gauge.FwdPowerValue, 9);
            Assert.Equal(UnitsEnum.dBm, gauge.FwdPowerValueUnit);
            Assert.Equal(3, gauge.ScaleOffset);

            Assert.Equal(-7, Value(ds.GetObject<iMeasurementResultData>().Content, "{Power}"), 9);
            var measSetup = ds.GetObject<iMeasurementSetupData>().Content;
            Assert.Equal(1e9, Value(measSetup, "{Frequency}"));
            Assert.Equal(-20, Value(measSetup, "{RefLevel}"));
            Assert.Equal(3, Value(measSetup, "{RefOffset}"));
            // Compared to today's date in the current culture's short format, so the dataset is
            // expected to report the day the test runs.
            Assert.Equal(DateTime.Now.ToShortDateString(), measSetup.Single(i => i.Name == "{Date}").TextValue);
            Assert.Contains("FshZ1", ds.GetObject<iHeaderData>().Header);
            Assert.NotNull(ds.GetObject<iMarkerData>().Content);
            Assert.Equal(-7, Value(ds.GetObject<iCSVData>().MeasurementData, "{Power}"), 9);
            Assert.NotNull(ds.GetObject<iSystemApplicationData>());
            Assert.Equal(UnitsEnum.Hertz, ds.GetObject<iSpectrum>().XUnit);

            // Changing the gauge unit marks the dataset dirty, and a successful Save clears the
            // flag.
            Assert.False(ds.DirtyFlag());
            gauge.FwdPowerValueUnit = UnitsEnum.Watt;
            Assert.True(ds.DirtyFlag());
            Assert.True(ds.Save(file));
            Assert.False(ds.DirtyFlag());

            var reopened = FileTypeHelper.GetDatasetFromMemory(File.ReadAllBytes(file)).Single();
            Assert.Equal(UnitsEnum.Watt, reopened.GetObject<iGaugeData>().Content.FwdPowerValueUnit);
            // The unit change survives the save, and reopening gives back identical bytes.
            Assert.Equal(ds.ToMemory(), reopened.ToMemory());
        }

        [Fact]
        public void GaugeShowsForwardAndReflectedPowerOfADirectionalSensorWithItsLimits()
        {
            // A directional reading of 37 forward and 27 reflected shows as 40 and 30 after the
            // offset; limit 0 becomes the upper limit of 45 and limit 1 the lower limit of 35.
            byte[] data = PmReading(FshZ14, DirectionalMode, 37, 27);
            data = (byte[])Record("Osl.SA.PmRecorder", "Limit", data, 0u, true, 45.0);
            data = (byte[])Record("Osl.SA.PmRecorder", "Limit", data, 1u, false, 35.0);
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(data).Single();
            var gaugeData = ds.GetObject<iGaugeData>();

            iGaugeDataContainer gauge = gaugeData.Content;
            Assert.Equal(40, gauge.FwdPowerValue, 9);
            Assert.Equal(30, gauge.RflPowerValue, 9);
            Assert.Equal(UnitsEnum.dBm, gauge.RflScaleUnit);
            Assert.Equal(new double[] { 0, 50, 10 }, new double[] { gauge.FwdScaleMin, gauge.FwdScaleMax, gauge.FwdScaleSteps });
            Assert.True(gauge.UpperLimitVisible);
            Assert.Equal(45, gauge.UpperLimitValue);
            Assert.True(gauge.LowerLimitVisible);
            Assert.Equal(35, gauge.LowerLimitValue);

            // return loss 10 dB: reflection coefficient 0.316, VSWR 1.925
            gauge.RflPowerValueUnit = UnitsEnum.VSWR;
            // Content is read again after the unit change, and the checks below use that new
            // reading.
            gauge = gaugeData.Content;
            Assert.Equal(UnitsEnum.VSWR, gauge.RflPowerValueUnit);
            Assert.Equal(1.925, gauge.RflPowerValue, 3);
            Assert.Equal(UnitsEnum.VSWR, gauge.RflScaleUnit);
            // The VSWR scale runs from 1 to 10 in 9 steps.
            Assert.Equal(new double[] { 1, 10, 9 }, new double[] { gauge.RflScaleMin, gauge.RflScaleMax, gauge.RflScaleSteps });

            gauge.RflPowerValueUnit = UnitsEnum.dB;
            // In dB the reflected value is the return loss, 40 - 30 = 10.
            Assert.Equal(10, gaugeData.Content.RflPowerValue, 9);

            // the percent the setup offers: 30 dBm reflected of 40 dBm forward is 10 % of the power
            gauge.RflPowerValueUnit = ds.GetObject<iPowerMeterSetup>().ReflectedUnitsList[2];
            gauge = gaugeData.Content;
            Assert.Equal(UnitsEnum.PercentX100, gauge.RflPowerValueUnit);
            Assert.Equal(10, gauge.RflPowerValue, 9);
            // The percent scale runs from 0 to 100 in steps of 10.
            Assert.Equal(new double[] { 0, 100, 10 }, new double[] { gauge.RflScaleMin, gauge.RflScaleMax, gauge.RflScaleSteps });

            // the report checks the forward power (reading plus the 3 dB offset: 37.5, 42.5 dBm) against the thresholds
            Assert.All(ThresholdResults(34.5), r => Assert.EndsWith("Pass}", r));
            Assert.EndsWith("Fail}", ThresholdResults(39.5)[0]);
        }

        /// <summary>The report's results of limit line 1 (upper threshold 40 dBm, which the report
        /// shows) and 2 (lower threshold 30 dBm) for a reading.</summary>
        static string[] ThresholdResults(double forwardDbm)
        {
            // Both thresholds are fixed at 40 upper and 30 lower; only the forward reading changes
            // between calls.
            byte[] data = PmReading(FshZ14, DirectionalMode, forwardDbm, 27);
            data = (byte[])Record("Osl.SA.PmRecorder", "Limit", data, 0u, true, 40.0);
            data = (byte[])Record("Osl.SA.PmRecorder", "Limit", data, 1u, false, 30.0);
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(data).Single();
            var results = ds.GetObject<iMeasurementResultData>().Content;
            Assert.Equal(40, Value(ds.GetObject<iMeasurementSetupData>().Content, "{LimitLine1Threshold}"));
            return new[] { "{ResultLimitLine1}", "{ResultLimitLine2}" }.Select(r => results.Single(i => i.Name == r).TextValue).ToArray();
        }

        [Fact]
        public void PowerIsShownInTheChosenUnit()
        {
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(PmReading(FshZ1, SingleMode, -10, 0)).Single();
            var gaugeData = ds.GetObject<iGaugeData>();

            gaugeData.Content.FwdPowerValueUnit = UnitsEnum.Watt;
            // -7 dBm is 10^-0.7 mW, about 0.1995 mW, and dividing by 1000 gives Watts; the {Power}
            // result row follows the gauge's unit.
            Assert.Equal(Math.Pow(10, -0.7) / 1000, gaugeData.Content.FwdPowerValue, 12);
            var power = ds.GetObject<iMeasurementResultData>().Content.Single(i => i.Name == "{Power}");
            Assert.Equal(UnitsEnum.Watt, power.Unit);
            Assert.Equal(Math.Pow(10, -0.7) / 1000, power.OriginalValue.Value, 12);

            // dB: relative to the reference level (-20 dBm)
            gaugeData.Content.FwdPowerValueUnit = UnitsEnum.dB;
            // -7 dBm against the -20 dBm reference gives -7 - (-20) = 13 dB.
            Assert.Equal(13, gaugeData.Content.FwdPowerValue, 9);

            // a unit the power meter does not have is not taken as one
            gaugeData.Content.FwdPowerValueUnit = UnitsEnum.Hertz;
            Assert.Equal(UnitsEnum.UnknownUnit, gaugeData.Content.FwdPowerValueUnit);
        }

        /// <summary>An interference analyser recording (levels in volts): a sweep of trace 1 from 1.0
        /// to 1.1 GHz with a 10 mV peak at the middle, and a spectrogram ring of three lines written
        /// four times, line n at n mV.</summary>
        static byte[] IanRecording(DateTime start)
        {
            // 711 samples from 1.0 to 1.1 GHz put index 355 at 1.0e9 + 355 / 710 * 0.1e9 = 1.05e9,
            // where the 10 mV peak sits.
            var y = Enumerable.Range(0, 711).Select(i => i == 355 ? 0.01 : 1e-5).ToArray();
            var data = (byte[])Record("NativeCore.Recorder", "Sweep", Empty("InterferenceAnalyzer"), 0u, 1.0e9, 1.1e9, y);
            for (int line = 0; line < 4; line++)
                data = (byte[])Record("NativeCore.Recorder", "SpectrogramLine", data, 3, Enumerable.Repeat((line + 1) * 1e-3, 711).ToArray(), start.AddSeconds(line));
            return data;
        }

        [Fact]
        public void InterferenceAnalyzerDatasetGivesSpectrumMarkersAndWaterfall()
        {
            iDataset ds = FileTypeHelper.GetDatasetFromMemory(IanRecording(new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc))).Single();
            // An interference analyser buffer reports the mode string "Waterfall".
            Assert.Equal("Waterfall", ds.GetModeString());
            Assert.Equal(typeof(iSpectrumSetup), ds.GetSetupType());

            var spectrum = ds.GetObject<iSpectrum>();
            Assert.Equal(711, spectrum.Trace.Yseries.Length);
            Assert.Equal(0.01, spectrum.Trace.Yseries.Max());
            Assert.Equal(1.0e9, spectrum.XMin);
            Assert.Equal(1.1e9, spectrum.XMax);
            Assert.Equal(UnitsEnum.Hertz, ds.GetObject<iSpectrumSetup>().XUnit);

            var markers = ds.GetObject<iMarkerSetup>();
            markers.Markers[0].Enabled = true;
            // Moving a marker to the peak puts it at 1.05e9, the peak's frequency, and marks the
            // dataset dirty.
            markers.SetMarkerToMaxPeak(0);
            Assert.Equal(1.05e9, markers.Markers[0].Value, 0);
            Assert.True(ds.DirtyFlag());

            // Header groups can be null, so they are replaced by empty arrays before flattening.
            Assert.NotEmpty(ds.GetObject<iHeaderData>().Content.SelectMany(c => c ?? new iDataContainer[0]));
            Assert.Equal(DateTime.Now.ToShortDateString(), ds.GetObject<iMeasurementSetupData>().Content.Single(i => i.Name == "{Date}").TextValue);
            Assert.NotNull(ds.GetObject<iMeasurementResultData>().Content);
            Assert.NotEmpty(ds.GetObject<iMarkerData>().Content);
            // exported in dBm: 10 mV at 50 ohm
            Assert.Equal(10 * Math.Log10(0.01 * 0.01 / 50 * 1000), ds.GetObject<iCSVData>().TraceValues.Yseries.Max(), 9);
            Assert.NotNull(ds.GetObject<iSystemApplicationData>());
            // Three traces, the size of the ring, even though four lines were written.
            Assert.Equal(3u, ds.GetObject<iWaterfall>().GetNumTraces());

            Assert.True(ds.Save(file));
            Assert.False(ds.DirtyFlag());
            var reopened = FileTypeHelper.GetDatasetFromFile(file).Single();
            Assert.Equal(1.05e9, reopened.GetObject<iMarkerSetup>().Markers[0].Value, 0);
            // The moved marker is saved, and the reopened bytes equal the saved dataset's.
            Assert.True(ds.ToMemory().SequenceEqual(reopened.ToMemory()));

            // a transducer measuring in dBuA/m offers no volt-per-meter unit
            const int CurrentUnit = 9;
            var current = (byte[])Record("NativeCore.Recorder", "Transducer", IanRecording(DateTime.UtcNow), CurrentUnit);
            // After the transducer record, the unit list holds exactly that one unit.
            Assert.Equal(new[] { UnitsEnum.dBuAPerMeter }, FileTypeHelper.GetDatasetFromMemory(current).Single().GetObject<iSpectrumSetup>().UnitsList.ToArray());
        }

        [Fact]
        public void WaterfallRowsFollowTheRing()
        {
            var start = new DateTime(2024, 5, 1, 12, 0, 0, DateTimeKind.Utc);
            var waterfall = FileTypeHelper.GetDatasetFromMemory(IanRecording(start)).Single().GetObject<iWaterfall>();

            // the fourth line overwrote the first row: one wrap, the next write goes to row 1
            Assert.Equal(1u, waterfall.GetCycle());
            // Rows 0, 1, 2 take the lines at 1, 2 and 3 mV, then the 4 mV line goes to row 0
            // again, which gives the values and times checked below.
            Assert.Equal(1u, waterfall.GetWritePtr());
            Assert.Equal(4e-3, waterfall.GetTrace(0)[0]);
            Assert.Equal(2e-3, waterfall.GetTrace(1)[710]);
            Assert.Equal(start.AddSeconds(3), waterfall.GetDateTime(0));
            Assert.Equal(start.AddSeconds(2), waterfall.GetDateTime(2));
            // Index 3 lies beyond the three rows, so it is invalid and has no time.
            Assert.False(waterfall.IsTraceValid(3));
            Assert.Null(waterfall.GetDateTime(3));
            Assert.Equal(3e-3, waterfall.GetISpectrumOfIndex(2).Trace.Yseries.Max());
            Assert.Equal(711, waterfall.NumberOfSamples());

            // One line of a single sample: only row 0 is filled, and an unwritten row gives an
            // empty trace.
            var single = (byte[])Record("NativeCore.Recorder", "SpectrogramLine", Empty("InterferenceAnalyzer"), 3, new[] { 1e-3 }, start);
            waterfall = FileTypeHelper.GetDatasetFromMemory(single).Single().GetObject<iWaterfall>();
            Assert.True(waterfall.IsTraceValid(0));
            Assert.False(waterfall.IsTraceValid(1));
            Assert.Empty(waterfall.GetTrace(1));
        }
    }
}
