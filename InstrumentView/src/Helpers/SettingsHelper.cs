/*
 * Reads and writes the application's user settings through Settings.Default: window placement, a
 * default instrument family, known LAN devices, default and last-used directories for the local
 * and remote sides, color preferences and wizard instrument serials. Each getter that reads
 * Settings.Default first calls UpgradeOnce, which carries values over from the previous version's
 * settings while UpgradeRequired is set. Every setter writes its property and calls Save at once.
 * Keyed lists are stored as SerializableNameValueCollection objects and returned as lazy key/value
 * sequences; colors and serial lists are stored as strings and converted on the way in and out.
 * Factory methods build default directory and color tables from resource strings without storing
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using InstrumentView.Model;
using InstrumentView.Properties;

namespace InstrumentView.Helpers
{
    /// <summary>
    /// Thin wrappers over Settings.Default. Getters make sure Upgrade has run once per version
    /// before reading, so that values from a previous application version are carried over. Every
    /// setter saves at once.
    /// </summary>
    public static class SettingsHelper
    {
        /// <summary>
        /// Runs Upgrade only while UpgradeRequired is set, then clears the flag so later calls
        /// return at once. The cleared flag is only in memory until the next Save. Setters never
        /// call this method, so the carry-over happens only when a getter or Save runs.
        /// </summary>
        private static void UpgradeOnce()
        {
            if (!Settings.Default.UpgradeRequired) return;
            Settings.Default.Upgrade();
            Settings.Default.UpgradeRequired = false;
        }
        /// <summary>
        /// Clamps before storing: top and left to at least 0, width to at least 800, height to at
        /// least 600, and Minimized becomes Normal. For example, (-20, 50, 640, 900, Minimized)
        /// stores (0, 50, 800, 900, Normal). NaN passes through unchanged because every comparison
        /// with NaN is false, which is why the getters test for NaN.
        /// </summary>
        public static void SetWindowState(double top, double left, double width, double height, WindowState windowState)
        {
            Settings.Default.WindowTop = top < 0 ? 0 : top;
            Settings.Default.WindowLeft = left < 0 ? 0 : left;
            Settings.Default.WindowWidth = width < 800 ? 800 : width;
            Settings.Default.WindowHeight = height < 600 ? 600 : height;
            Settings.Default.WindowState = windowState == WindowState.Minimized ? WindowState.Normal : windowState;
            Settings.Default.Save();
        }

        public static Point GetWindowLocation()
        {
            UpgradeOnce();
            // Falls back to (0, 0) if either stored coordinate is NaN. Note that the returned
            // Point carries the top value in X and the left value in Y, so callers must read it in
            // that order.
            return double.IsNaN(Settings.Default.WindowTop) || double.IsNaN(Settings.Default.WindowLeft) ? new Point(0, 0) : new Point(Settings.Default.WindowTop, Settings.Default.WindowLeft);
        }

        public static Point GetWindowDimensions()
        {
            UpgradeOnce();
            // The returned Point carries width in X and height in Y, with a 1000 by 780 fallback
            // if either is NaN. This matches the values InitializeWindowDimensions writes.
            return double.IsNaN(Settings.Default.WindowWidth) || double.IsNaN(Settings.Default.WindowHeight) ? new Point(1000, 780) : new Point(Settings.Default.WindowWidth, Settings.Default.WindowHeight);
        }

        public static WindowState GetWindowState()
        {
            UpgradeOnce();
            // SetWindowState never stores Minimized, so a value saved through it restores as
            // Normal or Maximized.
            return Settings.Default.WindowState;
        }

        public static string GetDefaultInstrumentFamily()
        {
            UpgradeOnce();
            // A null stored family is returned as an empty string, so callers never see null.
            return Settings.Default.DefaultInstrumentFamily ?? string.Empty;
        }

        public static void SetDefaultInstrumentFamily(string family)
        {
            // A null argument is stored as is and reads back as an empty string through
            // GetDefaultInstrumentFamily.
            Settings.Default.DefaultInstrumentFamily = family;
            Settings.Default.Save();
        }

        public static IEnumerable<KeyValuePair<string, string>> GetKnownIPDevices()
        {
            UpgradeOnce();
            // The query is lazy and the lambda re-reads the property for each key. A
            // SetKnownIPDevices call made before the sequence is enumerated therefore changes what
            // it yields.
            return Settings.Default.KnownIPDevices == null ? Enumerable.Empty<KeyValuePair<string, string>>() : Settings.Default.KnownIPDevices.Cast<string>().Select(key => new KeyValuePair<string, string>(key, Settings.Default.KnownIPDevices[key]));
        }

        /// <summary>
        /// Replaces the stored collection as a whole rather than merging. DeviceName is the key and
        /// AddressString the value. An empty input stores an empty collection, which
        /// GetKnownIPDevices then returns as an empty sequence.
        /// </summary>
        public static void SetKnownIPDevices(IEnumerable<LanDevice> devices)
        {
            var collection = new SerializableNameValueCollection();
            foreach (var dev in devices)
            {
                collection.Add(dev.DeviceName, dev.AddressString);
            }

            Settings.Default.KnownIPDevices = collection;
            Settings.Default.Save();
        }

        /// <summary>
        /// localDir picks the local or the remote collection. A null collection gives an empty
        /// sequence, and values are read lazily on enumeration, as in GetKnownIPDevices.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetDefaultDirectories(bool localDir)
        {
            UpgradeOnce();
            if (localDir)
            {
                return Settings.Default.DirectoriesDefaultLocal == null ? Enumerable.Empty<KeyValuePair<string, string>>() : Settings.Default.DirectoriesDefaultLocal.Cast<string>().Select(key => new KeyValuePair<string, string>(key, Settings.Default.DirectoriesDefaultLocal[key]));
            }
            return Settings.Default.DirectoriesDefaultRemote == null ? Enumerable.Empty<KeyValuePair<string, string>>() : Settings.Default.DirectoriesDefaultRemote.Cast<string>().Select(key => new KeyValuePair<string, string>(key, Settings.Default.DirectoriesDefaultRemote[key]));
        }

        /// <summary>
        /// Builds a fresh collection from the pairs and swaps it in for the chosen side. Keys
        /// missing from the input are dropped, unlike SetDefaultDirectory, which edits one key in
        /// place.
        /// </summary>
        public static void SetDefaultDirectories(IEnumerable<KeyValuePair<string, string>> directories, bool localDir)
        {
            if (localDir)
            {
                var collection = new SerializableNameValueCollection();
                foreach (var dev in directories)
                {
                    collection.Add(dev.Key, dev.Value);
                }

                Settings.Default.DirectoriesDefaultLocal = collection;
                Settings.Default.Save();
            }
            else
            {
                var collection = new SerializableNameValueCollection();
                foreach (var dev in directories)
                {
                    collection.Add(dev.Key, dev.Value);
                }

                Settings.Default.DirectoriesDefaultRemote = collection;
                Settings.Default.Save();
            }
            
        }

        /// <summary>
        /// Same lazy, null-tolerant read as GetDefaultDirectories, over the last-used collections.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> GetLastDirectories(bool localDir)
        {
            UpgradeOnce();
            if (localDir)
            {
                return Settings.Default.DirectoriesLastLocal == null ? Enumerable.Empty<KeyValuePair<string, string>>() : Settings.Default.DirectoriesLastLocal.Cast<string>().Select(key => new KeyValuePair<string, string>(key, Settings.Default.DirectoriesLastLocal[key]));
            }
            return Settings.Default.DirectoriesLastRemote == null ? Enumerable.Empty<KeyValuePair<string, string>>() : Settings.Default.DirectoriesLastRemote.Cast<string>().Select(key => new KeyValuePair<string, string>(key, Settings.Default.DirectoriesLastRemote[key]));
        }

        /// <summary>
        /// Replaces the chosen last-used collection as a whole, so keys absent from the input are
        /// removed.
        /// </summary>
        public static void SetLastDirectories(IEnumerable<KeyValuePair<string, string>> directories, bool localDir)
        {
            if (localDir)
            {
                var collection = new SerializableNameValueCollection();
                foreach (var dev in directories)
                {
                    collection.Add(dev.Key, dev.Value);
                }

                Settings.Default.DirectoriesLastLocal = collection;
                Settings.Default.Save();
            }
            else
            {
                var collection = new SerializableNameValueCollection();
                foreach (var dev in directories)
                {
                    collection.Add(dev.Key, dev.Value);
                }

                Settings.Default.DirectoriesLastRemote = collection;
                Settings.Default.Save();
            }
        }

        public static string GetDefaultDirectory(string control, bool localDir)
        {
            UpgradeOnce();
            // Looks up one entry by its control key; a missing key yields an empty string rather
            // than null.
            return localDir ? Settings.Default.DirectoriesDefaultLocal.Get(control) ?? string.Empty : Settings.Default.DirectoriesDefaultRemote.Get(control) ?? string.Empty;
        }

        /// <summary>
        /// Changes one key of the existing collection in place and keeps all other entries, then
        /// saves.
        /// </summary>
        public static void SetDefaultDirectory(string control, string directory, bool localDir, bool lastDir)
        {
            if (localDir)
            {
                Settings.Default.DirectoriesDefaultLocal.Set(control, directory);
            }
            else
            {
                Settings.Default.DirectoriesDefaultRemote.Set(control, directory);
            }

            Settings.Default.Save();
        }

        public static string GetLastDirectory(string control, bool localDir)
        {
            UpgradeOnce();
            // Same single-key lookup as GetDefaultDirectory, over the last-used collections; a
            // missing key gives an empty string.
            return localDir ? Settings.Default.DirectoriesLastLocal.Get(control) ?? string.Empty : Settings.Default.DirectoriesLastRemote.Get(control) ?? string.Empty;
        }

        /// <summary>
        /// Edits the chosen last-used collection in place for one control key, then saves.
        /// </summary>
        public static void SetLastDirectory(string control, string directory, bool localDir)
        {
            if (localDir)
            {
                Settings.Default.DirectoriesLastLocal.Set(control, directory);
            }
            else
            {
                Settings.Default.DirectoriesLastRemote.Set(control, directory);
            }

            Settings.Default.Save();
        }

        public static string GetLastTransferDirectory(bool localDir)
        {
            UpgradeOnce();
            // Falls back from the stored transfer directory to that side's home entry in the
            // default directories (LocalHome or RemoteHome). For example, a null remote transfer
            // directory with RemoteHome stored as "\F" returns "\F".
            return localDir ? 
                Settings.Default.DirectoriesLastLocalTransfer ?? GetDefaultDirectory(Properties.Resources.FileDirectory_LocalHome, true) ?? string.Empty : 
                Settings.Default.DirectoriesLastRemoteTransfer ?? GetDefaultDirectory(Properties.Resources.FileDirectory_RemoteHome, false) ?? string.Empty;
        }

        /// <summary>
        /// Transfer directories are single strings per side, not keyed collections.
        /// </summary>
        public static void SetLastTransferDirectory(string directory, bool localDir)
        {
            if (localDir)
            {
                Settings.Default.DirectoriesLastLocalTransfer = directory;
            }
            else
            {
                Settings.Default.DirectoriesLastRemoteTransfer = directory;
            }

            Settings.Default.Save();
        }

        public static IEnumerable<KeyValuePair<string, Color>> GetColorPreferences()
        {
            UpgradeOnce();
            // Each stored string is parsed back into a Color by ColorConverter while the sequence
            // is enumerated, not when this method is called. Strings written by
            // SetColorPreferences round-trip.
            return Settings.Default.ColorPreferences == null ? Enumerable.Empty<KeyValuePair<string, Color>>() : Settings.Default.ColorPreferences.Cast<string>().Select(key => new KeyValuePair<string, Color>(key, (Color)new ColorConverter().ConvertFrom(Settings.Default.ColorPreferences[key])));
        }

        public static void SetColorPreferences(IEnumerable<KeyValuePair<string, Color>> preferences)
        {
            var collection = new SerializableNameValueCollection();
            foreach (var dev in preferences)
            {
                // Color.ToString gives the "#AARRGGBB" hex form. For example, opaque pure red is
                // stored as "#FFFF0000", which GetColorPreferences parses back.
                collection.Add(dev.Key, dev.Value.ToString());
            }

            Settings.Default.ColorPreferences = collection;
            Settings.Default.Save();
        }

        public static void InitializeWindowDimensions()
        {
            // These values pass SetWindowState's clamps unchanged and equal the NaN fallbacks in
            // GetWindowLocation and GetWindowDimensions. They are saved at once.
            SetWindowState(0, 0, 1000, 780, WindowState.Normal);
        }

        public static void InitializeDefaultDevice()
        {
            // Replaces the whole known-device list with one entry named "Default", built from the
            // DefaultDeviceAddress setting.
            SetKnownIPDevices(new List<LanDevice> {new LanDevice("Default", Settings.Default.DefaultDeviceAddress)});
        }

        public static List<KeyValuePair<string, string>> GetDefaultRemoteDirectories()
        {
            // Remote paths are rooted at a leading backslash, with no drive. For example, a folder
            // "F" and a subfolder "D" give "\F" for the home entry and "\F\D" for the others. The
            // list is built fresh on each call and not saved.
            var remoteFolder = "\\" + Resources.Directory_DefaultRemoteFolder;
            var directories = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(Resources.FileDirectory_RemoteHome, remoteFolder),
                new KeyValuePair<string, string>(Resources.FileDirectory_Datasets, remoteFolder + "\\" + Resources.Directory_DefaultDatasets),
                new KeyValuePair<string, string>(Resources.FileDirectory_Screenshots, remoteFolder + "\\" + Resources.Directory_DefaultScreenShots),
                new KeyValuePair<string, string>(Resources.FileDirectory_LimitLines, remoteFolder + "\\" + Resources.Directory_DefaultLimitLines),
                new KeyValuePair<string, string>(Resources.FileDirectory_Transducers, remoteFolder + "\\" + Resources.Directory_DefaultTransducers),
                new KeyValuePair<string, string>(Resources.FileDirectory_ChannelTables, remoteFolder + "\\" + Resources.Directory_DefaultChannelTables),
                new KeyValuePair<string, string>(Resources.FileDirectory_Standards, remoteFolder + "\\" + Resources.Directory_DefaultStandards),
                new KeyValuePair<string, string>(Resources.FileDirectory_QuickNameTables, remoteFolder + "\\" + Resources.Directory_DefaultQuickNamingTables)
            };

            return directories;
        }

        public static List<KeyValuePair<string, string>> GetDefaultLocalDirectories()
        {
            // The local root lies under the shared CommonDocuments folder. The list has ten
            // entries: the same keys as the remote list, with LocalHome instead of RemoteHome,
            // plus measurement sets and cable models.
            var localFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\" + Resources.Directory_DefaultLocalFolder;
            var directories = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>(Resources.FileDirectory_LocalHome, localFolder),
                new KeyValuePair<string, string>(Resources.FileDirectory_Datasets, localFolder + "\\" + Resources.Directory_DefaultDatasets),
                new KeyValuePair<string, string>(Resources.FileDirectory_Screenshots, localFolder + "\\" + Resources.Directory_DefaultScreenShots),
                new KeyValuePair<string, string>(Resources.FileDirectory_LimitLines, localFolder + "\\" + Resources.Directory_DefaultLimitLines),
                new KeyValuePair<string, string>(Resources.FileDirectory_Transducers, localFolder + "\\" + Resources.Directory_DefaultTransducers),
                new KeyValuePair<string, string>(Resources.FileDirectory_ChannelTables, localFolder + "\\" + Resources.Directory_DefaultChannelTables),
                new KeyValuePair<string, string>(Resources.FileDirectory_Standards, localFolder + "\\" + Resources.Directory_DefaultStandards),
                new KeyValuePair<string, string>(Resources.FileDirectory_QuickNameTables, localFolder + "\\" + Resources.Directory_DefaultQuickNamingTables),
                new KeyValuePair<string, string>(Resources.FileDirectory_MeasurementSets, localFolder + "\\" + Resources.Directory_DefaultMeasurementSets),
                new KeyValuePair<string, string>(Resources.FileDirectory_CableModels, localFolder + "\\" + Resources.Directory_DefaultCableModels)
            };

            return directories;
        }

        public static List<KeyValuePair<string, Color>> GetDefaultColors()
        {
            // One converter parses every hex string. Several keys share the same color, and the
            // list is built fresh on each call without being saved.
            var colorConverter = new ColorConverter();
            var colors = new List<KeyValuePair<string, Color>>
            {
                new KeyValuePair<string, Color>("Background", (Color) colorConverter.ConvertFrom("#FF080B0C")),
                new KeyValuePair<string, Color>("Grid", (Color) colorConverter.ConvertFrom("#FFC3CED5")),
                new KeyValuePair<string, Color>("Text", (Color) colorConverter.ConvertFrom("#FFFFFFFF")),
                new KeyValuePair<string, Color>("Trace1", (Color) colorConverter.ConvertFrom("#FFF6E93C")),
                new KeyValuePair<string, Color>("Trace2", (Color) colorConverter.ConvertFrom("#FF5AB13E")),
                new KeyValuePair<string, Color>("Trace3", (Color) colorConverter.ConvertFrom("#FFF9B233")),
                new KeyValuePair<string, Color>("Trace4", (Color) colorConverter.ConvertFrom("#FF66C7EB")),
                new KeyValuePair<string, Color>("MemoryTrace1", (Color) colorConverter.ConvertFrom("#FFFFFCC7")),
                new KeyValuePair<string, Color>("MemoryTrace2", (Color) colorConverter.ConvertFrom("#FFC2F0BD")),
                new KeyValuePair<string, Color>("MemoryTrace3", (Color) colorConverter.ConvertFrom("#FFFFE8BC")),
                new KeyValuePair<string, Color>("MemoryTrace4", (Color) colorConverter.ConvertFrom("#FFC1E9F7")),
                new KeyValuePair<string, Color>("Indicator", (Color) colorConverter.ConvertFrom("#FFE8432F")),
                new KeyValuePair<string, Color>("DisplayLine", (Color) colorConverter.ConvertFrom("#FF697BBB")),
                new KeyValuePair<string, Color>("Marker", (Color) colorConverter.ConvertFrom("#FF697BBB")),
                new KeyValuePair<string, Color>("DeltaMarker", (Color) colorConverter.ConvertFrom("#FF52B9A1")),
                new KeyValuePair<string, Color>("LimitLine1", (Color) colorConverter.ConvertFrom("#FFE8432F")),
                new KeyValuePair<string, Color>("LimitLine2", (Color) colorConverter.ConvertFrom("#FFE8432F")),
                new KeyValuePair<string, Color>("TxChannelLimitLine", (Color) colorConverter.ConvertFrom("#FFE8432F")),
                new KeyValuePair<string, Color>("AdjChannelLimitLine", (Color) colorConverter.ConvertFrom("#FF52B9A1"))
            };

            return colors;
        }

        public static List<string> GetInstrumentSerials()
        {
            UpgradeOnce();
            var serials = new List<string>();
            if (Settings.Default.WizardInstrumentSerials != null)
            {
                // RemoveEmptyEntries drops the trailing ';' that SetInstrumentSerials writes, so
                // "A;B;" yields ["A", "B"]. A null or empty setting gives an empty list.
                var splitSerials = Settings.Default.WizardInstrumentSerials.Split(new[] {';'}, System.StringSplitOptions.RemoveEmptyEntries);
                foreach (string serial in splitSerials)
                {
                    serials.Add(serial);
                }
            }
            return serials;
        }


        public static void SetInstrumentSerials(List<string> serials)
        {
            // Ends each serial with ';', so ["A", "B"] is stored as "A;B;" and an empty list as an
            // empty string. A serial that itself contains ';' would come back split in two.
            Settings.Default.WizardInstrumentSerials = string.Empty;
            foreach (var serial in serials)
            {
                Settings.Default.WizardInstrumentSerials += serial + ";";
            }
            
            Settings.Default.Save();
        }

        public static void Save()
        {
            // Runs any pending upgrade first, so the carried-over values and the cleared flag are
            // written together with the current changes.
            UpgradeOnce();
            Settings.Default.Save();
        }
    }
}
