// Stands in for Caliburn.Micro's ViewModelBinder (package Caliburn.Micro, not served here).
// Makes the view model the view's data context and attaches the view to it; actions are wired
// in XAML through Message.Attach.
using System.Windows;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
                element.DataContext = viewModel;
            if (viewModel is IViewAware viewAware && view != null)
                viewAware.AttachView(view, context);
        }
    }
}
