/*
 * Defines where a list item is used: sweep, CSV, screen or sweep header.
 */
namespace NorviRio.Helpers
{
  public enum ListItemUsage { Sweep, CSV, Screen, SweepHeader};
}
