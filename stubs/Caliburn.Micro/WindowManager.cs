// Stands in for Caliburn.Micro's WindowManager (package Caliburn.Micro, not served here).
// Shows a view model's view as a modal window, activating the model while it is open.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Caliburn.Micro
{
    public class WindowManager
    {
        public WindowManager()
        {
            // The WPF platform provider is what lets a shown screen close its window.
            if (!(PlatformProvider.Current is XamlPlatformProvider))
                PlatformProvider.Current = new XamlPlatformProvider();
        }

        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = view as Window ?? new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (owner != null && owner != window)
                window.Owner = owner;
            if (rootModel is IHaveDisplayName named && string.IsNullOrEmpty(window.Title))
                window.Title = named.DisplayName;

            ViewModelBinder.Bind(rootModel, window, context);
            (rootModel as IActivate)?.ActivateAsync();
            window.Closed += (s, e) => (rootModel as IDeactivate)?.DeactivateAsync(true);
            return window.ShowDialog();
        }
    }
}
