// Stands in for the value interpretation type of the native KmzCore.dll (see Functions.cs).
namespace GeoTagMapping.Code.DLL
{
    /// <summary>
    /// Whether high or low values of the sample value are the good ones.
    /// </summary>
    public class ValueInterpretationType
    {
        public enum Enum
        {
            HighestBest,
            LowestBest
        }
    }
}
