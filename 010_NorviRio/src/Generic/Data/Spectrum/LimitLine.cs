/*
 * Mutable holder for a limit line's X and Y point arrays and whether it is an upper limit.
 */
namespace NorviRio.Generic.Data.Spectrum
{
	public class LimitLine : InstrumentViewInterface.iLimitLine
	{
        public double[] Yseries { get; set; }

        public double[] Xseries { get; set; }

        public bool IsUpperLimit { get; set; }

        public LimitLine()
        {

        }
	}
}
