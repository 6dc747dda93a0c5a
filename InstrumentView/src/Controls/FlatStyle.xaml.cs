using System.Windows;
using System.Windows.Controls;

namespace InstrumentView.Controls
{
    public partial class FlatStyle
    {
    }
}
