/*
 * Holds the y series, an optional second y series and an optional x series that the spectrum
 * adapters hand to the view, with flags telling which optional arrays are set.
 */
using System;
using InstrumentViewInterface;

namespace NorviRio.Generic.Data.Spectrum
{
    public class Trace : iTrace 
    {
        private Double[] _yseries;
        private Double[] _yseries2;
        private Double[] _xseries;

        public Double[] Yseries { get => _yseries; set => _yseries = value; }
        public double[] Yseries2 { get => _yseries2; set => _yseries2 = value; }
        public double[] Xseries { get => _xseries; set => _xseries = value; }

        /// <summary>
        /// True only when an x series array is assigned.
        /// </summary>
        public bool HasXseries
        {
            get 
            {
                return (Xseries != null);
            }
        }
        
        public Boolean HasSecondYseries
        {
            get 
            {
                return (Yseries2 != null);
            }
        }
    }
}
