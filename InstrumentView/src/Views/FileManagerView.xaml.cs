using System.Windows;
using System.Windows.Controls;
using InstrumentView.Model;
using InstrumentView.ViewModels;

namespace InstrumentView.Views
{
    public partial class FileManagerView : UserControl
    {
        public FileManagerView()
        {
            InitializeComponent();
        }

        // A tree's selected item cannot be bound, so the chosen folders are handed over here.
        private void OnLocalFolderChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((FileManagerViewModel)DataContext).LocalFolder = e.NewValue as IFileNode;
        }

        private void OnRemoteFolderChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((FileManagerViewModel)DataContext).RemoteFolder = e.NewValue as IFileNode;
        }
    }
}
