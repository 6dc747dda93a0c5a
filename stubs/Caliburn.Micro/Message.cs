// Stands in for Caliburn.Micro's Message.Attach (package Caliburn.Micro, not served here), in its
// short form: Message.Attach="Method" or "Method(arg, ...)" on a button or menu item calls the method
// on the nearest data context up the tree that has it. An argument is $dataContext (the element's
// data context), a quoted literal ('Open') or a plain literal, converted to the parameter's type.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

[assembly: System.Windows.Markup.XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);
        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(d) || !(d is UIElement element) || e.OldValue != null)
                return;
            var clickEvent = element is MenuItem ? MenuItem.ClickEvent : ButtonBase.ClickEvent;
            element.AddHandler(clickEvent, new RoutedEventHandler((s, args) =>
            {
                if (args.Source == element)
                    Invoke((FrameworkElement)element, GetAttach(element));
            }));
        }

        private static void Invoke(FrameworkElement element, string message)
        {
            int open = message.IndexOf('(');
            string name = (open < 0 ? message : message.Substring(0, open)).Trim();
            string[] args = open < 0 ? new string[0]
                : message.Substring(open + 1).TrimEnd().TrimEnd(')').Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(a => a.Trim()).ToArray();

            for (DependencyObject node = element; node != null; node = Parent(node))
            {
                object target = (node as FrameworkElement)?.DataContext;
                MethodInfo method = target?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                // No guard is consulted here; Caliburn.Micro disables the element through a guard
                // property or method named Can plus the method name, and skips the call while it
                // is false.
                if (method == null) continue;
                var parameters = method.GetParameters();
                var values = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                    values[i] = Argument(element, args[i], parameters[i].ParameterType);
                method.Invoke(target, values);
                return;
            }
            throw new InvalidOperationException("No target found for method " + name + ".");
        }

        private static DependencyObject Parent(DependencyObject node)
        {
            if (node is Visual || node is System.Windows.Media.Media3D.Visual3D)
                return VisualTreeHelper.GetParent(node) ?? LogicalTreeHelper.GetParent(node);
            return LogicalTreeHelper.GetParent(node);
        }

        private static object Argument(FrameworkElement element, string text, Type type)
        {
            // Only $dataContext is a special value here; Caliburn.Micro also resolves others such
            // as $eventArgs and $source, which this code treats as literal text.
            if (text.Equals("$dataContext", StringComparison.OrdinalIgnoreCase))
                return element.DataContext;
            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
                text = text.Substring(1, text.Length - 2);
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(object))
                return text;
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
