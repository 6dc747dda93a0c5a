using System.Windows;
using System.Windows.Controls;
using InstrumentView.Model;

namespace InstrumentView.Controls
{
}
