using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace InstrumentView.Controls
{
}
