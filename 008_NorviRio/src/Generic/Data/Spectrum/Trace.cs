/*
 * Holds up to two Y series and an optional X series for plotting; the Has flags only report
 * whether Xseries or Yseries2 is non-null.
 */
using InstrumentViewInterface;

namespace NorviRio.Generic.Data.Spectrum
{
    public class Trace : iTrace
    {
        public double[] Yseries { get; set; }
        public double[] Yseries2 { get; set; }
        public double[] Xseries { get; set; }

        public bool HasXseries
        {
            get { return !(Xseries == null); }
        }

        public bool HasSecondYseries
        {
            get { return !(Yseries2 == null); }
        }
    }
}
