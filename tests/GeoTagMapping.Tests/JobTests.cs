/*
 * Each test writes GPX files with Ui.Gpx into one shared temporary folder, then drives the main
 * form inside Ui.Run. Values are copied into locals on the UI thread and asserted after Run
 * returns. Ui.Dialogs holds the caption of each dialog once per form, in the order shown, and the
 * tests assert on it. Message boxes the handler leaves alone are closed by Ui, so Error or Warning
 * boxes end the step without blocking.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GeoTagMapping.Code.Model;
using GeoTagMapping.Code.View;
using Xunit;

namespace GeoTagMapping.Tests
{
    /// <summary>
    /// The jobs of the program, each driven through the main form as MVC joins it. One class, so
    /// that the UI threads do not run side by side.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Elements of doc.kml sit in this namespace, so lookups without it would find nothing.
        /// </summary>
        private static readonly XNamespace Kml = "http://www.opengis.net/kml/2.2";

        [Fact]
        public void AddFiles_RefusesDuplicate_ReportsFileWithoutPoints_IgnoresOtherExtensions()
        {
            string walk = Ui.Gpx("add.gpx", -55, -70);
            string empty = Path.Combine(Ui.Dir, "nopoints.gpx");
            // The file holds one waypoint with no time, name or signal level, and the test expects
            // it to be refused.
            File.WriteAllText(empty, "<gpx version=\"1.1\" xmlns=\"http://www.topografix.com/GPX/1/1\"><wpt lat=\"1\" lon=\"2\"/></gpx>");
            string text = Path.Combine(Ui.Dir, "notes.txt");
            // A file of another extension: the assertions below expect it neither listed nor given
            // a dialog of its own.
            File.WriteAllText(text, "x");
            string status = null;
            ListBox files = null;

            Ui ui = Ui.Run(u =>
            {
                u.Main.AddFiles(new[] { walk, text, empty });
                // Read here, before the duplicate add below can overwrite the status text.
                status = u.Status;
                u.Main.AddFiles(new[] { walk });
                files = u.Find<ListBox>(u.Main, "lbFiles");
            });

            Assert.Equal(new[] { walk }, files.Items.Cast<string>());
            Assert.Contains(empty + " has not been added", status);
            // The refused GPX file and the duplicate give one Error dialog between them.
            Assert.Equal(new[] { "Error" }, ui.Dialogs);
        }

        [Fact]
        public void ViewPoints_IncludeAndExclude()
        {
            string walk = Ui.Gpx("view.gpx", -55, -70, -90);
            List<GpsInfo> shown = null;
            string[] columns = null;
            Ui.Run(u =>
            {
                u.Main.AddFiles(new[] { walk });
                DataGridView grid = u.Find<DataGridView>(u.Main, "dgvPoints");
                columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText).ToArray();
                // The Include cell of the second row is found by its bound property and set
                // directly; the grid is bound to a List<GpsInfo>, so the change shows in that
                // object's Enabled.
                grid.Rows[1].Cells[grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == "Enabled").Index].Value = false;
                shown = (List<GpsInfo>)grid.DataSource;
            });

            Assert.Equal(new[] { "Include", "Longitude", "Latitude", "Level", "Name", "Description" }, columns);
            Assert.Equal(new[] { true, false, true }, shown.Select(p => p.Enabled));
            // Gpx gives the first point latitude 48.1; 0.1 degree is 6 minutes, hence 48°
            // 6.00000'.
            Assert.Equal("N 48° 6.00000'", shown[0].Latitude);
        }

        [Fact]
        public void RemoveFiles()
        {
            string a = Ui.Gpx("remove-a.gpx", -50), b = Ui.Gpx("remove-b.gpx", -60);
            string[] left = null;
            Ui.Run(u =>
            {
                u.Main.AddFiles(new[] { a, b });
                ListBox files = u.Find<ListBox>(u.Main, "lbFiles");
                // Selection is cleared first so that only a is selected when RemoveSelectedFiles
                // runs.
                files.ClearSelected();
                files.SelectedItem = a;
                u.Main.RemoveSelectedFiles();
                left = files.Items.Cast<string>().ToArray();
            });
            Assert.Equal(new[] { b }, left);
        }

        [Fact]
        public void ExportKmz_WritesStyledPlacemarks_InInvariantCulture()
        {
            string walk = Ui.Gpx("kmz.gpx", -55.5, -70.25, -90);
            string kmz = Path.Combine(Ui.Dir, "map.kmz");
            CultureInfo culture = CultureInfo.DefaultThreadCurrentCulture;
            // A German default culture has a comma as decimal separator, so the coordinate and
            // level assertions below fail if the export formats numbers with the culture instead
            // of invariantly; the finally restores the old default.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            Ui ui;
            try
            {
                ui = Ui.Run(u =>
                {
                    u.Main.AddFiles(new[] { walk });
                    u.Main.ExportMap(kmz);
                });
            }
            finally
            {
                CultureInfo.DefaultThreadCurrentCulture = culture;
            }

            Assert.Equal("Export", ui.Dialogs.Last());
            XDocument doc;
            using (ZipArchive zip = ZipFile.OpenRead(kmz))
            using (Stream s = zip.GetEntry("doc.kml").Open())
            {
                doc = XDocument.Load(s);
            }
            Assert.Equal("map.kmz", doc.Descendants(Kml + "name").First().Value);
            // The levels -55.5, -70.25 and -90 fall into three different styles, in that order.
            Assert.Equal(new[] { "#good", "#average", "#bad" }, doc.Descendants(Kml + "styleUrl").Select(e => e.Value));
            // KML colours are aabbggrr, so this is opaque green for the first style.
            Assert.Equal("ff008000", doc.Descendants(Kml + "Style").First().Descendants(Kml + "color").Single().Value);
            // KML writes longitude first: the first Gpx point is at latitude 48.1, longitude 11.5,
            // with a dot despite the German culture.
            Assert.Equal("11.5,48.1", doc.Descendants(Kml + "coordinates").First().Value);
            // The second point's level -70.25 keeps its decimals; Gpx writes a 3d fix for every
            // point.
            Assert.Equal("Signal Level: -70.25 (GPS fix)", doc.Descendants(Kml + "Placemark").ElementAt(1).Element(Kml + "description").Value);
        }

        [Fact]
        public void ExportKmz_CancelStopsTheRunningExport()
        {
            // 60000 waypoints, levels cycling from -40 down to -109, so the export is still
            // running when the progress dialog is first seen.
            string big = Ui.Gpx("big.gpx", Enumerable.Range(0, 60000).Select(i => -40.0 - i % 70).ToArray());
            string kmz = Path.Combine(Ui.Dir, "cancelled.kmz");
            Ui ui = Ui.Run(u =>
            {
                u.Main.AddFiles(new[] { big });
                u.Main.ExportMap(kmz);
            }, form =>
            {
                // Returning false leaves any other box to Ui to close; the progress view is never
                // closed by Ui, only by this Cancel click.
                if (form is ProgressView) Ui.Click(form, "btCancel");
                return false;
            });

            File.Delete(big);
            // Only the progress dialog appeared: a cancelled export shows neither the Export
            // message nor an error.
            Assert.Equal(new[] { "Exporting map" }, ui.Dialogs);
            Assert.False(File.Exists(kmz));
        }

        [Fact]
        public void ExportKmz_WriteErrorIsReported()
        {
            string walk = Ui.Gpx("kmzerror.gpx", -50);
            Ui ui = Ui.Run(u =>
            {
                u.Main.AddFiles(new[] { walk });
                // The folder "missing" does not exist, so writing the file fails.
                u.Main.ExportMap(Path.Combine(Ui.Dir, "missing", "map.kmz"));
            });
            Assert.Equal("Error", ui.Dialogs.Last());
        }

        [Fact]
        public void ExportCsv_WritesIncludedPoints()
        {
            string walk = Ui.Gpx("csv.gpx", -55, -70);
            // The name gets a semicolon and quotes to test CSV quoting.
            File.WriteAllText(walk, File.ReadAllText(walk).Replace("<name>P1</name>", "<name>P1; \"gate\"</name>"));
            string csv = Path.Combine(Ui.Dir, "points.csv");
            string status = null;
            Ui ui = Ui.Run(u =>
            {
                u.Main.AddFiles(new[] { walk });
                u.Main.ExportCsv(csv);
                status = u.Status;
                u.Main.ExportCsv(Path.Combine(Ui.Dir, "missing", "points.csv"));
            });

            string[] lines = File.ReadAllLines(csv);
            // A header line plus one line per included point.
            Assert.Equal(3, lines.Length);
            // Fields are separated by semicolons, and coordinates have no degree sign. The
            // frequency is joined with the current culture here, so the expected text follows
            // whatever culture the test runs under.
            Assert.Equal("1;2024-05-01;10:00:00;N 48 6.00000;E 11 30.00000;P0;;-55;dBm;" + 935.2 + ";MHz;200;kHz", lines[1]);
            // The field is quoted and its inner quotes doubled.
            Assert.Contains(";\"P1; \"\"gate\"\"\";;-70;", lines[2]);
            Assert.Contains("saved", status);
            Assert.Equal(new[] { "Error" }, ui.Dialogs);
        }

        [Fact]
        public void SettingsDialog_RefusesNonNumericInput_AndKeepsAcceptedValues()
        {
            // Counts how many times the handler has acted on a settings dialog, since the timer
            // calls it again on each tick.
            int step = 0;
            string shownAgain = null;
            Ui ui = Ui.Run(u =>
            {
                u.Main.ShowSettings();
                u.Main.ShowSettings();
            }, form =>
            {
                if (!(form is SettingsView)) return false;
                TextBox good = (TextBox)form.Controls.Find("tbGood", true).Single();
                // Step 0 enters text that is not a number and presses OK; the test expects a
                // Warning and the same settings form staying open. Step 1 then enters -50 on that
                // form and presses OK. Step 2 runs on the second settings form and reads back the
                // saved value.
                if (step == 0) { good.Text = "abc"; step++; Ui.Click(form, "btOk"); }
                else if (step == 1) { good.Text = "-50"; step++; Ui.Click(form, "btOk"); }
                else if (step == 2) { shownAgain = good.Text; step++; Ui.Click(form, "btCancel"); }
                return true;
            });

            // The second Settings is a new form from the second ShowSettings call; the Warning box
            // is closed by Ui, since the handler returns false for it.
            Assert.Equal(new[] { "Settings", "Warning", "Settings" }, ui.Dialogs);
            // The value comes back as a number formatted in the current culture, here "-50".
            Assert.Equal((-50.0).ToString(), shownAgain);
        }

        [Fact]
        public void SettingsAreKeptBetweenRuns()
        {
            string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // Settings are redirected to a folder under the test folder; the assertion below
            // expects Settings.xml under it in GeoTagMapping.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Ui.Dir, "config"));
            try
            {
                string shown = null;
                Ui.Run(u =>
                {
                    u.Mvc.LoadSettings();
                    u.Main.ShowSettings();
                    u.Mvc.SaveSettings();
                }, form =>
                {
                    if (!(form is SettingsView)) return false;
                    ((TextBox)form.Controls.Find("tbMaxZoomDistance", true).Single()).Text = "2500";
                    Ui.Click(form, "btOk");
                    return true;
                });
                // A new MVC in a second Run, so 2500 can only come from the settings file written
                // by SaveSettings.
                Ui.Run(u =>
                {
                    u.Mvc.LoadSettings();
                    u.Main.ShowSettings();
                }, form =>
                {
                    if (!(form is SettingsView)) return false;
                    shown = ((TextBox)form.Controls.Find("tbMaxZoomDistance", true).Single()).Text;
                    Ui.Click(form, "btCancel");
                    return true;
                });
                Assert.Equal("2500", shown);
                Assert.True(File.Exists(Path.Combine(Ui.Dir, "config", "GeoTagMapping", "Settings.xml")));
            }
            finally
            {
                // Restored so later tests find their settings in the usual place.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
            }
        }
    }
}
