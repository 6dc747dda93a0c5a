/*
 * A trace as y values, with x values and a second y series that HasXseries and HasSecondYseries
 * report as present.
 */
namespace InstrumentViewInterface
{
    /// <summary>
    /// Defines a trace
    /// </summary>
    public interface iTrace
    {
        double[] Yseries { get; }

        double[] Yseries2 { get; }

        double[] Xseries { get; }

        bool HasXseries { get; }

        bool HasSecondYseries { get; }
    }
}
