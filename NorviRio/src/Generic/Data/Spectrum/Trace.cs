using InstrumentViewInterface;
using System.Linq;


namespace NorviRio.Generic.Data.Spectrum
{
    /// <summary>
    /// Caches data from Instr_SpecWrapper.
    /// Implements the iTrace of the Instrument View interface.
    /// </summary>
    public class Trace : iTrace
    {
        public double[] Yseries
        {
            get;
            set;
        }

        public double[] Yseries2 
        {
            get;
            set;
        }

        /// <summary>
        /// The x-values, if import only y-values.  
        /// </summary>
        public double[] Xseries { get; set; }

        /// <summary>
        /// True if the Xseries has x-values.
        /// </summary>
        public bool HasXseries
        {
            get
            {
                // A non-null series counts even when it is empty.
                if (Xseries != null)
                    return true;
                else
                    return false;
            }
        }

        public bool HasSecondYseries
        {
            get
            {
                if (Yseries2 != null)
                    return true;
                else
                    return false;
            }
        }
    }
}
