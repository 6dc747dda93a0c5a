/*
 * Enumerates four list-item usage kinds, numbered 0 to 3 starting at Sweep.
 */
namespace NorviRio.Generic.Data
{
    public enum ListItemUsage
    {
        Sweep = 0,
        CSV,
        Screen,
        SweepHeader
    }
}
