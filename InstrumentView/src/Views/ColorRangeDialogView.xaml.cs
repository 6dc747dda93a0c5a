/*
 * WPF code-behind whose constructor only builds the XAML-declared layout.
 */
using System.Windows.Controls;

namespace InstrumentView.Views
{
    public partial class ColorRangeDialogView
    {
        public ColorRangeDialogView()
        {
            InitializeComponent();
        }
    }
}
