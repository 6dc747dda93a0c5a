using System.Windows;
using Caliburn.Micro;
using InstrumentView.Helpers;
using InstrumentView.ViewModels;
using InstrumentView.Views;

namespace InstrumentView
{
    /// <summary>
    /// Starts the program: the settings, then the main window where it was left, which keeps its
    /// place and size when it closes.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Initialization.EnsureSettingsInitialized();
            PlatformProvider.Current = new XamlPlatformProvider();

            var shell = new ShellViewModel();
            var window = new ShellView();
            // The location is kept as (top, left), the dimensions as (width, height).
            var location = SettingsHelper.GetWindowLocation();
            var size = SettingsHelper.GetWindowDimensions();
            window.Top = location.X;
            window.Left = location.Y;
            window.Width = size.X;
            window.Height = size.Y;
            window.WindowState = SettingsHelper.GetWindowState();
            window.Closing += (sender, args) =>
            {
                if (!shell.CanCloseAsync().GetAwaiter().GetResult())
                {
                    args.Cancel = true;
                    return;
                }
                var bounds = window.WindowState == WindowState.Normal ? new Rect(window.Left, window.Top, window.Width, window.Height) : window.RestoreBounds;
                SettingsHelper.SetWindowState(bounds.Top, bounds.Left, bounds.Width, bounds.Height, window.WindowState);
                SettingsHelper.Save();
                shell.DeactivateAsync(true);
            };

            ViewModelBinder.Bind(shell, window, null);
            shell.ActivateAsync();
            MainWindow = window;
            window.Show();
        }
    }
}
