/*
 * Declares the two directions in which a gauge can run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace InstrumentView.Controls
{
    public enum GaugeOrientation
    { LeftToRight, RightToLeft }
}
