/*
 * Sends each key pressed while the view has focus to the view model as a Windows virtual key code;
 * focus is taken on load so that keys arrive without a click first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using InstrumentView.ViewModels;

namespace InstrumentView.Views
{
    public partial class RemoteDisplayView : UserControl
    {
        public RemoteDisplayView()
        {
            InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            Focus();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            ((RemoteDisplayViewModel)DataContext).TransmitKey(KeyInterop.VirtualKeyFromKey(e.Key));
            // Marked handled so the key has no other effect in the window.
            e.Handled = true;
        }
    }
}
