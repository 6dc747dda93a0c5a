namespace InstrumentViewInterface
{
    /// <summary>
    /// Creates datasets from files or memory
    /// </summary>
    public interface iDatasetFactory
    {
        /// <summary>
        /// One file can give several datasets, so callers must handle any array length.
        /// </summary>
        iDataset[] Open(string filename, string instrumentMode);

        iDataset[] New(byte[] data, string instrumentMode);

        /// <summary>
        /// Check this before Open or New with a given mode string.
        /// </summary>
        bool IsModeSupported(string datasetInstrumentMode);
    }
}
