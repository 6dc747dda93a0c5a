namespace InstrumentViewInterface
{
    /// <summary>
    /// One point of a transducer table: X is the frequency, Y the factor.
    /// </summary>
    public struct DoublePoint
    {
        public double X { get; set; }
        public double Y { get; set; }

        public DoublePoint(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
