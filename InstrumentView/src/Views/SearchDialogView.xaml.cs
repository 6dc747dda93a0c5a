/*
 * UserControl code-behind whose constructor only builds its XAML-defined controls.
 */
using System.Windows.Controls;

namespace InstrumentView.Views
{
    public partial class SearchDialogView : UserControl
    {
        public SearchDialogView()
        {
            InitializeComponent();
        }
    }
}
