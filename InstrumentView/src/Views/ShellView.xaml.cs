/*
 * Main window code-behind; it only loads its XAML.
 */
using System.Windows;

namespace InstrumentView.Views
{
    public partial class ShellView : Window
    {
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
