using InstrumentViewInterface;
using NorviRio.Helpers;

namespace NorviRio.Generic.Data.Spectrum
{
  /// <summary>
  /// Plain data holder. The X and Y series must have the same length, with one point per index.
  /// </summary>
  public class LimitLine : iLimitLine
  {
    #region Properties

    public double[] Yseries { get; set; }

    public double[] Xseries { get; set; }

    /// <summary>
    /// Returns true if it is an upper limit
    /// </summary>
    public bool IsUpperLimit { get; set; }

    #endregion
  }
}
