// Stands in for Caliburn.Micro's ViewLocator (package Caliburn.Micro, not served here).
// Finds the view of a view model by the naming convention: namespace "ViewModels" becomes "Views"
// and the type name's "ViewModel" becomes "View", in the view model's own assembly.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        /// <summary>
        /// Returns the view already attached to the model for this context, else a new instance of
        /// the view type; a text block saying so when no view type is found.
        /// </summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            if (model is IViewAware viewAware && viewAware.GetView(context) is UIElement existing && !(existing is Window))
                return existing;

            var modelType = model.GetType();
            var viewTypeName = modelType.FullName.Replace(".ViewModels.", ".Views.");
            if (viewTypeName.EndsWith("ViewModel"))
                viewTypeName = viewTypeName.Substring(0, viewTypeName.Length - "Model".Length);
            var viewType = modelType.Assembly.GetType(viewTypeName);
            if (viewType == null || !typeof(UIElement).IsAssignableFrom(viewType))
                return new TextBlock { Text = "Cannot find view for " + modelType + "." };
            return (UIElement)Activator.CreateInstance(viewType);
        }
    }
}
