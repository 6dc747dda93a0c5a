using System;
using System.Threading;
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

        /// <summary>
        /// Only a UI thread (STA) has a cursor to set; work on other threads shows none.
        /// </summary>
        public static void SetBusyState()
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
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
