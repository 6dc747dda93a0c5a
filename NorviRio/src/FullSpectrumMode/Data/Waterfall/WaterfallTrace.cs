/*
 * Wraps one waterfall row as an iTrace with Y values only. There is no X or second Y series, and
 * the getter hands back the array passed to the constructor.
 */
using InstrumentViewInterface;

namespace NorviRio.FullSpectrumMode.Data.Waterfall
{
    class WaterfallTrace : iTrace
    {
        private double[] _data;

        public WaterfallTrace(double[] data)
        {
            _data = data;
        }

        #region iTrace Members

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
            // A new empty array is returned on each read, so callers can rely on a non-null result
            // of length 0.
            get { return new double[0]; }
        }

        public double[] Yseries
        {
            get { return _data; }
            // Assignments are ignored; Yseries keeps returning the constructor's array.
            set { return; }
        }

        public double[] Yseries2
        {
            get { return new double[0]; }
        }
        #endregion
    }
}
