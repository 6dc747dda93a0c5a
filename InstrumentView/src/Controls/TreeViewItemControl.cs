/*
 * A TextBox that looks like a read-only label until a selected item is clicked again, and then
 * becomes editable in place. IsSelected records when the item was selected, and a mouse down more
 * than a second after that switches to edit mode. Escape reverts the edit, and Return pushes the
 * text to its binding. Either key, or losing focus, switches back to view mode.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace InstrumentView.Controls
{
    public class TreeViewItemControl : TextBox
    {
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set
            {
                SetValue(IsSelectedProperty, value);
                if (value)
                {
                    // The time is read by OnMouseDown so that the click which selected the item
                    // does not also start an edit.
                    _lastSelectTime = DateTime.Now;
                    BringIntoView();
                }
            }
        }
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            "IsSelected", typeof(bool), typeof(TreeViewItemControl), new PropertyMetadata(false, IsSelectedPropertyChanged));
        private DateTime _lastSelectTime;
        /// <summary>
        /// Routes changes made through bindings or styles into the setter, so they also record the
        /// time and scroll into view.
        /// </summary>
        private static void IsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var c = d as TreeViewItemControl;
            if (c != null)
                c.IsSelected = (bool)e.NewValue;
        }

        public TreeViewItemControl()
        {
            SwitchToView();
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (IsSelected)
            {
                // For example, an item selected at 0.0 s ignores a click at 0.4 s but enters edit
                // mode on a click at 1.5 s.
                if ((DateTime.Now - _lastSelectTime).TotalMilliseconds > 1000)
                {
                    SwitchToEdit();
                    return;
                }
            }
            // Clears Handled so this click keeps routing to ancestors, unless it started an edit.
            e.Handled = false;
        }
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
        }
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.Key == Key.Escape)
            {
                while (Undo());
                SwitchToView();
            }
            else if (e.Key == Key.Return)
            {
                var bind = GetBindingExpression(TextProperty);
                if (bind != null)
                {
                    // Pushes the edited text to the source now rather than waiting for the
                    // binding's own update trigger.
                    bind.UpdateSource();
                }
                SwitchToView();
            }
        }
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            SwitchToView();
        }
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
        }

        private void SwitchToEdit()
        {
            this.Background = Brushes.White;
            this.Cursor = Cursors.IBeam;
            this.BorderThickness = new Thickness(1);
            this.IsReadOnly = false;
            // Start each edit with an empty undo history so Escape reverts only this edit.
            this.IsUndoEnabled = false;
            this.IsUndoEnabled = true;
            Focus();
            SelectAll();
        }

        private void SwitchToView()
        {
            this.Background = Brushes.Transparent;
            this.Cursor = Cursors.Arrow;
            this.BorderThickness = new Thickness(0);
            this.IsReadOnly = true;
        }
    }
}
