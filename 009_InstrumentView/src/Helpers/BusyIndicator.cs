using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace InstrumentView.Helpers
{
    /// <summary>
    /// Shows the wait cursor until the dispatcher has finished the work queued so far and is idle
    /// again.
    /// </summary>
    public static class BusyIndicator
    {
        private static bool _isBusy;

        public static void SetBusyState()
        {
            SetBusyState(true);
        }

        private static void SetBusyState(bool busy)
        {
            if (busy == _isBusy)
                return;
            _isBusy = busy;
            Mouse.OverrideCursor = busy ? Cursors.Wait : null;
            if (busy)
                new DispatcherTimer(TimeSpan.Zero, DispatcherPriority.ApplicationIdle, OnIdle, Dispatcher.CurrentDispatcher);
        }

        private static void OnIdle(object sender, EventArgs e)
        {
            SetBusyState(false);
            ((DispatcherTimer)sender).Stop();
        }
    }
}
