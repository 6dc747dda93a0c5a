namespace GeoTagMapping.Code.Model
{
    /// <summary>
    /// The map export settings. MVC keeps them between runs as XML (DataContractSerializer).
    /// </summary>
    public class Settings
    {
        public ColorType.Enum GoodColor { get; set; } = ColorType.Enum.Green;
        public ColorType.Enum AverageColor { get; set; } = ColorType.Enum.Yellow;
        public ColorType.Enum BadColor { get; set; } = ColorType.Enum.Red;
        public double GoodValue { get; set; } = -60;
        public double AverageValue { get; set; } = -80;
        public double BadValue { get; set; } = -100;
        public ValueIndicatorType.Enum DefaultIndicator { get; set; } = ValueIndicatorType.Enum.Circle;

        /// <summary>In metres.</summary>
        public double MaxZoomDistance { get; set; } = 1000;
        public bool ShowIndex { get; set; }
    }
}
