// Stands in for Caliburn.Micro's WPF platform provider (package Caliburn.Micro, not served here).
// It runs work on the WPF dispatcher and lets a screen's TryCloseAsync close the window it is shown in.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public class XamlPlatformProvider : DefaultPlatformProvider
    {
        private static Dispatcher Dispatcher => Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;

        public override void BeginOnUIThread(Action action) => Dispatcher.BeginInvoke(action);

        public override void OnUIThread(Action action)
        {
            if (Dispatcher.CheckAccess()) action();
            else Dispatcher.Invoke(action);
        }

        public override Task OnUIThreadAsync(Func<Task> action) => Dispatcher.InvokeAsync(action).Task.Unwrap();

        /// <summary>
        /// A screen inside a conductor is closed by it; otherwise the window among the screen's
        /// views is closed, with the dialog result when one is given.
        /// </summary>
        public override Func<System.Threading.CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            if (viewModel is IChild child && child.Parent is IConductor)
                return base.GetViewCloseAction(viewModel, views, dialogResult);

            foreach (var view in views)
            {
                var window = view as Window ?? (view as DependencyObject == null ? null : Window.GetWindow((DependencyObject)view));
                if (window == null) continue;
                return ct =>
                {
                    if (dialogResult != null) window.DialogResult = dialogResult;
                    else window.Close();
                    return Task.CompletedTask;
                };
            }
            return base.GetViewCloseAction(viewModel, views, dialogResult);
        }
    }
}
