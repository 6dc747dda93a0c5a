/// <summary>
/// Selects whether automatic RF attenuation is off or which of two goals it favors.
/// </summary>
public enum AutoRFAttnEnum 
{
    Off = 0,
    LowDistortion = 1,
    LowNoise = 2,
}
