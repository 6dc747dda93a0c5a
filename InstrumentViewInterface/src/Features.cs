namespace InstrumentViewInterface
{
    /// <summary>
    /// The feature keys that the viewer asks a library about (iLibraryInformation.IsFeatureSupported).
    /// </summary>
    public static class Features
    {
        public const string MenuRemoteDisplay = "MenuRemoteDisplay";
        public const string MenuFileTransfer = "MenuFileTransfer";
        public const string MenuMultiTransfer = "MenuMultiTransfer";
        public const string MenuScreenshot = "MenuScreenshot";
        public const string MenuDateTimeSync = "MenuDateTimeSync";
        public const string MenuTransducer = "MenuTransducer";
        public const string MenuLimitLine = "MenuLimitLine";
        public const string MenuChannelTable = "MenuChannelTable";
        public const string MenuQuickNameTable = "MenuQuickNameTable";
        public const string MenuLimitsFileAmaAm = "MenuLimitsFileAmaAm";
        public const string MenuLimitsFileAmaFm = "MenuLimitsFileAmaFm";
    }

    /// <summary>
    /// Instrument type names as a library reports them (iLibraryInformation.GetSupportedInstrumentTypes).
    /// </summary>
    public static class InstrumentTypes
    {
        public const string FPH = "FPH";
    }
}
