/*
 * Writes a value straight into a bound source property by creating a temporary element whose Value
 * is bound one-way-to-source to that property.
 */
using System.Windows;
using System.Windows.Data;

namespace InstrumentView.Controls
{
    public class BindingHelper : FrameworkElement
    {
        /// <summary>
        /// Only the path of the given binding is reused; setting Value after the binding is
        /// attached makes WPF push it to that property on source.
        /// </summary>
        public static void SetSource(object source, Binding binding, object value)
        {
            var helper = new BindingHelper();

            var newBinding = new Binding(binding.Path.Path);
            newBinding.Mode = BindingMode.OneWayToSource;
            newBinding.Source = source;

            helper.SetBinding(BindingHelper.ValueProperty, newBinding);
            helper.Value = value;
        }
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value",
            typeof(object), typeof(BindingHelper));
        public object Value
        {
            get { return (object)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }
}
