/*
 * Wraps one waterfall row as a single y-series trace with no x-series: Yseries returns the very
 * array given to the constructor, and Xseries and Yseries2 return a new empty array on each read.
 */
namespace NorviRio.FullSpectrumMode.Data.Waterfall
{
    class WaterfallTrace : InstrumentViewInterface.iTrace
    {
        private double[] _data;

        public WaterfallTrace(double[] data)
        {
            _data = data;
        }

        public bool HasSecondYseries
        {
            get { return false; }
        }

        public bool HasXseries
        {
            get { return false; }
        }

        public double[] Xseries
        {
            get { return new double[0]; }
        }

        public double[] Yseries
        {
            get
            {
                return _data;
            }
            set
            {
            }
        }

        public double[] Yseries2
        {
            get { return new double[0]; }
        }
    }
}
