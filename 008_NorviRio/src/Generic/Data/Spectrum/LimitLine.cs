/*
 * Settable holder for one limit line, where Xseries and Yseries are paired point by point and
 * IsUpperLimit tells an upper from a lower limit.
 */
using InstrumentViewInterface;

namespace NorviRio.Generic.Data.Spectrum
{
    public class LimitLine : iLimitLine
    {
        #region iLimitLine Members

        public double[] Yseries { get; set; }
        public double[] Xseries { get; set; }
        public bool IsUpperLimit { get; set; }
        
        #endregion
        
    }
}
