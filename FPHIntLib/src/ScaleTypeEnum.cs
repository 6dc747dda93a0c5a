/// <summary>
/// Chooses linear (0) or logarithmic (1) scaling.
/// </summary>
public enum ScaleTypeEnum 
{
    Lin = 0,
    Log = 1,
}
