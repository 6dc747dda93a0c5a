/*
 * Exercises the editors, measurement standards, wizard and library information that
 * DllLoader.GetInstance creates for the FSH4 type. Most are filled, saved into a temporary folder
 * made for each test, loaded into a second instance and compared field by field. The other tests
 * drive their validity checks across their limits; nothing here talks to an instrument.
 */
using System;
using System.IO;
using System.Linq;
using InstrumentView.Helpers;
using InstrumentViewInterface;
using InstrumentViewInterface.Wizard;
using Xunit;

namespace InstrumentView.Tests.NorviRio
{
    /// <summary>The editors, standards, wizard and library information of NorviRioLib, as the viewer
    /// gets them through DllLoader.</summary>
    public class EditorTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps each test instance's folder apart; the constructor creates it
        /// and Dispose removes it with its contents.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "editor-tests-" + Guid.NewGuid().ToString("N"));

        public EditorTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// This method hides System.IO.File inside the class, so WriteText has to name
        /// System.IO.File in full.
        /// </summary>
        string File(string name) { return Path.Combine(dir, name); }
        /// <summary>
        /// The tests treat every call as a new, empty object for the FSH4 type.
        /// </summary>
        static T Get<T>() { return DllLoader.GetInstance<T>("FSH4"); }

        [Fact]
        public void LimitLineIsSavedAndLoaded()
        {
            var line = Get<iEditorLimitLine>();
            line.Name = "Mask1";
            line.Description = "upper mask";
            line.XUnit = UnitsEnum.Hertz;
            line.YUnit = UnitsEnum.dBuV;
            line.XScaling = XScalingEnum.Relative;
            foreach (var p in new[] { Tuple.Create(1e6, -10.0), Tuple.Create(2e6, -20.0) })
            {
                // CreateDataPoint returns the new point's index, which SetX and SetY then address.
                int i = line.CreateDataPoint();
                line.SetX(i, p.Item1);
                line.SetY(i, p.Item2);
            }
            line.Save(File("mask.lim"));

            var loaded = Get<iEditorLimitLine>();
            loaded.Load(File("mask.lim"));
            Assert.Equal("Mask1", loaded.Name);
            Assert.Equal("upper mask", loaded.Description);
            Assert.Equal(UnitsEnum.Hertz, loaded.XUnit);
            Assert.Equal(UnitsEnum.dBuV, loaded.YUnit);
            Assert.Equal(XScalingEnum.Relative, loaded.XScaling);
            Assert.Equal(2, loaded.GetNofDataPoints());
            // Index 1 is the second point added: 2 MHz at -20.
            Assert.Equal(2e6, loaded.GetX(1));
            Assert.Equal(-20.0, loaded.GetY(1));
            Assert.True(loaded.IsValid());

            // A slash makes a name invalid, and so does a name one character over MaxNameLength.
            Assert.False(loaded.IsValidName("a/b"));
            Assert.False(loaded.IsValidName(new string('x', (int)loaded.MaxNameLength + 1)));
            // dBm is refused as an X unit but accepted as a Y unit.
            Assert.False(loaded.IsValidXUnit(UnitsEnum.dBm));
            Assert.True(loaded.IsValidYUnit(UnitsEnum.dBm));
        }

        [Fact]
        public void LimitLinePointsAreValidatedAndSorted()
        {
            var line = Get<iEditorLimitLine>();
            // A single point at 5 MHz is too few points, so both checks fail.
            line.SetX(line.CreateDataPoint(), 5e6);
            Assert.False(line.IsValidNofDataPoints());
            Assert.False(line.IsValid());

            // A second point at 1 MHz fixes the count, but the points run downward, so IsValid
            // stays false until Sort puts 1 MHz at index 0.
            line.SetX(line.CreateDataPoint(), 1e6);
            Assert.True(line.IsValidNofDataPoints());
            Assert.False(line.IsValid());

            line.Sort();
            Assert.True(line.IsValid());
            Assert.Equal(1e6, line.GetX(0));
        }

        [Fact]
        public void ChannelTableIsSavedAndLoaded()
        {
            var table = Get<iChannelTable>();
            table.TableName = "GSM";
            table.TableDescription = "uplink";
            // CreateBand returns the index of the new band for the setters below.
            int band = table.CreateBand();
            table.SetBandName(band, "P-GSM");
            table.SetFirstChannelNr(band, 1);
            table.SetNofChannels(band, 124);
            table.SetFirstCenterFrequency(band, 890.2e6);
            table.SetChannelSpacing(band, 200e3);
            table.Save(File("gsm.chn"));

            var loaded = Get<iChannelTable>();
            loaded.Load(File("gsm.chn"));
            Assert.Equal("GSM", loaded.TableName);
            Assert.Equal("uplink", loaded.TableDescription);
            Assert.Equal(1, loaded.NofBands);
            Assert.Equal("P-GSM", loaded.GetBandName(0));
            Assert.Equal(124, loaded.GetNofChannels(0));
            Assert.Equal(200e3, loaded.GetChannelSpacing(0));
            Assert.True(loaded.Check());
            // The CSV text opens with the name and description rows and then one row per band:
            // band number, name and first channel.
            Assert.StartsWith("Channel Table Name,GSM" + Environment.NewLine + "Description,uplink" + Environment.NewLine + "1,P-GSM, 1, ", loaded.GetCSVData());

            // A file headed LIMITLINE is not a channel table, and Load throws rather than
            // returning false.
            Assert.Throws<InvalidDataException>(() => loaded.Load(WriteText("other.chn", "LIMITLINE 10\n\n\n0123456789")));
        }

        [Fact]
        public void ChannelTableChecksOverlapsAndEmptyBands()
        {
            var table = Get<iChannelTable>();
            // The bands are created as first channel 100, then 1, then 50; band 50 has no
            // channels. Band 100 covers 100 to 109 and band 1 covers 1 to 10.
            foreach (var first in new[] { 100, 1, 50 })
            {
                int band = table.CreateBand();
                table.SetBandName(band, "B" + first);
                table.SetFirstChannelNr(band, first);
                table.SetNofChannels(band, first == 50 ? 0 : 10);
                table.SetChannelSpacing(band, 1e5);
            }
            Assert.False(table.Check());
            // 105 lies in band 100's range; 50 belongs only to the empty band, so it is no valid
            // channel.
            Assert.True(table.IsValidChannelNr(105));
            Assert.False(table.IsValidChannelNr(50));

            // Verify leaves two bands with B1 first: the empty band is gone and the rest are
            // ordered by first channel.
            table.Verify();
            Assert.Equal(2, table.NofBands);
            Assert.Equal("B1", table.GetBandName(0));
            Assert.True(table.Check());

            // Band 1 is now B100; starting it at 5 gives channels 5 to 14, which overlap B1's 1 to
            // 10.
            table.SetFirstChannelNr(1, 5);
            Assert.True(table.IsInterleaved());
            Assert.False(table.Check());
        }

        [Fact]
        public void QuickNameTableIsSavedLoadedAndCleared()
        {
            var names = Get<iQuickNameTable>();
            // After a reload, setting the entry at (1, 2) shows as 3 rows and 2 columns, one past
            // each index.
            names.SetValue(1, 2, "Antenna");
            names.Save(File("names.qnt"));

            var loaded = Get<iQuickNameTable>();
            loaded.Load(File("names.qnt"));
            Assert.Equal("Antenna", loaded.GetValue(1, 2));
            Assert.Equal(3u, loaded.NrOfRows);
            Assert.Equal(2u, loaded.NrOfColumns);
            // An entry one character over MaxEntryLength throws ArgumentException.
            Assert.Throws<ArgumentException>(() => loaded.SetValue(0, 0, new string('x', (int)loaded.MaxEntryLength + 1)));

            loaded.Clear();
            Assert.Equal(0u, loaded.NrOfRows);
        }

        [Fact]
        public void TransducerIsSavedAndLoaded()
        {
            var transducer = Get<iTransducer>();
            transducer.Name = "HL223";
            transducer.TransducerType = TransducerTypeEnum.Isotropic;
            // Three factor sets, d = 0 to 2, each have two points with levels raised by d; set 2
            // holds 22 at 1 GHz.
            for (int d = 0; d < 3; d++)
                transducer.SetFactors(d, new[] { new DoublePoint(200e6, 10 + d), new DoublePoint(1e9, 20 + d) });
            Assert.True(transducer.Save(File("antenna.tdf")));

            var loaded = Get<iTransducer>();
            Assert.True(loaded.Load(File("antenna.tdf")));
            Assert.Equal("HL223", loaded.Name);
            Assert.Equal(TransducerTypeEnum.Isotropic, loaded.TransducerType);
            // Unit was never set; after loading an Isotropic transducer it reads dBuVPerMeter.
            Assert.Equal(UnitsEnum.dBuVPerMeter, loaded.Unit);
            Assert.Equal(22.0, loaded.GetFactors(2)[1].Y);
            Assert.True(loaded.VerifyNrOfFactors());

            // Unlike the channel table, a transducer's Load returns false for a file of another
            // kind and for a missing file.
            Assert.False(loaded.Load(WriteText("mask.lim", "LIMITLINE 4\n\n\n0123")));
            Assert.False(loaded.Load(File("missing.tdf")));
        }

        [Fact]
        public void TransducerInterpolatesAndVerifiesItsFactors()
        {
            var transducer = Get<iTransducer>();
            transducer.TransducerType = TransducerTypeEnum.Primary;
            // The factors form a triangle: 0 at 0 Hz, 63 at 630 kHz and 0 again at 1.26 MHz.
            transducer.SetFactors(0, new[] { new DoublePoint(0, 0), new DoublePoint(630e3, 63), new DoublePoint(1260e3, 0) });

            // The curve has 631 points, 2 kHz apart. Point 150 is 300 kHz, 63·300/630 = 30; point
            // 315 is the 63 peak; point 400 is 800 kHz, 63·460/630 = 46.
            DoublePoint[] curve = transducer.Interpolate(0);
            Assert.Equal(631, curve.Length);
            Assert.Equal(1260e3, curve[630].X, 6);
            Assert.Equal(300e3, curve[150].X, 6);
            Assert.Equal(30.0, curve[150].Y, 6);
            Assert.Equal(63.0, curve[315].Y, 6);
            Assert.Equal(46.0, curve[400].Y, 6);
            Assert.True(transducer.VerifyAscendingOrder());

            // 3 MHz before 1 MHz breaks ascending order until Sort(0) reorders that set.
            transducer.SetFactors(0, new[] { new DoublePoint(3e6, 30), new DoublePoint(1e6, 10) });
            Assert.False(transducer.VerifyAscendingOrder());
            transducer.Sort(0);
            Assert.True(transducer.VerifyAscendingOrder());
            // A set with only one factor fails VerifyNrOfFactors.
            transducer.SetFactors(0, new[] { new DoublePoint(3e6, 30) });
            Assert.False(transducer.VerifyNrOfFactors());
        }

        [Fact]
        public void WizardMeasurementSetIsSavedAndLoaded()
        {
            var wizard = Get<iWizard>();
            wizard.SetMeasSetName("Site A");
            wizard.SetCableLength(12.5);
            wizard.AddSerialNumber("101234");
            // AddDataset takes the path of a file with a DATASET header; AddMeasurement(0) ties a
            // measurement to that first dataset and returns its index.
            wizard.AddDataset(WriteText("fsh4.set", "DATASET FSH4 SpectrumAnalyzer\n"));
            uint meas = wizard.AddMeasurement(0);
            wizard.SetMeasName(meas, "Return loss");
            wizard.SetBnc1Mode(meas, BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_REF);
            wizard.SetBiasTMode(meas, BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_2);
            wizard.SetSpecificCalibrationType(meas, wizard.Setup.CalibrationTypes[2]);
            // Four bytes are passed with a length of 3, and only the first three come back after
            // loading.
            wizard.SetBitmap(meas, new byte[] { 1, 2, 3, 4 }, 3);
            wizard.Save(File("site.mst"), true);

            var loaded = Get<iWizard>();
            // The file was saved with true, and loading it with false fails while true succeeds.
            Assert.False(loaded.Load(File("site.mst"), false));
            Assert.True(loaded.Load(File("site.mst"), true));
            Assert.Equal("Site A", loaded.GetMeasSetName());
            Assert.True(loaded.HasCableLength());
            Assert.Equal(12.5, loaded.GetCableLength());
            Assert.Equal("101234", loaded.GetSerialNumber(0));
            Assert.Equal(1u, loaded.GetNofDatasets());
            Assert.Equal("DATASET FSH4 SpectrumAnalyzer\n", System.Text.Encoding.ASCII.GetString(loaded.GetBinaryData(0)));
            Assert.Equal(1u, loaded.GetNofMeasurements());
            Assert.Equal(0u, loaded.GetMeasDatasetID(0));
            Assert.Equal("Return loss", loaded.GetMeasName(0));
            Assert.Equal(BiasTInterfaces.Bnc1Mode.BNC1MODE_EXT_REF, loaded.GetBnc1Mode(0));
            Assert.Equal(BiasTInterfaces.BiasTMode.BIAS_T_MODE_PORT_2, loaded.GetBiasTMode(0));
            Assert.Equal(wizard.Setup.CalibrationTypes[2], loaded.GetSpecificCalibrationType(0));
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded.GetBitmap(0));

            // Only the instrument type has to match: FSH4 in another mode passes, FSH8 fails.
            Assert.True(loaded.DatasetCheckModelNumber(WriteText("fsh4b.set", "DATASET FSH4 PowerMeter\n")));
            Assert.False(loaded.DatasetCheckModelNumber(WriteText("fsh8.set", "DATASET FSH8 SpectrumAnalyzer\n")));
            // Only dataset 0 exists, so a measurement for dataset 1 is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => loaded.AddMeasurement(1));
        }

        [Fact]
        public void StandardsAreSavedAndLoaded()
        {
            var acp = Get<iAdjacentChannelPower>();
            acp.SetName("WCDMA");
            acp.SetNofAdjChannels(2);
            acp.SetAdjChannelSpacing(1, 10e6);
            acp.Save(File("wcdma.acp"));
            var obw = Get<iOccupiedBandwidth>();
            obw.SetName("LTE");
            obw.SetChannelBandwidth(9e6);
            obw.Save(File("lte.obw"));
            var sem = Get<iSpectrumEmissionMask>();
            sem.SetName("Mask");
            sem.SetRangeStop(0, 1e6);
            sem.Save(File("mask.sem"));
            var tdma = Get<iTDMAStandard>();
            tdma.SetName("GSM");
            tdma.SetBurstLength(542.8e-6);
            tdma.Save(File("gsm.tdma"));

            var acp2 = Get<iAdjacentChannelPower>();
            acp2.Load(File("wcdma.acp"));
            Assert.Equal("WCDMA", acp2.GetName());
            Assert.Equal(10e6, acp2.GetAdjChannelSpacing(1));
            Assert.True(acp2.IsValidSignature() && acp2.IsValidData());
            var obw2 = Get<iOccupiedBandwidth>();
            obw2.Load(File("lte.obw"));
            Assert.Equal(9e6, obw2.GetChannelBandwidth());
            Assert.True(obw2.IsValidSignature() && obw2.IsValidData());
            var sem2 = Get<iSpectrumEmissionMask>();
            sem2.Load(File("mask.sem"));
            Assert.Equal("Mask", sem2.GetName());
            Assert.Equal(1e6, sem2.GetRangeStop(0));
            var tdma2 = Get<iTDMAStandard>();
            tdma2.Load(File("gsm.tdma"));
            Assert.Equal(542.8e-6, tdma2.GetBurstLength());
            Assert.True(tdma2.IsValidSignature() && tdma2.IsValidData());

            // An OBW file loaded as TDMA fails the signature check, and the earlier burst length
            // is kept.
            tdma2.Load(File("lte.obw"));
            Assert.False(tdma2.IsValidSignature());
            Assert.Equal(542.8e-6, tdma2.GetBurstLength());
        }

        [Fact]
        public void StandardsKeepTheirValidityRanges()
        {
            var acp = Get<iAdjacentChannelPower>();
            // 13 adjacent channels is over the accepted count; with 2, channel 1's spacing is
            // invalid until a spacing is set.
            acp.SetNofAdjChannels(13);
            Assert.False(acp.IsValidNofAdjChannels());
            acp.SetNofAdjChannels(2);
            Assert.False(acp.IsValidAdjChannelSpacing(1));
            acp.SetAdjChannelSpacing(1, 10e6);
            Assert.True(acp.IsValidData());
            // An enabled absolute limit of 250 is out of range and fails the whole standard's data
            // check.
            acp.SetAdjChannelAbsLimitEnabled(0, true);
            acp.SetAdjChannelAbsLimit(0, 250);
            Assert.False(acp.IsValidAbsLimit(0));
            Assert.False(acp.IsValidData());

            var obw = Get<iOccupiedBandwidth>();
            // With automatic video bandwidth off, 30 MHz is refused while the resolution bandwidth
            // stays valid.
            obw.SetAutoVideoBandwidth(false);
            obw.SetVideoBandwidth(30e6);
            Assert.True(obw.IsValidResolutionBandwidth());
            Assert.False(obw.IsValidVideoBandwidth());
            Assert.False(obw.IsValidData());

            var sem = Get<iSpectrumEmissionMask>();
            // The two segments meet at -1 MHz, so the mask is consistent; moving the second start
            // to 0 opens a gap, and zero segments fail the size check.
            sem.SetNrOfSegments(2);
            sem.SetRangeStart(0, -5e6);
            sem.SetRangeStop(0, -1e6);
            sem.SetRangeStart(1, -1e6);
            sem.SetRangeStop(1, 1e6);
            Assert.True(sem.SizeChecksOk() && sem.AreSegmentsConsistent() && sem.IsValidData());
            sem.SetRangeStart(1, 0);
            Assert.False(sem.AreSegmentsConsistent());
            sem.SetNrOfSegments(0);
            Assert.False(sem.SizeChecksOk());

            var tdma = Get<iTDMAStandard>();
            // A 2 ms burst with a fixed 1 ms sweep time is reported invalid.
            tdma.SetAutoSweepTime(false);
            tdma.SetSweepTime(1e-3);
            tdma.SetBurstLength(2e-3);
            Assert.False(tdma.IsValidBurstLength());
            Assert.False(tdma.IsValidData());
            tdma.SetAutoResolutionBandwidth(false);
            tdma.SetResolutionBandwidth(30e6);
            Assert.False(tdma.IsValidResolutionBandwidth());
        }

        [Fact]
        public void LibraryInformationNamesTheInstruments()
        {
            var info = Get<iLibraryInformation>();
            // FSC6 counts as supported even though the library was fetched for FSH4.
            Assert.Contains("FSH4", info.GetSupportedInstrumentTypes());
            Assert.True(DllLoader.InstrumentTypeIsSupported("FSC6"));
            Assert.True(info.IsFeatureSupported("MenuLimitLine"));
            Assert.False(info.IsFeatureSupported("MenuLimitsFileAmaAm"));
            Assert.Equal("0AAD", info.GetVID());
            Assert.Contains("0059", info.GetPID());
        }

        /// <summary>
        /// The text is written into the test folder, and the path is returned for Load and the
        /// checks.
        /// </summary>
        string WriteText(string name, string text)
        {
            System.IO.File.WriteAllText(File(name), text);
            return File(name);
        }
    }
}
