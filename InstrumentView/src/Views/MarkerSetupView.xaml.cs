/*
 * WPF code-behind; constructing it only loads controls defined in XAML.
 */
using System.Windows.Controls;

namespace InstrumentView.Views
{
    public partial class MarkerSetupView
    {
        public MarkerSetupView()
        {
            InitializeComponent();
        }
    }
}
