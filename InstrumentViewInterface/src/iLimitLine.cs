namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines the Limit line area of responsibility
    /// </summary>
    public interface iLimitLine
    {
        /// <summary>
        /// Gets the y-series
        /// </summary>
        double[] Yseries { get; }

        /// <summary>
        /// Gets the x-series
        /// </summary>
        double[] Xseries { get; }

        /// <summary>
        /// If true it indicates it is a limit line, else a display line
        /// </summary>
        bool IsUpperLimit { get; }
    }
}
