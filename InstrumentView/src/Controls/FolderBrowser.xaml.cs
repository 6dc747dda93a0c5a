using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace InstrumentView.Controls
{
}
