/*
 * Declares the user-scoped settings that persist between runs, built on ApplicationSettingsBase.
 * Each property reads and writes the base indexer under its own name and casts the stored object
 * back to the property's type. The string in each indexer has to equal the property name, because
 * the base class finds settings by the names of the properties that carry the attributes; a
 * mismatched string makes the indexer throw. Callers reach every value through the one shared
 * Default instance.
 */
using System.Configuration;
using System.Windows;
using InstrumentView.Helpers;

namespace InstrumentView.Properties
{
    /// <summary>
    /// The user settings kept between runs (in the user's config file). Window values start as NaN,
    /// which SettingsHelper reads as "not set yet"; the collections start empty (null) and
    /// Initialization.EnsureSettingsInitialized fills them.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a SettingsBase wrapper whose value access is synchronized across
        /// threads, so the result is cast back to Settings. The instance is built once, when the
        /// class is first used, and every caller shares it.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// True until the settings of an earlier version have been taken over, once per version.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UpgradeRequired { get { return (bool)this["UpgradeRequired"]; } set { this["UpgradeRequired"] = value; } }

        /// <summary>
        /// The four geometry values are stored separately, so each one can be set or left at NaN on
        /// its own.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("NaN")]
        public double WindowTop { get { return (double)this["WindowTop"]; } set { this["WindowTop"] = value; } }

        [UserScopedSetting, DefaultSettingValue("NaN")]
        public double WindowLeft { get { return (double)this["WindowLeft"]; } set { this["WindowLeft"] = value; } }

        [UserScopedSetting, DefaultSettingValue("NaN")]
        public double WindowWidth { get { return (double)this["WindowWidth"]; } set { this["WindowWidth"] = value; } }

        [UserScopedSetting, DefaultSettingValue("NaN")]
        public double WindowHeight { get { return (double)this["WindowHeight"]; } set { this["WindowHeight"] = value; } }

        /// <summary>
        /// The default is the string "Normal", which the settings system converts to
        /// WindowState.Normal when the value is first read.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public WindowState WindowState { get { return (WindowState)this["WindowState"]; } set { this["WindowState"] = value; } }

        /// <summary>
        /// Without a DefaultSettingValue this string is null until something assigns it.
        /// </summary>
        [UserScopedSetting]
        public string DefaultInstrumentFamily { get { return (string)this["DefaultInstrumentFamily"]; } set { this["DefaultInstrumentFamily"] = value; } }

        /// <summary>
        /// The address of the instrument a run talks to until another is chosen; this machine by
        /// default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("127.0.0.1")]
        public string DefaultDeviceAddress { get { return (string)this["DefaultDeviceAddress"]; } set { this["DefaultDeviceAddress"] = value; } }

        /// <summary>
        /// These collections are serialized into the user config as whole objects, so a change made
        /// inside one is stored only once the settings are saved.
        /// </summary>
        [UserScopedSetting]
        public SerializableNameValueCollection KnownIPDevices { get { return (SerializableNameValueCollection)this["KnownIPDevices"]; } set { this["KnownIPDevices"] = value; } }

        [UserScopedSetting]
        public SerializableNameValueCollection DirectoriesDefaultLocal { get { return (SerializableNameValueCollection)this["DirectoriesDefaultLocal"]; } set { this["DirectoriesDefaultLocal"] = value; } }

        [UserScopedSetting]
        public SerializableNameValueCollection DirectoriesDefaultRemote { get { return (SerializableNameValueCollection)this["DirectoriesDefaultRemote"]; } set { this["DirectoriesDefaultRemote"] = value; } }

        [UserScopedSetting]
        public SerializableNameValueCollection DirectoriesLastLocal { get { return (SerializableNameValueCollection)this["DirectoriesLastLocal"]; } set { this["DirectoriesLastLocal"] = value; } }

        [UserScopedSetting]
        public SerializableNameValueCollection DirectoriesLastRemote { get { return (SerializableNameValueCollection)this["DirectoriesLastRemote"]; } set { this["DirectoriesLastRemote"] = value; } }

        [UserScopedSetting]
        public SerializableNameValueCollection ColorPreferences { get { return (SerializableNameValueCollection)this["ColorPreferences"]; } set { this["ColorPreferences"] = value; } }

        /// <summary>
        /// Unlike the keyed Directories collections above, each transfer folder is one plain
        /// string, so only a single last folder is kept for each side.
        /// </summary>
        [UserScopedSetting]
        public string DirectoriesLastLocalTransfer { get { return (string)this["DirectoriesLastLocalTransfer"]; } set { this["DirectoriesLastLocalTransfer"] = value; } }

        [UserScopedSetting]
        public string DirectoriesLastRemoteTransfer { get { return (string)this["DirectoriesLastRemoteTransfer"]; } set { this["DirectoriesLastRemoteTransfer"] = value; } }

        /// <summary>
        /// This also has no default, so it reads as null until it is set.
        /// </summary>
        [UserScopedSetting]
        public string WizardInstrumentSerials { get { return (string)this["WizardInstrumentSerials"]; } set { this["WizardInstrumentSerials"] = value; } }
    }
}
