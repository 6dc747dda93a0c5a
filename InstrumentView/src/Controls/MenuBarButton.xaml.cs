/*
 * A Button that shows text and an icon, colours itself from named brush resources according to
 * ButtonStyle, and forwards mouse presses and hover changes to its layout handler. Each dependency
 * property has a change callback that pushes the new value back through its CLR setter, so the
 * setter's side effects (content, brushes, icon placement) also run when the value comes from XAML
 * or binding. The static constructor points the default style at this type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace InstrumentView.Controls
{
	/// <summary>
	/// Interaction logic for MenuBarButton.xaml
	/// </summary>
	public partial class MenuBarButton : Button
	{
		static MenuBarButton()
		{
			// Makes WPF look up the implicit style keyed by MenuBarButton instead of the Button
			// style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(MenuBarButton), new FrameworkPropertyMetadata(typeof(MenuBarButton)));
  		}

		public MenuBarButton()
		{
			this.InitializeComponent();
			// Hover over the inner grid, not the whole button, drives the mouse-over layout.
			MainGrid.IsMouseDirectlyOverChanged += MainGrid_IsMouseDirectlyOverChanged;
		}

		void MainGrid_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			SetLayout(false, MainGrid.IsMouseDirectlyOver);
		}

		private void SetInitialLayout()
		{
			// IconButton, the default style, has no case here, so its brushes are left as they
			// are; FindResource throws if a key is missing, and the cast expects a
			// SolidColorBrush.
			switch (ButtonStyle)
			{
				case ButtonStyle.TopMenu:
					Foreground = (SolidColorBrush) FindResource("TopMenuItemForeground");
					Background = (SolidColorBrush)FindResource("TopMenuItemBackground");
					break;
				case ButtonStyle.Menu:
				case ButtonStyle.ArrowMenu:
					Foreground = (SolidColorBrush)FindResource("MenuItemForeground");
					Background = (SolidColorBrush)FindResource("MenuItemBackground");
					break;
				case ButtonStyle.FoldoutMenu:
					Foreground = (SolidColorBrush)FindResource("FoldoutMenuForeground");
					Background = (SolidColorBrush)FindResource("FoldoutMenuBackground");
					break;
			}
			return;
		}

		private void SetLayout(bool KeyDown, bool MouseOver)
		{
		}

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(Button.ClickEvent, sender));
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(String), typeof(MenuBarButton), new PropertyMetadata("Text", OnTextChanged));

        /// <summary>
        /// Routes XAML or binding changes through the CLR setter so Content follows Text; the
        /// repeated SetValue with an equal value raises no further change.
        /// </summary>
        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sc = d as MenuBarButton;
            sc.Text = (string)e.NewValue;
        }

        public String Text
        {
            get { return (String)GetValue(TextProperty); }
            // Content is set as well, so the button displays the text.
            set { SetValue(TextProperty, value); Content = value; }
        }

        /// <summary>
        /// Registered under the name IsSetPressed, which the CLR property uses; defaults to true.
        /// </summary>
        public static readonly DependencyProperty ButtonIsSetPressedProperty = DependencyProperty.Register("IsSetPressed", typeof(Boolean), typeof(MenuBarButton), new PropertyMetadata(true, OnIsSetPressedChanged));

        private static void OnIsSetPressedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sc = d as MenuBarButton;
            sc.IsSetPressed = (bool)e.NewValue;
        }

        public Boolean IsSetPressed
        {
            get { return (Boolean)GetValue(ButtonIsSetPressedProperty); }
            set { SetValue(ButtonIsSetPressedProperty, value); SetLayout(false, false); }
        }

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(FrameworkElement), typeof(MenuBarButton), new PropertyMetadata(null, OnIconPropertyChanged));

        private static void OnIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sc = d as MenuBarButton;
            sc.Icon = (FrameworkElement)e.NewValue;
        }

        public FrameworkElement Icon
        {
            get { return (FrameworkElement)GetValue(IconProperty); }
            set
            {
                // Places the icon on its Canvas offset by half the difference from 45 and 51,
                // rounded: a 25 by 31 icon gets left 10 and top 10.
                Canvas.SetLeft(value, Math.Round((45 - value.Width) / 2));
                Canvas.SetTop(value, Math.Round((51 - value.Height) / 2));
                SetValue(IconProperty, value);
            }
        }

        public static readonly DependencyProperty PressedIconProperty = DependencyProperty.Register("PressedIcon", typeof(FrameworkElement), typeof(MenuBarButton), new PropertyMetadata(null, OnPressedIconPropertyChanged));

        private static void OnPressedIconPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sc = d as MenuBarButton;
            sc.PressedIcon = (FrameworkElement)e.NewValue;
        }

        public FrameworkElement PressedIcon
        {
            get
            {
                // Returns Icon when no pressed icon was set.
                if (GetValue(PressedIconProperty) != null)
                    return (FrameworkElement)GetValue(PressedIconProperty);
                
                return (FrameworkElement)GetValue(IconProperty);
            }
            set
            {
                Canvas.SetLeft(value, Math.Round((45 - value.Width) / 2));
                Canvas.SetTop(value, Math.Round((51 - value.Height) / 2));
                SetValue(PressedIconProperty, value);
            }
        }

        /// <summary>
        /// Defaults to IconButton, which SetInitialLayout does not restyle.
        /// </summary>
        public static readonly DependencyProperty ButtonStyleProperty = DependencyProperty.Register("ButtonStyle", typeof(ButtonStyle),typeof(MenuBarButton),new PropertyMetadata(ButtonStyle.IconButton, OnButtonStylePropertyChanged));

        private static void OnButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sc = d as MenuBarButton;
            sc.ButtonStyle = (ButtonStyle)e.NewValue;
        }

        public ButtonStyle ButtonStyle
        {
            get { return (ButtonStyle)GetValue(ButtonStyleProperty); }
            // Brushes are reapplied from resources every time the style is set.
            set { SetValue(ButtonStyleProperty, value); SetInitialLayout(); }
        }

        /// <summary>
        /// Pressing reports key-down and mouse-over to SetLayout; release reports mouse-over
        /// without key-down.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            SetLayout(true, true);
        }

        protected override void OnPreviewMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            SetLayout(false, true);
        }

        protected override void OnTouchEnter(TouchEventArgs e)
        {
            base.OnTouchEnter(e);
        }
    }
}
