/*
 * Settable holder for a limit line's X and Y series and an upper-limit flag; nothing checks that
 * the arrays match in length.
 */
using InstrumentViewInterface;

namespace CallistoLib.Generic.Data.Spectrum {
    public class LimitLine : iLimitLine {

        public double[] Yseries { get; set; }
        public double[] Xseries { get; set; }
        public bool IsUpperLimit { get; set; }        
    }
}
