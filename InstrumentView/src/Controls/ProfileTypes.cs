using System.Windows;
using System.Windows.Media;

namespace InstrumentView.Controls
{
    /// <summary>
    /// The layout of a power meter gauge: its design size, placement, the arc from LeftAngle to
    /// RightAngle, the bricks, the scale and the text parts.
    /// </summary>
    public class LayoutProfileType
    {
        public Vector DesignSize { get; set; }
        public Vector Size { get; set; }
        public Point Offset { get; set; }
        public double Scale { get; set; }
        public double LeftAngle { get; set; }
        public double RightAngle { get; set; }
        public GaugeOrientation Orientation { get; set; }
        public GaugeBrickType GaugeBricks { get; set; }
        public GaugeScaleType GaugeScale { get; set; }
        public GaugeTextType Info { get; set; }
        public GaugeTextType IntPart { get; set; }
        public GaugeTextType FractPart { get; set; }
        public GaugeTextType Unit { get; set; }
        public LimitIconType LowerIcon { get; set; }
        public LimitIconType UpperIcon { get; set; }
    }

    /// <summary>
    /// The bricks of the gauge arc: the size of one brick and the outer and inner radius.
    /// </summary>
    public class GaugeBrickType
    {
        public GaugeBrickType(Vector brickSize, double outerRadius, double innerRadius)
        {
            BrickSize = brickSize;
            OuterRadius = outerRadius;
            InnerRadius = innerRadius;
        }

        public Vector BrickSize { get; set; }
        public double OuterRadius { get; set; }
        public double InnerRadius { get; set; }
    }

    /// <summary>
    /// The scale labels around the arc: their radius, the number formats of the end and the inner
    /// labels, whether the inner labels are shown, and their font.
    /// </summary>
    public class GaugeScaleType
    {
        public GaugeScaleType(double radius, string endFormat, string innerFormat, bool showInnerLabels, FontType font)
        {
            Radius = radius;
            EndFormat = endFormat;
            InnerFormat = innerFormat;
            ShowInnerLabels = showInnerLabels;
            Font = font;
        }

        public double Radius { get; set; }
        public string EndFormat { get; set; }
        public string InnerFormat { get; set; }
        public bool ShowInnerLabels { get; set; }
        public FontType Font { get; set; }
    }

    public class FontType
    {
        public FontType(double size, FontWeight weight, string family = "", TextAlignment alignment = TextAlignment.Center)
        {
            Size = size;
            Weight = weight;
            Family = family;
            Alignment = alignment;
        }

        public double Size { get; set; }
        public FontWeight Weight { get; set; }
        /// <summary>
        /// Empty for the default font.
        /// </summary>
        public string Family { get; set; }
        public TextAlignment Alignment { get; set; }
    }

    /// <summary>
    /// A text part of the gauge, placed by its offset from the centre and its size.
    /// </summary>
    public class GaugeTextType
    {
        public GaugeTextType(Point offset, Vector size, bool visible, FontType font)
        {
            Offset = offset;
            Size = size;
            Visible = visible;
            Font = font;
        }

        public Point Offset { get; set; }
        public Vector Size { get; set; }
        public bool Visible { get; set; }
        public FontType Font { get; set; }
    }

    /// <summary>
    /// The marker of a limit on the arc: its outline, size, distance from the arc, and whether it
    /// marks the upper limit.
    /// </summary>
    public class LimitIconType
    {
        public LimitIconType(PointCollection points, Vector size, double distance, bool isUpperLimit)
        {
            Points = points;
            Size = size;
            Distance = distance;
            IsUpperLimit = isUpperLimit;
        }

        public PointCollection Points { get; set; }
        public Vector Size { get; set; }
        public double Distance { get; set; }
        public bool IsUpperLimit { get; set; }
    }

    public class ColorProfileType
    {
        public Color InfoFont { get; set; }
        public Color ValueFont { get; set; }
        public Color ScaleFont { get; set; }
        public Color FirstBrick { get; set; }
        public Color LastBrick { get; set; }
        public Color EmptyBrick { get; set; }
        public Color LimitIndicator { get; set; }
    }
}
