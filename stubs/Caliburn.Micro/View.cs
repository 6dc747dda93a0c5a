// Stands in for Caliburn.Micro's View.Model attached property (package Caliburn.Micro, not served
// here): cal:View.Model="{Binding}" on a content control shows the view of the bound view model,
// found by ViewLocator and bound by ViewModelBinder.
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    public static class View
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);
        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ContentControl host))
                return;
            if (e.NewValue == null)
            {
                host.Content = null;
                return;
            }
            var view = ViewLocator.LocateForModel(e.NewValue, host, null);
            ViewModelBinder.Bind(e.NewValue, view, null);
            host.Content = view;
        }
    }
}
