using System.Windows;
using System.Windows.Controls;

namespace InstrumentView.Controls
{
}
