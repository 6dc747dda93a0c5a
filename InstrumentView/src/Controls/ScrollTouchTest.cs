using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;

namespace InstrumentView.Controls
{
}
