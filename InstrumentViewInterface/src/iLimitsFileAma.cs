namespace InstrumentViewInterface
{
    /// <summary>
    /// The limits file of the analog modulation analyser's AM results (one limit pair per AM
    /// result). A type of its own, so that a library can offer the AM and the FM file apart.
    /// </summary>
    public interface iLimitsFileAmaAm : iLimitsFile
    {
    }

    /// <summary>
    /// The limits file of the analog modulation analyser's FM results.
    /// </summary>
    public interface iLimitsFileAmaFm : iLimitsFile
    {
    }
}
