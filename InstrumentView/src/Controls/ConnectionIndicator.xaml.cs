/*
 * Shows a connected or disconnected state and re-raises its inner button's click as its own
 * bubbling Click event. Setting IsConnected, directly or through binding, swaps the arrow's
 * visibility and the localized caption.
 */
using System.Windows;
using System.Windows.Controls;
using InstrumentView.Properties;

namespace InstrumentView.Controls
{
    /// <summary>
	/// Interaction logic for ConnectionIndicator.xaml
	/// </summary>
	public partial class ConnectionIndicator : UserControl
	{
		public ConnectionIndicator()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// Bubbling, so handlers on any ancestor receive it.
        /// </summary>
        public static readonly RoutedEvent ClickEvent =
          EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ConnectionIndicator));

        // Provide CLR accessors for the event
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public static readonly DependencyProperty IsConnectedProperty = DependencyProperty.Register("IsConnected", typeof(bool), typeof(ConnectionIndicator), new PropertyMetadata(true, OnConnectedChanged));

        /// <summary>
        /// Values set through binding or styling bypass the CLR setter, so this callback feeds the
        /// new value back through it to update the visuals; the repeated SetValue with an equal
        /// value raises no further change.
        /// </summary>
        private static void OnConnectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sc = d as ConnectionIndicator;
            sc.IsConnected = (bool)e.NewValue;
        }

        public bool IsConnected
        {
            get { return (bool)GetValue(IsConnectedProperty); }
            set
            {
                SetValue(IsConnectedProperty, value);
                if (value)
                {
                    DisconnectArrow.Visibility = Visibility.Collapsed;
                    ButtonText.Content = Properties.Resources.ConnectionIndConnected;
                }
                else
                {
                    DisconnectArrow.Visibility = Visibility.Visible;
                    ButtonText.Content = Properties.Resources.ConnectionIndDisconnected;
                }
            }
        }

        /// <summary>
        /// Turns the inner button's click into this control's Click event, with the clicked element
        /// as source.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ClickEvent, sender));
        }
    }
}
