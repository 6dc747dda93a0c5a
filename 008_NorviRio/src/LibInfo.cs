/*
 * Answers capability queries about this library: which instrument type identifiers it accepts,
 * which keyboard layout to use and which menu features are enabled. Every answer is fixed in code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorviRio
{
    using InstrumentViewInterface;

    public class LibInfo : iLibraryInformation
    {
        #region iLibraryInformation Implementation

        /// <summary>
        /// Builds a new array of twelve identifiers on each call, so a caller that changes the
        /// array does not affect later calls.
        /// </summary>
        public string[] GetSupportedInstrumentTypes()
        {
            return new string[] { "FSH4", "FSH8", "FSH13", "FSH14", "FSH18", "FSH20", "FSH23", "FSH24", "FSH28", "FSH30", "FSC3", "FSC6" };
        }

        /// <summary>
        /// Returns a single identifier, the first entry of the supported list, not the whole list.
        /// </summary>
        public string GetSupportedInstrumentsString()
        {
            return "FSH4";
        }

        public string GetKeyboardDesign()
        {
            return "FSH";
        }

        /// <summary>
        /// Ten menu feature names; any name not in this list is treated as unsupported.
        /// </summary>
        List<string> SupportedFeatures = new List<string>()
        {
            "MenuRemoteDisplay",
            "MenuFileTransfer",
            "MenuMultiTransfer",
            "MenuScreenshot",
            "MenuDateTimeSync",
            "MenuTransducer",
            "MenuLimitLine",
            "MenuChannelTable",
            "MenuStandards",
            "MenuQuickNameTable",
        };

        /// <summary>
        /// List.Contains compares strings ordinally here, so a name that differs only in letter
        /// case returns false.
        /// </summary>
        public bool IsFeatureSupported(string feature)
        {
            return SupportedFeatures.Contains(feature);
        }


        #endregion

    }
}
