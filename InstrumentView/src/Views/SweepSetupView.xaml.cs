/*
 * Code-behind of the sweep setup view; it only loads its XAML.
 */
namespace InstrumentView.Views
{
    public partial class SweepSetupView
    {
        public SweepSetupView()
        {
            InitializeComponent();
        }
    }
}
